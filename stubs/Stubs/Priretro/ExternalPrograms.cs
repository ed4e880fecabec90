// Stand-in for Priretro.ShellFunctions.ExternalPrograms of the Priretro library, which no registry
// serves. It opens files and folders with the system's shell.
using System.Diagnostics;

namespace Priretro.ShellFunctions
{
    public class ExternalPrograms
    {
        public void OpenFileInStandardBrowser(string file)
        {
            OpenWithShell(file);
        }

        public void OpenFileInEditor(string file)
        {
            OpenWithShell(file);
        }

        public void OpenDirectoryInExplorer(string directory)
        {
            OpenWithShell(directory);
        }

        private static void OpenWithShell(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
