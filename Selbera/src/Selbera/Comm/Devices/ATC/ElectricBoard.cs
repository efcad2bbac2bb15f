/*
 * Talks to the electric board over a network address and port or over a serial port, building on
 * CPPIBaseDevice. Each public command goes through OnExecute, or ExetuteNonQuery for the sensor
 * write, with a numeric command code and optional request bytes. Read commands add a lambda that
 * turns the reply payload into a typed value and returns false when the payload is empty, too
 * short or unparsable. Every constructor lets the base set up the link and then calls
 * ConstructDefaultInfo, which sets the serial defaults, timeouts, retry span, address and control
 * values. SetMeasureItem and GetMeasureItem share the same four two-byte slots, and
 * SetSmartSensorInfo checks its write by calling GetSmartSensorInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using System.Net;
using Selbera.Domain.DataProcessing;
using System.Threading;
using Selbera.Comm.Devices.ATC.Data;
using System.IO.Ports;
using Selbera.Comm.Devices.PCB.Data;
using AllMeasureValueItem = Selbera.Comm.Devices.ATC.Data.AllMeasureValueItem;

namespace Selbera.Comm.Devices.ATC
{
    public partial class ElectricBoard : CPPIBaseDevice
    {
        #region Construction

        /// <summary>
        /// Each constructor passes the connection details to the base and then calls
        /// ConstructDefaultInfo. A derived constructor body runs after the base constructor, so the
        /// values set there override anything the base assigned.
        /// </summary>
        public ElectricBoard(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo(); 
        }

        public ElectricBoard(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            ConstructDefaultInfo(); 
        }

        public ElectricBoard(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();            
        }

        /// <summary>
        /// With only a port name, the base gets 9600 baud, 8 data bits, two stop bits and no
        /// parity. These are the same settings ConstructDefaultInfo then registers as the device
        /// default.
        /// </summary>
        public ElectricBoard(string serialPortName) :
            base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None))
        {
            ConstructDefaultInfo();
        }

        public ElectricBoard(CommSettings settings) : base(settings)
        {
            ConstructDefaultInfo();
        }

        public ElectricBoard(ICommClient commInstance) : base(commInstance)
        {
            ConstructDefaultInfo(); 
        }

        private void ConstructDefaultInfo()
        {
            //“波特率：9600bps”，“校验位：无”，“位数：8”，“停止位：2”

            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 9600, 8, StopBits.Two, Parity.None));                   

            Name = "T01-ElectricBoard";            
            // A new iPolicy replaces whatever policy the base created, so this instance ends up
            // with RequestTimeOut 500 and ReceiveIdleTimeOut 50.
            Policy = new iPolicy();
            Policy.RequestTimeOut = 500;
            Policy.ReceiveIdleTimeOut = 50;

            // Address and Control are set to 0x01 and 0x02 for every instance. A caller that needs
            // other values must set the properties after construction.
            Address = 0x01;
            Control = 0x02;

            RetryTimeSpan = 50;
        }

        #endregion


        #region ElectricBoard's commands

        /// <summary>
        /// Get the device type
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDeviceType()
        {
            // The string getters share one pattern. The reply is decoded as ASCII and NUL
            // characters are removed so zero padding disappears. An empty result makes the lambda
            // report failure. Their read codes are 0x02, 0x04, 0x06, 0x08, 0x0A and 0x0C.
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0","");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x02);
            
        }

        /// <summary>
        /// Get SN
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetSerialNumber()
        {
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x04);
        }

        /// <summary>
        /// Sets the sn.
        /// </summary>
        /// <param name="sn">The sn.</param>
        public iResponse SetSerialNumber(string sn)
        {
            // The text is ASCII-encoded as is, with no length limit or padding here, and
            // Encoding.ASCII turns non-ASCII characters into '?'. The write code 0x05 is one above
            // the read code 0x04.
            Encoding asc = Encoding.ASCII;
            byte[] data = asc.GetBytes(sn);
            return OnExecute(0x05, data);
        }

        /// <summary>
        /// Get the firmware version
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetFirmwareVersion()
        {
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x06);
        }

        /// <summary>
        /// Get the hardware version
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHardwareVersion()
        {
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x08);
        }

        /// <summary>
        /// Get the label
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLable()
        {
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x0A);
        }

        /// <summary>
        /// Get the copyright information
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetCopyrightInformation()
        {
            return OnExecute<string>((byte[] returnvalue, out string result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (string.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x0C);
        }

        /// <summary>
        /// Sets the copyright information.
        /// </summary>
        /// <param name="info">The info.</param>
        public iResponse SetCopyrightInformation(string info)
        {
            // Uses the same encoding as SetSerialNumber and sends command 0x0D, one above the read
            // code 0x0C.
            Encoding asc = Encoding.ASCII;
            byte[] data = asc.GetBytes(info);
            return OnExecute(0x0D, data);
        }

        /// <summary>
        /// Get the production date
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetProductionDate()
        {
            return OnExecute<DateTime>((byte[] returnvalue, out DateTime result) =>
            {
                result = DateTime.MinValue;
                // Reply layout: bytes 0–1 hold the year with byte 0 as the high byte, byte 2 the
                // month and byte 3 the day. The parts are joined as year-month-day text and parsed
                // with DateTime.TryParse. An empty reply or an unparsable combination leaves
                // DateTime.MinValue and reports false.
                if (returnvalue.Length != 0)
                {
                    // The two bytes are swapped before BitConverter.ToInt16. On a little-endian
                    // host, reply bytes 0x01,0x02 give 0x0102 = 258.
                    byte[] year = new byte[2] { returnvalue[1], returnvalue[0] };
                    int yearValue = BitConverter.ToInt16(year, 0);
                    int monthValue = returnvalue[2];
                    int dayValue = returnvalue[3];
                    if (DateTime.TryParse(yearValue + "-" + monthValue + "-" + dayValue, out result))
                    {
                        return true;
                    }
                }
                return false;
            }, 0x0E);            
        }

        /// <summary>
        /// Sets the production date.
        /// </summary>
        /// <param name="date">The date.</param>
        public iResponse SetProductionDate(DateTime date)
        {
            return new iResponse();
        }

        /// <summary>
        /// Gets the manufacture date.
        /// </summary>
        public iResponse<DateTime> GetManufactureDate()
        {
            return new iResponse<DateTime>(new List<iResult>(), DateTime.Now);
        }

        /// <summary>
        /// Sets the manufacture date.
        /// </summary>
        /// <param name="dt">The date.</param>
        public iResponse SetManufactureDate(DateTime dt)
        {
            return new iResponse();
        }

        /// <summary>
        /// Sets the measure item.
        /// </summary>
        /// <param name="item1">The item1.</param>
        /// <param name="item2">The item2.</param>
        /// <param name="item3">The item3.</param>
        /// <param name="item4">The item4.</param>
        public iResponse SetMeasureItem(MeasureItem item1, MeasureItem item2, MeasureItem item3, MeasureItem item4)
        {
            // Each item becomes its 16-bit value, and the two BitConverter bytes are swapped. On a
            // little-endian host an item of 0x0102 is sent as 0x01,0x02. The four items fill the
            // eight-byte payload for command 0x022A in argument order.
            byte[] data0 = BitConverter.GetBytes(Convert.ToUInt16(item1));
            byte[] data1 = BitConverter.GetBytes(Convert.ToUInt16(item2));
            byte[] data2 = BitConverter.GetBytes(Convert.ToUInt16(item3));
            byte[] data3 = BitConverter.GetBytes(Convert.ToUInt16(item4));
            byte[] requestData = new byte[8] { data0[1], data0[0],
                                                    data1[1], data1[0],
                                                    data2[1], data2[0],
                                                    data3[1], data3[0] };
            return OnExecute(0x022A, requestData);
        }

        /// <summary>
        /// Gets the measure item.
        /// </summary>
        /// <returns></returns>
        public iResponse<List<MeasureItem>> GetMeasureItem()
        {
            // Reads the four items from command 0x022E as two-byte values at offsets 0, 2, 4 and
            // 6, the order SetMeasureItem sends them. Any non-empty reply counts as success, and
            // numbers that are not enum members are still cast to MeasureItem.
            return OnExecute<List<MeasureItem>>((byte[] returnValue, out List<MeasureItem> result) =>
            {
                result = new List<MeasureItem>();
                if (returnValue.Length != 0)
                {
                    result.Add((MeasureItem)DataConverter.ToUInt16(returnValue, 0, false));
                    result.Add((MeasureItem)DataConverter.ToUInt16(returnValue, 2, false));
                    result.Add((MeasureItem)DataConverter.ToUInt16(returnValue, 4, false));
                    result.Add((MeasureItem)DataConverter.ToUInt16(returnValue, 6, false));
                    return true;
                }
                return false;
            }, 0x022E);
        }

        /// <summary>
        /// Gets the measure value.
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetMeasureValue()
        {
            // Sends command 0x0228 with two zero bytes. The first four reply bytes are read as a
            // single-precision value and widened to double. An empty reply leaves NaN and reports
            // false.
            return OnExecute<double>((byte[] returnValue, out double result) =>
            {
                result = double.NaN;
                if (returnValue.Length != 0)
                {
                    result = DataConverter.ToSingle(returnValue, 0, false);                    
                    return true;                    
                }
                return false;
            }, 0x0228, new byte[2] { 0x0, 0x0 });
        }

        /// <summary>
        /// Measures the item zero.
        /// </summary>
        /// <param name="item">The item.</param>
        public iResponse MeasureItemZero(MeasureItem item)
        {
            // Unlike SetMeasureItem, this uses the signed 16-bit conversion. The payload is the
            // item's two bytes swapped as in SetMeasureItem, followed by a trailing 0x00, sent as
            // command 0x0229.
            byte[] data0 = BitConverter.GetBytes(Convert.ToInt16(item));
            byte[] requestData = new byte[3] { data0[1], data0[0], 0x00 };
            return OnExecute(0x0229, requestData);
        }

        /// <summary>
        /// Gets all measure value.
        /// </summary>
        /// <returns></returns>
        public iResponse<AllMeasureValueItem> GetAllMeasureValue()
        {
            // Command 0x022B with payload 0x00,0x01 returns a fixed layout. Byte 0 is the state,
            // and four-byte values start at offsets 1 through 37 in steps of 4. A 32-bit sampling
            // time sits at 41, with further values at 49 and 53. The last field ends at byte 56,
            // so a reply under 57 bytes returns a default item and false.
            return OnExecute<AllMeasureValueItem>((byte[] returnValue, out AllMeasureValueItem result) =>
            {
                result = new AllMeasureValueItem();
                if (returnValue.Length >= 57)
                {
                    result.State = returnValue[0];                    
                    result.Ch1FinalValue = DataConverter.ToSingle(returnValue, 1, false);
                    result.Ch1OriginalValue = DataConverter.ToSingle(returnValue, 5, false);
                    result.Ch2FinalValue = DataConverter.ToSingle(returnValue, 9, false);
                    result.Ch2OriginalValue = DataConverter.ToSingle(returnValue, 13, false);
                    result.CoolEnd1FinalValue = DataConverter.ToSingle(returnValue, 17, false);
                    result.CoolEnd1OriginalValue = DataConverter.ToSingle(returnValue, 21, false);
                    result.CoolEnd2FinalValue = DataConverter.ToSingle(returnValue, 25, false);
                    result.CoolEnd2OriginalValue = DataConverter.ToSingle(returnValue, 29, false);
                    result.ExtRefFinalValue = DataConverter.ToSingle(returnValue, 33, false);
                    result.ExtRefOriginalValue = DataConverter.ToSingle(returnValue, 37, false);
                    result.ExtRefSamplingTime = DataConverter.ToInt32(returnValue, 41, false);
                    result.S24V = DataConverter.ToSingle(returnValue, 49, false);
                    result.BoardTemperature = DataConverter.ToSingle(returnValue, 53, false);

                    return true;
                }
                return false;
            }, 0x022B, new byte[2] { 0x0, 0x01 });
        }

        /// <summary>
        /// Set R0 for RTD
        /// </summary>
        /// <param name="item"> Ch1/Ch2 corresponding to orange/green interface.</param>
        /// <param name="r0"> (O) R0 from factroy; (1 - 65535) R0 from user; 0 set 10ohm; > 65535 delete user setting R0.</param>
        public iResponse SetRTDR0(byte item, double r0)
        {
            // The payload is the channel byte followed by the four bytes BitConverter gives for r0
            // narrowed to float, kept in BitConverter's order. It is sent as command 0x022C.
            byte[] data = BitConverter.GetBytes((float)r0);
            return OnExecute(0x022C, new byte[5] { item, data[0], data[1], data[2], data[3] });
        }


        /// <summary>
        /// Get R0 for RTD
        /// </summary>
        /// <returns> R0 values</returns>
        public iResponse<RTDR0Item> GetRTDR0()
        {
            // Needs at least 16 bytes. Factory R0 for channels 1 and 2 sits at offsets 0 and 4,
            // and user R0 for channels 1 and 2 at 8 and 12. A shorter reply returns an empty
            // RTDR0Item and false.
            return OnExecute<RTDR0Item>((byte[] returnValue, out RTDR0Item result) =>
            {
                result = new RTDR0Item();
                if (returnValue.Length >= 16)
                {
                    result.Ch1FactoryR0 = DataConverter.ToSingle(returnValue, 0, false);
                    result.Ch2FactoryR0 = DataConverter.ToSingle(returnValue, 4, false);
                    result.Ch1UserR0 = DataConverter.ToSingle(returnValue, 8, false);
                    result.Ch2UserR0 = DataConverter.ToSingle(returnValue, 12, false);

                    return true;
                }
                return false;
            }, 0x022D);
        }

        /// <summary>
        /// Sets the smart sensor info.
        /// </summary>
        /// <param name="info">The info.</param>
        public iResponse SetSmartSensorInfo(SmartReferenceSensorInfo info)
        {
            // The payload is the address as two bytes, then the version bytes, 14 zero bytes and
            // the datagram as given. It goes out through ExetuteNonQuery with command 0x02C9, and
            // the single iResult is kept for the returned response.
            List<byte> requestData = new List<byte>();
            byte[] addres = DataConverter.GetBytes((UInt16)info.Address, false);
            requestData.AddRange(addres);
            byte[] version = DataConverter.GetBytes(info.Version, false);
            requestData.AddRange(version);
            byte[] eepromName = new byte[14];
            requestData.AddRange(eepromName);
            requestData.AddRange(info.Datagram);
            List<iResult> exeResults = new List<iResult>();
            iResult result = ExetuteNonQuery(0x02C9, requestData.ToArray());
            exeResults.Add(result);
            // Waits one second after the write, then reads the info back with GetSmartSensorInfo
            // and compares it using info.Equals. On a mismatch the response carries the write
            // result together with error code Fault5000.
            Thread.Sleep(1000);
            SmartReferenceSensorInfo readInfo = GetSmartSensorInfo().Result;
            if (!info.Equals(readInfo))
            {                
                iErrorCode errorCode = new iErrorCode("Fault5000");                
                return new iResponse(exeResults, errorCode);
            }
            return new iResponse(exeResults);
        }

        /// <summary>
        /// Gets the smart sensor info.
        /// </summary>
        /// <returns></returns>
        public iResponse<SmartReferenceSensorInfo> GetSmartSensorInfo()
        {
            // The read request is a start address of 0 and a length of 149, each as two bytes,
            // sent with command 0x02CA. SmartReferenceSensorInfo.TryParse builds the result from
            // the reply, with 1 as its second argument, and its return value decides success.
            List<Byte> requestData = new List<Byte>();

            byte[] beginAddress = DataConverter.GetBytes(Convert.ToUInt16(0x0), false);
            byte[] length = DataConverter.GetBytes(Convert.ToUInt16(149), false);
            requestData.AddRange(beginAddress);
            requestData.AddRange(length);
            return OnExecute<SmartReferenceSensorInfo>((byte[] returnValue, out SmartReferenceSensorInfo info) =>
            {
                info = new SmartReferenceSensorInfo();
                if (SmartReferenceSensorInfo.TryParse(returnValue, 1, out info))
                {
                    return true;
                }
                return false;
            }, 0x02CA, requestData.ToArray());
        }
        #endregion

        /// <summary>
        /// Sends command 0x0242 with payload 0x08,0x00,0x00,0x00 as a presence check. It reports
        /// true only when the response's IsCorrect is set.
        /// </summary>
        public override bool IsExist()
        {
            Byte[] requestData = new Byte[4] { 0x08, 0x0, 0x0, 0x0 };
            iResponse result = OnExecute(0x0242, requestData);
            if (result.IsCorrect) return true;
            return false;
        }

        /// <summary>
        /// Returns the Name property without sending a command. It is "T01-ElectricBoard" from
        /// ConstructDefaultInfo unless changed later.
        /// </summary>
        public override string GetName()
        {
            return Name;
        }

        /// <summary>
        /// Returns the stored SN property without querying the board. GetSerialNumber is the call
        /// that reads the serial number from the device.
        /// </summary>
        public override string GetSN()
        {
            return SN;
        }
    }
}
