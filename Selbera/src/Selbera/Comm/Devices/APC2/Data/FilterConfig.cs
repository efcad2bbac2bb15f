/*
 * Holds a filter setup: its type plus three integer settings for sample count, extremum pairs and
 * factor, none of them checked.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class FilterConfig
    {
        public FilterType Type
        {
            get;
            set;
        }      

        public int SampleNum
        {
            get;
            set;
        }

        public int ExtremumPairNum
        {
            get;
            set;
        }

        public int FilterFactor
        {
            get;
            set;
        }
    }
}
