using System.IO.Ports;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.DPG2.Data.Enums;

namespace Selbera.Comm.Devices.DPG2
{
    /// <summary>
    /// The DPG2 gauge (serial "OVER" name DPGV2).
    /// </summary>
    public class DPG2SCPI : DPG2SCPIBase
    {
        public DPG2SCPI(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public DPG2SCPI(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }

    /// <summary>
    /// The DPG3 gauge (DPGV3): the DPG2's commands, and it sets its pressure type.
    /// </summary>
    public class DPG3SCPI : DPG2SCPIBase
    {
        public DPG3SCPI(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public DPG3SCPI(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }

    /// <summary>
    /// The DPG4 gauge (DPGV4) and the models on it.
    /// </summary>
    public class DPG4SCPI : DPG3SCPI
    {
        public DPG4SCPI(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public DPG4SCPI(ICommClient commInstance)
            : base(commInstance)
        {
        }

        public iResponse<PressureStruct> GetPressureStruct(DPG4PressureStructType pressureStructType)
        {
            return Query(ToPressureStruct, "MEASure? " + (int)pressureStructType);
        }
    }
}

namespace Selbera.Comm.Devices.DPG2.DPG4
{
    /// <summary>The DPG4 model P26b (its *IDN? names it in the fourth field).</summary>
    public class Telveria601 : DPG4SCPI
    {
        public Telveria601(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public Telveria601(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }

    /// <summary>The DPG4 model P26c.</summary>
    public class Telveria680A : DPG4SCPI
    {
        public Telveria680A(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public Telveria680A(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }

    /// <summary>The DPG4 model P26d.</summary>
    public class Telveria680P : DPG4SCPI
    {
        public Telveria680P(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
        }

        public Telveria680P(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
