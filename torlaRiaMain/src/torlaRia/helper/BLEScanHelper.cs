/*
 * Scans for BLE stations by loading a scanner assembly at run time and calling its FindStionList
 * method through reflection. CreateClient reads the DLL's bytes, loads the assembly and creates
 * the scanner object; _IsBLED decides which DLL and class are used. The constructor also reads
 * every Vid and Pid from BLEConfig.xml, and GetBLEStations passes these lists to the scanner on
 * each call. Dispose releases the scanner and clears the shared Instance, so the next access to
 * Instance builds a new helper and reloads the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Selbera.IO.USB;
using System.Threading;
using Selbera.Comm.Core.Data;
using Selbera.Comm.Core;

namespace torlaRia.helper
{
    public class BLEScanHelper : IDisposable
    {
        private static BLEScanHelper _Instance;
        public static BLEScanHelper Instance
        {
            get
            {
                if (_Instance == null)
                     _Instance = new BLEScanHelper();
                return _Instance;
            }
        }

        private string _BLEDCom = string.Empty;

        private List<string> _Vid = new List<string>();
        private List<string> _Pid = new List<string>();

        /// <summary>
        /// Type
        /// </summary>
        private Type _TypeObj;
        /// <summary>
        /// Instance
        /// </summary>
        private Object _ScanInstance;
        /// <summary>
        /// FindDevice
        /// </summary>
        private MethodInfo _FindDeviceMethod;
        private bool _IsBLED;

        /// <summary>
        /// Time the previous GetBLEStations call finished. An empty scan that comes more than 5
        /// seconds after it causes the scanner to be rebuilt.
        /// </summary>
        private DateTime _LastGetDeviceTime = DateTime.Now;

        public BLEScanHelper()
        {
            CreateClient();
            _FindDeviceMethod = _TypeObj.GetMethod("FindStionList");
            _IsBLED = false;
            XmlDocument doc = new XmlDocument();
            doc.Load(Application.StartupPath + "\\Config\\BLE\\BLEConfig.xml");

            XmlNode node = doc.SelectSingleNode("BLEConfig");
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The Vid and Pid lists stay index-aligned, one entry per child. A child lacking
                // either attribute throws here.
                _Vid.Add(childNode.Attributes.GetNamedItem("Vid").Value);
                _Pid.Add(childNode.Attributes.GetNamedItem("Pid").Value);
            }

        }

        public List<BLEStation> GetBLEStations(int waitTime = 20)
        {
            // Blocks the calling thread for waitTime milliseconds (20 by default) before every
            // scan.
            Thread.Sleep(waitTime);

            List<BLEStation> stationList = new List<BLEStation>();

            if (_IsBLED)
            {
                // When the port is not yet known, this call only looks it up through GetBLEDComm
                // and returns an empty list. Scanning starts on a later call once the port is
                // known.
                if (string.IsNullOrEmpty(_BLEDCom))
                {
                    _BLEDCom = GetBLEDComm();
                    _LastGetDeviceTime = DateTime.Now;
                    return stationList;
                }
                // The argument order differs between the two scanners: port, Pid, Vid here and
                // Pid, Vid below. A result of any other type becomes null through the as-cast.
                stationList = _FindDeviceMethod.Invoke(_ScanInstance, new object[] {
                                   _BLEDCom,_Pid, _Vid}) as List<BLEStation>;
            }
            else
            {
                stationList = _FindDeviceMethod.Invoke(_ScanInstance, new object[] {
                                      _Pid, _Vid}) as List<BLEStation>;
                // The rebuilt scanner is used from the next call on; this call still returns its
                // empty list.
                if (stationList.Count() < 1 && DateTime.Now - _LastGetDeviceTime > new TimeSpan(0, 0, 5))
                    CreateClient();
            }
            _LastGetDeviceTime = DateTime.Now;

            return stationList;
        }

        public void ResetBLEScan()
        {
            // Does the same as Dispose, so the next access to Instance builds a new helper.
            Dispose();
        }

        public static string GetBLEDComm()
        {
            List<DeviceProperties> devices = new List<DeviceProperties>();
            // Takes the first matching USB device and returns the text inside the parentheses of
            // its friendly name; for example, "Device (COM3)" gives "COM3". An empty string is
            // returned when no device is found.
            USBDevice.Find(9304, 1, ref devices);
            if (devices.Count > 0)
            {
                string[] sArray = devices[0].FriendlyName.Split('(');
                return sArray[1].Replace(")", "");

            }
            else
            {
                return string.Empty;
            }
        }

        private void CreateClient()
        {
            // The old scanner is released before a new one is loaded.
            DisposeClient();
            string fileName = null;
            string className = null;

            if (!_IsBLED)
            {
                fileName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Selbera.IO.Win10BLE.dll";
                className = "Selbera.IO.Win10BLE.WindowsBLEScanner";
            }
            else
            {
                fileName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Selbera.IO.BLE11x.dll";
                className = "Selbera.IO.BLE11x.BLE11xCommClient";
            }

            // The file is read into memory and the assembly is loaded from those bytes, so the DLL
            // file is not kept open.
            Byte[] AssemblyData = File.ReadAllBytes(fileName);
            Assembly assembly = Assembly.Load(AssemblyData);
            _TypeObj = assembly.GetType(className);
            // The scanner object and method are set only when the named class exists in the loaded
            // assembly.
            if ((assembly != null) && (_TypeObj != null))
            {
                _ScanInstance = Activator.CreateInstance(_TypeObj, null);
                _FindDeviceMethod = _TypeObj.GetMethod("FindStionList");
            }
        }

        private void DisposeClient()
        {
            // Only a scanner that implements ICommClient is disposed; any other scanner is just
            // dropped. A garbage collection is forced afterwards.
            if (_ScanInstance != null && _ScanInstance is ICommClient) ((ICommClient)_ScanInstance).Dispose();
            _ScanInstance = null;
            GC.Collect();
        }

        public void Dispose()
        {
            DisposeClient();

            _Instance = null;

            GC.Collect();
        }
    }
}
