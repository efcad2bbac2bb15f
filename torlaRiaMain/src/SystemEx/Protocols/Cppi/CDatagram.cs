using System;
using System.IO;

namespace SystemEx.Protocols.Cppi
{
    /// <summary>
    /// The payload of a binary reply telegram (see CTelegram for the frame).
    /// </summary>
    public class CDatagram
    {
        public byte[] Block { get; private set; }
        public int DataLength { get { return Block.Length; } }

        /// <summary>
        /// Reads a whole frame; a frame without both marks, shorter than its length field says, or refused by
        /// the instrument (status byte not 0: it carries no data) throws.
        /// </summary>
        public static CDatagram Parse(byte[] frame)
        {
            if (frame == null || frame.Length < CTelegram.HeaderLength + 4 || CTelegram.IndexOfStart(frame) != 0)
                throw new InvalidDataException("Not a telegram");
            if (frame[CTelegram.HeaderLength - 1] != 0)
                throw new InvalidDataException("Refused");
            int length = (frame[7] << 8) | frame[8];
            int end = CTelegram.HeaderLength + length;
            if (frame.Length < end + 4 || frame[end] != 0xDD || frame[end + 1] != 0xCC || frame[end + 2] != 0xBB || frame[end + 3] != 0xAA)
                throw new InvalidDataException("Broken telegram");
            CDatagram datagram = new CDatagram();
            datagram.Block = new byte[length];
            Array.Copy(frame, CTelegram.HeaderLength, datagram.Block, 0, length);
            return datagram;
        }
    }
}
