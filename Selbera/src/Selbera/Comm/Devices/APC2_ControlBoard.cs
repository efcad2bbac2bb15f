/*
 * Drives a pressure control board over a serial or network link. Each operation becomes a numbered
 * command with a byte payload, passed to the base class's OnExecute. Reply bytes are decoded into
 * strings, enums, floats or filled data objects. Every constructor ends in ConstructDefaultInfo,
 * which sets the name, timing policy, addresses and ASCII encoding before any command is sent.
 * Several readers reuse GetControlData, whose DataModel and reported control mode decide how its
 * long reply is sliced. The firmware-update methods bypass OnExecute: under ExecuteLock they write
 * to the port directly and poll a buffer that a timer fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Comm;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using System.IO.Ports;
using Selbera.Domain.Mechanics;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using Selbera.Comm.Data.Common;
using Timer = System.Timers.Timer;
using PressureControlMode = Selbera.Comm.Devices.APC2.Data.PressureControlMode;

namespace Selbera.Comm.Devices
{
    public partial class APC2_ControlBoard : CPPIBaseDevice
    {
        private char[] eofChars = new char[] { '\r', '\n' };
        private Encoding encoding = Encoding.ASCII;

        #region 串口与通讯主机

        #region 构造方法
        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口</param>
        /// <param name="isConnectionOriented">是否长连接</param>
        public APC2_ControlBoard(IPAddress ipAddress, Int32 port, bool isConnectionOriented): base(ipAddress, port, isConnectionOriented)
        {
            // Runs after the base constructor has built the link, so the values it sets apply
            // whichever link type the board was created with.
            ConstructDefaultInfo();
        }

        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="ipAddress">IP地址</param>
        /// <param name="port">端口</param>
        public APC2_ControlBoard(IPAddress ipAddress, Int32 port) :base(ipAddress,port)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="serialPortName">串口名称</param>
        /// <param name="baudrate">比特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="parity">校验方式</param>
        public APC2_ControlBoard(String serialPortName, Int32 baudrate, Int32 databits, StopBits stopBits, Parity parity) : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="serialPortName">串口名称</param>
        public APC2_ControlBoard(String serialPortName) : base(serialPortName, new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.One, Parity.None))
        {
            // Gets the same 115200 8N1 settings from its base call that ConstructDefaultInfo later
            // registers as defaults, so a board built from a port name alone is configured
            // consistently.
            ConstructDefaultInfo();
        }


        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="settings">端口设置</param>
        public APC2_ControlBoard(CommSettings settings)
            : base(settings)
        {
            // Caller-supplied settings go to the base class unchanged, but ConstructDefaultInfo
            // still runs afterwards and sets the live Settings encoding to ASCII.
            ConstructDefaultInfo();
        }
        
        /// <summary>
        /// A P2 控制板
        /// </summary>
        /// <param name="commInstance">通讯实例</param>
        public APC2_ControlBoard(ICommClient commInstance): base(commInstance)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// Shared initializer for every constructor. It must run before any command, because
        /// OnExecute depends on the policy, address and encoding assigned here.
        /// </summary>
        private void ConstructDefaultInfo()
        {
            // These settings of 115200 8N1 are registered as the device defaults. The
            // single-argument serial constructor passes the same settings to the base class.
            base.SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(true, true, true, 115200, 8, StopBits.One, Parity.None));
            //编码
            base.Name = "P21-APC2_ControlBoard";

            // A fresh policy object replaces whatever the base class set. The two timeouts below
            // are written onto it rather than onto any shared instance.
            base.Policy = new iPolicy();
            base.Policy.RequestTimeOut = 1000;
            base.Policy.ReceiveIdleTimeOut = 50;

            // Address and Control are protocol fields read by the base class when it frames
            // commands. They are set here once and never changed by the shown code.
            base.Address = 0x01;
            base.Control = 0x02;
            base.RetryTimeSpan = 50;
            // The encoding is changed on the Settings object and then handed back through
            // SetCommSettings so the comm instance applies it. Assigning the property alone may
            // not reconfigure an open link.
            this.CommInstance.Settings.Encoding = Encoding.ASCII;
            this.CommInstance.SetCommSettings(this.CommInstance.Settings);
        }

        #endregion

        /// <summary>
        /// 获取设备类型
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetDeviceType()
        {
            // The reply is decoded as ASCII and NUL padding is stripped. An empty result is still
            // accepted, unlike GetHardwareVersion, which rejects it.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                return true;

            }, 0x0002);
        }
        /// <summary>
        /// 设置设备类型
        /// </summary>
        /// <returns></returns>
        public iResponse SetDeviceType(string type)
        {
            // Encoding.ASCII turns characters outside ASCII into '?', and a null string throws
            // before anything is sent.
            byte[] bytes = Encoding.ASCII.GetBytes(type);
            return OnExecute(0x0003, bytes);
        }

        /// <summary>
        /// 获取设备序列号
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetSerialNumber()
        {
            // Same decoding as GetDeviceType: ASCII with NUL bytes removed, and any reply, even
            // empty, counts as success.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                return true;
            }, 0x0004);
        }
        /// <summary>
        /// 设置设备序列号
        /// </summary>
        /// <returns></returns>
        public iResponse SetSerialNumber(string sn)
        {
            // The serial number is sent as raw ASCII bytes with no length prefix or terminator
            // added here.
            byte[] bytes = Encoding.ASCII.GetBytes(sn);
            return OnExecute(0x0005, bytes);
        }

        /// <summary>
        /// 获取软件版本
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetFirmwareVersion()
        {
            // Empty text after NUL removal is accepted here, so a blank firmware version does not
            // make the call fail.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                return true;

            }, 0x0006);
        }

        /// <summary>
        /// 获取硬件版本
        /// </summary>
        /// <returns></returns>
        public iResponse<String> GetHardwareVersion()
        {
            // This reader fails when the reply is empty or only NUL bytes. IsExist relies on that
            // to decide whether a board answered.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (String.IsNullOrEmpty(result)) return false;
                return true;

            }, 0x0008);
        }

        /// <summary>
        /// 获取标签信息
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLable()
        {
            // Label text is decoded the same way as the other string getters and accepts an empty
            // result.
            return OnExecute<string>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                return true;

            }, 0x000a);
        }

        /// <summary>
        /// 设置标签信息
        /// </summary>
        /// <returns></returns>
        public iResponse SetLable(string lable)
        {
            // The label goes out as ASCII bytes of the given string. Non-ASCII characters become
            // '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(lable);
            return OnExecute(0x000b, bytes);
        }

        /// <summary>
        /// 获取生产日期
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetProductionDate()
        {

            return new iResponse<DateTime>(new List<iResult>(), DateTime.Now);
        }

        /// <summary>
        /// 设置生产日期
        /// </summary>
        /// <returns></returns>
        public iResponse SetProductionDate(DateTime date)
        {

            return new iResponse();
        }

        /// <summary>
        /// 校验串口-压力模块通讯
        /// </summary>
        /// <returns></returns>
        public iResponse<string> SendToPressureModel(byte address)
        {
            // The address byte is the whole payload. The call only succeeds if the reply holds
            // some non-NUL ASCII text.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (String.IsNullOrEmpty(result)) return false;
                return true;

            }, 0x0015, address);
        }

        #endregion

        #region 模块控制
        /// <summary>
        /// 获取压力控制模式
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureControlMode> GetPressureControlMode()
        {
            // Each reply byte from 0x00 to 0x08 maps to one mode. Any other non-empty reply still
            // returns true but leaves UnKnown; for example 0x09 gives UnKnown with success. An
            // empty reply fails.
            return OnExecute<PressureControlMode>((returnvalue, out result) =>
            {
                result = PressureControlMode.UnKnown;
                if (returnvalue.Length > 0)
                {
                    if (returnvalue[0] == 0x00) { result = PressureControlMode.Standby_Measure; }
                    else if (returnvalue[0] == 0x01) { result = PressureControlMode.Control; }
                    else if (returnvalue[0] == 0x02) { result = PressureControlMode.Vent; }
                    else if (returnvalue[0] == 0x03) { result = PressureControlMode.ModelChange; }
                    else if (returnvalue[0] == 0x04) { result = PressureControlMode.PressureSwitchTest; }
                    else if (returnvalue[0] == 0x05) { result = PressureControlMode.SensorCal; }
                    else if (returnvalue[0] == 0x06) { result = PressureControlMode.AtuoTune; }
                    else if (returnvalue[0] == 0x07) { result = PressureControlMode.Zero; }
                    else if (returnvalue[0] == 0x08) { result = PressureControlMode.Test; }
                    return true;
                }
                return false;

            }, 0x01f5);
        }

        /// <summary>
        /// 设置压力控制模式
        /// 0x00 待机/测量
        /// 0x01 压力控制
        /// 0x02 放气
        /// 0x03 模块切换
        /// 0x04 压力开关测试
        /// 0x05 传感器校准
        /// 0x06 模块控制器自整定
        /// 0x07 模块零点校准
        /// 0x08 测试模式
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureControlMode(PressureControlMode mode)
        {
            // The enum value is cast straight to the payload byte, so the enum's numeric values
            // must match the codes listed above.
            var cmdvalue = new byte[] { (byte)mode };
            return OnExecute(0x01f4, cmdvalue);
        }

        /// <summary>
        /// 设置 压力控制目标压力
        /// </summary>
        /// <param name="pressureValue"></param>
        /// <returns></returns>
        public iResponse SetTargetPressureValue(float pressureValue)
        {
            // The float is serialised with DataConverter using the same flag that
            // GetTargetPressure uses to read it back, so the two stay symmetric.
            var cmdvalue = DataConverter.GetBytes(pressureValue, false);
            return OnExecute(0x01f6, cmdvalue);
        }
        /// <summary>
        /// 获取压力控制目标压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetTargetPressure()
        {
            // The first four reply bytes are read as a float and always labelled kPa. Any unit
            // conversion is left to the caller. An empty reply returns 0 kPa with failure.
            return OnExecute<Pressure>((returnvalue, out result) =>
            {
                result = new Pressure(0.0, PressureUnit.kPa);
                if (returnvalue.Length > 0)
                {
                    result.Value = (double)DataConverter.ToSingle(returnvalue, 0, false);
                    return true;
                }
                return false;

            }, 0x01f7);
        }

        /// <summary>
        /// 测量量程选择
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureModuleInfo> GetControlPressureModuleInfo(ControlRangeModel m)
        {
            // Reply layout: float min at 0, float max at 4, unit code at 8, pressure type at 9. A
            // non-empty reply shorter than 10 bytes throws on the index reads.
            return OnExecute<PressureModuleInfo>((returnvalue, out result) =>
            {
                result = new PressureModuleInfo();
                if (returnvalue.Length > 0)
                {
                    float min = DataConverter.ToSingle(returnvalue, 0, false);
                    float max = DataConverter.ToSingle(returnvalue, 4, false);

                    var unitvalue = returnvalue[8];
                    Selbera.Domain.Unit u = Unit.unknown;
                    // Codes below 14 go through the switch. Only 0 (Pa), 1 (kPa), 2 (MPa), 3 (psi)
                    // and 5 (mbar) are recognised, and other small codes stay unknown. Codes 14
                    // and above are passed to PressureUnit.Parse instead.
                    if (unitvalue < 14)
                    {
                        switch (unitvalue)
                        {

                            case 2: u = Selbera.Domain.Unit.Parse("MPa"); break;
                            case 1: u = Selbera.Domain.Unit.Parse("kPa"); break;
                            case 0: u = Selbera.Domain.Unit.Parse("Pa"); break;
                            case 3: u = Selbera.Domain.Unit.Parse("psi"); break;
                            case 5: u = Selbera.Domain.Unit.Parse("mbar"); break;
                        }
                    }
                    else
                    {
                        u = PressureUnit.Parse(unitvalue);
                    }


                    // The range is built from the raw floats with no check that min is below max.
                    result.PressureRange = new PressureRange(min, max, u);
                    // The type byte is cast directly, so unexpected values produce an undefined
                    // PressureType rather than an error.
                    result.PressureType = (PressureType)returnvalue[9];
                    return true;
                }
                return false;

            }, 0x01FE, (byte)m);
        }

        /// <summary>
        /// 切换两路 P21 测量模块压力信号
        /// </summary>
        /// <returns></returns>
        public iResponse SetSwitchModel(byte model)
        {
            // The model byte is sent unchanged. No check limits it to the two modules.
            byte[] value = new[] { model };
            return OnExecute(0x0202, value);
        }
        /// <summary>
        /// 手动设置当前量程范围
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public iResponse SetControlPressureRangeModel(ControlRangeModel model)
        {
            // IPMH maps to 0, IPML to 1 and Auto to 2. Any other enum value falls back to 0, the
            // IPMH code.
            byte v = 0x00;
            if (model == ControlRangeModel.IPMH) v = 0x00;
            else if (model == ControlRangeModel.IPML) v = 0x01;
            else if (model == ControlRangeModel.Auto) v = 0x02;

            byte[] value = new[] { v };

            return OnExecute(0x0204, value);
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public iResponse<ControlData> GetControlData(ControlData data)
        {
            // The caller's ControlData object is filled in place and returned. Its DataModel is
            // both the request byte and the choice of reply layout, so it must be set before
            // calling.
            return OnExecute<ControlData>((returnvalue, out result) =>
            {
                result = data;
                if (returnvalue.Length > 0)
                {
                    // Byte 0 of the reply is skipped. The fixed block runs from byte 1 to byte 55:
                    // modes, then float pressures in four-byte steps, then states.
                    result.PressureControlMode = (PressureControlMode)returnvalue[1];
                    result.ControlRangeMode = (ControlRangeModel)returnvalue[2];
                    //模块原始压力
                    result.OriginalPressure = DataConverter.ToSingle(returnvalue, 3, false);
                    result.PressureType = (PressureType)returnvalue[7];
                    result.RealPressure = DataConverter.ToSingle(returnvalue, 8, false);
                    result.TargetPressure = DataConverter.ToSingle(returnvalue, 12, false);

                    result.I_Pressure = DataConverter.ToSingle(returnvalue, 16, false);
                    result.O_Pressure = DataConverter.ToSingle(returnvalue, 20, false);
                    result.ExtA_Pressure = DataConverter.ToSingle(returnvalue, 24, false);
                    result.ExtB_Pressure = DataConverter.ToSingle(returnvalue, 28, false);
                    result.AtmosPressure = DataConverter.ToSingle(returnvalue, 32, false);
                    result.AtmosPressureRef = (AtmosPressureRef)returnvalue[36];

                    result.ModuleState = returnvalue[37];


                    result.ControlValue = DataConverter.ToSingle(returnvalue, 38, false);

                    // Pump state is kept as the raw two bytes at 42 and 43 and is not decoded
                    // here.
                    byte[] buffer = new byte[2];
                    Array.Copy(returnvalue, 42, buffer, 0, 2);
                    result.PumpState = buffer;

                    result.SwitchValueSet = returnvalue[44];
                    result.SwitchState = returnvalue[45];
                    result.SwitchPressureValue = DataConverter.ToSingle(returnvalue, 46, false);

                    // Six error-state bytes at 50 to 55 are copied raw. The base layout ends at
                    // 56, the value endindex starts with.
                    byte[] errorstate = new byte[6];
                    Array.Copy(returnvalue, 50, errorstate, 0, 6);
                    result.ErrorState = errorstate;
                    var endindex = 56;

                    //模块标校专有数据
                    if (result.DataModel == ControlDataModel.Cal)
                    {

                        // The calibration model adds five raw-pressure floats at 56 to 75 and
                        // moves endindex to 76.
                        result.H_OriginalPressure = DataConverter.ToSingle(returnvalue, 56, false);
                        result.L_OriginalPressure = DataConverter.ToSingle(returnvalue, 60, false);
                        result.A_OriginalPressure = DataConverter.ToSingle(returnvalue, 64, false);
                        result.I_OriginalPressure = DataConverter.ToSingle(returnvalue, 68, false);
                        result.O_OriginalPressure = DataConverter.ToSingle(returnvalue, 72, false);

                        endindex = 76;
                    }
                    else if (result.DataModel == ControlDataModel.Power)
                    {
                        // The power model adds seven voltage floats at 56 to 83, so endindex
                        // becomes 84.
                        result.P24V = DataConverter.ToSingle(returnvalue, 56, false);
                        result.P12V = DataConverter.ToSingle(returnvalue, 60, false);
                        result.P7V = DataConverter.ToSingle(returnvalue, 64, false);
                        result.IM7V = DataConverter.ToSingle(returnvalue, 68, false);
                        result.OM7V = DataConverter.ToSingle(returnvalue, 72, false);
                        result.D3_3V = DataConverter.ToSingle(returnvalue, 76, false);
                        result.N3V3 = DataConverter.ToSingle(returnvalue, 80, false);
                        endindex = 84;
                    }
                    else if (result.DataModel == ControlDataModel.Temperature)
                    {
                        // The temperature model adds four floats at 56 to 71, so endindex becomes
                        // 72.
                        result.T_Pump = DataConverter.ToSingle(returnvalue, 56, false);
                        result.T_BMP280 = DataConverter.ToSingle(returnvalue, 60, false);
                        result.T_MCU = DataConverter.ToSingle(returnvalue, 64, false);
                        result.T_AD = DataConverter.ToSingle(returnvalue, 68, false);
                        endindex = 72;
                    }
                    else if (result.DataModel == ControlDataModel.Current)
                    {
                        // The current model adds five floats at 56 to 75, so endindex becomes 76.
                        // Models without a branch, such as Normal, keep endindex at 56.
                        result.I_Pump = DataConverter.ToSingle(returnvalue, 56, false);
                        result.I_IntakeValve = DataConverter.ToSingle(returnvalue, 60, false);
                        result.I_BleedValve = DataConverter.ToSingle(returnvalue, 64, false);
                        result.I_IntakeSensor = DataConverter.ToSingle(returnvalue, 68, false);
                        result.I_BleedSensor = DataConverter.ToSingle(returnvalue, 72, false);
                        endindex = 76;

                    }
                    //数据分析
                    byte[] analyse = new byte[returnvalue.Length - (endindex - 1)];
                    // The tail is copied from index endindex - 1 to the end. For Normal that is
                    // index 55 onward, so a 60-byte reply gives a 5-byte ExtralData. A reply
                    // shorter than endindex - 1 makes the length negative and throws.
                    Array.Copy(returnvalue, endindex - 1, analyse, 0, returnvalue.Length - (endindex - 1));
                    result.ExtralData = analyse;

                    // The reported control mode, not the requested model, decides how the tail is
                    // read. Control mode reads three floats at 0, 4 and 8, and needs at least 12
                    // tail bytes.
                    if (result.PressureControlMode == PressureControlMode.Control)
                    {
                        result.ControlIntegral = DataConverter.ToSingle(analyse, 0, false);
                        result.ControlVer1 = DataConverter.ToSingle(analyse, 4, false);
                        result.ControlVer2 = DataConverter.ToSingle(analyse, 8, false);
                    }
                    else if (result.PressureControlMode == PressureControlMode.Vent)
                    {
                        // In vent mode only the first tail byte is used, as the vent flag.
                        result.IsVent = analyse[0];
                    }
                    else if (result.PressureControlMode == PressureControlMode.ModelChange)
                    {
                        // A model change reports the target range at tail byte 0 and its progress
                        // at byte 1.
                        result.TargetRangeModel = (ControlRangeModel)(analyse[0]);
                        result.ControlProcess = analyse[1];
                    }
                    else if (result.PressureControlMode == PressureControlMode.Zero)
                    {
                        result.ControlProcess = analyse[0];
                    }
                    else if (result.PressureControlMode == PressureControlMode.SensorCal)
                    {
                        result.ControlProcess = analyse[0];
                    }
                    else if (result.PressureControlMode == PressureControlMode.AtuoTune)
                    {
                        // Auto-tune reads progress at byte 0 and then three floats at 1, 5 and 9.
                        // The tail must be at least 13 bytes long.
                        result.ControlProcess = analyse[0];
                        result.SetPressure = DataConverter.ToSingle(analyse, 1, false);
                        result.IValueControl = DataConverter.ToSingle(analyse, 5, false);
                        result.OValueControl = DataConverter.ToSingle(analyse, 9, false);
                    }
                    else if (result.PressureControlMode == PressureControlMode.Test)
                    {
                        // Test mode reads the inlet and outlet control floats at tail offsets 0
                        // and 4.
                        result.IValueControl = DataConverter.ToSingle(analyse, 0, false);
                        result.OValueControl = DataConverter.ToSingle(analyse, 4, false);
                    }



                    return true;
                }
                return false;

            }, 0x0205, (byte)data.DataModel);
        }

        /// <summary>
        /// 获取控制器信息
        /// </summary>
        /// <returns></returns>
        public iResponse<ElectricControllerInfo> GetElectricControllerInfo(ControlData data)
        {
            // Makes one GetControlData call and copies only the group that matches the requested
            // DataModel. The other fields keep their defaults, and every field stays default on
            // failure.
            var result = new ElectricControllerInfo();
            var info = GetControlData(data);
            if (info.IsCorrect)
            {
                if (data.DataModel == ControlDataModel.Power)//Power
                {
                    result.P24V = info.Result.P24V;
                    result.P12V = info.Result.P12V;
                    result.P7V = info.Result.P7V;
                    result.IM7V = info.Result.IM7V;
                    result.OM7V = info.Result.OM7V;
                    result.D3_3V = info.Result.D3_3V;
                    result.N3V3 = info.Result.N3V3;
                }
                else if (data.DataModel == ControlDataModel.Temperature)
                {
                    result.T_Pump = info.Result.T_Pump;
                    result.T_BMP280 = info.Result.T_BMP280;
                    result.T_MCU = info.Result.T_MCU;
                    result.T_AD = info.Result.T_AD;
                }
                else if (data.DataModel == ControlDataModel.Current)
                {
                    result.I_Pump = info.Result.I_Pump;
                    result.I_IntakeValve = info.Result.I_IntakeValve;
                    result.I_BleedValve = info.Result.I_BleedValve;
                    result.I_IntakeSensor = info.Result.I_IntakeSensor;
                    result.I_BleedSensor = info.Result.I_BleedSensor;
                }
            }
            // The link outcome from the underlying read is passed through, so success here means
            // the status read succeeded.
            return new iResponse<ElectricControllerInfo>(info.Content, info.IsCorrect, info.ErrorCode, result);
        }

        /// <summary>
        /// ABC表测量打开
        /// </summary>
        /// <returns></returns>
        public iResponse SetABCMeasureOpen()
        {
            // Open and close share command 0x0258 and differ only in the payload byte, 1 for open
            // and 0 for close.
            var cmdvalue = new byte[] { 0x01 };
            return OnExecute(0x0258, cmdvalue);
        }
        /// <summary>
        /// ABC表测量关闭
        /// </summary>
        /// <returns></returns>
        public iResponse SetABCMeasureClose()
        {
            var cmdvalue = new byte[1] { 0 };
            return OnExecute(0x0258, cmdvalue);
        }

        /// <summary>
        /// 压力设置参数
        /// </summary>
        /// <returns></returns>
        public iResponse SetControlSetting(ControlSetting setting)
        {
           

            // Payload in order: slew rate, vent pressure, auto-zero byte, stability-unit byte,
            // stability limit, speed byte, atmospheric reference byte, volume. The board reads
            // fields by position, so the order must not change.
            List<byte> buffer = new List<byte>();
            //升压速率
            buffer.AddRange(DataConverter.GetBytes(setting.SlewRate, false));
            //放气压力
            buffer.AddRange(DataConverter.GetBytes(setting.VentPressure, false));
            //自动回零使能
            buffer.Add(setting.AutoZereEnble ? (byte)1 : (byte)0);
            //稳定判断单位
            buffer.Add((byte)setting.PressureType);
            //稳定判断值
            buffer.AddRange(DataConverter.GetBytes(setting.StabilityLimit, false));
            //限速/最大速
            buffer.Add(setting.IsMaxSlewRate ? (byte)0:(byte)1);
            //参考大气压力
            buffer.Add((byte)setting.AtmosPressureRef);
            //容积
            buffer.AddRange(DataConverter.GetBytes(setting.Volume,false));

            return OnExecute(0x0206, buffer.ToArray());
        }

        #endregion

        #region 传感器校准与自整定功能指令
        /// <summary>
        /// 设置启动
        /// </summary>
        /// <param name="calfunction"></param>
        /// <param name="caltype"></param>
        public iResponse SetCalStart(CalFunction calfunction, CalType caltype)
        {
            // Start and stop share command 0x0208 and differ only in the middle byte, 0 here and
            // 100 in SetCalStop.
            byte[] value = new byte[] { (byte)calfunction, 0x00, (byte)caltype };
            return OnExecute(0x0208, value);
        }
        /// <summary>
        /// 设置停止
        /// </summary>
        /// <param name="calfunction"></param>
        /// <param name="caltype"></param>
        public iResponse SetCalStop(CalFunction calfunction, CalType caltype)
        {
            // The same three-byte frame as SetCalStart, with 100 as the middle byte.
            byte[] value = new byte[] { (byte)calfunction, 100, (byte)caltype };
            return OnExecute(0x0208, value);
        }
        /// <summary>
        /// 获取校准状态
        /// </summary>
        public iResponse<CalState> GetCalState(CalState state)
        {

            // Progress is taken from a Normal-model status read instead of a dedicated command.
            // The incoming state argument is not read.
            CalState result = new CalState();

            ControlData data = new ControlData();
            data.DataModel = Selbera.Comm.Devices.APC2.Data.ControlDataModel.Normal;
            var rr = GetControlData(data);

            if (rr.IsCorrect)
            {

                // Sensor calibration copies only progress. Auto-tune also copies its set pressure
                // and valve values. Any other mode reports progress 0xff, so callers can tell no
                // calibration is running.
                if (rr.Result.PressureControlMode == PressureControlMode.SensorCal)
                    result.TuneProcess = rr.Result.ControlProcess;
                else if (rr.Result.PressureControlMode == PressureControlMode.AtuoTune)
                {
                    result.TuneProcess = rr.Result.ControlProcess;
                    result.SetPressure = rr.Result.SetPressure;
                    result.IValueControl = rr.Result.IValueControl;
                    result.OValueControl = rr.Result.OValueControl;
                }
                else result.TuneProcess = 0xff;
            }
            return new iResponse<CalState>(rr.Content, rr.IsCorrect, rr.ErrorCode, result);
        }

        /// <summary>
        /// 设置校准记录
        /// </summary>
        /// <param name="record"></param>
        public iResponse SetCalRecord(CalRecord record)
        {

            // Frame in order: function byte, type byte, year as a 16-bit value through
            // DataConverter, month byte, day byte, then the type byte once more.
            var valuelist = new List<byte>();
            valuelist.Add((byte)record.CalFunction);
            valuelist.Add((byte)record.CalType);
            valuelist.AddRange(DataConverter.GetBytes((Int16)record.Year, false));
            valuelist.Add((byte)record.Month);
            valuelist.Add((byte)record.Day);
            valuelist.Add((byte)record.CalType);

            return OnExecute(0x020a, valuelist.ToArray());
        }
        /// <summary>
        /// 获取校准记录
        /// </summary>
        /// <param name="record"></param>
        public iResponse<CalRecord> GetCalRecord(CalRecord record)
        {

            // Function and type go as two request bytes. The reply's first two bytes are the year,
            // followed by month and day bytes, written into the caller's record.
            return OnExecute<CalRecord>((returnvalue, out result) =>
            {
                result = record;
                if (returnvalue.Length > 0)
                {
                    result.Year = DataConverter.ToInt16(returnvalue, 0, false);
                    result.Month = returnvalue[2];
                    result.Day = returnvalue[3];
                    return true;
                }
                return false;
            }, 0x020b, (byte)record.CalFunction, (byte)record.CalType);
        }
        /// <summary>
        /// 重置标校异常状态
        /// </summary>
        /// <param name="param"></param>
        public iResponse SetErrorReSet(byte param)
        {
            // The single byte is forwarded as the reset selector without validation.
            var valuelist = new byte[] { param };
            return OnExecute(0x020c, valuelist);
        }
        #endregion

        #region 快捷零点与标校通用功能
        /// <summary>
        /// 设置大气压力传感器标校参数
        /// </summary>
        /// <param name="calData"></param>
        public iResponse SetAtmosPressureCal(AtmosPressureCalData calData)
        {

            // Four floats for the two standard and measured points, then a 16-bit year, month and
            // day bytes, then the type byte.
            var valuelist = new List<byte>();
            valuelist.AddRange(DataConverter.GetBytes(calData.FirstStandardValue, false));
            valuelist.AddRange(DataConverter.GetBytes(calData.FirstMeasureValue, false));
            valuelist.AddRange(DataConverter.GetBytes(calData.SecondStandardValue, false));
            valuelist.AddRange(DataConverter.GetBytes(calData.SecondMeasureValue, false));
            valuelist.AddRange(DataConverter.GetBytes((Int16)calData.Year, false));
            valuelist.Add((byte)calData.Month);
            valuelist.Add((byte)calData.Day);
            valuelist.Add((byte)calData.CalType);

            return OnExecute(0x020d, valuelist.ToArray());
        }

        /// <summary>
        /// 恢复大气压力传感器标校默认参数
        /// </summary>
        /// <param name="param"></param>
        public iResponse SetAtmosPressureCalDefaulSetting(byte param)
        {

            // The single parameter byte is forwarded as is. This method does not define its
            // meaning.
            var valuelist = new byte[] { param };
            return OnExecute(0x020e, valuelist);
        }

        /// <summary>
        /// 获取大气压力传感器标校参数
        /// </summary>
        /// <param name="calData"></param>
        public iResponse<AtmosPressureCalData> GetAtmosPressureCal(AtmosPressureCalData calData)
        {

            // The read layout differs from what SetAtmosPressureCal writes. Here year, month and
            // day are 32-bit values at 16, 20 and 24, so the reply needs at least 28 bytes. The
            // caller's object is filled and returned.
            return OnExecute<AtmosPressureCalData>((returnvalue, out result) =>
            {
                result = calData;
                if (returnvalue.Length > 0)
                {
                    calData.FirstStandardValue = DataConverter.ToSingle(returnvalue, 0, false);
                    calData.FirstMeasureValue = DataConverter.ToSingle(returnvalue, 4, false);
                    calData.SecondStandardValue = DataConverter.ToSingle(returnvalue, 8, false);
                    calData.SecondMeasureValue = DataConverter.ToSingle(returnvalue, 12, false);
                    calData.Year = DataConverter.ToInt32(returnvalue, 16, false);
                    calData.Month = DataConverter.ToInt32(returnvalue, 20, false);
                    calData.Day = DataConverter.ToInt32(returnvalue, 24, false);
                    return true;
                }
                return false;

            }, 0x020f, (byte)calData.CalType);
        }
        /// <summary>
        /// 传感器的零位值清零
        /// </summary>
        /// <param name="param"></param>
        public iResponse ClearModuleZeroValue(byte param)
        {
            // The parameter byte is sent unchanged as the selector for which zero value to clear.
            var valuelist = new byte[] { param };
            return OnExecute(0x0210, valuelist);
        }
        #endregion

        #region 功能性测试接口
        /// <summary>
        /// 设置状态信息
        /// </summary>
        /// <param name="state"></param>
        public iResponse SetTestFunctionState(TestFunctionState state)
        {

            // Payload is the pump byte, the switch byte, then the control value as DataConverter
            // bytes.
            var valuelist = new List<byte>();
            valuelist.Add(state.PumpState);
            valuelist.Add(state.SwitchState);
            valuelist.AddRange(DataConverter.GetBytes(state.ControlValue, false));

            return OnExecute(0x0217, valuelist.ToArray());
        }

        /// <summary>
        /// 获取状态信息
        /// </summary>
        /// <returns></returns>
        public iResponse<TestFunctionState> GetTestFunctionState()
        {

            // Built from a Normal-model status read rather than a dedicated query. On failure the
            // result keeps its defaults but the error still comes through.
            TestFunctionState result = new TestFunctionState();

            ControlData data = new ControlData();
            data.DataModel = Selbera.Comm.Devices.APC2.Data.ControlDataModel.Normal;
            var rr = GetControlData(data);

            if (rr.IsCorrect)
            {
                // Pump state comes from ControlData's isPumpRunning, and the switch state from the
                // configured switch value byte, not from the live SwitchState byte.
                result.PumpIsOpen = rr.Result.isPumpRunning;
                result.SwitchState = rr.Result.SwitchValueSet;
                result.ControlValue = rr.Result.ControlValue;
            }
            
            return new iResponse<TestFunctionState>(rr.Content, rr.IsCorrect, rr.ErrorCode, result);
        }
        /// <summary>
        /// 设置打气泵控制
        /// </summary>
        /// <param name="param">0x00 关闭 0x01 开启</param>
        /// <returns></returns>
        public iResponse<byte> SetPumpTest(byte param)
        {

            // The first reply byte is returned as the pump result. An empty reply fails with 0.
            return OnExecute<byte>((returnvalue, out result) =>
            {
                result = 0x00;
                if (returnvalue.Length > 0)
                {
                    result = returnvalue[0];
                    return true;
                }
                return false;

            }, 0x0219, param);
        }
        /// <summary>
        /// 获取打气泵状态
        /// </summary>
        /// <returns></returns>
        public iResponse<byte> GetPumpTest()
        {

            // Same parsing as SetPumpTest but with no payload, so it only queries the state.
            return OnExecute<byte>((returnvalue, out result) =>
            {
                result = 0x00;
                if (returnvalue.Length > 0)
                {
                    result = returnvalue[0];
                    return true;
                }
                return false;

            }, 0x021a);
        }

        /// <summary>
        /// Sends one byte, 0x01 to enable and 0x00 to disable.
        /// </summary>
        public iResponse SetZeroEnble(bool enble)
        {

            byte param = (byte)(enble ? 0x01 : 0x00);
            return OnExecute(0x021b, param);
        }

        /// <summary>
        /// Decoded exactly like GetTargetPressure: one float from the reply start, labelled kPa.
        /// </summary>
        public iResponse<Pressure> GetDeltaValue()
        {
            return OnExecute<Pressure>((returnvalue, out result) =>
            {
                result = new Pressure(0.0, PressureUnit.kPa);
                if (returnvalue.Length > 0)
                {
                    result.Value = (double)DataConverter.ToSingle(returnvalue, 0, false);
                    return true;
                }
                return false;

            }, 0x021c);
        }

        /// <summary>
        /// Frame: address, baud rate via DataConverter, data bits, then StopBits and Parity as
        /// their .NET enum values (One is 1, None is 0), then the type, count and timeout bytes.
        /// </summary>
        public iResponse SetSubDeviceGetIntoTransmission(byte address,int baudrate,byte databits,StopBits stopBits,Parity parity,byte el_type,byte t_dataCount,byte t_timeOut)
        {
            List<byte> values = new List<byte>();
            values.Add(address);
            values.AddRange(DataConverter.GetBytes(baudrate, false));
            values.Add(databits);
            values.Add((byte)stopBits);
            values.Add((byte)parity);
            values.Add(el_type);
            values.Add(t_dataCount);
            values.Add(t_timeOut);
            return OnExecute(0x022B, values.ToArray());
        }

        /// <summary>
        /// These three commands carry no payload. Their effect lies entirely in the command code.
        /// </summary>
        public iResponse SetSubDeviceGetOutTransmission()
        {
            return OnExecute(0x022C);
        }

        public iResponse SetSubDeviceDataDownload()
        {
            return OnExecute(0x022D);
        }

        public iResponse SetSubDeviceDataUpload()
        {
            return OnExecute(0x022E);
        }

        /// <summary>
        /// 获取压力开关测试软件版本信息
        /// </summary>
        /// <returns></returns>

        public iResponse<String> GetPressureSwitchTestVersion()
        {
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = "";
                if (returnvalue.Length > 0)
                {
                    result = "v"+string.Format("{0:N2}",DataConverter.ToInt16(returnvalue, 0, false))+"."+string.Format("{0:N2}", DataConverter.ToInt16(returnvalue, 2, false));
                    return true;
                }
                return false;

            }, 0x0235);
        }

        public iResponse SettPressureSwitchTest(byte param,byte model)
        {
            // The two bytes are sent in the order param, then model.
            return OnExecute(0x0236, param, model);
        }

        public iResponse SetCalFunctionDefaultSetting(CalFunction type)
        {
            // The calibration function enum is cast to the single payload byte.
            return OnExecute(0x0209,(byte)type);
        }
        #endregion

        #region 新增的功能指令
        /// <summary>
        /// 标准大气压表序列号设置
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public iResponse SetAtmosPressureSN(string sn)
        {
            // The serial number is sent as ASCII with nothing added, like SetSerialNumber.
            byte[] bytes = Encoding.ASCII.GetBytes(sn);
            return OnExecute(0x023F, bytes);
        }

        //标准大气压表序列号读取

        public iResponse<String> GetAtmosPressureSN()
        {
            // An empty or all-NUL reply counts as failure.
            return OnExecute<String>((returnvalue, out result) =>
            {
                result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                if (String.IsNullOrEmpty(result)) return false;
                return true;
            }, 0x0240);
        }

        public iResponse SetPowerOnOff(bool p24V, bool p12V, bool p7V, bool iM7V, bool oM7V)
        {
            // Each rail sets one bit: 24V 0x01, 12V 0x02, 7V 0x04, IM7V 0x08, OM7V 0x10. For
            // example, 24V and 7V on gives 0x05. A cleared bit asks for that rail off.
            byte result = 0x00;
            if (p24V) result = (byte)(0x01 | result);
            if (p12V) result = (byte)(0x02 | result);
            if(p7V) result=(byte)(0x04|result);
            if(iM7V) result=(byte)(0x08|result);
            if(oM7V) result=(byte)(0x10|result);
            return OnExecute(0x0259, result);
        }

        //通讯方式设置
        /// <summary>
        /// 设置系统的通讯方式 0x00 exDps 0x01 CDP 0x02 CPPC_GQDJ 0x03 ExDPS_GQDJ
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public iResponse SetCommModel(byte param)
        {
            // The byte is sent unchanged. The codes it accepts are listed in the summary above.
            return OnExecute(0x0263, param);
        }

        /// <summary>
        /// 读取铁电存储器数据
        /// </summary>
        /// <param name="num">编号</param>
        /// <param name="address">地址</param>
        /// <param name="dataLenth">数据长度</param>
        /// <returns></returns>
        public iResponse<String> GetFerroelectricData(byte num, UInt16 address, UInt16 dataLenth)
        {
            // Request is the store number, then address and length as DataConverter 16-bit values.
            var valuelist = new List<byte>();
            valuelist.Add(num);
            valuelist.AddRange(DataConverter.GetBytes(address, false));
            valuelist.AddRange(DataConverter.GetBytes(dataLenth, false));

            // The returned bytes are treated as ASCII text. An all-NUL or empty region makes the
            // call fail.
            return OnExecute<String>((returnvalue, out result) =>
                {
                    result = Encoding.ASCII.GetString(returnvalue).Replace("\0", "");
                    if (String.IsNullOrEmpty(result)) return false;
                    return true;
                }, 0x03E9, valuelist.ToArray());
        }

        /// <summary>
        /// 设置铁电存储器
        /// </summary>
        /// <param name="num">编号</param>
        /// <param name="address">地址</param>
        /// <param name="dataLenth">数据长度</param>
        /// <returns></returns>
        public iResponse SetFerroelectricData(byte num, UInt16 address, UInt16 dataLenth,string datas)
        {

            // dataLenth is sent as given and is not computed from datas, so the caller must keep
            // the two consistent.
            var valuelist = new List<byte>();
            valuelist.Add(num);
            valuelist.AddRange(DataConverter.GetBytes(address,false));
            valuelist.AddRange(DataConverter.GetBytes(dataLenth, false));
            valuelist.AddRange(Encoding.ASCII.GetBytes(datas));

            return OnExecute(0x03EA, valuelist.ToArray());
        }

        public override bool IsExist()
        {
            // Presence means a non-empty hardware version came back, so a board that replies with
            // only NUL bytes counts as absent.
            var result = GetHardwareVersion();

            if (result.IsCorrect)
            {
                return true;
            }
            return false;
        }

        public string LocalCRC(byte[] buffer, int codeStartAddress, int vectorLength)
        {
            // Builds one vector from the first vectorLength bytes followed by everything from
            // codeStartAddress to the end. For a 10000-byte image with 8704 and 511 that is 511 +
            // 1296 = 1807 bytes.
            CRCEntity crce = new CRCEntity(CRCCoding.Modbus);
            var datavector = new byte[buffer.Length - codeStartAddress + vectorLength];
            Array.Copy(buffer, 0, datavector, 0, vectorLength);
            Array.Copy(buffer, codeStartAddress, datavector, vectorLength, buffer.Length - codeStartAddress);
            UInt16 CRC = (UInt16)crce.Sum(datavector);

            // The CRC bytes are in BitConverter's host order, shown as hex pairs separated by
            // spaces, such as "3A 7F".
            return String.Join(" ", BitConverter.GetBytes(CRC).Select(d => d.ToString("X2")).ToArray());
        }

        #region 固件升级
        public iResponse IntoUpdate(int timeOut)
        {
                // ExecuteLock keeps other calls that take the same lock off the port until entry
                // finishes. timeOut is compared with elapsed seconds.
                lock (ExecuteLock)
                {
                    if (this.CommInstance.IsOpen)
                    {
  
                        var str = System.Text.Encoding.ASCII.GetBytes("Update\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\nUpdate\r\n");
                        byte[] Command = new byte[str.Length];
                        Array.Copy(str, 0, Command, 0, str.Length);

                        Stopwatch sw = new Stopwatch();
                        sw.Restart();
                        List<byte> result = new List<byte>();
                        
                        // Stale bytes are cleared first, so the "!" check below only sees what
                        // arrives after the update request.
                        this.CommInstance.ClearAllBuffer();

                        // This timer fires about every millisecond, on thread-pool threads, and
                        // writes the whole block each time no earlier write is still running.
                        // Writes therefore keep repeating until the loop ends, so the board sees
                        // the text no matter when it starts listening.
                        object writeSync = new object();
                        bool writing = true;
                        Timer wt = new Timer();
                        wt.Interval = 1;
                        wt.Elapsed += (s, e) =>
                        {
                            if (!Monitor.TryEnter(writeSync)) return;
                            try
                            {
                                if (writing) this.CommInstance.Write(Command);
                            }
                            finally
                            {
                                Monitor.Exit(writeSync);
                            }
                        };
                        wt.Start();

                        // A second timer polls every 5 ms, appending whatever the port holds to
                        // result under its lock, while the loop below reads snapshots.
                        Timer t = new Timer();
                        t.Interval = 5;
                        t.Elapsed += (s, e) =>
                            {
                                if (this.CommInstance.Available > 0)
                                {
                                    byte[] value = null;
                                    this.CommInstance.Read(out value);
                                    if (value != null)
                                    {
                                        lock (result) result.AddRange(value);
                                    }
                                }
                            };
                        t.Start();

                        string res;
                        // Every 50 ms the collected bytes are decoded. Any "!" ends the wait as
                        // success, and passing timeOut seconds ends it as failure.
                        while (true)
                        {
                            System.Threading.Thread.Sleep(50);
                            lock (result)
                                res = System.Text.Encoding.ASCII.GetString(result.ToArray()).Replace("\0", "");

                            if (res.Contains("!"))
                            {
                                break;
                            }
                            if (sw.Elapsed.TotalSeconds > timeOut)
                            {
                                break;
                            }
                        }
                        sw.Stop();
                        // Taking writeSync waits for a write already in progress. With writing
                        // false, no later tick can write before the timer is stopped.
                        lock (writeSync) { writing = false; }
                        wt.Stop();
                        wt.Dispose();
                        t.Stop();
                        t.Dispose();

                        // Success or failure depends only on elapsed time after the loop, not on
                        // whether "!" was actually seen.
                        if (sw.Elapsed.TotalSeconds > timeOut)
                        {
                            return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000);
                        }
                        else
                            return new iResponse(new List<iResult>(), true, new iErrorCode());
                    }
                    // A closed port fails at once, without writing anything.
                    return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000);

                }
        }

        /// <summary>
        /// 判断是否进入升级模式
        /// </summary>
        /// <returns></returns>
        /// 
        public iResponse<string> IsIntoUpdate()
        {
            lock (ExecuteLock)
            {
                if (this.CommInstance.IsOpen)
                {

                    // Sends a single "?" and waits up to 2000 ms for a reply that begins with "V".
                    // That reply text is returned as the result.
                    var str = System.Text.Encoding.ASCII.GetBytes("?");
                    byte[] Command = new byte[str.Length];
                    Array.Copy(str, 0, Command, 0, str.Length);

                    Stopwatch sw = new Stopwatch();
                    sw.Restart();
                    List<byte> buffer = new List<byte>();
                    string result = "";
                    this.CommInstance.ClearAllBuffer();

                    this.CommInstance.Write(Command);

                    Timer t = new Timer();
                    t.Interval = 5;
                    t.Elapsed += (s, e) =>
                        {
                            if (this.CommInstance.Available > 0)
                            {
                                byte[] value = null;
                                this.CommInstance.Read(out value);
                                if (value != null)
                                {
                                    lock (buffer) buffer.AddRange(value);
                                }
                            }
                        };
                    t.Start();

                    while (true)
                    {
                        System.Threading.Thread.Sleep(50);
                        lock (buffer)
                            result = System.Text.Encoding.ASCII.GetString(buffer.ToArray()).Replace("\0", "");

                        if (result.StartsWith("V"))
                        {
                            break;
                        }
                        if (sw.Elapsed.TotalMilliseconds > 2000)
                        {
                            break;
                        }
                    }
                    sw.Stop();
                    t.Stop();
                    t.Dispose();
                    // A reply that never starts with "V" within 2000 ms fails with an empty
                    // string. Otherwise the text gathered so far is returned.
                    if (sw.Elapsed.TotalMilliseconds > 2000)
                    {
                        return new iResponse<string>(new List<iResult>(), false, iErrorCode.Fault0000, "");
                    }
                    else
                        return new iResponse<string>(new List<iResult>(), true, new iErrorCode(), result);
                }
                return new iResponse<string>(new List<iResult>(), false, iErrorCode.Fault0000, "");

            }
        }

        /// <summary>
        /// 芯片擦除
        /// </summary>
        /// <returns></returns>
        /// 
        public iResponse<string> EraseChip()
        {
            lock (ExecuteLock)
            {
                if (this.CommInstance.IsOpen)
                {

                    // Sends "#" and treats any "#" in the reply as completion, allowing up to
                    // 60000 ms for the erase.
                    var str = System.Text.Encoding.ASCII.GetBytes("#");
                    byte[] Command = new byte[str.Length];
                    Array.Copy(str, 0, Command, 0, str.Length);

                    Stopwatch sw = new Stopwatch();
                    sw.Restart();
                    List<byte> buffer = new List<byte>();
                    string result="";
                    this.CommInstance.ClearAllBuffer();

                    this.CommInstance.Write(Command);

                    Timer t = new Timer();
                    t.Interval = 5;
                    t.Elapsed += (s, e) =>
                    {
                        if (this.CommInstance.Available > 0)
                        {
                            byte[] value = null;
                            this.CommInstance.Read(out value);
                            if (value != null)
                            {
                                lock (buffer) buffer.AddRange(value);
                            }
                        }
                    };
                    t.Start();

                    while (true)
                    {
                        System.Threading.Thread.Sleep(50);
                        lock (buffer)
                            result = System.Text.Encoding.ASCII.GetString(buffer.ToArray()).Replace("\0", "");

                        if (result.Contains("#"))
                        {
                            break;
                        }
                        if (sw.Elapsed.TotalMilliseconds > 60000)
                        {
                            break;
                        }
                    }
                    sw.Stop();

                    t.Stop();
                    t.Dispose();
                    // A timeout returns failure with an empty string. Otherwise the full reply
                    // text, including the "#", is returned.
                    if (sw.Elapsed.TotalMilliseconds > 60000)
                    {
                        return new iResponse<string>(new List<iResult>(), false, iErrorCode.Fault0000, "");
                    }
                    else
                        return new iResponse<string>(new List<iResult>(), true, new iErrorCode(), result);
                }
                return new iResponse<string>(new List<iResult>(), false, iErrorCode.Fault0000, "");

            }
        }

        public iResponse StartUpdate(byte[] updateData)
        {
            // The CRC covers the first 511 bytes plus everything from 8704 on. Its hex pairs are
            // reversed so the byte order matches how ReadUpdateResult presents the board's reply.
            string crc = LocalCRC(updateData, 8704, 511);
            crc = string.Join(" ",Enumerable.Reverse(crc.Split(' ')).ToArray());

            Dictionary<int, byte[]> updateDatas = new Dictionary<int, byte[]>();
            byte cutLength = 128;
            // Chunk count rounds up. For example, 300 bytes gives 300 / 128 = 2 plus one for the
            // remaining 44 bytes, so 3 chunks of 128, 128 and 44.
            int cutCount = updateData.Length % cutLength == 0 ? updateData.Length / cutLength : ((updateData.Length / cutLength) + 1);
            int fromIndex = 0;
            for (int i = 0; i < cutCount; i++)
            {
                int leng = (updateData.Length - fromIndex) > cutLength ? cutLength : (updateData.Length - fromIndex);
                byte[] cut = new byte[leng];
                Array.Copy(updateData, fromIndex, cut, 0, leng);
                updateDatas.Add(i, cut);
                fromIndex += leng;
            }

            // Chunks are sent in index order with a 10 ms pause between them. The first chunk that
            // fails stops the upload with failure.
            for (int i = 0; i < cutCount; i++)
            {
                if (WriteUpdateData(updateDatas[i]).IsCorrect)
                {
                     
                }
                else
                {
                    return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000);
                }
                System.Threading.Thread.Sleep(10);
            }
            var r = ReadUpdateResult();
            if (r.IsCorrect)
            {
                // Success requires the reversed local CRC text to appear somewhere in the board's
                // hex reply. No reply or a mismatch fails.
                if (r.Result.Contains(crc))
                {
                    return new iResponse(new List<iResult>(), true, iErrorCode.Fault0000);
                }
                else
                {
                    return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000);
                }
            }
            else
                return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000);

        }


        public iResponse WriteUpdateData(byte[] buffer)
        {
                lock (ExecuteLock)
                {
                    if (this.CommInstance.IsOpen)
                    {
                        
                                // Up to three attempts. A write that throws is retried, and the
                                // first one that returns counts as success.
                                int i = 0, count = 3;
                                while (i < count)
                                {
                                    try
                                    {
                                        this.CommInstance.Write(buffer);
                                        return new iResponse(new List<iResult>(), true, new iErrorCode());
                                    }
                                    catch
                                    {
                                    }
                                    i++;
                                } 
                              
                    }
                    // Reached when the port is closed or all three writes threw.
                    return new iResponse(new List<iResult>(), false, iErrorCode.Fault0000); 
                }
        }


        public iResponse<string> ReadUpdateResult()
        {
            lock (ExecuteLock)
            {
                if (this.CommInstance.IsOpen)
                {

                    Stopwatch sw = new Stopwatch();
                    sw.Restart();
                    List<byte> buffer = new List<byte>();
                    string result = "";
                    Timer t = new Timer();
                    t.Interval = 5;
                    t.Elapsed += (s, e) =>
                    {
                        if (this.CommInstance.Available > 0)
                        {
                            byte[] value = null;
                            this.CommInstance.Read(out value);
                            if (value != null)
                            {
                                lock (buffer) buffer.AddRange(value);
                            }
                        }
                    };
                    t.Start();

                    // Bytes are shown as space-separated hex. The wait ends when "AA 55" appears
                    // after the first position or 60000 ms pass.
                    while (true)
                    {
                        System.Threading.Thread.Sleep(50);
                        lock (buffer)
                            result = string.Join(" ",buffer.Select(d=>d.ToString("X2")).ToArray());

                        if (result.IndexOf("AA 55") > 0 && result.IndexOf("AA 55")>0)
                        {
                            break;
                        }
                        if (sw.Elapsed.TotalMilliseconds >60000)
                        {
                            break;
                        }
                    }
                    sw.Stop();
                    t.Stop();
                    t.Dispose();

                    // Any open-port run returns success with the hex gathered so far, even after
                    // the wait runs out. StartUpdate then decides by searching that text for the
                    // CRC.
                    return new iResponse<string>(new List<iResult>(), true, new iErrorCode(), result);
                }
                return new iResponse<string>(new List<iResult>(), false, iErrorCode.Fault0000, "");

            }
        }


        #endregion
        #endregion
    }
}
