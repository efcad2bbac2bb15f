using System;
using System.Runtime.InteropServices;
using Selbera.Comm.Commander;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

// Types of the APC library (009) that its files name and no file declares, written from their callers
// (009 and the APC console of 006).
namespace Selbera.Comm.Data.APC
{
    /// <summary>
    /// One calibration point of a process task's result (BPTask/Task GetAsFound/AsLeftCalibrationData).
    /// </summary>
    [Serializable]
    public class ProcessCalibrationData
    {
        public float ReadingValueUp { get; set; }
        public float ReadingValueDown { get; set; }
        public float ReadingValueNoTappedUp { get; set; }
        public float ReadingValueNoTappedDown { get; set; }
        public float StandardValueUp { get; set; }
        public float StandardValueDown { get; set; }
    }

    /// <summary>
    /// One cycle of a pressure-switch task's result: the two actions with their pressures.
    /// </summary>
    [Serializable]
    public class PressureSwitchCalibrationData
    {
        public SwitchTypeMode SwitchTypeI { get; set; }
        public float SwitchValueI { get; set; }
        public SwitchTypeMode SwitchTypeII { get; set; }
        public float SwitchValueII { get; set; }
    }

    /// <summary>
    /// The values of a HART device's process variables (OHARTVARIABLE).
    /// </summary>
    [Serializable]
    public struct HartProcessValue
    {
        public static readonly HartProcessValue Empty = new HartProcessValue
        {
            PV = Pressure.Empty,
            AO = double.NaN,
            Percent = double.NaN,
            CA = double.NaN
        };

        public Pressure PV;
        public double AO;
        public double Percent;
        public double CA;
    }

    /// <summary>
    /// The device's unique identifier (ODEVPIN) as its text.
    /// </summary>
    [Serializable]
    public class DeviceGUID
    {
        private readonly string _data;

        public DeviceGUID(string data)
        {
            _data = data ?? string.Empty;
        }

        public static DeviceGUID Parse(string data)
        {
            return new DeviceGUID(data);
        }

        public string GetFullData()
        {
            return _data;
        }

        public override string ToString()
        {
            return _data;
        }
    }

    /// <summary>
    /// The battery's charging state (OBATSTATE).
    /// </summary>
    public enum BatteryChartingState
    {
        Unknown = -1,
        NotCharging = 0,
        Charging = 1
    }

    /// <summary>
    /// The parameters of a new task as the device takes them (OTASK, sent as their memory image). The
    /// callers only send the image; its fields are the task's own and no caller sets them here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NewTaskParameters
    {
    }

    /// <summary>
    /// The reply telegram of OTASKFILE for a task (see TelegramBPTask).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct TelegramTask
    {
        public fixed byte Header[4];
        public byte Address;
        public byte Control;
        public fixed byte FC[2];
        public ushort DataLength;
        public Task Task;
        public ushort CRC;
        public fixed byte Trailer[4];

        public bool IsValidTelegram
        {
            get
            {
                Task task = Task;
                byte[] data = new byte[sizeof(Task)];
                Marshal.Copy(new IntPtr(&task), data, 0, data.Length);
                fixed (byte* h = Header)
                fixed (byte* t = Trailer)
                    return TelegramFrame.IsValid(h, t, DataLength, data, CRC);
            }
        }
    }

    public unsafe partial struct TelegramBPTask
    {
        /// <summary>
        /// The frame marks are in place, the length is that of a BPTask and the CRC matches.
        /// </summary>
        public bool IsValidTelegram
        {
            get
            {
                BPTask task = BPTask;
                byte[] data = new byte[sizeof(BPTask)];
                Marshal.Copy(new IntPtr(&task), data, 0, data.Length);
                fixed (byte* h = Header)
                fixed (byte* t = Trailer)
                    return TelegramFrame.IsValid(h, t, DataLength, data, CRC);
            }
        }
    }

    /// <summary>
    /// The frame of a task telegram: header AA 7A 54 4B, address, control, two function bytes, the data
    /// length (little-endian), the task's image, its CRC-16/CCITT (start 0) high byte first, and the
    /// trailer CC 33 C3 3C.
    /// </summary>
    internal static class TelegramFrame
    {
        public static readonly byte[] Header = { 0xAA, 0x7A, 0x54, 0x4B };
        public static readonly byte[] Trailer = { 0xCC, 0x33, 0xC3, 0x3C };

        public static unsafe bool IsValid(byte* header, byte* trailer, ushort dataLength, byte[] data, ushort crc)
        {
            for (int i = 0; i < 4; i++)
                if (header[i] != Header[i] || trailer[i] != Trailer[i])
                    return false;
            if (dataLength != data.Length)
                return false;
            ushort sum = new CRCEntity(CRCCoding.CCITT).SumCcitt(data);
            // The two CRC bytes come high byte first; read as a little-endian field they are swapped.
            return (ushort)((crc << 8) | (crc >> 8)) == sum;
        }
    }
}

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// How a pressure-switch task trips, from the task's switch type 0/1: on the rising edge (a switch
    /// point, a high-pressure trip) or on the falling edge (a range).
    /// </summary>
    public enum PressureSwitchTripType
    {
        RisingEdgeTrip = 0,
        FallingEdgeTrip = 1,
        Switch = RisingEdgeTrip,
        Range = FallingEdgeTrip,
        HighPressureTrip = RisingEdgeTrip,
        High = RisingEdgeTrip,
        Trip_High = RisingEdgeTrip
    }

    /// <summary>
    /// The pressures of a pressure controller (OALLCTRLDATA): current and target pressure and whether
    /// the pressure is stable.
    /// </summary>
    public struct PressureControllerData_PressureData
    {
        public static readonly PressureControllerData_PressureData Empty = new PressureControllerData_PressureData
        {
            CurrentPressure = Pressure.Empty,
            TargetPressure = Pressure.Empty,
            StableState = PressureStableState.Unknown
        };

        public Pressure CurrentPressure;
        public Pressure TargetPressure;
        public PressureStableState StableState;
    }
}
