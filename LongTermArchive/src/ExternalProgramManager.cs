/*
 * Static helpers that hand a file or folder to the ExternalPrograms shell functions, creating a
 * new instance for each call; a protocol is opened only if it ended without errors and has a
 * filename.
 */
using Priretro.ShellFunctions;

using Models;

namespace LongTermArchive
{
    class ExternalProgramManager
    {
        public static void    OpenProtocolInExternalViewer(Progress progress)
        {
            if (!progress.EndedWithErrors && !(string.IsNullOrWhiteSpace(progress.Filename)))
            {
                OpenFileInExternalEditor(progress.Filename);
            }
        }

        public static void    OpenFileInExternalEditor(string filename)
        {
            new ExternalPrograms().OpenFileInEditor(filename);
        }

        public static void    OpenDirectoryInWindowsExplorer(string directory)
        {
            new ExternalPrograms().OpenDirectoryInExplorer(directory);
        }
    }
}
