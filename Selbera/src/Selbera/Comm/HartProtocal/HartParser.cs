/*
 * Builds HART request frames for a primary master and checks and unpacks the device's response
 * frames. Polling is static and uses a one-byte short address. Every other request needs a
 * HartParser made with the HartIdentifier that polling returned, because LongAddress builds the
 * five-byte address from it. Each Create method pairs with a Parse method that passes the buffer
 * and the command number to ReadResponse. ReadResponse skips the preambles, checks the command and
 * the XOR checksum, and strips the two status bytes; the caller then reads fields at fixed
 * offsets, with floats taken most significant byte first through DataConverter.ToSingle.
 */
using System;
using System.Collections.Generic;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.HartProtocal
{
    /// <summary>
    /// A HART field device as polling (command 0) identifies it: the parts of its long-frame address.
    /// </summary>
    public class HartIdentifier
    {
        public byte ManufacturerId { get; set; }
        public byte DeviceType { get; set; }
        public uint DeviceId { get; set; }
    }

    /// <summary>
    /// The output settings of a HART device (command 15).
    /// </summary>
    public class OutputInfo
    {
        public byte TransferFunction { get; set; }
        public float URV { get; set; }
        public float LRV { get; set; }
    }

    /// <summary>
    /// Builds HART request frames (primary master) and reads the device's response frames: preambles 0xFF,
    /// delimiter (0x02/0x82 request, 0x06/0x86 response, short/long address), address, command, byte count,
    /// (response: two status bytes,) data, XOR checksum. Floats are IEEE 754 big-endian.
    /// </summary>
    public class HartParser
    {
        /// <summary>
        /// Number of 0xFF preambles put before each request; ReadResponse accepts any number of
        /// them on a reply.
        /// </summary>
        private const int Preambles = 5;
        private readonly HartIdentifier _identifier;

        public HartParser(HartIdentifier identifier)
        {
            _identifier = identifier;
        }

        public static byte[] CreateRequestBytesForPolling()
        {
            return CreateRequestBytesForPolling(0x00);
        }

        /// <summary>Command 0 to the device at this polling address (short frame).</summary>
        public static byte[] CreateRequestBytesForPolling(byte pollingAddress)
        {
            // The address byte keeps the polling address's low six bits and sets bit 7, so address
            // 3 gives 0x83; the frame carries command 0 and no data.
            return Frame(0x02, new byte[] { (byte)(0x80 | (pollingAddress & 0x3F)) }, 0, new byte[0]);
        }

        /// <summary>The identifier in a command-0 response, or null.</summary>
        public static HartIdentifier ParseResponseFrameForPolling(byte[] buffer)
        {
            return ParseResponseFrameForPolling(buffer, 0);
        }

        /// <summary>The identifier in a command-0 response that starts at offset in buffer, or null.</summary>
        public static HartIdentifier ParseResponseFrameForPolling(byte[] buffer, int offset)
        {
            byte[] data;
            byte address;
            // The data excludes the status bytes, and 12 bytes are needed because the device ID
            // sits at data[9..11].
            if (!ReadResponse(buffer, offset, 0, out data, out address) || data.Length < 12)
                return null;
            return new HartIdentifier
            {
                ManufacturerId = data[1],
                DeviceType = data[2],
                DeviceId = (uint)((data[9] << 16) | (data[10] << 8) | data[11])
            };
        }

        public byte[] CreateRequestBytesForReadingPV()
        {
            return Frame(0x82, LongAddress(), 1, new byte[0]);
        }

        public bool ParseResponseFrameForReadingPV(byte[] buffer, int offset, out float value, out int unit)
        {
            byte[] data;
            byte address;
            value = float.NaN;
            unit = 0;
            // Command 1 data is a unit byte followed by a four-byte float, so at least 5 bytes are
            // needed; on failure value stays NaN and unit stays 0.
            if (!ReadResponse(buffer, offset, 1, out data, out address) || data.Length < 5)
                return false;
            unit = data[0];
            value = DataConverter.ToSingle(data, 1);
            return true;
        }

        public byte[] CreateRequestBytesForReadingCurrentPercentOfRange()
        {
            return Frame(0x82, LongAddress(), 2, new byte[0]);
        }

        public bool ParseResponseFrameForReadingCurrentPercentOfRange(byte[] buffer, int offset, out float current, out float percent)
        {
            byte[] data;
            byte address;
            current = float.NaN;
            percent = float.NaN;
            // Current sits at data[0..3] and percent at data[4..7], so at least 8 bytes are
            // needed; on failure both stay NaN.
            if (!ReadResponse(buffer, offset, 2, out data, out address) || data.Length < 8)
                return false;
            current = DataConverter.ToSingle(data, 0);
            percent = DataConverter.ToSingle(data, 4);
            return true;
        }

        public byte[] CreateRequestBytesForReadingOutputInfo()
        {
            return Frame(0x82, LongAddress(), 15, new byte[0]);
        }

        public bool ParseResponseFrameForReadingOutputInfo(byte[] buffer, int offset, out OutputInfo info)
        {
            byte[] data;
            byte address;
            info = null;
            // The transfer function is read from data[1], URV from data[3..6] and LRV from
            // data[7..10]; data[0] and data[2] are not read.
            if (!ReadResponse(buffer, offset, 15, out data, out address) || data.Length < 15)
                return false;
            info = new OutputInfo
            {
                TransferFunction = data[1],
                URV = DataConverter.ToSingle(data, 3),
                LRV = DataConverter.ToSingle(data, 7)
            };
            return true;
        }

        private byte[] LongAddress()
        {
            // Bit 7 is set over the manufacturer ID's low six bits, then come the device type and
            // the low three bytes of DeviceId, most significant first.
            return new byte[]
            {
                (byte)(0x80 | (_identifier.ManufacturerId & 0x3F)), _identifier.DeviceType,
                (byte)(_identifier.DeviceId >> 16), (byte)(_identifier.DeviceId >> 8), (byte)_identifier.DeviceId
            };
        }

        /// <summary>
        /// For polling address 0 this gives FF FF FF FF FF 02 80 00 00 82, where 82 is 02^80^00^00.
        /// </summary>
        private static byte[] Frame(byte delimiter, byte[] address, byte command, byte[] data)
        {
            List<byte> frame = new List<byte>();
            for (int i = 0; i < Preambles; i++)
                frame.Add(0xFF);
            // The checksum starts at the delimiter, so the preambles are left out of it.
            int start = frame.Count;
            frame.Add(delimiter);
            frame.AddRange(address);
            frame.Add(command);
            frame.Add((byte)data.Length);
            frame.AddRange(data);
            byte check = 0;
            for (int i = start; i < frame.Count; i++)
                check ^= frame[i];
            frame.Add(check);
            return frame.ToArray();
        }

        /// <summary>
        /// The data of a response to command (status bytes taken off); false when the frame is cut short,
        /// answers another command or fails its checksum.
        /// </summary>
        private static bool ReadResponse(byte[] buffer, int offset, byte command, out byte[] data, out byte firstAddressByte)
        {
            data = null;
            firstAddressByte = 0;
            int i = offset;
            // Any run of preambles is skipped; a buffer holding only 0xFF bytes returns false.
            while (i < buffer.Length && buffer[i] == 0xFF)
                i++;
            if (i >= buffer.Length)
                return false;
            int start = i;
            byte delimiter = buffer[i++];
            // Bit 7 of the delimiter selects a five-byte long address over a one-byte short one.
            int addressLength = (delimiter & 0x80) != 0 ? 5 : 1;
            // Makes sure the address, command and byte-count bytes all lie inside the buffer
            // before any of them is read.
            if (buffer.Length < i + addressLength + 4)
                return false;
            firstAddressByte = buffer[i];
            i += addressLength;
            if (buffer[i++] != command)
                return false;
            int count = buffer[i++];
            // The byte count includes the two status bytes, so a count below 2 is rejected; the
            // buffer must also hold count bytes plus the checksum.
            if (count < 2 || buffer.Length < i + count + 1)
                return false;
            byte check = 0;
            // The XOR of every byte from the delimiter through the last data byte must equal the
            // byte that follows.
            for (int k = start; k < i + count; k++)
                check ^= buffer[k];
            if (check != buffer[i + count])
                return false;
            data = new byte[count - 2];
            // Skips the two status bytes, so a count of 7 yields 5 data bytes.
            Array.Copy(buffer, i + 2, data, 0, count - 2);
            return true;
        }
    }
}
