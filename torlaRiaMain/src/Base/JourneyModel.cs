/*
 * Defines a fixed set of journey kinds as shared static instances. Each instance has a numeric ID
 * and a resource key for its localized name. The static constructor creates all four instances
 * before first use, and the public static setters let other code swap any of them. GetAllJourney
 * offers the three known journeys for selection and leaves out the unknown one.
 */
using System.Collections.Generic;
using System.Text;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Base
{
    public class JourneyModel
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
        /// and stays null.
        /// </summary>
        private JourneyModel(int id, string languageRes)
        {
            ID = id;
            LanguageRes = languageRes;
        }

        static JourneyModel()
        {
            // C# has no octal literals, so the leading zeros change nothing and the IDs are 0, 10,
            // 20 and 30.
            _UnknowJourney = new JourneyModel(000, "JourneyModel_Unknow");
            _SingleJourney = new JourneyModel(010, "JourneyModel_SingleJourney");
            _UpDownJourney = new JourneyModel(020, "JourneyModel_UpDownJourney");
            _UpDownJourneyFull = new JourneyModel(030, "JourneyModel_UpDownJourneyFull");
        }

        private static JourneyModel _SingleJourney;
        public static JourneyModel SingleJourney
        {
            get { return _SingleJourney; }
            set { _SingleJourney = value; }
        }

        private static JourneyModel _UpDownJourney;
        public static JourneyModel UpDownJourney
        {
            get { return _UpDownJourney; }
            set { _UpDownJourney = value; }
        }
        private static JourneyModel _UpDownJourneyFull;
        public static JourneyModel UpDownJourneyFull
        {
            get { return _UpDownJourneyFull; }
            set { _UpDownJourneyFull = value; }
        }

        private static JourneyModel _UnknowJourney;
        public static JourneyModel UnknowJourney
        {
            get { return _UnknowJourney; }
            set { _UnknowJourney = value; }
        }

        /// <summary>
        /// The text comes from iResource through LanguageRes and ignores Describtion.
        /// </summary>
        public override string ToString()
        {
            return iResource.GetString( LanguageRes);
        }

        /// <summary>
        /// Returns a new list on each call, in the order single, up-down, up-down full.
        /// </summary>
        public static List<JourneyModel> GetAllJourney()
        { 
            return new List<JourneyModel>{SingleJourney, UpDownJourney, UpDownJourneyFull};
        }
    }
}
