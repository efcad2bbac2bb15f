/*
 * Loads the device table from Config\BLE\BLEConfig.xml under the startup folder once, in the
 * constructor, and answers lookups against the children of its BLEConfig root. Each child element
 * describes one device through its element name and attributes such as Pid. The Pid-based methods
 * find the first child whose Pid matches and read another attribute from it. Instance creates the
 * helper on first access.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace torlaRia.helper
{
    public class BLEConfigHelper
    {
        private static BLEConfigHelper _Instance;
        public static BLEConfigHelper Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new BLEConfigHelper();
                return _Instance;
            }
        }

        private XmlNode _Node = null;

        public BLEConfigHelper()
        {
            XmlDocument doc = new XmlDocument();
            // A missing or malformed file throws from the constructor, so the first access to
            // Instance fails.
            doc.Load(Application.StartupPath + "\\Config\\BLE\\BLEConfig.xml");
            
            _Node = doc.SelectSingleNode("BLEConfig");
        }

        public bool GetIsDigitalPressureGaugeByPid(string pid)
        {
            foreach (XmlNode node in _Node.ChildNodes)
            {
                // The inner loop only looks for the Pid attribute, and the match with pid is exact
                // and case-sensitive.
                foreach (XmlNode attribute in node.Attributes)
                {
                    if (attribute.Name == "Pid")
                    {
                        if (pid == attribute.Value)
                        {
                            // Only the exact text "1" counts as true. A matched child that lacks
                            // the attribute throws.
                            return node.Attributes["IsDigitalPressureGauge"].Value.Equals("1");
                        }
                    }
                }
            }

            // Returns false when no child has this Pid.
            return false;
        }
        public bool GetIsLabDeviceByPid(string pid)
        {
            foreach (XmlNode node in _Node.ChildNodes)
            {
                foreach (XmlNode attribute in node.Attributes)
                {
                    if (attribute.Name == "Pid")
                    {
                        if (pid == attribute.Value)
                        {
                            return node.Attributes["IsLabDevice"].Value.Equals("1");
                        }
                    }
                }
            }

            return false;
        }
        public string GetAttributesStrByPid(string pid, string AttributesName)
        {
            foreach (XmlNode node in _Node.ChildNodes)
            {
                foreach (XmlNode attribute in node.Attributes)
                {
                    if (attribute.Name == "Pid")
                    {
                        if (pid == attribute.Value)
                        {
                            // Returns the named attribute of the matched device. If that attribute
                            // is absent, this throws instead of returning an empty string.
                            return node.Attributes[AttributesName].Value;
                        }
                    }
                }
            }

            return string.Empty;
        }

        public string GetPidByDeviceID(string deviceID)
        {
            foreach (XmlNode node in _Node.ChildNodes)
            {
                // Matches on the element name itself, not on an attribute.
                if (node.Name.Equals(deviceID))
                {
                    return node.Attributes["Pid"].Value;
                }
            }

            return string.Empty;
        }
    }
}
