using System;

namespace Selbera.Comm.Commander
{
    public enum CRCCoding
    {
        /// <summary>CRC-16/CCITT, poly 0x1021, start 0x0000 (XMODEM).</summary>
        CCITT,
        /// <summary>CRC-16/CCITT, poly 0x1021, start 0xFFFF.</summary>
        CCITTHander,
        /// <summary>As CCITT.</summary>
        CCITA_CRC16,
        /// <summary>As CCITT, the two result bytes swapped.</summary>
        LittleEndian,
        /// <summary>CRC-16/MODBUS, poly 0xA001 reflected, start 0xFFFF.</summary>
        Modbus,
        CRC16MODBUS,
        Crc16,
        CRC16,
        /// <summary>The two's complement of the byte sum, one byte.</summary>
        SUM_COMPLEMENT,
        /// <summary>The XOR of all bytes, one byte.</summary>
        XOR
    }

    /// <summary>
    /// Checksums of the device protocols, by coding.
    /// </summary>
    public class CRCEntity
    {
        private readonly CRCCoding _coding;

        public CRCEntity(CRCCoding coding)
        {
            _coding = coding;
        }

        /// <summary>
        /// CRC-16/CCITT (poly 0x1021); the start value is 0xFFFF for CCITTHander and 0 otherwise.
        /// </summary>
        public ushort SumCcitt(byte[] data)
        {
            ushort crc = _coding == CRCCoding.CCITTHander ? (ushort)0xFFFF : (ushort)0;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        /// <summary>
        /// CRC-16/MODBUS of the first length bytes.
        /// </summary>
        public static ushort CRCModBus(byte[] data, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(data, part, length);
            return (ushort)new CRCEntity(CRCCoding.Modbus).Sum(part);
        }

        /// <summary>
        /// The checksum of the entity's coding.
        /// </summary>
        public int Sum(byte[] data)
        {
            switch (_coding)
            {
                case CRCCoding.Modbus:
                case CRCCoding.CRC16MODBUS:
                case CRCCoding.Crc16:
                case CRCCoding.CRC16:
                    {
                        ushort crc = 0xFFFF;
                        foreach (byte b in data)
                        {
                            crc ^= b;
                            for (int i = 0; i < 8; i++)
                                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                        }
                        return crc;
                    }
                case CRCCoding.SUM_COMPLEMENT:
                    {
                        int sum = 0;
                        foreach (byte b in data)
                            sum += b;
                        return (byte)(~sum + 1);
                    }
                case CRCCoding.XOR:
                    {
                        byte x = 0;
                        foreach (byte b in data)
                            x ^= b;
                        return x;
                    }
                case CRCCoding.LittleEndian:
                    {
                        ushort crc = SumCcitt(data);
                        return (ushort)((crc << 8) | (crc >> 8));
                    }
                default:
                    return SumCcitt(data);
            }
        }
    }
}
