using System.Runtime.InteropServices;
using torlaRia.Main.Instrument.ApcInstrumentation;

namespace SystemEx.Protocols.Cppi
{
    /// <summary>
    /// A whole OTASKFILE telegram as memory (see CTelegram for the frame), the Task2 record as its payload.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct TelegramTask
    {
        private uint start;
        private byte address;
        private ushort command;
        private ushort length;
        private byte status;
        private fixed byte record[Task2.RecordLength];
        private uint end;

        /// <summary>
        /// Both marks present and the status ok.
        /// </summary>
        public bool IsValid
        {
            get { return start == Telegram.StartMark && end == Telegram.EndMark && status == 0; }
        }

        public Task2 Task
        {
            get
            {
                fixed (byte* p = record)
                {
                    return Task2.FromBytes(Telegram.Copy(p, Task2.RecordLength));
                }
            }
        }
    }

    /// <summary>
    /// A whole OTASKHEAD telegram as memory: name (16 ASCII), status, three pad bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct TelegramTaskHeader
    {
        private uint start;
        private byte address;
        private ushort command;
        private ushort length;
        private byte status;
        private fixed byte name[16];
        private byte taskStatus;
        private fixed byte pad[3];
        private uint end;

        public bool IsValid
        {
            get { return start == Telegram.StartMark && end == Telegram.EndMark && status == 0; }
        }

        public TaskHeader TaskHeader
        {
            get
            {
                fixed (byte* p = name)
                {
                    return new TaskHeader(Telegram.Ascii(p, 16), (TaskDoingStatus)taskStatus);
                }
            }
        }
    }

    /// <summary>
    /// What the task list of the APC2 console shows before a task is read in full.
    /// </summary>
    public class TaskHeader
    {
        public string TaskName { get; private set; }
        public TaskDoingStatus Status { get; private set; }

        public TaskHeader(string taskName, TaskDoingStatus status)
        {
            TaskName = taskName;
            Status = status;
        }
    }

    internal static class Telegram
    {
        /// <summary>AA BB CC DD and DD CC BB AA read as little-endian words.</summary>
        public const uint StartMark = 0xDDCCBBAA;
        public const uint EndMark = 0xAABBCCDD;

        public static unsafe byte[] Copy(byte* p, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy((System.IntPtr)p, bytes, 0, length);
            return bytes;
        }

        /// <summary>
        /// ASCII text of a fixed field, up to the first 0.
        /// </summary>
        public static unsafe string Ascii(byte* p, int length)
        {
            int n = 0;
            while (n < length && p[n] != 0)
                n++;
            return new string((sbyte*)p, 0, n);
        }
    }
}
