using System;
using System.Drawing;
using System.IO.Ports;

using Selbera.Comm.Core;
using Selbera.Comm.Devices.DPG2.DPG4;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Wraps the Telveria601 gauge for the application; DeviceInstance must be set before
    /// SetConfiguration runs, since both constructors configure right after creating it.
    /// </summary>
    public class iTelveria601 : iDPG4
    {
        #region Public Properties

        public override Type InstrumentType => typeof(DPG3InstrumentConsole);
        public override Image Image => Properties.Resources.iTelveria601;

        #endregion Public Properties

        #region Public Constructors

        public iTelveria601(ICommClient commInstance)
        {
            // Creates the device only if none exists yet, so an already assigned DeviceInstance is
            // kept.
            if (DeviceInstance == null)
            {
                DeviceInstance = new Telveria601(commInstance);
                // Only Bluetooth LE settings change the communication type; any other client keeps
                // the base default.
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    CommunicationInstance = Base.CommunicationType.BLEType;
            }
            SetConfiguration();
            IsAvailable = true;
        }

        public iTelveria601(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            // The port that user calibration sends through (iSerialPort.SendCommand), as iDPG3's serial constructor hands it on.
            PortName = portName; BaudRate = baudRate; Parity = parity; DataBits = dataBits; StopBits = stopBits;
            if (DeviceInstance == null)
            {
                DeviceInstance = new Telveria601(portName, baudRate, dataBits, stopBits, parity);
            }
            SetConfiguration();
            IsAvailable = true;
        }

        #endregion Public Constructors
    }
}
