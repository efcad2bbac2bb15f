/*
 * Stores network endpoints, each with an IP, a port and an enabled flag, as JSON in the file at
 * GlobalParameters.NetworkFilePath. Read parses the whole file, and Write replaces the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace torlaRia.Main.Base
{
    public class NetworkHelper
    {
        /// <summary>
        /// A missing or unreadable file, or invalid JSON, is ignored without logging, and the empty
        /// list made first is returned.
        /// </summary>
        public static List<NetworkCommunicationSeting> Read()
        {
            List<NetworkCommunicationSeting> tmp = new List<NetworkCommunicationSeting>();
            try
            {
                //读取文件   
                string filesText = System.IO.File.ReadAllText(GlobalParameters.NetworkFilePath);
                tmp = Newtonsoft.Json.JsonConvert.DeserializeObject<List<NetworkCommunicationSeting>>(filesText);
            }
            catch { }
            
            return tmp;
        }


        public static bool Write(List<NetworkCommunicationSeting> list)
        {
            // Null empties the file outside the try, so a write error here throws instead of
            // returning false.
            if (list == null)
            {
                System.IO.File.WriteAllText(GlobalParameters.NetworkFilePath, "", Encoding.UTF8);
                return true;
            }

            try
            {
                string text = Newtonsoft.Json.JsonConvert.SerializeObject(list);
                //写入文件   
                System.IO.File.WriteAllText(GlobalParameters.NetworkFilePath, text, Encoding.UTF8);
                return true;
            }
            catch(Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
            
        }


    }

    public class NetworkCommunicationSeting
    {
        public string IP { get; set; }
        /// <summary>
        /// The port is kept as text and is not checked as a number here.
        /// </summary>
        public string Port { get; set; }
        public bool Enabled { get; set; }
    }
}
