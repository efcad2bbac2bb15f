/*
 * Drives a temperature controller board over an IP or serial link by building byte payloads and
 * passing them, with a numeric command value, to the inherited OnExecute. Every constructor chains
 * to the matching base constructor and then calls ConstructDefaultInfo, so the default serial
 * settings, name, timing policy, address and control byte are set before any command is sent.
 * Run-mode, standby and temperature commands share the value 500 and are told apart by the first
 * payload byte. Queries pass a delegate that parses the reply bytes and reports whether parsing
 * succeeded. Calibration writers lay out variable-length tables followed by a date.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;
using UnitCollection = Selbera.Comm.Devices.PCB.UnitCollection;

namespace Selbera.Comm.Devices.ATC
{
    public class ControllerBoard : CPPIBaseDevice
    {
        #region .ctor

        public ControllerBoard(IPAddress ipaddress, int port, bool isConnectionOriented)
            : base(ipaddress, port, isConnectionOriented)
        {
            this.ConstructDefaultInfo();
        }

        public ControllerBoard(IPAddress ipaddress, int port)
            : base(ipaddress, port)
        {
            this.ConstructDefaultInfo();
        }

        public ControllerBoard(
            string serialPortName,
            int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            this.ConstructDefaultInfo();
        }


        /// <summary>
        /// This overload passes the board's default serial settings to the base constructor.
        /// ConstructDefaultInfo then registers the same settings again as the defaults.
        /// </summary>
        public ControllerBoard(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(
                true, // is hardware control
                true, // is buffer used 
                true, // rts/cts control
                9600, 8, StopBits.Two, Parity.None))
        {
            this.ConstructDefaultInfo();
        }

        public ControllerBoard(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }

        public ControllerBoard(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Runs last in every constructor, so it overwrites any Name, Policy, Address, Control or
        /// RetryTimeSpan the base constructor set. Changing a value here changes it for every
        /// construction path.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            base.SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(
                true, // is hardware control
                true, // is buffer used 
                true, // rts/cts control
                9600, 8, StopBits.Two, Parity.None));

            this.Name = "T01-ControllerBoard";
            this.Policy = new iPolicy();
            this.Policy.RequestTimeOut = 500;
            this.Policy.ReceiveIdleTimeOut = 50;

            this.Address = 0x01;
            this.Control = 0x02;
            this.RetryTimeSpan = 50;
        }

        #endregion

        #region Debug mode command.

        /// <summary>
        /// Sends command 6 with an empty payload. An empty reply makes the parser return false with
        /// an empty string. Any other reply is decoded as ASCII, byte for byte.
        /// </summary>
        public iResponse<string> GetVersion()
        {
            return this.OnExecute<string>(
                delegate(byte[] returnValue, out string result)
                {
                    if (returnValue.Length > 0 )
                    {
                        result = Encoding.ASCII.GetString(returnValue);
                        return true;
                    }
                    else
                    {
                        result = string.Empty;
                        return false;
                    }
                },
                (ushort)6,
                new byte[0]);
        }
        #endregion


        #region Runing mode command.

        /// <summary>
        /// Payload is 9 bytes: selector 0x01 followed by temperature and rate, each narrowed from
        /// double to a 4-byte float. Precision beyond float is lost before sending.
        /// </summary>
        public iResponse SetAutoControl(double temperature, double rate)
        {
            List<byte> list = new List<byte>();
            list.Add(0x01);
            list.AddRange(DataConverter.GetBytes((float)temperature));
            list.AddRange(DataConverter.GetBytes((float)rate));
            return this.OnExecute((ushort)500, list.ToArray());  
        }

        /// <summary>
        /// Uses selector 0x02 on the same command value as SetAutoControl, with dt inserted between
        /// temperature and rate, for 13 bytes in all.
        /// </summary>
        public iResponse SetHalfAutoControl(double temperature, double dt, double rate)
        {
            List<byte> list = new List<byte>();
            list.Add(0x02);
            list.AddRange(DataConverter.GetBytes((float)temperature));
            list.AddRange(DataConverter.GetBytes((float)dt));
            list.AddRange(DataConverter.GetBytes((float)rate));
            return this.OnExecute((ushort)500, list.ToArray());
        }

        /// <summary>
        /// Selector 0x03 followed by four floats gives a 17-byte payload. The argument order here
        /// is the order the values go on the wire.
        /// </summary>
        public iResponse SetManualControl(double upperTem, double lowerTem, double fanOutputValue, double fanOpenValue)
        {
            List<byte> list = new List<byte>();
            list.Add(0x03);
            list.AddRange(DataConverter.GetBytes((float)upperTem));
            list.AddRange(DataConverter.GetBytes((float)lowerTem));
            list.AddRange(DataConverter.GetBytes((float)fanOutputValue));
            list.AddRange(DataConverter.GetBytes((float)fanOpenValue));
            return this.OnExecute((ushort)500, list.ToArray());
        }

        /// <summary>
        /// Sends command 503 with selector 0x02 and the two values as floats, then parses a reply
        /// that must be at least 75 bytes long. A shorter reply makes the parser return false, and
        /// the result keeps its default fields.
        /// </summary>
        public iResponse<DeviceRunData> GetRunData(double tex, double dt)
        {
            List<byte> list = new List<byte>();
            list.Add(0x02);
            list.AddRange(DataConverter.GetBytes((float)tex));
            list.AddRange(DataConverter.GetBytes((float)dt));
            return this.OnExecute<DeviceRunData>(
                delegate(byte[] returnValue, out DeviceRunData result)
                {
                    result = new DeviceRunData();
                    // 75 bytes is the exact span read below: a 4-byte counter, three single bytes
                    // (offset 7), twelve floats (offset 55), a 4-byte gap (offset 59) and four
                    // more floats (offset 75). Extra trailing bytes are ignored.
                    if (returnValue.Length >= 75 )
                    {
                        int i = 0;
                        result.TickCounter = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.GroupInfo = returnValue[i]; i += 1;
                        result.ControlMode = returnValue[i]; i+= 1;
                        result.MeasureConfiguration = returnValue[i]; i+= 1;
                        result.Tint2 = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.Tint1 = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.Drint = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.Tex = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.DrExt = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.Tair = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.Atmos = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.OutL = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.OutH = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.OutF = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.AirValveState = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.FanSpeed = DataConverter.ToSingle(returnValue, i); i += 4;
                        // These four bytes are skipped and not stored, so Tint0 is read from
                        // offset 59.
                        i += 4;
                        result.Tint0 = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.DT0 = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.V = DataConverter.ToSingle(returnValue, i); i += 4;
                        result.I = DataConverter.ToSingle(returnValue, i); i += 4;
                        return true;
                    }
                    else return false;
                },
                (ushort)503,
                list.ToArray());
        }

        #endregion

        #region Standby mode command

        /// <summary>
        /// Standby is command 500 with a 5-byte payload of zeros. The leading zero acts as the
        /// selector alongside 0x01 to 0x03 used by the run-mode setters.
        /// </summary>
        public iResponse EntryStandbyMode()
        {
            return this.OnExecute((ushort)500, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 });
        }

        #endregion


        #region Set controller board system configuration.
        /// <summary>
        /// The index goes through as the single payload byte of command 518.
        /// </summary>
        public iResponse SetSystemConfig(byte index)
        {
            return this.OnExecute((ushort)518, new byte[] { index });
        }
        #endregion

        #region Set controller board temperature.
        public iResponse SetTemperature(Temperature temperature)
        {
            // Only the four bytes of the Celsius value are used, written in the same order as the
            // other senders; the other value is fixed, so this always sends a rate of the same encoded
            // bytes.
            byte[] data = DataConverter.GetBytes((float)temperature.ToUnit(TemperatureUnit.C).Value);
            // The resulting 9-byte layout matches SetAutoControl's: selector 0x01, then the
            // temperature float, then a second 4-byte field.
            return this.OnExecute(
                (ushort)500,
                new byte[]
                {
                    0x01,
                    data[0], data[1], data[2], data[3],
                    66, 72, 0, 0
                });
        }
        #endregion

        #region Write calibration data

        /// <summary>
        /// Writes command 543. The payload size depends on the lengths of the four lists, because
        /// every list is written in full no matter what CalPointCount says.
        /// </summary>
        public iResponse SetAxialCalibrationData(ControllerAxialCalData data)
        {
            List<byte> list = new List<byte>();
            // 测试模式
            if (data.DataType == TypeOfUse.Manufactor)
            {
                // "F"
                list.Add(0x46);
            }
            else
            {
                // "U"
                list.Add(0x55);
            }

            // The unit is looked up by its enum name in the PCB unit table, and that entry's value
            // is sent as two bytes.
            list.AddRange(DataConverter.GetBytes((ushort)UnitCollection.Units[data.Unit.ToString()].Value));
            list.AddRange(DataConverter.GetBytes((float)data.Optimization));
            list.AddRange(DataConverter.GetBytes((float)data.Tair));
            // 校准点数
            list.Add((byte)data.CalPointCount);
            // 校准设定温度值
            for (int i = 0; i < data.SetPointList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.SetPointList[i]));
            }

            // 校准温控仪读数
            for (int i = 0; i < data.DTCList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.DTCList[i]));
            }

            // 控温仪上限校正系数
            for (int i = 0; i < data.KhList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.KhList[i]));
            }

            // 控温仪下限校正系数
            for (int i = 0; i < data.KlList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.KlList[i]));
            }
            // The date ends the payload: the year as a two-byte ushort, then the month and the day
            // as one byte each. A calibration on 15 March 2023 sends 2023, 3 and 15.
            list.AddRange(DataConverter.GetBytes((ushort)data.CalDate.Year));
            list.Add((byte)data.CalDate.Month);
            list.Add((byte)data.CalDate.Day);
            return this.OnExecute((ushort)543, list.ToArray());
        }

        /// <summary>
        /// Same framing as the axial writer, but it sends command 540 and has no optimization or
        /// air-temperature floats. After the unit come the point count, the TRef and Tint lists in
        /// that order, and the date.
        /// </summary>
        public iResponse SetRefCalibrationData(ControllerRefCalData data)
        {
            List<byte> list = new List<byte>();
            // 测试模式
            if (data.DataType == TypeOfUse.Manufactor)
            {
                // "F"
                list.Add(0x46);
            }
            else
            {
                // "U"
                list.Add(0x55);
            }

            list.AddRange(DataConverter.GetBytes((ushort)UnitCollection.Units[data.Unit.ToString()].Value));
            // 校准点数
            list.Add((byte)data.CalPointCount);
            // 校准设定温度值
            for (int i = 0; i < data.TRefList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.TRefList[i]));
            }

            // 校准温控仪读数
            for (int i = 0; i < data.TintList.Count; i++)
            {
                list.AddRange(DataConverter.GetBytes((float)data.TintList[i]));
            }
            
            list.AddRange(DataConverter.GetBytes((ushort)data.CalDate.Year));
            list.Add((byte)data.CalDate.Month);
            list.Add((byte)data.CalDate.Day);
            return this.OnExecute((ushort)540, list.ToArray());
        }
        #endregion

        #region Device Interfaces

        /// <summary>
        /// Adds nothing beyond the base check; the override only delegates to it.
        /// </summary>
        public override bool IsExist()
        {
            return base.IsExist();
        }

        /// <summary>
        /// Returns the Name property, which ConstructDefaultInfo sets to the board's fixed
        /// identifier unless a caller changes it later.
        /// </summary>
        public override string GetName()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns SN as it stands. This class never assigns it.
        /// </summary>
        public override string GetSN()
        {
            return this.SN;
        }
        #endregion
    }
}
