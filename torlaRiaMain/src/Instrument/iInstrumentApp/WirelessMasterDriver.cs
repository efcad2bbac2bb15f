/*
 * Finds a wireless master USB device through WMI queries and reports its name, health status and
 * serial port name. The static constructor builds the config path under the application's startup
 * folder and reads the device ID from its Version section. A non-empty configured value overrides
 * the built-in ID. GetWirelessMaster logs each USB controller dependent, then scans Plug and Play
 * entities for the first DeviceID containing that ID. GetMasterPort then maps the entity name to a
 * port by position across two serial-port lists built by MulGetHardwareInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Windows.Forms;
using Selbera.Log;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public class WirelessMasterDriver
    {
        /// <summary>
        /// Member names are used verbatim as WMI class names, because MulGetHardwareInfo
        /// concatenates the enum value into the query text.
        /// </summary>
        public enum HardwareEnum
        {
            // 硬件
            Win32_SerialPort, //串口
            Win32_SerialPortConfiguration, //串口配置
            Win32_SerialPortSetting //串口设置
        }

        /// <summary>
        /// ZigBeeDevice also reads this path, and that access triggers this type's static
        /// constructor, so the path is always set before use.
        /// </summary>
        public static string configPath;
        /// <summary>
        /// Matched as a substring of each PnP DeviceID, so it may be any part of the full instance
        /// path.
        /// </summary>
        public static string WMD_DEVICE_ID;

        public string Name { get; set; }
        public string Port { get; set; }
        public bool IsUnknown { get; set; }
        public bool Online { get; set; }

        static WirelessMasterDriver()
        {
            configPath = Application.StartupPath + "\\WMDDriver\\Version.ini";
            WMD_DEVICE_ID = "USB\\VID_FFFF&PID_0037";
            string wmdDevID = iProfile.GetValue("Version", "DeviceID", configPath);
            if (wmdDevID != "")
            {
                WMD_DEVICE_ID = wmdDevID;
            }

        }

        public static WirelessMasterDriver GetWirelessMaster()
        {
            // This first query only feeds the debug log; its results do not affect which device is
            // returned.
            ManagementObjectCollection deviceCollection = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice").Get();
            if (deviceCollection != null)
            {
                StringBuilder builder = new StringBuilder();
                foreach (ManagementObject obj in deviceCollection)
                {
                    // Dependent是USB设备的抽象路径
                    string info = (obj["Dependent"] as string).Split('=')[1];
                    builder.AppendLine(info);
                }
                LogWrapper.Debug(builder.ToString());
            }

            var searchDriverInfos = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");
            var collection = searchDriverInfos.Get();
            StringBuilder builder2 = new StringBuilder();
            foreach (ManagementObject m in collection)
            {
                if (m.Properties["DeviceID"] != null)
                {
                    string deviceID = m.Properties["DeviceID"].Value.ToString();
                    builder2.AppendLine(deviceID);
                    // The method returns on the first match, so when several entities contain the
                    // ID only the earliest enumerated one is reported.
                    if (deviceID.Contains(WMD_DEVICE_ID))
                    {
                        WirelessMasterDriver driver = new WirelessMasterDriver();
                        driver.Online = true;
                        // A null or empty Status is treated as healthy, and any value other than
                        // OK sets IsUnknown: Error sets it, while OK leaves it false.
                        string status = m.Properties["Status"].Value == null ? "" : m.Properties["Status"].Value.ToString();
                        if (!String.IsNullOrEmpty(status) && status != "OK")
                        {
                            driver.IsUnknown = true;
                        }

                        driver.Name = m.Properties["Name"].Value.ToString();
                        // Port stays empty when the name is not found among the serial ports.
                        driver.Port = GetMasterPort(driver.Name);
                        return driver;
                    }
                }

            }

            // Null means no PnP entity's DeviceID contains the ID, so callers must check the
            // result before using it.
            return null;
        }

        /// <summary>
        /// 获取主机端口
        /// </summary>
        private static string GetMasterPort(string name)
        {
            // Finds the exact position of the name among Win32_SerialPort names and returns the
            // Win32_SerialPortConfiguration name at that same position; a name at index 2 yields
            // ports[2].
            List<string> names = MulGetHardwareInfo(HardwareEnum.Win32_SerialPort, "Name");
            int index = -1;
            for (int i = 0; i < names.Count; i++)
            {
                string item = names[i];
                if (item.Equals(name))
                {
                    index = i;
                    break;
                }
            }

            if (index < 0)
                return "";

            List<string> ports = MulGetHardwareInfo(HardwareEnum.Win32_SerialPortConfiguration, "Name");
            // Pairing by position only holds when both lists have equal length, so any mismatch
            // gives an empty string.
            if (ports.Count != names.Count)
                return "";

            return ports[index];
        }

        /// <summary>
        /// 多个硬件信息查询
        /// </summary>
        /// <param name="hardType">硬件类型</param>
        /// <param name="propKey">输出类型</param>
        private static List<string> MulGetHardwareInfo(HardwareEnum hardType, string propKey)
        {
            List<string> strs = new List<string>();
            // The enum value's name becomes the class name, giving for example "select * from
            // Win32_SerialPort".
            var st = new ManagementObjectSearcher("select * from " + hardType);
            ManagementObjectCollection sn = st.Get();
            foreach (ManagementBaseObject mo in sn)
            {
                // Objects lacking the property are skipped, so list positions can shift relative
                // to the WMI enumeration order.
                if (mo.Properties[propKey] != null)
                {
                    strs.Add(mo.Properties[propKey].Value.ToString());
                }
            }
            return strs;
        }

    }
}
