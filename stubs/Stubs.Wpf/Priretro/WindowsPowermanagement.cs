// Stand-in for Priretro.Powermanagement.WindowsPowermanagement of the Priretro library, which no
// registry serves. It keeps the computer awake with the Windows API SetThreadExecutionState.
using System.Runtime.InteropServices;
using System.Windows;

namespace Priretro.Powermanagement
{
    /// <summary>
    /// The state belongs to the calling thread, so both calls must come from the same thread
    /// (the owner window's).
    /// </summary>
    public class WindowsPowermanagement
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint flags);

        public WindowsPowermanagement(Window owner)
        {
        }

        public void PreventSleep()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public void AllowSleep()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
