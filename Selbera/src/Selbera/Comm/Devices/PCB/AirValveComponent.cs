/*
 * Drives an air valve and fan board through the CPPI base device. Every constructor picks a
 * transport and then calls ConstructDefaultInfo, which sets the default serial settings, timeouts,
 * address and ASCII encoding. Each command method builds a byte payload, usually a location byte
 * followed by a float from DataConverter.GetBytes(value, false), and passes it to OnExecute with a
 * command code. Read methods give OnExecute a lambda that decodes the reply bytes and returns
 * false when the reply is too short.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.Assistant;
using Selbera.Comm.Devices.Event;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.Tools.Data;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Commander.Event;
using AirValveTool = Selbera.Comm.Devices.PCB.Data.AirValveTool;

namespace Selbera.Comm.Devices.PCB
{
    public class AirValveComponent: CPPIBaseDevice
    {
        public AirValveComponent(IPAddress ipaddress, int port, bool isConnectionOriented)
            : base(ipaddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }
        public AirValveComponent(IPAddress ipaddress, int port)
            : base(ipaddress, port)
        {
            ConstructDefaultInfo();
        }
        ///<summary>
        ///串口构造
        ///</summary>
        public AirValveComponent(string serialPortName, int baudrate, int databits, System.IO.Ports.StopBits stopBits, System.IO.Ports.Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();

        }
        /// <summary>
        /// This constructor passes 9600 baud to the base, while ConstructDefaultInfo afterwards
        /// registers default settings at 115200 baud.
        /// </summary>
        public AirValveComponent(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 9600, 8, System.IO.Ports.StopBits.Two, System.IO.Ports.Parity.None))
        {
            ConstructDefaultInfo();
        }

        public AirValveComponent(CommSettings settings)
            : base(settings)
        {
            ConstructDefaultInfo();
        }
        public AirValveComponent(ICommClient commInstance)
            : base(commInstance)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Runs last in every constructor, after the base constructor has set up CommInstance. It
        /// edits Settings.Encoding and then passes the edited Settings back through
        /// SetCommSettings.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            base.SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(
                true, true, true, 115200, 8, System.IO.Ports.StopBits.Two,
                System.IO.Ports.Parity.None));
            this.Name = "UTC-AirValveComponent";
            this.Policy = new Selbera.Comm.Commander.iPolicy();
            this.Policy.RequestTimeOut = 500;
            this.Policy.ReceiveIdleTimeOut = 50;
            this.Address = (byte)0xff;
            this.Control = (byte)0x02;
            this.RetryTimeSpan = 50;
            this.CommInstance.Settings.Encoding = Encoding.ASCII;
            this.CommInstance.SetCommSettings(this.CommInstance.Settings);
        }


        /// <summary>
        /// Reports the device as present without sending any query.
        /// </summary>
        public override bool IsExist()
        {
            return true;
        }


        public iResponse<byte> GetControlState()
        {
            // Succeeds with the first reply byte. An empty reply gives 0 and false.
            AnalyseReturnValueHandler_Byte<byte> analyser = (returnvalue, out result) =>
            {
                result = 0;
                if (returnvalue.Length > 0)
                {
                    result =  returnvalue[0];
                    return true;
                }
                return false;
            };
            // The request carries the six fixed bytes 1 to 6 as its payload.
            List<byte> datas = new List<byte> { 0x01,0x02,0x03,0x04,0x05,0x06};
            return OnExecute<byte>(analyser, 0x0190, datas.ToArray());
        }

        public iResponse SetAirValveControlParameter(AirValveTool.Location locationAirValve,double airValve)
        {
            List<byte> parameter = new List<byte>();
            parameter.Add((byte)locationAirValve);
            // The value is narrowed from double to float before encoding, so any precision beyond
            // single precision is lost. The same applies to the fan PWM value below.
            parameter.AddRange(DataConverter.GetBytes((float)airValve, false));

            return OnExecute(0x01f4, parameter.ToArray());
        }

        public iResponse SetFanControlParameter(AirValveTool.Location locationFan, double pwm)
        {
            List<byte> parameter = new List<byte>();

            parameter.Add((byte)locationFan);
            parameter.AddRange(DataConverter.GetBytes((float)pwm, false));

            return OnExecute(0x01f8, parameter.ToArray());
        }

        public iResponse Reset( AirValveTool.Location location)
        {
            byte b = (byte)location;

            return OnExecute(0x01f5, new byte[] { b });
        }


        /// <summary>
        /// Sends two location/value pairs, each with location 0 and value 0f, under the same
        /// command code as SetAirValveControlParameter. That method sends only one pair.
        /// </summary>
        public iResponse AllReset()
        {
            List<byte> parameter = new List<byte>();
            parameter.Add(0);
            parameter.AddRange(Selbera.Domain.DataProcessing.DataConverter.GetBytes(0f, false));//加载电磁阀速度
            parameter.Add(0);
            parameter.AddRange(Selbera.Domain.DataProcessing.DataConverter.GetBytes(0f, false));//加载电磁阀速度
            return OnExecute(0x01f4, parameter.ToArray());
        }

        public iResponse DangerReset()
        {
            // Uses the Reset command code, but with the two-byte payload 1,1 instead of a single
            // location byte.
            return OnExecute(0x01f5, new byte[] { 1, 1 });
        }
        public iResponse<AirValveTool.RunningData> GetRunningData()
        {
            AnalyseReturnValueHandler_Byte<AirValveTool.RunningData> analyser = (returnValue, out result) =>
            {
                result = new AirValveTool.RunningData();

                // Needs at least six bytes. Byte 0 holds the closed-switch bits, byte 1 the
                // open-switch bits, and the fan speed is read as a float from offset 2. Bits 0x01
                // to 0x20 map to switches 1 to 6, so byte 0 = 0x05 sets CloseSwitch_01 and
                // CloseSwitch_03.
                if (returnValue.Length >= 6)
                {
                    result.CloseSwitch_01 = (returnValue[0] & 0x01) > 0;
                    result.CloseSwitch_02 = (returnValue[0] & 0x02) > 0;
                    result.CloseSwitch_03 = (returnValue[0] & 0x04) > 0;
                    result.CloseSwitch_04 = (returnValue[0] & 0x08) > 0;
                    result.CloseSwitch_05 = (returnValue[0] & 0x10) > 0;
                    result.CloseSwitch_06 = (returnValue[0] & 0x20) > 0;
                    
                    result.OpenSwitch_01 = (returnValue[1] & 0x01) > 0;
                    result.OpenSwitch_02 = (returnValue[1] & 0x02) > 0;
                    result.OpenSwitch_03 = (returnValue[1] & 0x04) > 0;
                    result.OpenSwitch_04 = (returnValue[1] & 0x08) > 0;
                    result.OpenSwitch_05 = (returnValue[1] & 0x10) > 0;
                    result.OpenSwitch_06 = (returnValue[1] & 0x20) > 0;

                    result.Fanspeed = DataConverter.ToSingle(returnValue, 2, false);

                    return true;
                }
                return false;
            };
            // Sends an empty payload, and all the data comes back in the reply.
            return OnExecute<AirValveTool.RunningData>(analyser, 0x01f6, new byte[0]);
        }


        public iResponse SetLED(AirValveTool.Location location, bool state)
        {
            byte loc = (byte)location;
            
            // The state follows the location byte, with true sent as 1 and false as 0.
            return OnExecute(0x01f7, new byte[] { loc, (byte)(state ? 1 : 0) });
        }
    }
}
