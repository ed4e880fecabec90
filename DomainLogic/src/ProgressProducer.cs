using Models;
using System.Collections.Concurrent;

namespace DomainLogic
{
    /// <summary>
    /// Producer side of the frontend queue. Ending messages always have End set, so the consumer
    /// knows the run is finished.
    /// </summary>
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
            var _currentState = new Progress();
            _currentState.End = true;
            _currentState.EndedWithErrors = true;
            _currentState.Filename = "";
            _currentState.Messages = ex.ToString();
            SendCurrentStateToFrontend(_currentState);
        }

        /// <summary>
        /// Returns true so callers can return it directly as their own result.
        /// </summary>
        public bool SendScanAbortedToFrontend()
        {
            var _currentState = new Progress();
            _currentState.End = true;
            _currentState.EndedWithErrors = false;
            _currentState.Filename = "";
            _currentState.Messages = "Erstellung abgebrochen";
            SendCurrentStateToFrontend(_currentState);
            return true;
        }

        public void SendCurrentStateToFrontend(Progress _currentState)
        {
            _progress.Enqueue(_currentState);
        }

        internal void Clear()
        {
            _progress.Clear();
        }
    }
}
