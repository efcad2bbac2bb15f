/*
 * Groups an instrument with the list of results recorded for it; both properties stay null until a
 * caller sets them.
 */
using System.Collections.Generic;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;

namespace torlaRia.Main.Instrument.iInstrumentApp._811A
{
    public class TaskInfoHeader
    {
        public TaskInfoHeader()
        { }
        public DIInstrument Instrument { get; set; }
        public List<ResultInfo> ResultInfos { get; set; }
    }
}
