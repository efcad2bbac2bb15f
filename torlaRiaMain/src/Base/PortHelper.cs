/*
 * Keeps a blacklist of ports, each with an ID, a name and an enabled flag, as JSON in the file at
 * the path GlobalParameters.GetPortFilePath builds for PortBlacklist.json. Read loads the whole
 * list, and Write replaces it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace torlaRia.Main.Base
{
    public class PortHelper
    {
        /// <summary>
        /// Unlike the Bluetooth and network readers, this one logs failures, but it still returns
        /// the empty list made first. A file that parses to no list returns null.
        /// </summary>
        public static List<PortBlacklistSeting> Read()
        {
            List<PortBlacklistSeting> tmp = new List<PortBlacklistSeting>();
            try
            {
                //读取文件   
                string filesText = System.IO.File.ReadAllText(GlobalParameters.GetPortFilePath("PortBlacklist.json"));
                tmp = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PortBlacklistSeting>>(filesText);
                return tmp;
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return tmp;
            }
        }


        public static bool Write(List<PortBlacklistSeting> list)
        {
            // Null empties the file outside the try, so an I/O error here throws instead of
            // returning false.
            if (list == null)
            {
                System.IO.File.WriteAllText(GlobalParameters.GetPortFilePath("PortBlacklist.json"), "", Encoding.UTF8);
                return true;
            }

            try
            {
                string text = Newtonsoft.Json.JsonConvert.SerializeObject(list);
                //写入文件   
                System.IO.File.WriteAllText(GlobalParameters.GetPortFilePath("PortBlacklist.json"), text, Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }

        }
    }

    public class PortBlacklistSeting
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }

    }
}
