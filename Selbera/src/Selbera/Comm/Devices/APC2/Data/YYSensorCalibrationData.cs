/*
 * Parses a single-number progress reply for a sensor calibration into a progress value, a state
 * and a success flag. Its scale differs from IntakeSensorCalibrationData: 0 is not started, 1 to
 * 99 is in progress, exactly 100 is complete and anything above 100 is failed. The parameterless
 * constructor leaves the state UnKnown, progress 0 and result true.
 */
using System;
using Selbera.Comm.Common.Interface;
using Selbera.Comm.Common;
using Selbera.Domain;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class YYSensorCalibrationData
    {
        public YYSensorCalibrationData()
        {
        }

        public YYSensorCalibrationData(string dataString)
        {
            if (!string.IsNullOrEmpty(dataString))
            {
                string[] values = dataString.Trim().Split(',');
                // A reply containing a comma yields several fields and is rejected with result
                // false, keeping the state UnKnown.
                if (values.Length == 1)
                {
                    // A failed TryParse stores 0 in ProcessValue and sets result false without
                    // touching the state.
                    if (int.TryParse(values[0], out _ProcessValue))
                    {
                        if (ProcessValue == 0)
                        {
                            ResultType = YYSensorStateTest.UnStart;
                        }
                        else if (ProcessValue > 0 && ProcessValue < 100)
                        {
                            ResultType = YYSensorStateTest.Process;
                        }
                        else if (ProcessValue == 100)
                        {
                            ResultType = YYSensorStateTest.Complete;
                        }
                        else if (ProcessValue > 100)
                        {
                            ResultType = YYSensorStateTest.Failed;
                        }
                        else
                        {
                            // Only negative values reach this branch; for example, "-3" gives
                            // UnKnown with result still true.
                            ResultType = YYSensorStateTest.UnKnown;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // A null or empty reply likewise leaves ResultType at UnKnown.
                result = false;
            }
        }

        private YYSensorStateTest _ResultType = YYSensorStateTest.UnKnown;

        public YYSensorStateTest ResultType
        {
            get { return _ResultType; }
            set { _ResultType = value; }
        }

        private int _ProcessValue = 0;

        public int ProcessValue
        {
            get { return _ProcessValue; }
            set { _ProcessValue = value; }
        }

        private bool _result = true;

        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
