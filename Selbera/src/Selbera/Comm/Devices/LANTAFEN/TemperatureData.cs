/*
 * Decodes a device status and measurement frame. ElectricalData keeps the raw bytes: its
 * constructor splits out the error word and four box-state bytes into ERR and BoxState objects,
 * and the other properties decode from the array on each access. MeasurementDatas walks a
 * variable-length record area between a 14-byte header and a trailing 8-byte tick count, producing
 * MeasurementData items whose optional fields are chosen by a flag byte. ERR and BoxState turn
 * bits into named booleans, and GetErr joins ERR's set flags into one message.
 */
using System;
using System.Collections.Generic;
using Selbera.Domain.DataProcessing;

namespace Selbera.Comm.Devices.LANTAFEN
{
    public class ElectricalData
    {
        private byte[] Data;

        /// <summary>
        /// The frame must be at least 10 bytes or indexing throws here. Bytes 0–3 are passed in
        /// reverse, so ERR sees frame byte 3 as its Data[0]. Box 1 comes from byte 9, down to box 4
        /// at byte 6.
        /// </summary>
        public ElectricalData(byte[] data)
        {
            this.Data = data;
            Error = new ERR(new byte[] { this.Data[3], this.Data[2], this.Data[1], this.Data[0] });
            Box1State = new BoxState(this.Data[9]);
            Box2State = new BoxState(this.Data[8]);
            Box3State = new BoxState(this.Data[7]);
            Box4State = new BoxState(this.Data[6]);
        }

        public ERR Error { get; set; }

        public bool IsBoxError
        {
            get
            {
                // True when the 16-bit value at bytes 4–5 is nonzero; byte order does not affect
                // that test.
                return DataConverter.ToUInt16(Data, 4, false) > 0;
            }
        }

        public BoxState Box1State { get; set; }
        public BoxState Box2State { get; set; }
        public BoxState Box3State { get; set; }
        public BoxState Box4State { get; set; }

        public bool DataIsRead
        {
            get
            {
                // Byte 10 is a read flag; a frame too short to contain it counts as not read.
                if (Data != null && Data.Length >= 11)
                {
                    byte isRead = Data[10];
                    return isRead != 0;
                }
                else
                    return false;
            }
        }

        public UInt16 ScanChannelNumber
        {
            get
            {
                if (Data != null && Data.Length >= 13)
                {
                    // Bytes 11–12 are reversed before BitConverter, which on a little-endian host
                    // reads them most significant first: 0x01, 0x2C gives 300.
                    byte[] _data = DataConverter.ByteReverse(Data, 11, 2);
                    return BitConverter.ToUInt16(_data, 0);
                }
                else
                    return 0;
            }
        }

        public byte DataCount
        {
            get
            {
                // Byte 13 is used only when DataIsRead is set; otherwise the count is 0.
                if (DataIsRead && Data.Length >= 14)
                {
                    return Data[13];
                }
                else
                    return 0;
            }
        }

        public List<MeasurementData> MeasurementDatas
        {
            get
            {
                // Returns null when DataCount is 0. Otherwise the number of records comes from the
                // payload length, not from DataCount: records are read until the area between byte
                // 14 and the last 8 bytes is used up, so that area must hold whole records.
                if (DataCount > 0 && Data.Length >= 13)
                {
                    List<MeasurementData> datas = new List<MeasurementData>();
                    // Excludes the 14 header bytes and the 8-byte tick count at the end; a 72-byte
                    // frame gives a 50-byte record area.
                    int len = Data.Length - 14 - 8;
                    byte[] datalist = new byte[len];
                    Array.Copy(Data, 14, datalist, 0, len);
                    while (datalist.Length != 0)
                    {
                        int indlist = 0;
                        MeasurementData data = new MeasurementData();
                        // Only the first record carries a 2-byte channel number, and later records
                        // reuse it. The first record is therefore 18 bytes and each later one 16,
                        // so 50 bytes is 18+16+16, or three records.
                        if (datas.Count > 0)
                        {
                            data.ChannelNumber = datas[0].ChannelNumber;
                        }
                        else
                        {
                            byte[] _channel = DataConverter.ByteReverse(datalist, indlist, 2);
                            data.ChannelNumber = BitConverter.ToUInt16(_channel, 0);
                            indlist += 2;
                        }
                        // Each optional field has its own bit in the flag byte, so several can be
                        // set per record.
                        data.IsHaveColdEnd = (datalist[indlist] & 2) != 0;
                        data.IsHaveSuper = (datalist[indlist] & 8) != 0;
                        data.IsHaveSwitch = (datalist[indlist] & 64) != 0;
                        indlist += 1;
                        data.Range = datalist[indlist];
                        indlist += 1;
                        // The 8-byte measurement is reversed before conversion, like the other
                        // multi-byte fields.
                        byte[] temp = DataConverter.ByteReverse(datalist, indlist, 8);
                        indlist += 8;
                        // These three patterns are the IEEE 754 encodings of positive infinity,
                        // negative infinity and NaN, mapped to the framework constants.
                        if (temp[7] == 0x7F && temp[6] == 0xF0 && temp[5] == 0x00 && temp[4] == 0x00 && temp[3] == 0x00 && temp[2] == 0x00 && temp[1] == 0x00 && temp[0] == 0x00)
                            data.Measurement = double.PositiveInfinity;
                        else if (temp[7] == 0xFF && temp[6] == 0xF0 && temp[5] == 0x00 && temp[4] == 0x00 && temp[3] == 0x00 && temp[2] == 0x00 && temp[1] == 0x00 && temp[0] == 0x00)
                            data.Measurement = double.NegativeInfinity;
                        else if (temp[7] == 0xFF && temp[6] == 0xF8 && temp[5] == 0x00 && temp[4] == 0x00 && temp[3] == 0x00 && temp[2] == 0x00 && temp[1] == 0x00 && temp[0] == 0x00)
                            data.Measurement = double.NaN;
                        else
                            data.Measurement = BitConverter.ToDouble(temp, 0);
                        // The 4-byte slot after the measurement is always consumed. It holds a
                        // float cold-end value or a 32-bit AD reading depending on the flags; if
                        // both flags are set, both are read from the same bytes.
                        if (data.IsHaveColdEnd)
                        {
                            data.ColdEnd = DataConverter.ToSingle(datalist, indlist, false);
                        }
                        if (data.IsHaveSuper)
                        {
                            data.AD = DataConverter.ToInt32(datalist, indlist, false);
                        }
                        indlist += 4;
                        // The 2-byte switch slot is likewise always skipped, whether or not its
                        // flag is set.
                        if (data.IsHaveSwitch)
                        {
                            data.Switch = DataConverter.ToUInt16(datalist, indlist, false);
                        }
                        indlist += 2;
                        datas.Add(data);
                        // The unread tail is copied into a new array so the next record starts at
                        // index 0; an empty tail ends the loop.
                        int rlen = datalist.Length - indlist;
                        if (rlen > 0)
                        {
                            byte[] rdata = new byte[rlen];
                            Array.Copy(datalist, indlist, rdata, 0, rlen);
                            datalist = rdata;
                        }
                        else
                        {
                            datalist = new byte[] { };
                        }
                    }
                    return datas;
                }
                else
                    return null;
            }
        }

        public TimeSpan TimeSpan
        {
            get
            {
                if (DataCount > 0 && Data.Length >= 13)
                {
                    // The last 8 bytes, reversed, are a tick count in 100 ns units; with no data
                    // the span is zero.
                    byte[] _data = DataConverter.ByteReverse(Data, Data.Length - 8, 8);
                    return TimeSpan.FromTicks(BitConverter.ToInt64(_data, 0));
                }
                else
                    return TimeSpan.FromTicks(0);
            }
        }
    }

    /// <summary>
    /// Holds the four error bytes in the order ElectricalData passes them; the flags read only
    /// Data[0] and Data[1].
    /// </summary>
    public class ERR
    {
        private byte[] Data;

        public ERR(byte[] data)
        {
            Data = data;
        }

        public bool ERR_NONE
        {
            get
            {
                // True only when all four bytes are zero, whatever their order.
                return DataConverter.ToUInt32(Data, 0, false) == 0;
            }
        }

        /// <summary>
        /// Each bit of Data[0] (0x01 to 0x80) and then of Data[1] (0x01 to 0x80) maps to one flag,
        /// in the order of the properties below.
        /// </summary>
        public bool ERR_SENSOR
        {
            get
            {
                return (Data[0] & 0x01) > 0;
            }
        }

        public bool ERR_ADC_HW
        {
            get
            {
                return (Data[0] & 0x02) > 0;
            }
        }

        public bool ERR_ADC_TO
        {
            get
            {
                return (Data[0] & 0x04) > 0;
            }
        }

        public bool ERR_MEM_FULL
        {
            get
            {
                return (Data[0] & 0x08) > 0;
            }
        }

        public bool ERR_MOD_FAIL
        {
            get
            {
                return (Data[0] & 0x10) > 0;
            }
        }

        public bool ERR_LINE_FREQ
        {
            get
            {
                return (Data[0] & 0x20) > 0;
            }
        }

        public bool ERR_MOD_RST_FAIL
        {
            get
            {
                return (Data[0] & 0x40) > 0;
            }
        }

        public bool ERR_MOD_STA_CHANGE
        {
            get
            {
                return (Data[0] & 0x80) > 0;
            }
        }

        public bool ERR_MOD_RST_1st_FAIL
        {
            get
            {
                return (Data[1] & 0x01) > 0;
            }
        }

        public bool ERR_MOD_COMPONENT_FAIL
        {
            get
            {
                return (Data[1] & 0x02) > 0;
            }
        }

        public bool ERR_MOD_ERR
        {
            get
            {
                return (Data[1] & 0x04) > 0;
            }
        }

        public bool ERR_MOD_AD_NO_INT
        {
            get
            {
                return (Data[1] & 0x08) > 0;
            }
        }

        public bool ERR_MOD_AD_REPEAT
        {
            get
            {
                return (Data[1] & 0x10) > 0;
            }
        }

        public bool ERR_MOD_OHM_OVERFLOW
        {
            get
            {
                return (Data[1] & 0x20) > 0;
            }
        }

        public bool ERR_ABORT
        {
            get
            {
                return (Data[1] & 0x40) > 0;
            }
        }

        public bool ERR_ASSERT
        {
            get
            {
                return (Data[1] & 0x80) > 0;
            }
        }

        public string GetErr()
        {
            // Collects the message of each set flag in fixed order and joins them with ";". For
            // example, Data[0] = 0x03 gives "Sensor fault;Adc error (stop)". If only bits in
            // Data[2] or Data[3] are set, no flag matches and the result is an empty string, the
            // same as when there is no error.
            if (ERR_NONE == false)
            {
                List<string> errlist = new List<string>();
                if (ERR_SENSOR)
                {
                    errlist.Add("Sensor fault");
                }
                if (ERR_ADC_HW)
                {
                    errlist.Add("Adc error (stop)");
                }
                if (ERR_ADC_TO)
                {
                    errlist.Add(" Adc timout (stop)");
                }
                if (ERR_MEM_FULL)
                {
                    errlist.Add("memoy is full");
                }
                if (ERR_MOD_FAIL)
                {
                    errlist.Add("Module communication failed");
                }
                if (ERR_LINE_FREQ)
                {
                    errlist.Add("line freq failed (cause inaccurate readings)");
                }
                if (ERR_MOD_RST_FAIL)
                {
                    errlist.Add("module reset failed (stop)");
                }
                if (ERR_MOD_STA_CHANGE)
                {
                    errlist.Add("module plugged in/out (stop)");
                }
                if (ERR_MOD_RST_1st_FAIL)
                {
                    errlist.Add("module reset failed at first try (for test)");
                }
                if (ERR_MOD_COMPONENT_FAIL)
                {
                    errlist.Add("component on module broken");
                }
                if (ERR_MOD_ERR)
                {
                    errlist.Add("module returns error after command sending");
                }
                if (ERR_MOD_AD_NO_INT)
                {
                    errlist.Add("ad on module is not inited  ");
                }
                if (ERR_MOD_AD_REPEAT)
                {
                    errlist.Add(" ad on module, the reading is repeated more than 20 times ");
                }
                if (ERR_MOD_OHM_OVERFLOW)
                {
                    errlist.Add("ad on module, NTC changes too much during short time");
                }
                if (ERR_ABORT)
                {
                    errlist.Add("User forces to abort sequence (block)");
                }
                if (ERR_ASSERT)
                {
                    errlist.Add("Assert");
                }
                return String.Join(";", errlist.ToArray());
            }
            else
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Decodes one box status byte: bits 0x01, 0x02, 0x04, 0x08 and 0x10 give Link, Communication,
    /// Initialization, Memory and RelayReset.
    /// </summary>
    public class BoxState
    {
        private byte Data;

        public bool Link
        {
            get
            {

                return (Data & 0x01) > 0;
            }
        }

        public bool Communication
        {
            get
            {

                return (Data & 0x02) > 0;
            }
        }

        public bool Initialization
        {
            get
            {

                return (Data & 0x04) > 0;
            }
        }

        public bool Memory
        {
            get
            {

                return (Data & 0x08) > 0;
            }
        }

        public bool RelayReset
        {
            get
            {

                return (Data & 0x10) > 0;
            }
        }

        public BoxState(byte data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// One decoded record from ElectricalData.MeasurementDatas. ColdEnd, AD and Switch stay at zero
    /// unless the matching IsHave flag was set.
    /// </summary>
    public class MeasurementData
    {
        /// <summary>
        /// For every record after the first, this is copied from the first record.
        /// </summary>
        public UInt16 ChannelNumber { get; set; }

        public bool IsHaveColdEnd { get; set; }

        public bool IsHaveSuper { get; set; }

        public bool IsHaveSwitch { get; set; }

        public byte Range { get; set; }

        public double Measurement { get; set; }

        public float ColdEnd { get; set; }

        /// <summary>
        /// Filled from a 32-bit value, so it always stays within the Int32 range.
        /// </summary>
        public Int64 AD { get; set; }

        public UInt16 Switch { get; set; }
    }
}
