/*
 * Pairs one instrument test result with its type label and run time; ToString gives a label of the
 * form type_yyyy-MM-dd HH:mm:ss.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;

namespace torlaRia.Main.Instrument.iInstrumentApp._811A
{
    public class ResultInfo
    {
        public DITResultInfo Result { get; set; }

        public string ResutlType { get; set; }

        public DateTime ExecuteDateTime { get; set; }

        public override string ToString()
        {            
            return string.Format("{0}_{1}", ResutlType, ExecuteDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

}
