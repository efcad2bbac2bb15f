/*
 * Holds a serializable screen size whose text form puts height first: Width 800 and Height 480
 * give "480*800".
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    [Serializable()]
    public class ScreenSize
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public override string ToString()
        {
            return string.Format("{0}*{1}", Height, Width);
        }
    }
}
