using System;
using System.Drawing;
using System.IO.Ports;

using Selbera.Comm.Core;
using Selbera.Comm.Devices.DPG2.DPG4;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Wraps the Telveria680P gauge; DeviceInstance must be set before SetConfiguration runs, since
    /// both constructors configure right after creating it.
    /// </summary>
    public class iTelveria680P : iDPG4
    {
        #region Public Properties

        public override Type InstrumentType => typeof(DPG3InstrumentConsole);
        public override Image Image => Properties.Resources.iTelveria680P;

        #endregion Public Properties

        #region Public Constructors

        public iTelveria680P(ICommClient commInstance)
        {
            if (DeviceInstance == null)
            {
                DeviceInstance = new Telveria680P(commInstance);
                // Only Bluetooth LE settings change the communication type; any other client keeps
                // the base default.
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    CommunicationInstance = Base.CommunicationType.BLEType;
            }
            SetConfiguration();
            IsAvailable = true;
        }

        public iTelveria680P(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            // The port that user calibration sends through (iSerialPort.SendCommand), as iDPG3's serial constructor hands it on.
            PortName = portName; BaudRate = baudRate; Parity = parity; DataBits = dataBits; StopBits = stopBits;
            if (DeviceInstance == null)
            {
                // The device constructor takes parity last, unlike this constructor, so the
                // argument order differs on purpose.
                DeviceInstance = new Telveria680P(portName, baudRate, dataBits, stopBits, parity);
            }
            SetConfiguration();
            IsAvailable = true;
        }

        #endregion Public Constructors
    }
}
