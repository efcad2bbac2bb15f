/*
 * Drives a serial-port instrument through the shared base class, using colon-separated text
 * commands addressed to 255 with their own command names, and sending record indexes exactly as
 * the caller gives them. Update reads Model, SerialNumber and Version one reply at a time. The
 * count and snapshot methods work on text replies, handing snapshot parsing to
 * Snapshot.TryParseDpc. GetTask instead sends two binary CTelegram requests and copies each reply
 * block into one half of a TaskCPPI_DPC2.
 */
using System;
using System.IO.Ports;
using SystemEx.Protocols.Cppi;
using System.Globalization;

namespace torlaRia.Main.Instrument
{
    public class iDPCA : iInstrument 
    {
        public iDPCA(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // Availability is set at construction without contacting the device.
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get
            {
                return typeof(DPCInstrument2);
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {

                return Properties.Resources.iDPC;
            }
        }

        public override bool Update()
        {
            // Properties are not cleared first; if a later step fails, fields not yet reached keep
            // whatever an earlier Update stored.
            string model = SendCommand("255:R:OMODEL", "\x00", 3);
            if (model.Contains("F:OMODEL"))
            {
                string[] msg = model.Split(':');
                if (msg != null && msg.Length > 3)
                {
                    Model = msg[3];
                }
            }
            else
            {
                // A missing tag aborts the update; a tagged reply with fewer than four fields is
                // skipped and reading continues.
                return false;
            }

            string sn = SendCommand("255:R:OCODE", "\x00", 3);
            if (sn.Contains("F:OCODE"))
            {
                string[] msg = sn.Split(':');
                if (msg != null && msg.Length > 3)
                {
                    SerialNumber = msg[3];
                }
            }
            else
            {
                return false;
            }

            string ver = SendCommand("255:R:VERSION", "\x00", 3);
            if (ver.Contains("F:VERSION"))
            {
                string[] msg = ver.Split(':');
                if (msg != null && msg.Length > 3)
                {
                    Version.Text = msg[3];
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        #region Snapshot

        /// <summary>
        /// 获得快照条数
        /// </summary>
        /// <param name="value">仪器返回的快照条数。</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool GetSnapshotCount(out int value)
        {
            value = 0;
            string telegram = SendCommand("255:R:SNAPCOUNT", "\x00", 3);
            if (telegram.Contains("F:SNAPCOUNT"))
            {
                string[] data = telegram.Split(':');
                if (data.Length > 3)
                {
                    // Parses the fourth field with NumberStyles.Any; a non-numeric field leaves
                    // value at 0 and returns false.
                    if (int.TryParse(data[3], NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("zh-CHS"), out value)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 读取一条快照
        /// </summary>
        /// <param name="index">快照编号(0-n)</param>
        /// <param name="snap"></param>
        /// <returns></returns>
        public bool GetSnapshot(int index, out Snapshot snap)
        {
            // index goes on the wire unchanged, so 0 sends "255:R:SNAPSHOT:0".
            string telegram = SendCommand(string.Format("255:R:SNAPSHOT:{0}", index), "\x00", 10);
            // Tag checking and field extraction are left entirely to Snapshot.TryParseDpc; its
            // result is returned as is.
            return Snapshot.TryParseDpc(telegram, out snap);
        }

        /// <summary>
        /// 删除指定的快照
        /// </summary>
        /// <param name="index">快照编号</param>
        /// <returns></returns>
        public bool DeleteSnapshot(int index)
        {
            string telegram = SendCommand(string.Format("255:W:DELETESNAP:{0}", index), "\x00", 3);
            // Success is any reply containing "OK"; delete-all below uses the same check.
            if (telegram.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// 删除全部快照
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllSnapshots()
        {
            string telegram = SendCommand("255:W:OERASESNAP", "\x00", 3);
            if (telegram.Contains("OK")) return true;
            return false;
        }
        #endregion

        #region Task

        /// <summary>
        /// 获得任务条数
        /// </summary>
        /// <param name="value">仪器返回的个数</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool GetTaskCount(out int value)
        {
            value = 0;
            string str = SendCommand("255:R:TASKCOUNT", "\x00", 3);
            if (str.Contains("F:TASKCOUNT"))
            {
                string[] data = str.Split(':');
                // A tagged reply with fewer than four fields fails early with value still 0.
                if (data == null || data.Length < 4) return false;
                if (int.TryParse(data[3], NumberStyles.Any, new CultureInfo("zh-CHS"), out value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获得出厂校准时的信息
        /// </summary>
        /// <param name="taskNumber">任务编号,第一次加载时为0xFFFF</param>
        /// <param name="taskCPPI">数据结构</param>
        /// <returns>成功返回真，失败返回假</returns>
        public unsafe bool GetTask(int taskNumber, out TaskCPPI_DPC2 taskCPPI)
        {
            TaskCPPI_DPC2 cppi = new TaskCPPI_DPC2();
            try
            {
                // telegram1
                TaskCPPICalInfoStruct calInfo = new TaskCPPICalInfoStruct();
                // Addresses 255 with command 110; the payload is the task number split into high
                // and low bytes plus a part selector, so task 0xFFFF with part 0 sends bytes 255,
                // 255, 0.
                CTelegram telegram = new CTelegram((byte)255, (ushort)110,
                    new byte[] { (byte)(taskNumber >> 8), (byte)(taskNumber), 0 });
                CDatagram cpipData = SendTelegram(telegram, 3);
                // If the reply is null, reading Block throws, which the catch below turns into
                // false.
                fixed (byte* p = cpipData.Block)
                {
                    // At most sizeof(TaskCPPICalInfoStruct) bytes are copied, bounded by the
                    // reply's DataLength; a short block leaves later fields zero.
                    Win32.memcpy(&calInfo, p, Math.Min(cpipData.DataLength, sizeof(TaskCPPICalInfoStruct)));
                }
                cppi.TaskCalInfo = calInfo;


                TaskCPPICalDataStruct calData = new TaskCPPICalDataStruct();

                // The same request with part selector 1 fetches the calibration data half.
                telegram = new CTelegram((byte)255, (ushort)110,
                    new byte[] { (byte)(taskNumber >> 8), (byte)(taskNumber), 1 });
                cpipData = SendTelegram(telegram, 3);
                fixed (byte* p = cpipData.Block)
                {
                    Win32.memcpy(&calData, p, Math.Min(cpipData.DataLength, sizeof(TaskCPPICalDataStruct)));
                }
                cppi.TaskCalData = calData;
            }
            catch
            {
                // On failure the caller still gets whatever was filled before the exception, e.g.
                // TaskCalInfo if only the second request failed.
                taskCPPI = cppi;
                return false;
            }
            taskCPPI = cppi;
            return true;
        }

        /// <summary>
        /// 删除指定的条目
        /// </summary>
        /// <param name="index">编号</param>
        /// <returns></returns>
        public bool DeleteTask(int index)
        {
            // index is sent unchanged: DeleteTask(3) sends "255:W:DELETETASK:3".
            string telegram = SendCommand(string.Format("255:W:DELETETASK:{0}", index), "\x00", 5);
            if (telegram.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// 删除全部任务
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllTasks()
        {
            string telegram = SendCommand("255:W:ERASETASK", "\x00", 10);
            if (telegram.Contains("OK")) return true;
            return false;
        }
        #endregion
    }
}
