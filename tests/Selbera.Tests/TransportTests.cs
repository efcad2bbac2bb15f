/*
 * Reaches HPC devices by ways other than a direct simulator address: a USB location resolved
 * through the file named by SELBERA_USB_DEVICES, and a pty link the simulator creates. A third
 * test calls setters on an endpoint with nothing listening and expects Fault4000 with empty
 * content. The USB test restores the environment variable and deletes the list file in finally, so
 * later tests in the process see the earlier value.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Devices;
using Selbera.Domain.Mechanics;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The other ways a device reaches the instrument simulator, and the call paths that end without an
    /// exchange.
    /// </summary>
    public class TransportTests
    {
        [Fact]
        public void UsbDeviceIsReachedAtTheEndpointTheEnumerationLists()
        {
            using (InstrumentSimulator simulator = new InstrumentSimulator("hpc", "serial=HPC-USB-7"))
            {
                string list = Path.GetTempFileName();
                string previous = Environment.GetEnvironmentVariable("SELBERA_USB_DEVICES");
                try
                {
                    // Each listed line gives VID and PID in lowercase hex, a location, host:port
                    // and a name. The constructor below matches the integers 0x2E19 and 0x02F8 and
                    // the location "usb-1.4" against it.
                    File.WriteAllText(list, "2e19 02f8 usb-1.4 127.0.0.1:" + simulator.Port + " HPC\n");
                    Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", list);
                    HPC hpc = new HPC(0x2E19, 0x02F8, "usb-1.4");
                    Assert.True(hpc.IsExist());
                    Assert.Equal("HPC-USB-7", hpc.GetSN());
                    hpc.Close();

                    // A location missing from the list gives an error response with Fault2001
                    // instead of an exception.
                    HPC absent = new HPC(0x2E19, 0x02F8, "usb-9.9");
                    iResponse<string> response = absent.GetSerialNumber();
                    Assert.False(response.IsCorrect);
                    Assert.Equal(iErrorCode.Fault2001, response.ErrorCode);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("SELBERA_USB_DEVICES", previous);
                    File.Delete(list);
                }
            }
        }

        [Fact]
        public void SerialDeviceIsReachedThroughTheSimulatorPty()
        {
            // Eight characters of a new Guid give each run its own link name. The simulator's
            // Dispose deletes the link, so a stale one cannot be reused.
            string link = Path.Combine(Path.GetTempPath(), "ttyHPC" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (InstrumentSimulator simulator = InstrumentSimulator.OnPty(link, "hpc", "serial=HPC-SER-3"))
            {
                HPC hpc = new HPC(link, 9600, 8, System.IO.Ports.StopBits.Two, System.IO.Ports.Parity.None);
                Assert.Equal("HPC-SER-3", hpc.GetSN());
                hpc.Close();
            }
        }

        [Fact]
        public void ArgumentsTheInstrumentCannotTakeEndWithoutAnExchange()
        {
            // Nothing listens on this endpoint; both calls must decide before sending.
            HPC hpc = new HPC(System.Net.IPAddress.Loopback, 9);
            iResponse unit = hpc.SetPressureUnit_IPM(Selbera.Domain.Unit.None);
            Assert.Equal(iErrorCode.Fault4000, unit.ErrorCode);
            // Empty Content shows that no reply was taken.
            Assert.Empty(unit.Content);
            iResponse mode = hpc.SetPressureControlMode(Selbera.Comm.Data.Common.PressureControlMode.ATM);
            Assert.Equal(iErrorCode.Fault4000, mode.ErrorCode);
            Assert.Empty(mode.Content);
        }
    }
}
