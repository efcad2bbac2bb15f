/*
 * Defines a fixed set of communication-channel kinds as shared static instances. Each instance
 * pairs a numeric ID with a resource key, and ToString returns the localized text for that key.
 * The static constructor builds all four instances before any member is first used, and the public
 * static setters let other code replace them. GetAllJourney offers only the serial-port and USB
 * kinds.
 */
using System.Collections.Generic;
using System.Text;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Base
{
    public class CommunicationType
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _Describtion;
        public string Describtion
        {
            get { return _Describtion; }
            set { _Describtion = value; }
        }
        private string _LanguageRes;
        public string LanguageRes
        {
            get { return _LanguageRes; }
            set { _LanguageRes = value; }
        }

        /// <summary>
        /// Private, so instances come only from the static constructor. Describtion is never set
        /// here and stays null.
        /// </summary>
        private CommunicationType(int id, string languageRes)
        {
            ID = id;
            LanguageRes = languageRes;
        }

        /// <summary>
        /// The IDs go up in steps of 10: 0, 10, 20 and 30.
        /// </summary>
        static CommunicationType()
        {
            _Unknow = new CommunicationType(0, "CommunicationType_Unknow");
            _SerialPortType = new CommunicationType(10, "CommunicationType_SerialPortType");
            _USBType = new CommunicationType(20, "CommunicationType_USBType");
            _BLEType = new CommunicationType(30, "CommunicationType_BLEType");
        }

        private static CommunicationType _Unknow;
        public static CommunicationType Unknow
        {
            get { return _Unknow; }
            set { _Unknow = value; }
        }

        private static CommunicationType _SerialPortType;
        public static CommunicationType SerialPortType
        {
            get { return _SerialPortType; }
            set { _SerialPortType = value; }
        }

        private static CommunicationType _USBType;
        public static CommunicationType USBType
        {
            get { return _USBType; }
            set { _USBType = value; }
        }
        private static CommunicationType _BLEType;
        public static CommunicationType BLEType
        {
            get { return _BLEType; }
            set { _BLEType = value; }
        }

        /// <summary>
        /// Leaves out Unknow and BLEType. Each call builds a new list, so changing the returned
        /// list does not touch the static instances.
        /// </summary>
        public static List<CommunicationType> GetAllJourney()
        {
            return new List<CommunicationType> { SerialPortType, USBType };
        }


        /// <summary>
        /// The text comes from iResource through LanguageRes, so it follows the active resources
        /// and ignores Describtion.
        /// </summary>
        public override string ToString()
        {
            return iResource.GetString(LanguageRes);
        }
    }
}
