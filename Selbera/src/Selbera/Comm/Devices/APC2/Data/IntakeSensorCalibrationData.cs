/*
 * Parses a single-number calibration progress reply for an intake sensor into a progress value, a
 * state and a success flag. The value 0 means not started, 1 to 100 means in progress, and the
 * marker values 255 and 254 mean complete and failed. Any other number is reported as UnKnown. The
 * result flag starts true and is only cleared when the reply cannot be read at all.
 */
using System;
using Selbera.Comm.Common.Interface;
using Selbera.Comm.Common;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class IntakeSensorCalibrationData
    {
        /// <summary>
        /// Leaves ResultType UnKnown, ProcessValue 0 and result true, as the field initialisers set
        /// them.
        /// </summary>
        public IntakeSensorCalibrationData()
        {
        }
        /// <summary>
        ///  0-100,254/255
        /// </summary>
        /// <param name="dataString"></param>
        public IntakeSensorCalibrationData(string dataString)
        {
            if (!string.IsNullOrEmpty(dataString))
            {
                // Trimming and then splitting on ',' means a reply such as "40,2" yields two
                // fields and is rejected below.
                string[] values = dataString.Trim().Split(',');
                if (values.Length == 1)
                {
                    // Parses straight into the backing field; if parsing fails, TryParse stores 0
                    // there.
                    if (int.TryParse(values[0], out _ProcessValue))
                    {
                        if (ProcessValue == 0)
                        {
                            ResultType = CalibrationSensorStateTest.UnStart;
                        }
                        else if (ProcessValue > 0 && ProcessValue <= 100)
                        {
                            ResultType = CalibrationSensorStateTest.Process;
                        }
                        else if (ProcessValue == 0xFF)
                        {
                            ResultType = CalibrationSensorStateTest.Complete;
                        }
                        else if (ProcessValue == 0xFE)
                        {
                            ResultType = CalibrationSensorStateTest.Failed;
                        }
                        else
                        {
                            // Reached by negative numbers and by 101 to 253; for example, "200"
                            // gives UnKnown while result stays true.
                            ResultType = CalibrationSensorStateTest.UnKnown;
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
                // A null or empty reply also leaves ResultType at UnKnown.
                result = false;
            }
        }

        private CalibrationSensorStateTest _ResultType = CalibrationSensorStateTest.UnKnown;

        public CalibrationSensorStateTest ResultType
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
