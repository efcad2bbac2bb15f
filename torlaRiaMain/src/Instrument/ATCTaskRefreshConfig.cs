/*
 * Presents the PCB refresh dialog over the ATC's InstrumentCategory values and re-reads the chosen
 * filter as an ATC result search condition copied from the base one.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Task.Types;
using ATCResultSearchCandition = Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition.DIResultSearchCandition;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The refresh filter of the ATC console: the PCB dialog over the ATC's instrument categories, handing the
    /// choice over as the ATC's result search condition.
    /// </summary>
    public class ATCTaskRefreshConfig : PCBTaskRefreshConfig
    {
        /// <summary>
        /// Hides the base property instead of overriding it, so callers holding a
        /// PCBTaskRefreshConfig reference get the base condition. Each get builds a fresh copy, so
        /// edits to it are not kept.
        /// </summary>
        public new ATCResultSearchCandition ResultConditions
        {
            get
            {
                if (base.ResultConditions == null)
                {
                    return null;
                }
                return new ATCResultSearchCandition
                {
                    DeviceCategory = new List<int>(base.ResultConditions.DeviceCategory),
                    LatestCount = base.ResultConditions.LatestCount,
                    ExecutedStartTime = base.ResultConditions.ExecutedStartTime,
                    ExecutedEndTime = base.ResultConditions.ExecutedEndTime
                };
            }
        }

        protected override IEnumerable<Enum> Categories()
        {
            // Every InstrumentCategory value except Unkown is yielded, in ascending value order.
            foreach (InstrumentCategory category in Enum.GetValues(typeof(InstrumentCategory)))
            {
                if (category != InstrumentCategory.Unkown)
                {
                    yield return category;
                }
            }
        }
    }
}
