using System;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// One record of the temperature controller's data logger ("CONTrolcurve"), as the device hands it over in
    /// JSON: the recording's name, start, operator and note, its id, and the paths of its data file (tab-separated
    /// readings) and of its curve image on the device.
    /// </summary>
    public class TemControlDataLoggingInfo
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public DateTime StartTime { get; set; }

        public string Operator { get; set; }

        public string Note { get; set; }

        public string DataFilePath { get; set; }

        public string DataImagePath { get; set; }
    }
}
