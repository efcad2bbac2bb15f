/*
 * Drives one serial-port instrument with colon-separated text commands addressed to 255, reading
 * back either text replies or raw telegram bytes. Update fills Model, SerialNumber and Version
 * from three read commands in turn. The snapshot and task methods count, fetch and delete records
 * stored on the device. Binary records are copied straight into fixed-layout structs with an
 * unsafe memcpy, so each struct's layout must match the bytes the device sends. Record indexes are
 * always sent one higher than the zero-based value a caller passes.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using SystemEx.Protocols.Cppi;
using System.Globalization;

using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.ApcInstrumentation;

namespace torlaRia.Main.Instrument
{
    public class iAPC2 : iInstrument
    {
        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.iAPC;
            }
        }

        public iAPC2(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // Marks the instrument usable as soon as it is built; no command is exchanged here.
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get
            {
                return typeof(SystemEx.Protocols.Cppi.apcInstrument2);
            }
        }

        /// <summary>
        /// 更新仪器信息
        /// </summary>
        /// <returns></returns>
        public override bool Update()
        {
            string typeReply, serialReply, versionReply;
            // Resets all three properties to "???" first, so a later failed step leaves the unread
            // ones showing that marker rather than values from an earlier Update.
            SerialNumber = Model = (Version.Text = "???");

            // Replies are colon-separated and the value is the fourth field, e.g.
            // "x:x:F:OTYPE:value" yields fields[3].
            typeReply = SendCommand("255:R:OTYPE", "\x00", 3);
            // A reply without the expected tag aborts the whole update with false; a tagged reply
            // with too few fields still continues, leaving Model at "???".
            if (typeReply.Contains("F:OTYPE"))
            {
                string[] fields = typeReply.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    Model = fields[3];
                }
            }
            else
            {
                return false;
            }

            serialReply = SendCommand("255:R:ODEVSN", "\x00", 3);
            if (serialReply.Contains("F:ODEVSN"))
            {
                string[] fields = serialReply.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    SerialNumber = fields[3];
                }
            }
            else
            {
                return false;
            }

            versionReply = SendCommand("255:R:OSOFTVER", "\x00", 3);
            if (versionReply.Contains("F:OSOFTVER"))
            {
                string[] fields = versionReply.Split(':');
                if (fields != null && fields.Length > 3)
                {
                    Version.Text = fields[3];
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读取当前仪器快照数量。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetSnapshotCount(out int value)
        {
            value = 0;
            string res = SendCommand("255:R:OSNAPCOUNT", "\x00", 3);
            if (res.Contains("F:OSNAPCOUNT"))
            {
                string[] data = res.Split(':');
                if (data.Length > 3)
                {
                    // NumberStyles.Any tolerates signs, group separators and surrounding
                    // whitespace; a non-numeric field leaves value at 0 and the method returns
                    // false.
                    if (int.TryParse(data[3], System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("zh-CHS"), out value)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 从仪器读取单条快照
        /// </summary>
        /// <param name="index"></param>
        /// <param name="snap"></param>
        /// <returns></returns>
        public unsafe bool GetSnapshot(int index, out Snapshot2 snap)
        {
            // Index 0 requests "255:R:OSNAPFILE:1".
            byte[] dat = SendTelegram(string.Format("255:R:OSNAPFILE:{0}", (index + 1)), 10 );
            Snapshot2 sn = new Snapshot2();
            // Accepts the reply only if it holds at least ten leading bytes plus one Snapshot2 and
            // is framed by four fixed marker bytes at each end, the trailer being the header in
            // reverse order.
            if (dat != null && dat.Length >= 10 + sizeof(Snapshot2) && dat[0] == 170 && dat[1] == 187 && dat[2] == 204 && dat[3] == 221 && dat[dat.Length - 4] == 221 && dat[dat.Length - 3] == 204 && dat[dat.Length - 2] == 187 && dat[dat.Length - 1] == 170)
            {
                fixed (byte* p = dat)
                {
                    // Copies sizeof(Snapshot2) bytes starting at offset 10, skipping the leading
                    // block; any bytes after the struct, including the trailer, are ignored.
                    Win32.memcpy(&sn, (p + 10), sizeof(Snapshot2));
                }
                snap = sn;
                return true;
            }
            else
            {
                // On a rejected reply the caller still gets a zero-initialised Snapshot2 along
                // with false.
                snap = sn;
                return false;
            }
        }

        /// <summary>
        /// 删除指定索引的快照
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool DeleteSnapshot(int index)
        {
            string str = SendCommand(string.Format("255:W:ODELSNAPFILE:{0}", (index + 1)), "\x00", 5);
            // Success is any reply containing "OK" anywhere.
            if (str.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// 删除全部快照
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllSnapshots()
        {
            string str = SendCommand("255:W:OSNAPFORMAT", "\x00", 5);
            if (str.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// 读取任务数
        /// </summary>
        /// <returns></returns>
        public int GetTaskCount()
        {
            return GetTaskCount(-1);
        }

        /// <summary>
        /// 从指定任务类型中读取总数
        /// </summary>
        /// <param name="typeIndex">任务类型索引,-1读取全部任务</param>
        /// <returns></returns>
        public int GetTaskCount(int typeIndex)
        {
            int count = 0;
            // The type index is shifted by one on the wire, so the default -1 sends "OTASKCOUNT:0"
            // and type 0 sends "OTASKCOUNT:1".
            string str = SendCommand(string.Format("255:R:OTASKCOUNT:{0}", (typeIndex + 1)), "\x00", 5 );
            if (str.Contains("F:OTASKCOUNT"))
            {
                string[] data = str.Split(':');
                if (data != null && data.Length >= 4)
                {
                    if (int.TryParse(data[3], out count))
                    {
                        return count;
                    }
                }
            }
            // Every failure, including a missing tag or an unparsable number, returns 0, which
            // callers cannot tell apart from an empty task list.
            return 0;
        }

        /// <summary>
        /// 从指定类型中读取任务
        /// </summary>
        /// <param name="typeIndex">任务类型索引 0:回路 1:通讯器 2:温度测试器 3:记时器</param>
        /// <param name="taskIndex"></param>
        /// <returns></returns>
        public unsafe bool GetTask(int typeIndex, int taskIndex, out Task2 task)
        {
            // Only taskIndex is shifted here: typeIndex 1 with taskIndex 0 sends
            // "255:R:OTASKFILE:1:1".
            string str = SendCommand(string.Format("255:R:OTASKFILE:{0}:{1}", typeIndex, (taskIndex + 1)), 3);
            // ISO-8859-1 maps each character 0-255 to one byte of the same value, turning the text
            // reply back into the raw bytes the struct expects.
            byte[] byteArr = Encoding.GetEncoding("iso-8859-1").GetBytes(str);
            TelegramTask t = new TelegramTask();
            fixed (byte* p = byteArr)
            {
                // Copies at most sizeof(TelegramTask) bytes; a shorter reply leaves the remaining
                // struct fields zero, and whether the result counts as usable is left to
                // TelegramTask.IsValid.
                Win32.memcpy(&t, p, Math.Min(byteArr.Length, sizeof(TelegramTask)));
            }
            task = t.Task;
            return t.IsValid; 
        }

        /// <summary>
        /// 从指定类型读取任务头信息
        /// </summary>
        /// <param name="typeIndex"></param>
        /// <returns></returns>
        public unsafe bool GetTaskHeader(int typeIndex, int taskIndex, out TaskHeader header)
        {
            // Opens the port before asking; the other request methods here do not call Open
            // themselves.
            Open();

            // Both indexes are shifted here: typeIndex 0 with taskIndex 0 sends
            // "255:R:OTASKHEAD:1:1".
            string str = SendCommand( string.Format("255:R:OTASKHEAD:{0}:{1}", (typeIndex + 1), (taskIndex + 1)),3);
            byte[] byteArr = Encoding.GetEncoding("iso-8859-1").GetBytes(str);
            TelegramTaskHeader t = new TelegramTaskHeader();
            fixed (byte* p = byteArr)
            {
                Win32.memcpy(&t, p, Math.Min(byteArr.Length, sizeof(TelegramTaskHeader)));
            }
            // The header is handed out even when IsValid is false, so callers must check the
            // return value before using it.
            header = t.TaskHeader;
            return t.IsValid;
        }

        /// <summary>
        /// 删除指定类型的任务
        /// </summary>
        /// <param name="type">任务类型,0:回路 1:通讯器 2:温度测试器 3:记时器</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool DeleteTask(int type, int index)
        {
            // type is sent unchanged and index one higher: DeleteTask(2, 4) sends
            // "255:W:ODELTASK:2:5".
            string str = SendCommand(string.Format("255:W:ODELTASK:{0}:{1}", type, (index + 1)), "\x00", 15 );
            if (str.Contains("OK")) return true;
            return false;
        }

        /// <summary>
        /// 删除全部任务
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllTasks()
        {
            string str = SendCommand("255:W:OTASKFORMAT", "\x00", 3);
            if (str.Contains("OK")) return true;
            return false;
        }
    }
}
