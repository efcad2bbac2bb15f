using System;
using System.Collections.Generic;
using System.Linq;
using ZigBeeDemo;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// Jobs 2 to 4 through ZigBeeDevice (the HID receiver protocol) against the simulated receiver: find the
    /// master and set its channel, read the module map, poll the gauges, and run their data logger.
    /// </summary>
    [Collection("Wireless receiver")]
    public class DeviceTests
    {
        private readonly ZigBeeDevice device = ZigBeeDevice.GetInstance();

        private List<IModule> Join(int channel)
        {
            bool joined;
            Assert.True(device.ScanWMD(out joined));
            if (device.ReadChannel() != channel)
            {
                Assert.False(device.IsChannelConflict());
                Assert.True(device.Connect(channel));
            }
            Assert.True(device.EanbledMAC());
            return device.ReadModuleMapping();
        }

        [Fact]
        public void FindsTheMasterSetsItsChannelAndReadsTheModuleMap()
        {
            List<IModule> modules = Join(11);

            Assert.Equal(11, device.ReadChannel());
            Assert.IsType<Computer>(modules[0]);
            Assert.Equal(new[] { "00", "01" }, modules.OfType<Node>().Select(m => m.MAC).ToArray());
            Assert.Equal(new[] { "0A", "0B" }, modules.OfType<Node>().Select(m => m.Address).ToArray());
            Assert.All(modules.OfType<Node>(), m => Assert.Equal("500D030045063532".Substring(0, 8), m.ParentMAC.Substring(0, 8)));
        }

        [Fact]
        public void PollsAGaugesPressureUnitRangeAndPeak()
        {
            Node node = Join(11).OfType<Node>().First();
            node.IsNew = true;
            List<string> changed = new List<string>();
            node.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            Assert.True(node.Update(device, UpdateType.Pressure));
            // The first poll reads the version, and the tile bound to it is told so.
            Assert.NotNull(node.VersionInfo);
            Assert.Contains("VersionInfo", changed);
            Assert.True(node.Update(device, UpdateType.Other));

            Assert.Equal("DPG1000B400K", node.Code);
            Assert.Equal("(0~400)kPa", node.RangeString);
            Assert.Equal("101.30", node.Pressure);
            Assert.Equal("kPa", node.Unit);
            Assert.Equal(101.3, node.PressurePeak.Up, 6);
            Assert.Equal(5, device.GetRFRate(node));
        }

        [Fact]
        public void LoggerStartsStopsTakesAnIntervalAndDeletesOnlyWithThePassword()
        {
            Node node = Join(11).OfType<Node>().Last();

            string[] info = device.GetLogInfo(node);
            Assert.Equal(new[] { "0.200%", "0", "5", "20" }, info);
            Assert.True(device.SetLogInterval(node, 2));
            Assert.True(device.SetLogStatus(node, 1));
            info = device.GetLogInfo(node);
            Assert.Equal("1", info[1]);
            Assert.Equal("2", info[2]);
            Assert.True(int.Parse(info[3]) > 20);
            Assert.True(device.SetLogStatus(node, 0));
            Assert.Equal("0", device.GetLogInfo(node)[1]);

            // The export first stops the upload and asks how many packages and readings there are.
            Assert.True(device.StopLogUpload(node));
            string[] count = device.GetLogDataCount(node);
            Assert.Equal(int.Parse(info[3]), int.Parse(count[2]));

            // The download (ZigBeeDevice.GetLogData, whose log switch lives in the WPF tile, so its telegram is
            // sent here as it sends it): "<MAC>:<address>:F:OFSAP:1\0", then each package as "<MAC>:" + 123 bytes,
            // numbered from 1, the first data starting with a block marker.
            byte[] raw = device.SendTelegram(string.Format("{0}:255:W:OFSAP:1", node.MAC), 100, int.Parse(count[1]));
            string data = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(raw);
            string header = string.Format("{0}:{1}:F:OFSAP:1\0", node.MAC, node.Address);
            Assert.StartsWith(header, data);
            string[] packages = data.Substring(header.Length).Replace(node.MAC + ":", "\u250B").Split('\u250B');
            Assert.Equal(int.Parse(count[1]) + 1, packages.Length);
            for (int i = 1; i < packages.Length; i++)
            {
                byte[] package = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(packages[i]);
                Assert.True(package.Length == 123 || i == packages.Length - 1);
                Assert.Equal(i, BitConverter.ToUInt16(package, 0));
            }
            Assert.Equal(new byte[] { 0xEB, 0xA5, 0xA5, 0xA7 }, System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(packages[1].Substring(2, 4)));

            Assert.False(device.DeleteLogData(node, "000"));
            Assert.Equal(info[3], device.GetLogInfo(node)[3]);
            Assert.True(device.DeleteLogData(node, "218"));
            Assert.Equal("0", device.GetLogInfo(node)[3]);
        }
    }
}
