/*
 * Queues Progress snapshots in a thread-safe ConcurrentQueue that the frontend can drain from
 * another thread. The terminal messages set End, and EndedWithErrors tells an exception apart from
 * a cancellation.
 */
using Models;
using System.Collections.Concurrent;

namespace DomainLogic
{
    class ProgressProducer
    {
        private ConcurrentQueue<Progress> _progress;

        public ConcurrentQueue<Progress> Progress
        {
            get { return _progress; }
        }

        public ProgressProducer()
        {
            _progress = new ConcurrentQueue<Progress>();
        }

        public void SendEndingWithErrorsToFrontend(System.Exception ex)
        {
            var progress = new Progress();
            progress.End = true;
            progress.EndedWithErrors = true;
            progress.Filename = "";
            // The full exception text, including its stack trace, becomes the message shown to the
            // user.
            progress.Messages = ex.ToString();
            SendCurrentStateToFrontend(progress);
        }

        public bool SendScanAbortedToFrontend()
        {
            var progress = new Progress();
            progress.End = true;
            progress.EndedWithErrors = false;
            progress.Filename = "";
            progress.Messages = "Erstellung abgebrochen";
            SendCurrentStateToFrontend(progress);
            // Returns true so a bool method can hand its result straight back, as
            // SaveCompleteArchiveToMedium does.
            return true;
        }

        public void SendCurrentStateToFrontend(Progress progress)
        {
            _progress.Enqueue(progress);
        }

        internal void Clear()
        {
            _progress.Clear();
        }
    }
}
