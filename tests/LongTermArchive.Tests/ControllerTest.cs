using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;

using DomainLogic;
using Models;
using Xunit;

// The jobs write their logs and the settings file into the current directory, which each test
// sets to its own temporary folder: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LongTermArchive.Tests
{
    /// <summary>
    /// Creates the controller as MainWindow does (new, Load) inside a temporary working folder.
    /// </summary>
    public abstract class ControllerTest : IDisposable
    {
        protected readonly string Root;
        protected readonly LongTermArchivingController Controller;
        private readonly string _previousDirectory;

        protected ControllerTest()
        {
            Root = Path.Combine(Path.GetTempPath(), "lta-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            _previousDirectory = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Root);
            Controller = new LongTermArchivingController();
            Controller.Load();
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousDirectory);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Creates Root/name with the given files (relative path, content) and returns its path.
        /// </summary>
        protected string MakeFolder(string name, params (string path, string content)[] files)
        {
            string folder = Path.Combine(Root, name);
            Directory.CreateDirectory(folder);
            foreach (var (path, content) in files)
            {
                WriteFile(Path.Combine(folder, path), content);
            }
            return folder;
        }

        protected static void WriteFile(string path, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        /// <summary>
        /// Reads the queue as a dialog does until the message with End (or EndOfData) arrives.
        /// </summary>
        protected static Progress WaitForEnd(ConcurrentQueue<Progress> queue)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                while (queue.TryDequeue(out Progress progress))
                {
                    if (progress.End || progress.EndOfData)
                    {
                        return progress;
                    }
                }
                Thread.Sleep(5);
            }
            throw new TimeoutException("the job sent no End message");
        }

        protected Progress Run(Action job, ConcurrentQueue<Progress> queue)
        {
            job();
            return WaitForEnd(queue);
        }
    }
}
