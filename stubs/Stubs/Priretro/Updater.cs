// Stand-in for Priretro.AutoUpdater.Updater of the Priretro library, which no registry serves.
// The update server is not rebuilt: this reads the page at RepositoryURL and looks for a download
// link whose date is later than CurrentVersion.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;

namespace Priretro.AutoUpdater
{
    /// <summary>
    /// Versions are dates (yyyy-MM-dd). Start checks once on a background thread, or every
    /// PollingIntervalInSeconds while that is above 0, until Stop is called.
    /// </summary>
    public class Updater
    {
        public delegate void OnEndProgram_Handler();

        public int PollingIntervalInSeconds { get; set; }
        public string Logfile { get; set; }
        public string CurrentVersion { get; set; }
        public string RepositoryURL { get; set; }
        /// <summary>
        /// Beginning and end of the download link, as parts of a regular expression.
        /// </summary>
        public string DownloadLinkStart { get; set; }
        public string DownloadLinkEnd { get; set; }
        public string DestinationDirectory { get; set; }
        public string NewVersion { get; private set; }
        public OnEndProgram_Handler OnUpdateAvailable { get; set; }

        private CancellationTokenSource _stop;
        private string _downloadLink;

        public void Start()
        {
            _stop = new CancellationTokenSource();
            var token = _stop.Token;
            new Thread(() => Run(token)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _stop?.Cancel();
        }

        /// <summary>
        /// Opens the download link that the last check found.
        /// </summary>
        public void StartUpdate()
        {
            Log("Update wird geladen: " + _downloadLink);
            Process.Start(new ProcessStartInfo(_downloadLink) { UseShellExecute = true });
        }

        private void Run(CancellationToken token)
        {
            do
            {
                try
                {
                    Check();
                }
                catch (Exception e)
                {
                    Log("Fehler bei der Suche nach Updates: " + e.Message);
                }
            }
            while (PollingIntervalInSeconds > 0 && !token.WaitHandle.WaitOne(PollingIntervalInSeconds * 1000));
        }

        private void Check()
        {
            Log("Suche nach Updates auf " + RepositoryURL);
            string page;
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
            {
                page = client.GetStringAsync(RepositoryURL).Result;
            }

            DateTime current = ParseVersion(CurrentVersion);
            DateTime newest = current;
            foreach (Match link in Regex.Matches(page, DownloadLinkStart + "[^\"'<>\\s]*?" + DownloadLinkEnd))
            {
                Match date = Regex.Match(link.Value, @"\d{4}-\d{2}-\d{2}");
                if (date.Success && ParseVersion(date.Value) > newest)
                {
                    newest = ParseVersion(date.Value);
                    _downloadLink = link.Value;
                }
            }

            if (newest == current)
            {
                Log("Kein neueres Update als " + CurrentVersion + " gefunden.");
                return;
            }
            NewVersion = newest.ToString("yyyy-MM-dd");
            Log("Update gefunden: " + NewVersion + " (" + _downloadLink + ")");
            OnUpdateAvailable?.Invoke();
        }

        private static DateTime ParseVersion(string version)
        {
            return DateTime.ParseExact(version, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private void Log(string message)
        {
            File.AppendAllText(Logfile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + "\n");
        }
    }
}
