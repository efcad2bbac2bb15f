using System;
using System.Globalization;
using System.Threading;

namespace Selbera.Tests
{
    /// <summary>
    /// Gives the test thread the culture of another machine (a decimal comma, a day-month-year date), as 006
    /// runs a console's device calls in the user's culture, and puts the earlier culture back when disposed.
    /// </summary>
    public sealed class MachineCulture : IDisposable
    {
        private readonly CultureInfo _previous = Thread.CurrentThread.CurrentCulture;

        public MachineCulture(string name)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _previous;
        }
    }
}
