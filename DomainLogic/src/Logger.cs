/*
 * Writes one run's log to a named file in the current working directory; construction deletes any
 * older file of that name, and each later message is appended.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace DomainLogic
{
    class Logger
    {
        private string _logfile;

        public string Logfile { 
            get
            {
                return _logfile;
            } 
        }

        public Logger(string filename)
        {
            _logfile = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + filename;
            if (File.Exists(_logfile))
            {
                File.Delete(_logfile);
            }
        }

        public void LogList(List<string> fileList, string heading)
        {
            var listText = FileListManager.SerializeFileList(fileList, heading);
            Log(listText);
        }

        public void Log(string message)
        {
            // AppendAllText creates the file on the first write and adds no line break of its own.
            File.AppendAllText(_logfile, message);
        }
    }
}
