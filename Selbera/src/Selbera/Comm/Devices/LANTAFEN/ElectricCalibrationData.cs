/*
 * Holds one channel's calibration record and converts it to and from bytes. Datagram writes the
 * current properties in a fixed order, and Parse reads that order back into a new instance,
 * returning null when the read fails. Calibration points and actual readings are stored as
 * parallel arrays whose length is the point count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Common;

namespace Selbera.Comm.Devices.LANTAFEN
{
    public class ElectricCalibrationData
    {
        private byte[] Data;

        private ushort _Channel = 0;
        public ushort Channel
        {
            get { return _Channel; }
            set
            {
                _Channel = value;
            }
        }

        private CalScanFunction _Function = CalScanFunction.ADC;
        public CalScanFunction Function
        {
            get { return _Function; }
            set
            {
                _Function = value;
            }
        }

        private byte _Range = 0;
        public byte Range
        {
            get { return _Range; }
            set
            {
                _Range = value;
            }
        }

        private RoleType type = RoleType.F;
        public RoleType Type
        {
            get { return type; }
            set
            {
                type = value;
            }
        }

        private ushort _unitID = 0;
        public ushort UnitID
        {
            get { return _unitID; }
            set
            {
                _unitID = value;
            }
        }

        public byte CalPointCount
        {
            // Cast to a byte because Datagram writes the count in a single byte; only the low
            // eight bits of the length are kept.
            get { return (byte)CalPoints.Length; }
        }

        private double[] _calPoints = new double[] { };
        public double[] CalPoints
        {
            get { return _calPoints; }
            set
            {
                // Null is ignored and keeps the previous array; any other array is copied. The
                // getter returns the stored array, so element writes through it change this
                // instance.
                if (value != null)
                {
                    _calPoints = new double[value.Length];
                    Array.Copy(value, _calPoints, value.Length);
                }
            }
        }

        private double[] _actuals = new double[] { };
        public double[] Actuals
        {
            get { return _actuals; }
            set
            {
                if (value != null)
                {
                    _actuals = new double[value.Length];
                    Array.Copy(value, _actuals, value.Length);
                }
            }
        }

        private DateTime _date = new DateTime();
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
            }
        }

        /// <summary>
        /// Order: channel in host byte order, function, range, Type's name as ASCII, UnitID high
        /// byte first, point count, every CalPoint and then every Actual as 8-byte doubles, then
        /// year high byte first, month and day. Actuals needs at least CalPointCount entries. Two
        /// points and a one-letter type give 2+1+1+1+2+1+16+16+4 = 44 bytes.
        /// </summary>
        public byte[] Datagram
        {
            get
            {
                List<byte> temp = new List<byte>();
                temp.AddRange(BitConverter.GetBytes(Channel));
                temp.Add((byte)Function);
                temp.Add(Range);
                temp.AddRange(System.Text.Encoding.ASCII.GetBytes(Type.ToString()));
                temp.Add((byte)(UnitID >> 8));
                temp.Add((byte)UnitID);
                temp.Add(CalPointCount);
                for (int index = 0; index < CalPointCount; index++)
                {
                    byte[] actualb = BitConverter.GetBytes(CalPoints[index]);
                    temp.AddRange(actualb);
                }
                for (int index = 0; index < CalPointCount; index++)
                {
                    byte[] actualb = BitConverter.GetBytes(Actuals[index]);
                    temp.AddRange(actualb);
                }
                temp.Add((byte)(Date.Year >> 8));
                temp.Add((byte)Date.Year);
                temp.Add((byte)Date.Month);
                temp.Add((byte)Date.Day);
                return temp.ToArray();
            }
        }

        public ElectricCalibrationData()
        {
        }

        public ElectricCalibrationData(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// Expects exactly one type byte at offset 4. Any exception, such as from a too-short array
        /// or an invalid date, yields null.
        /// </summary>
        public static ElectricCalibrationData Parse(byte[] datagram)
        {
            try
            {
                ElectricCalibrationData data = new ElectricCalibrationData();
                data.Channel = BitConverter.ToUInt16(datagram, 0);
                data.Function = (CalScanFunction)datagram[2];
                data.Range = datagram[3];
                string typeStr = System.Text.Encoding.Default.GetString(new byte[] { datagram[4] });
                // An unknown type letter keeps the default F rather than failing the parse.
                try
                {
                    data.Type = (RoleType)Enum.Parse(typeof(RoleType), typeStr);
                }
                catch { }
                // Big-endian: bytes 0x01, 0x02 give 258.
                data.UnitID = (ushort)((datagram[5] << 8) | datagram[6]);
                int caliptCount = datagram[7];
                // The setters size both arrays to the count; the loops below fill them through the
                // getters.
                data.CalPoints = new double[caliptCount];
                data.Actuals = new double[caliptCount];
                // With n points the actuals start at 8+8n and the date at 8+16n, for example at
                // byte 40 when n = 2.
                int startByte = 8;
                for (int i = 0; i < caliptCount; i++)
                {
                    double calpoint = BitConverter.ToDouble(datagram, startByte);
                    data.CalPoints[i] = calpoint;
                    startByte += 8;
                }
                for (int i = 0; i < caliptCount; i++)
                {
                    double actual = BitConverter.ToDouble(datagram, startByte);
                    data.Actuals[i] = actual;
                    startByte += 8;
                }
                // A month or day of 0 throws here, and the outer catch turns that into a null
                // result.
                data.Date = new DateTime(datagram[startByte] << 8 | datagram[startByte + 1], datagram[startByte + 2], datagram[startByte + 3]);
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
