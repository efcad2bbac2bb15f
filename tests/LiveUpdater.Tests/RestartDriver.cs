using System;

namespace LiveUpdater.Tests
{
    /// <summary>
    /// Job 5 in a process of its own: opens the updater with the given argument and presses
    /// Restart, which starts the program and ends this process.
    /// </summary>
    public static class RestartDriver
    {
        [STAThread]
        public static int Main(string[] args)
        {
            UpdaterMain form = Updater.Open(args[0]);
            Updater.Click(form, "btnRestart_Click");
            return 0;
        }
    }
}
