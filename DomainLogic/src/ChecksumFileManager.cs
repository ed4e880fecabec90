using Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DomainLogic
{
    /// <summary>
    /// Writes and reads checksum lists in a hidden LTA subfolder of the medium. DirectoryManager
    /// walks this folder like any other, so backups carry it onto the medium; the jobs that must
    /// not read it leave it out themselves.
    /// </summary>
    public class ChecksumFileManager
    {
        public static void CreateChecksumFile(string folder, List<string> checksums, string timestamp)
        {
            string subFolder = CreateSubfolderIfItNotExistsIn(folder);

            // The timestamp is used directly as the file name, so it must not contain characters
            // that are invalid in paths.
            string checksumFilename = $"{subFolder}{Path.DirectorySeparatorChar}{timestamp}.ltachecksums";
            string output = SerializeList(checksums);
            File.WriteAllText(checksumFilename, output);
        }

        private static string CreateSubfolderIfItNotExistsIn(string folder)
        {
            string subFolder = folder + Path.DirectorySeparatorChar + "LTA";
            if (!Directory.Exists(subFolder))
            {
                Directory.CreateDirectory(subFolder);
                // The folder is only hidden and given a readme when it is first created. An
                // existing folder keeps whatever attributes the user set.
                SetHiddenAttributeForDirectory(subFolder); // just to see these infos when you have to.
                CreateReadmeFile(subFolder);  // maybe the user wants to make the files visible and doesn't know about the import consequences
            }
            return subFolder;
        }

        private static void CreateReadmeFile(string subFolder)
        {
            string message =
            "You can make this folder hidden if you don't want to see it.\r\n" +
            "Use for this the folder properties and select 'hidden'.\r\n\r\n" +
            "Sie können diesen Ordner als versteckt markieren, wenn sie ihn nicht sehen wollen.\r\n" +
            "Benutzen Sie hierfür die Verzeichnis-Eigenschaften und wählen 'versteckt'";

            File.WriteAllText(subFolder + Path.DirectorySeparatorChar + "Readme.txt", message);
        }

        private static void SetHiddenAttributeForDirectory(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            directoryInfo.Attributes = directoryInfo.Attributes | FileAttributes.Hidden;
        }

        private FileAttributes AddAttribute(FileAttributes attributes, FileAttributes attributesToAdd)
        {
            return attributes | attributesToAdd;
        }

        private static string SerializeList(List<string> checksums)
        {
            string output = "";
            if (checksums.Any())
            {
                foreach (var checksum in checksums)
                {
                    // One checksum per line, ending in "\n". An empty list gives an empty file.
                    output += checksum + "\n";
                }
            }
            return output;
        }

        /// <summary>
        /// Returns an empty string when there is no LTA folder or no checksum file. Ordering by
        /// write time picks the newest file.
        /// </summary>
        public static string FindChecksumFileOnMedium(string baseFolder)
        {
            string path = GetLTAFolder(baseFolder);
            if (!Directory.Exists(path)) return "";

            var dir = new DirectoryInfo(path);
            var checksumFiles = dir.GetFiles("*.ltachecksums", SearchOption.TopDirectoryOnly).OrderByDescending(f => f.LastWriteTime);
            return checksumFiles.FirstOrDefault()?.FullName ?? "";
        }

        public static Dictionary<string, string> ReadChecksumFile(string filename)
        {
            var dictionary = new Dictionary<string, string>();

            var lines = File.ReadAllLines(filename);
            foreach (var line in lines)
            {
                // Each line is expected as key:::value. Lines with fewer parts are skipped, and
                // anything after the second part is ignored. A duplicate key throws
                // ArgumentException from Dictionary.Add.
                var parts = line.Split(":::", StringSplitOptions.RemoveEmptyEntries);
                if (parts.GetLength(0) >= 2)
                {
                    dictionary.Add(parts[0], parts[1]);
                }
            }

            return dictionary;
        }

        public static string GetLTAFolder(string baseFolder)
        {
            if (baseFolder.EndsWith(Path.DirectorySeparatorChar)) return baseFolder + "LTA";
            return baseFolder + Path.DirectorySeparatorChar + "LTA";
        }
    }
}
