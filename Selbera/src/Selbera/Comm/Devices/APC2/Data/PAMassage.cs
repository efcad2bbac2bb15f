/*
 * Holds one PROFIBUS device entry and parses the device-list reply into a list of entries. It
 * keeps slot positions by adding null for any record it cannot split into four fields.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class PAMassage
    {
        public string Address { get; set; }

        public string EquipmentManufacturer { get; set; }

        public string DeviceGuid { get; set; }

        public string DeviceID { get; set; }

        /// <summary>
        /// PROFIBUS:DEVICES?: one record per device, separated by ';', each
        /// "&lt;address&gt;,&lt;manufacturer&gt;,&lt;guid&gt;,&lt;id&gt;"; an empty slot is "null" and gives null.
        /// </summary>
        public static bool AnalyseMassage(string[] returnValue, out System.Collections.Generic.List<PAMassage> result)
        {
            result = new System.Collections.Generic.List<PAMassage>();
            // Only the first reply string is used. An empty string still yields one record, so the
            // list then holds a single null.
            foreach (string record in returnValue[0].Split(';'))
            {
                string[] fields = record.Split(',');
                // Any record with fewer than four comma fields, such as "null", becomes a null
                // entry; fields beyond the fourth are dropped.
                if (fields.Length < 4)
                {
                    result.Add(null);
                    continue;
                }
                result.Add(new PAMassage() { Address = fields[0].Trim(), EquipmentManufacturer = fields[1].Trim(), DeviceGuid = fields[2].Trim(), DeviceID = fields[3].Trim() });
            }
            // Always true; malformed records show up only as nulls in the list.
            return true;
        }

        public string toString()
        {
            // Not an override of ToString; it builds four labelled lines separated by CR LF.
            return "Address:" + Address + "\r\n EquipmentManufacturer:" + EquipmentManufacturer + "\r\n DeviceGuid:" + DeviceGuid + "\r\n DeviceID:" + DeviceID;
        }
    }
}
