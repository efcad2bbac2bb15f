/*
 * Keeps a list of Bluetooth device settings as JSON text in the file at
 * GlobalParameters.BLEFilePath. Read parses the whole file into the nested setting class, and
 * Write serializes a whole list back over it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace torlaRia.Main.Base
{
    public class BluetoothHelper
    {
        public class BluetoothCommunicationSetting
        {
            public string MAC { get; set; }
            public int AdvVersion { get; set; }
            public string Name { get; set; }
            public bool Enabled { get; set; }

            public string ServiceUuid { get; set; }
            public string CharacteristicUuid { get; set; }
            public string WriteCharacteristicUuid { get; set; }
            public ulong Address { get; set; }
            public string deviceType { get; set; }
        }

        /// <summary>
        /// Any failure to read or parse the file is swallowed, and the empty list created first is
        /// returned. If the file holds no list, for example after Write(null) emptied it, Json.NET
        /// deserializes to null and that null is returned.
        /// </summary>
        public static List<BluetoothCommunicationSetting> Read()
        {
            List<BluetoothCommunicationSetting> tmp = new List<BluetoothCommunicationSetting>();
            try
            {
                //读取文件   
                string filesText = System.IO.File.ReadAllText(GlobalParameters.BLEFilePath);
                tmp = JsonConvert.DeserializeObject<List<BluetoothCommunicationSetting>>(filesText);
            }
            catch { }

            return tmp;
        }


        public static bool Write(List<BluetoothCommunicationSetting> list)
        {
            // A null list empties the file instead of writing JSON. This write is outside the try,
            // so an I/O error here reaches the caller as an exception and not as false.
            if (list == null)
            {
                System.IO.File.WriteAllText(GlobalParameters.BLEFilePath, "", Encoding.UTF8);
                return true;
            }

            try
            {
                string text = JsonConvert.SerializeObject(list);
                //写入文件   
                System.IO.File.WriteAllText(GlobalParameters.BLEFilePath, text, Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }

        }


    }
}
