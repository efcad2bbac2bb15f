using System.Collections.Generic;

namespace SystemEx.Protocols.Cppi
{
    /// <summary>
    /// A binary request of the serial protocol:
    /// AA BB CC DD | address | command (2, big-endian) | length (2, big-endian) | status | data | DD CC BB AA.
    /// </summary>
    public class CTelegram
    {
        public const int HeaderLength = 10;
        private static readonly byte[] Start = { 0xAA, 0xBB, 0xCC, 0xDD };
        private static readonly byte[] End = { 0xDD, 0xCC, 0xBB, 0xAA };

        private readonly byte address;
        private readonly ushort command;
        private readonly byte[] data;

        public CTelegram(byte address, ushort command, byte[] data)
        {
            this.address = address;
            this.command = command;
            this.data = data ?? new byte[0];
        }

        public byte[] ToBytes()
        {
            List<byte> bytes = new List<byte>(Start);
            bytes.Add(address);
            bytes.Add((byte)(command >> 8));
            bytes.Add((byte)command);
            bytes.Add((byte)(data.Length >> 8));
            bytes.Add((byte)data.Length);
            bytes.Add(0);
            bytes.AddRange(data);
            bytes.AddRange(End);
            return bytes.ToArray();
        }

        /// <summary>
        /// Position of the start mark in data, -1 when it is not there.
        /// </summary>
        public static int IndexOfStart(IList<byte> data)
        {
            for (int i = 0; i + Start.Length <= data.Count; i++)
            {
                if (data[i] == Start[0] && data[i + 1] == Start[1] && data[i + 2] == Start[2] && data[i + 3] == Start[3])
                    return i;
            }
            return -1;
        }
    }
}
