/*
 * Drives a controller board through the request/response machinery inherited from CPPIBaseDevice,
 * which can be reached by IP endpoint, serial port, a settings object or an existing client. Every
 * public operation builds a byte payload and hands it to OnExecute with a numeric command code.
 * Most payloads are a mode byte followed by floats from DataConverter.GetBytes, always called with
 * the same false flag, so all floats share one byte order. Read operations also pass a parsing
 * delegate that turns the reply bytes into a typed result and returns false when the reply is too
 * short. Every constructor ends with ConstructDefaultInfo, so name, timeouts, address and control
 * bytes are the same whatever transport is chosen.
 */
using Selbera.Comm.Core;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Data.ControllerData;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Selbera.Comm.Devices.PCB
{
    public class ControllerBoard : CPPIBaseDevice
    {
        /// <summary>
        /// isConnectionOriented is passed straight to the base; apart from that flag, this overload
        /// behaves like the two-argument IP constructor below.
        /// </summary>
        public ControllerBoard(IPAddress ipaddress, int port, bool isConnectionOriented)
            : base(ipaddress, port, isConnectionOriented)
        {
            ConstructDefaultInfo();
        }

        public ControllerBoard(IPAddress ipaddress, int port)
            : base(ipaddress, port)
        {
            ConstructDefaultInfo();
        }

        public ControllerBoard(string serialPortName, int baudrate,
            int databits, System.IO.Ports.StopBits stopBits, System.IO.Ports.Parity parity)
            : base(serialPortName, baudrate,
            databits, stopBits, parity)
        {
            ConstructDefaultInfo();
        }

        /// <summary>
        /// The base receives the same settings that ConstructDefaultInfo registers again
        /// afterwards: 9600 baud, 8 data bits, two stop bits, no parity. The two therefore agree
        /// for this overload.
        /// </summary>
        public ControllerBoard(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(
                true, true, true, 9600, 8, System.IO.Ports.StopBits.Two, System.IO.Ports.Parity.None))
        {
            ConstructDefaultInfo();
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

        #region 构造默认信息
        /// <summary>
        /// 构造默认信息
        /// </summary>
        private void ConstructDefaultInfo()
        {
            // Runs as the last step of every constructor, so these serial defaults are registered
            // even for the IP, settings and client overloads.
            this.SetDefaultDeviceCommSettings(
                new DefaultDeviceCommSettings(true, true, true, 9600, 8, System.IO.Ports.StopBits.Two, System.IO.Ports.Parity.None));

            this.Name = "T01-ControllerBoard";
            // A new policy object is created for each instance, so changing the timeouts on one
            // board leaves other instances untouched.
            this.Policy = new Commander.iPolicy();
            // The receive idle timeout is one tenth of the request timeout; both are in whatever
            // unit Commander.iPolicy uses.
            this.Policy.RequestTimeOut = 500;
            this.Policy.ReceiveIdleTimeOut = 50;

            // Address 0x01 and Control 0x02 are fixed here for every instance, whichever
            // constructor was used.
            this.Address = 0x01;
            this.Control = 0x02;

            this.RetryTimeSpan = 50;
        }
        #endregion

        #region 获取版本
        /// <summary>
        /// 获取版本
        /// </summary>
        public iResponse<string> GetVersion()
        {
            // Command 6 is sent with an empty payload; the whole reply body is treated as the
            // version text.
            return this.OnExecute<string>(new AnalyseReturnValueHandler_Byte<string>(
                (byte[] returnValue, out string result) =>
                {
                    // An empty reply counts as a failure: result becomes string.Empty and the
                    // handler returns false.
                    if (returnValue.Length > 0)
                    {
                        // Under ASCII decoding, bytes above 0x7F become '?', so a reply containing
                        // such bytes is still accepted, only altered.
                        result = Encoding.ASCII.GetString(returnValue);
                        return true;
                    }
                    else
                    {
                        result = string.Empty;
                        return false;
                    }
                }), 6, new byte[] { });
        }

        /// <summary>
        /// 获取运行数据，用于换代过渡版本
        /// </summary>
        /// <returns></returns>
        public iResponse<ControllerRunData> GetRunDataOld(double tex, double dt1, double dt2)
        {
            // The request is 13 bytes: 0x02, then tex, dt1 and dt2 as four-byte floats. The
            // doubles are narrowed to float, so any precision beyond single precision is lost
            // before sending.
            var data = new List<byte>();
            data.Add(0x02);
            data.AddRange(DataConverter.GetBytes((float)(tex), false));
            data.AddRange(DataConverter.GetBytes((float)(dt1), false));
            data.AddRange(DataConverter.GetBytes((float)(dt2), false));

            return this.OnExecute<ControllerRunData>(new AnalyseReturnValueHandler_Byte<ControllerRunData>(
                (byte[] returnValue, out ControllerRunData result) =>
                {
                    result = new ControllerRunData();
                    // In this layout the last field, I, starts at offset 71 and spans bytes 71 to
                    // 74, so 75 bytes is the minimum. A shorter reply leaves result as an empty
                    // ControllerRunData and returns false.
                    if (returnValue.Length >= 75)
                    {
                        result.TickCounter = DataConverter.ToSingle(returnValue, 0, false);
                        // Bytes 4, 5 and 6 are single-byte fields, which is why the floats resume
                        // at offset 7 rather than 8.
                        result.GroupInfo = returnValue[4];
                        result.ControlMode = returnValue[5];
                        result.MeasureConfiguration = returnValue[6];

                        result.Tint2 = DataConverter.ToSingle(returnValue, 7, false);
                        result.Tint1 = DataConverter.ToSingle(returnValue, 11, false);
                        result.Tex = DataConverter.ToSingle(returnValue, 15, false);
                        result.DrExt1 = DataConverter.ToSingle(returnValue, 19, false);
                        result.DrExt2 = DataConverter.ToSingle(returnValue, 23, false);

                        result.Tair = DataConverter.ToSingle(returnValue, 27, false);
                        result.Atmos = DataConverter.ToSingle(returnValue, 31, false);
                        result.OutL = DataConverter.ToSingle(returnValue, 35, false);
                        result.OutH = DataConverter.ToSingle(returnValue, 39, false);
                        result.OutM = DataConverter.ToSingle(returnValue, 43, false);

                        result.OutF = DataConverter.ToSingle(returnValue, 47, false);
                        result.AirValveState = DataConverter.ToSingle(returnValue, 51, false);
                        result.FanSpeed = DataConverter.ToSingle(returnValue, 55, false);
                        // Offsets jump from 55 to 63, so bytes 59 to 62 are not read in this
                        // layout, and RejectionHeatFanSpeed keeps its default.
                        result.Tint0 = DataConverter.ToSingle(returnValue, 63, false);
                        result.V = DataConverter.ToSingle(returnValue, 67, false);

                        result.I = DataConverter.ToSingle(returnValue, 71, false);

                        return true;
                    }
                    else return false;
                }), 603, data.ToArray());
        }
        #endregion

        #region 获取运行数据
        /// <summary>
        /// 获取运行数据
        /// </summary>
        /// <param name="tex"></param>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <returns></returns>
        public iResponse<ControllerRunData> GetRunData(double tex, double dt1, double dt2)
        {
            // The request is identical to GetRunDataOld: same 13 bytes, same command 603. Only the
            // reply layout differs.
            var data = new List<byte>();
            data.Add(0x02);
            data.AddRange(DataConverter.GetBytes((float)(tex), false));
            data.AddRange(DataConverter.GetBytes((float)(dt1), false));
            data.AddRange(DataConverter.GetBytes((float)(dt2), false));

            return this.OnExecute<ControllerRunData>(new AnalyseReturnValueHandler_Byte<ControllerRunData>(
                (byte[] returnValue, out ControllerRunData result) =>
                {
                    result = new ControllerRunData();
                    if (returnValue.Length >= 79)
                    {
                        result.TickCounter = DataConverter.ToSingle(returnValue, 0, false);
                        result.GroupInfo = returnValue[4];
                        result.ControlMode = returnValue[5];
                        result.MeasureConfiguration = returnValue[6];

                        result.Tint2 = DataConverter.ToSingle(returnValue, 7, false);
                        result.Tint1 = DataConverter.ToSingle(returnValue, 11, false);
                        result.Tex = DataConverter.ToSingle(returnValue, 15, false);
                        result.DrExt1 = DataConverter.ToSingle(returnValue, 19, false);
                        result.DrExt2 = DataConverter.ToSingle(returnValue, 23, false);

                        result.Tair = DataConverter.ToSingle(returnValue, 27, false);
                        result.Atmos = DataConverter.ToSingle(returnValue, 31, false);
                        result.OutL = DataConverter.ToSingle(returnValue, 35, false);
                        result.OutH = DataConverter.ToSingle(returnValue, 39, false);
                        result.OutM = DataConverter.ToSingle(returnValue, 43, false);

                        result.OutF = DataConverter.ToSingle(returnValue, 47, false);
                        result.AirValveState = DataConverter.ToSingle(returnValue, 51, false);
                        result.FanSpeed = DataConverter.ToSingle(returnValue, 55, false);
                        // RejectionHeatFanSpeed occupies bytes 59 to 62, so everything after it
                        // sits four bytes later than in GetRunDataOld. Bytes 63 to 66 are skipped.
                        result.RejectionHeatFanSpeed = DataConverter.ToSingle(returnValue, 59, false);
                        result.Tint0 = DataConverter.ToSingle(returnValue, 67, false);
                        result.V = DataConverter.ToSingle(returnValue, 71, false);

                        result.I = DataConverter.ToSingle(returnValue, 75, false);

                        return true;
                    }
                    else return false;
                }), 603, data.ToArray());
        }
        #endregion

        #region 设置自动控制
        /// <summary>
        /// 设置自动控制
        /// </summary>
        /// <param name="temperature">箱温[℃]</param>
        /// <param name="rate">自动6/手动800采集程序升温速率[℃/min]</param>
        /// <returns></returns>
        public iResponse SetAutoControl(double temperature, double rate)
        {
            // The payload is nine bytes: mode byte 0x01, then temperature, then rate.
            var data = new List<byte>();
            data.Add(0x01);
            data.AddRange(DataConverter.GetBytes((float)(temperature), false));
            data.AddRange(DataConverter.GetBytes((float)(rate), false));

            // Command 600 is shared with SetHalfAutoControl (0x02), SetManualControl (0x03) and
            // SetTemperature; the leading byte is what separates the modes.
            return this.OnExecute(600, data.ToArray());
        }
        #endregion

        #region 设置半自动
        /// <summary>
        /// 设置半自动控制
        /// </summary>
        /// <param name="temperature">箱温[℃]</param>
        /// <param name="dt1">测量回路供气温度与试验箱被测试样的参考点温度的允许偏差值[℃]</param>
        /// <param name="dt2">温差控制允许象限值[℃][°]</param>
        /// <param name="rate">自动6/手动800采集程序升温速率[℃/min]</param>
        /// <returns></returns>
        public iResponse SetHalfAutoControl(double temperature, double dt1, double dt2, double rate)
        {
            // The payload is 17 bytes: 0x02, then temperature, dt1, dt2 and rate in that order.
            // Reordering these AddRange calls changes which value the board reads in each slot.
            var data = new List<byte>();
            data.Add(0x02);
            data.AddRange(DataConverter.GetBytes((float)(temperature), false));

            data.AddRange(DataConverter.GetBytes((float)(dt1), false));
            data.AddRange(DataConverter.GetBytes((float)(dt2), false));

            data.AddRange(DataConverter.GetBytes((float)(rate), false));

            return this.OnExecute(600, data.ToArray());
        }
        #endregion

        #region 设置控制参数
        /// <summary>
        /// 设置控制参数
        /// </summary>
        /// <param name="Tq_main">主供气阀开启延时</param>
        /// <param name="Tf_main">主供气阀关闭延时</param>
        /// <param name="Tq_H_L">高低供气阀开启延时</param>
        /// <param name="Tf_H_L">高低供气阀关闭延时</param>
        /// <param name="Tq_M_L">中低供气阀开启延时</param>
        /// <param name="Tf_M_L">中低供气阀关闭延时</param>
        /// <returns></returns>
        public iResponse SetControlParameter(double Tq_main, double Tf_main,
            double Tq_H_L, double Tf_H_L, double Tq_M_L, double Tf_M_L)
        {
            // The payload is 24 bytes with no leading mode byte: three open/close delay pairs in
            // main, H_L, M_L order, sent under command 520.
            var data = new List<byte>();
            data.AddRange(DataConverter.GetBytes((float)(Tq_main), false));
            data.AddRange(DataConverter.GetBytes((float)(Tf_main), false));

            data.AddRange(DataConverter.GetBytes((float)(Tq_H_L), false));
            data.AddRange(DataConverter.GetBytes((float)(Tf_H_L), false));

            data.AddRange(DataConverter.GetBytes((float)(Tq_M_L), false));
            data.AddRange(DataConverter.GetBytes((float)(Tf_M_L), false));

            return this.OnExecute(520, data.ToArray());
        }
        #endregion

        #region 设置手动控制
        /// <summary>
        /// 设置手动控制
        /// </summary>
        /// <param name="upperTem">上热回路加热器功率[℃]</param>
        /// <param name="lowerTem">下热回路加热器功率[℃]</param>
        /// <param name="middleTem">中间热回路加热器功率[℃]</param>
        /// <param name="fanOutputValue">风机转速</param>
        /// <param name="fanOpenValue">风机打开时的电位器转速</param>
        /// <returns></returns>
        public iResponse SetManualControl(double upperTem, double lowerTem,
            double middleTem, double fanOutputValue, double fanOpenValue)
        {
            var data = new List<byte>();

            // 0x03 selects manual mode under command 600. The 21-byte payload holds upper, lower,
            // middle, fan output and fan open value, in that order, so lower comes before middle.
            data.Add(0x03);
            data.AddRange(DataConverter.GetBytes((float)(upperTem), false));
            data.AddRange(DataConverter.GetBytes((float)(lowerTem), false));

            data.AddRange(DataConverter.GetBytes((float)(middleTem), false));
            data.AddRange(DataConverter.GetBytes((float)(fanOutputValue), false));

            data.AddRange(DataConverter.GetBytes((float)(fanOpenValue), false));

            return this.OnExecute(600, data.ToArray());
        }
        #endregion

        #region 进入待机模式
        /// <summary>
        /// 进入待机模式
        /// </summary>
        /// <returns></returns>
        public iResponse EntryStandbyMode()
        {
            // Command 500 always carries five zero bytes; the payload depends on no argument or
            // state.
            return this.OnExecute(500, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 });
        }
        #endregion

        #region 设置系统配置
        /// <summary>
        /// 设置系统配置
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iResponse SetSystemConfig(byte index)
        {
            // A single byte is sent under command 518. index goes out unchanged, with no range
            // check in this method.
            return this.OnExecute(518, new byte[] { index });
        }
        #endregion

        #region 设置目标温度
        /// <summary>
        /// 设置目标温度
        /// </summary>
        /// <param name="temperature">[℃]</param>
        /// <returns></returns>
        public iResponse SetTemperature(Temperature temperature)
        {
            // A Temperature given in another unit is first converted to degrees Celsius, then
            // narrowed to a four-byte float.
            var temp = DataConverter.GetBytes((float)temperature.ToUnit(TemperatureUnit.C).Value, false);

            // This payload is nine bytes, the same shape SetAutoControl sends with command 600: a
            // 0x01 mode byte, a four-byte temperature, then four more bytes in the rate slot. One
            // thing differs. The temperature bytes go out in the order
            // DataConverter returned, like every other setter here. The rate slot is always
            // filled with fixed bytes instead of a caller value.
            return
                this.OnExecute(
                600, new byte[] { 0x01, temp[0], temp[1], temp[2], temp[3], 0x42, 0x48, 0x00, 0x00 }
                );
        }
        #endregion

        #region 设置轴向标定数据
        /// <summary>
        /// 设置轴向标定数据
        /// </summary>
        /// <param name="data">轴向标定数据</param>
        /// <returns></returns>
        public iResponse SetAxialCalibrationData(ControllerAxialCalData data)
        {
            var result = new List<byte>();
            // Every DataType other than TypeOfUse.Manufactor gets the 0x55 marker, not just one
            // particular alternative.
            if (data.DataType == TypeOfUse.Manufactor)
                result.Add(0x46);
            else
                result.Add(0x55);
            // The unit is looked up in UnitCollection.Units by its ToString() name. The entry's
            // Value is then narrowed to a two-byte ushort.
            result.AddRange(DataConverter.GetBytes((ushort)(
                UnitCollection.Units[data.Unit.ToString()]).Value, false));

            // Tair appears only in the axial payload; the reference payload has no such field.
            result.AddRange(DataConverter.GetBytes((float)data.Tair, false));

            // CalPointCount is cast to byte without a check, so counts above 255 wrap. The loops
            // below write each list for its own Count, not for CalPointCount.
            result.Add((byte)data.CalPointCount);
            // Lists go out as whole blocks: all set points, then all OL, OM and OH values. They
            // are not interleaved per point.
            for (int i = 0; i < data.SetPointList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.SetPointList[i], false));

            for (int i = 0; i < data.OLList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.OLList[i], false));

            for (int i = 0; i < data.OMList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.OMList[i], false));

            for (int i = 0; i < data.OHList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.OHList[i], false));

            // The date takes four bytes: a two-byte year, then month and day as one byte each.
            result.AddRange(DataConverter.GetBytes((ushort)data.CalDate.Year, false));
            result.Add((byte)data.CalDate.Month);
            result.Add((byte)data.CalDate.Day);

            // With three entries in each of the four lists, the payload is 1 marker + 2 unit + 4
            // Tair + 1 count + 48 list bytes + 4 date = 60 bytes, sent under command 643.
            return this.OnExecute(643, result.ToArray());
        }
        #endregion

        #region 设置参考标定数据
        /// <summary>
        /// 设置参考标定数据
        /// </summary>
        /// <param name="data">参考标定数据</param>
        /// <returns></returns>
        public iResponse SetRefCalibrationData(ControllerRefCalData data)
        {
            var result = new List<byte>();
            if (data.DataType == TypeOfUse.Manufactor)
                result.Add(0x46);
            else
                result.Add(0x55);
            // The marker and unit prefix match the axial payload, but the count byte follows the
            // unit directly because there is no Tair.
            result.AddRange(DataConverter.GetBytes((ushort)(
                UnitCollection.Units[data.Unit.ToString()]).Value, false));

            // As in the axial method, the byte cast wraps counts above 255, and the list loops use
            // their own Count.
            result.Add((byte)data.CalPointCount);
            // All TRef values are written first, then all Tint values, as two consecutive blocks.
            for (int i = 0; i < data.TRefList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.TRefList[i], false));

            for (int i = 0; i < data.TintList.Count; i++)
                result.AddRange(DataConverter.GetBytes((float)data.TintList[i], false));

            result.AddRange(DataConverter.GetBytes((ushort)data.CalDate.Year, false));
            result.Add((byte)data.CalDate.Month);
            result.Add((byte)data.CalDate.Day);

            // Command 540. With three entries in each list, the payload is 1 + 2 + 1 + 24 + 4 = 32
            // bytes.
            return this.OnExecute(540, result.ToArray());
        }
        #endregion

        #region 当前设备是否可用
        /// <summary>
        /// 当前设备是否可用
        /// </summary>
        /// <returns></returns>
        public override bool IsExist()
        {
            // Delegates entirely to the base implementation and adds no board-specific check.
            return base.IsExist();
        }
        #endregion

        #region 获取设备名称
        /// <summary>
        /// 获取设备名称
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            // Returns the name assigned in ConstructDefaultInfo, unless Name has been changed
            // since.
            return this.Name;
        }
        #endregion

        #region 获取设备序列号
        /// <summary>
        /// 获取设备序列号
        /// </summary>
        /// <returns></returns>
        public override string GetSN()
        {
            // Returns SN as stored. No code in this class assigns it, so its value depends on
            // whatever sets it on the base.
            return this.SN;
        }
        #endregion
    }
}
