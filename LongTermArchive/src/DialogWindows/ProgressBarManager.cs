using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Models;

using Priretro.Powermanagement;

namespace LongTermArchive.DialogWindows
{
    /// <summary>
    /// Follows a job's progress queue for a dialog: shows the current file, the share of bytes done
    /// and the time left, keeps the computer awake during the run, and at the End message shows
    /// its text and calls OnEndOfScan.
    /// </summary>
    public class ProgressBarManager
    {
        public delegate void OnEndOfScan_delegate(Progress progress);

        public OnEndOfScan_delegate OnEndOfScan { get; set; }

        private Dispatcher _dispatcher;
        private Window _owner;
        private ProgressBar _progressBar;
        private Label _filename;
        private Label _remainingTime;
        private WindowsPowermanagement _powermanagement;
        private ConcurrentQueue<Progress> _queue;
        private DispatcherTimer _timer;
        private Stopwatch _watch;

        public ProgressBarManager(Dispatcher dispatcher, Window owner, ProgressBar progressBar, Label filename, Label remainingTime, WindowsPowermanagement powermanagement)
        {
            _dispatcher = dispatcher;
            _owner = owner;
            _progressBar = progressBar;
            _filename = filename;
            _remainingTime = remainingTime;
            _powermanagement = powermanagement;
        }

        /// <summary>
        /// Polls the queue ten times a second on the dialog's dispatcher, as AnalysisWindow does.
        /// </summary>
        public void Start(ConcurrentQueue<Progress> queue)
        {
            _queue = queue;
            _watch = Stopwatch.StartNew();
            _progressBar.Value = 0;
            _remainingTime.Content = "";
            _powermanagement.PreventSleep();
            _timer = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.Normal, TimerEventTenPerSecond, _dispatcher);
            _timer.Start();
        }

        private void TimerEventTenPerSecond(object sender, EventArgs e)
        {
            while (_queue.TryDequeue(out Progress progress))
            {
                ShowProgress(progress);
                if (progress.End)
                {
                    End(progress);
                    return;
                }
            }
        }

        /// <summary>
        /// The time left assumes the remaining bytes go as fast as those done so far.
        /// </summary>
        private void ShowProgress(Progress progress)
        {
            _filename.Content = progress.Filename;
            if (progress.TotalBytes <= 0) return;

            double share = Math.Min(1.0, (double)progress.ProcessedBytes / progress.TotalBytes);
            _progressBar.Value = share * 100;
            if (share > 0)
            {
                var remaining = TimeSpan.FromSeconds(_watch.Elapsed.TotalSeconds * (1 - share) / share);
                _remainingTime.Content = "verbleibende Zeit: " + remaining.ToString(@"hh\:mm\:ss");
            }
        }

        private void End(Progress progress)
        {
            _timer.Stop();
            _powermanagement.AllowSleep();
            MessageBoxWindow.Show(_owner, progress.Messages);
            OnEndOfScan?.Invoke(progress);
        }
    }
}
