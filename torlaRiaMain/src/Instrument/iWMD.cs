using System;
using System.IO.Ports;
using torlaRia.Main.Instrument.iInstrumentApp;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The wireless receiver, found on the HID bus (ZigBeeDevice) or as a serial port (WirelessMasterDriver).
    /// Its model comes from Profile.ini; it has no console of its own: its card starts the wireless program
    /// (LandWireless\Telveria Land Wireless.exe), which talks to the receiver itself.
    /// </summary>
    public class iWMD : iInstrument
    {
        public iWMD(int vid, int pid, ZigBeeDevice device)
            : base(vid, pid)
        {
        }

        public iWMD(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }

        public override Type InstrumentType => typeof(iWMD);

        public override System.Drawing.Image Image => Properties.Resources.iWMD;
    }
}
