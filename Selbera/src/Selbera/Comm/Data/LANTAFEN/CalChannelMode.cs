using System;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// A calibration channel: the mode ID the calibration commands carry, and whether it is a channel of
    /// the embedded box.
    /// </summary>
    public struct CalChannelMode
    {
        public int ModeID { get; set; }
        public bool IsEmbeddedBox { get; set; }

        /// <summary>
        /// The channel of mode ID modeID (as a calibration reply gives it).
        /// </summary>
        public CalChannelMode Parse(int modeID, bool isEmbeddedBox)
        {
            return new CalChannelMode { ModeID = modeID, IsEmbeddedBox = isEmbeddedBox };
        }
    }
}
