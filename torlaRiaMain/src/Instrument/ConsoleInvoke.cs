using System;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The consoles' worker threads (the data-logger loaders of the ATC, PCB, RTC and UTC consoles, the
    /// PGC2 and DPC-EX readers) hand their control changes to the console through this.
    /// </summary>
    internal static class ConsoleInvoke
    {
        /// <summary>
        /// Runs method on the console's UI thread. Once the console is closed (its handle is gone) nothing is
        /// run, so a recording still loading when the window closes ends quietly.
        /// </summary>
        public static void InvokeIfOpen(this Control console, Delegate method)
        {
            try
            {
                console.Invoke(method);
            }
            catch (InvalidOperationException) when (!console.IsHandleCreated)
            {
            }
        }
    }
}
