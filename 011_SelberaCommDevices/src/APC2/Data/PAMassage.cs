namespace Selbera.Comm.Devices.APC2.Data
{
    public class PAMassage
    {
        public string Address { get; set; }

        public string EquipmentManufacturer { get; set; }

        public string DeviceGuid { get; set; }

        public string DeviceID { get; set; }

        /// <summary>
        /// Lowercase, so it is a separate method and not an override of ToString. Null fields show
        /// as empty text.
        /// </summary>
        public string toString()
        {
            return "Address:" + Address + "\r\n EquipmentManufacturer:" + EquipmentManufacturer + "\r\n DeviceGuid:" + DeviceGuid + "\r\n DeviceID:" + DeviceID;
        }
    }
}
