/*
 * Wraps a DPG4 device for the instrument layer by building on iDPG3 and supplying a DPG4SCPI
 * device object, created over either a communication client or a serial port. Both parameterized
 * constructors create the device only when none is set yet, then call SetConfiguration and mark
 * the instrument available. GetPressureStruct then queries that device under the inherited lock.
 */
using Selbera.Comm.Devices;
using System;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.Consts;
using System.IO.Ports;

namespace torlaRia.Main.Instrument
{
    public class iDPG4 : iDPG3
    {

        /// <summary>
        /// Returns the DPG3 console type, not a DPG4-specific one.
        /// </summary>
        public override Type InstrumentType
        {
            get { return typeof(DPG3InstrumentConsole); }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.iDPG4;
            }
        }

        #region  Constructor & Destructor

        public iDPG4(ICommClient commInstance)
        {
            if (DeviceInstance == null)
            {
                DeviceInstance = new DPG4SCPI(commInstance);

                // Either of the two Bluetooth settings types marks the instance as BLE
                // communication; any other settings type leaves CommunicationInstance as
                // inherited.
                if (commInstance.Settings is BLECommSettings || commInstance.Settings is BLEDCommSettings)
                    this.CommunicationInstance = Base.CommunicationType.BLEType;
            }

            // Called only after DeviceInstance has been assigned, as in the serial constructor.
            SetConfiguration();
            IsAvailable = true;
        }

        public iDPG4(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            // The port that user calibration sends through (iSerialPort.SendCommand), as iDPG3's serial constructor hands it on.
            PortName = portName; BaudRate = baudRate; Parity = parity; DataBits = dataBits; StopBits = stopBits;
            if (DeviceInstance == null)
            {
                DeviceInstance = new DPG4SCPI(
                    portName,
                    baudRate,
                    dataBits,
                    stopBits,
                    parity);
            }

            SetConfiguration();
            IsAvailable = true;
        }

        /// <summary>
        /// Creates no device object, so GetPressureStruct works only if a DPG4SCPI device is
        /// assigned later.
        /// </summary>
        public iDPG4()
            : base()
        { 
        
        }

        #endregion

        #region  Custom Methods

        public Selbera.Comm.Devices.DPG2.PressureStruct GetPressureStruct(DPG4PressureStructType pressureStructType)
        {
            lock (locker)
            {
                // The 'as' cast yields null when DeviceInstance is not a DPG4SCPI, so this call
                // needs a device built by one of the two constructors above.
                iResponse<Selbera.Comm.Devices.DPG2.PressureStruct> response = (DeviceInstance as DPG4SCPI).GetPressureStruct(pressureStructType);

                // A failed reply is logged, not thrown. The method still returns response.Result,
                // so callers receive whatever the failed response carries.
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                }

                return response.Result;
            }
        }

        #endregion
    }
}
