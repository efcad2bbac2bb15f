/*
 * Holds the last calibration time, a cycle length and a due-prompt flag; CalbrationTime is
 * DateTime.MinValue until set.
 */
using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class SystemCalbrationTimeInfo
    {
        public DateTime CalbrationTime
        {
            get;
            set;
        }

        public int CalbrationCycleTime
        {
            get;
            set;
        }

        public bool IsOutDuePrompt
        {
            get;
            set;
        }
    }
}
