/*
 * Turns one colon-separated calibration record for a digital pressure gauge into its range, set
 * points and per-cycle rising and falling readings, then derives hysteresis and error tables from
 * them. TryParse is the only code that fills the private fields; every other member reads them and
 * rebuilds its result on each call. The numeric tables are Cycles by CalPoints, indexed cycle
 * first. The Text variants format them through the inherited ToString, with InputDecimals for set
 * points and OutputDecimals for readings and results. Errors are taken against the set points
 * themselves, and the Max properties reduce a table to its signed entry of largest magnitude.
 */
using System;
using Selbera.Comm.Devices.Apc2;

namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class TDigitalGauge:Tapc
    {
 
        /// <summary>
        /// Letter code from field 4 of the record. PressureForm reads it, so TryParse must have set
        /// it first, since calling Equals on a null string throws.
        /// </summary>
        private string aPressureType;
        private double aAccuracy;
        private double lrv;
        private double urv;
        private int aCycles;
        private double aResolution;
        private int aCalPoints;
        private double[] aCalPointList = null;
        private DateTime aCalDate;
        private double aHumidity;
        private double aTemperature;
        /// <summary>
        /// Rising readings as [cycle, point]. They are allocated only when the record is marked
        /// calibrated and are null otherwise; unreadable entries hold NaN.
        /// </summary>
        private double[,] aUpData;
        private double[,] aDownData;

        public PressureForm PressureForm
        {
            get
            {
                // Only the exact codes "A" and "D" are told apart; any other code, lowercase
                // included, maps to Gauge.
                if (aPressureType.Equals("A")) return PressureForm.Absolute;
                else if (aPressureType.Equals("D")) return PressureForm.Differential;
                else return PressureForm.Gauge;
            }
        }

        public double Accuracy
        {
            get { return aAccuracy; }
        }

        public double LRV
        {
            get { return lrv; }
        }

        public double URV
        {
            get { return urv; }
        }

        public int Cycles
        {
            get { return aCycles; }
        }

        public double Resolution
        {
            get { return aResolution; }
        }

        public int CalPoints
        {
            get { return aCalPoints; }
        }

        public double[] CalPointList
        {
            get { return aCalPointList; }
        }

        /// <summary>
        /// Returns null rather than an empty array while no set points have been parsed. Each entry
        /// uses InputDecimals, the digit count taken from the first set point in the record.
        /// </summary>
        public string[] CalPointListText
        {
            get
            {
                if (CalPointList != null)
                {
                    string[] result = new string[CalPointList.Length];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = ToString(CalPointList[i], InputDecimals);
                    }
                    return result;
                }
                else return null;
            }
        }

        public System.DateTime CalDate
        {
            get { return aCalDate; }
        }

        public double Humidity
        {
            get { return aHumidity; }
        }

        public double Temperature
        {
            get { return aTemperature; }
        }

        public double[,] UpData
        {
            get { return aUpData; }
        }

        /// <summary>
        /// When UpData is null, as for an uncalibrated record, every cell becomes the inherited
        /// OVERFLOW text. The table still has Cycles by CalPoints cells, so it is empty only when
        /// either count is zero.
        /// </summary>
        public string[,] UpDataText
        {
            get
            {
                string[,] result = new string[Cycles, CalPoints];
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if(UpData!=null)
                            result[i, j] = ToString(UpData[i, j], OutputDecimals);
                        else result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }
        
        public double[,] DownData
        {
            get { return aDownData; }
        }

        /// <summary>
        /// Mirrors UpDataText for the falling readings, with the same OVERFLOW fill when DownData
        /// is null.
        /// </summary>
        public string[,] DownDataText
        {
            get
            {
                string[,] result = new string[Cycles, CalPoints];
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (DownData != null)
                            result[i, j] = ToString(DownData[i, j], OutputDecimals);
                        else result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Falling minus rising reading in each cell: 10.05 down and 10.02 up give 0.03. Calibrated
        /// is tested first so the &amp;&amp; stops before indexing the data arrays, which are null
        /// for an uncalibrated record. A NaN on either side also gives NaN.
        /// </summary>
        public double[,] Hysteresis
        {
            get
            {
                double[,] result = new double[Cycles, CalPoints];
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (Calibrated 
                            && (!double.IsNaN(UpData[i, j]))
                            && (!double.IsNaN(DownData[i, j])))
                        {
                            result[i, j] = DownData[i, j] - UpData[i, j];
                        }
                        else
                        {
                            result[i, j] = double.NaN;
                        }
                    }
                }
                return result;
            }
        }

        public string[,] HysteresisText
        {
            get
            {
                string[,] result = new string[Cycles, CalPoints];
                for (int i = 0; i < Cycles; i++)
                {
                    for(int j=0; j<CalPoints; j++)
                    {
                        result[i, j] = ToString(Hysteresis[i, j], OutputDecimals);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Deviation of each reading from its set point; every cell is NaN for an uncalibrated
        /// record.
        /// </summary>
        public double[,] Errors
        {
            get
            {
                double[,] result = new double[Cycles, CalPoints];
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (Calibrated)
                        {
                            if (!double.IsNaN(UpData[i, j]) && !double.IsNaN(DownData[i, j]))
                            {
                                // When both directions are readable, the one farther from the set
                                // point is kept with its sign. Set point 10 with up 10.02 and down
                                // 9.97 gives errors 0.02 and -0.03, so the cell is -0.03. Equal
                                // magnitudes go to the falling error because the comparison is
                                // strict.
                                double upError = UpData[i, j] - CalPointList[j];
                                double downError = DownData[i, j] - CalPointList[j];
                                if (Math.Abs(upError) > Math.Abs(downError))
                                    result[i, j] = upError;
                                else result[i, j] = downError;
                            }
                            else if (!double.IsNaN(UpData[i, j]))
                            {
                                // With only one direction readable, its error is used alone; with
                                // neither, the cell is NaN.
                                result[i, j] = UpData[i, j] - CalPointList[j];
                            }
                            else if (!double.IsNaN(DownData[i, j]))
                            {
                                result[i, j] = DownData[i, j] - CalPointList[j];
                            }
                            else result[i, j] = double.NaN;
                        }
                        else
                        {
                            result[i, j] = double.NaN;
                        }
                    }
                }
                return result;
            }
        }

        public string[,] ErrorsText
        {
            get
            {
                string[,] result = new string[Cycles, CalPoints];
                // Errors is read once into a local, since each read of the property rebuilds the
                // whole table.
                double[,] errors = Errors;
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        result[i, j] = ToString(errors[i, j], OutputDecimals);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Scans row by row for the entry of greatest magnitude and returns it signed, so 0.03 and
        /// -0.05 give -0.05. Because of &gt;=, a later entry wins a tie, and a table of zeros still
        /// counts as valid and returns 0. The result is NaN only when every entry is NaN or the
        /// table is empty.
        /// </summary>
        public double MaxHyteresis
        {
            get
            {
                double result = 0;
                bool isValid = false;
                double[,] hysteresis = Hysteresis;
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (!double.IsNaN(hysteresis[i, j]))
                        {
                            if (Math.Abs(hysteresis[i, j]) >= Math.Abs(result))
                            {
                                result = hysteresis[i, j];
                                isValid = true;
                            }
                        }
                    }
                }
                if (isValid)
                    return result;
                else return double.NaN;
            }
        }

        public string MaxHysteresisText
        {
            get
            {
                return ToString(MaxHyteresis, OutputDecimals);
            }
        }

        /// <summary>
        /// Same reduction as MaxHyteresis applied to Errors: the signed value of largest magnitude,
        /// or NaN when no entry is a number.
        /// </summary>
        public double MaxError
        {
            get
            {
                double result = 0;
                bool isValid = false;
                double[,] errors = Errors;
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (!double.IsNaN(errors[i, j]))
                        {
                            if (Math.Abs(errors[i, j]) >= Math.Abs(result))
                            {
                                result = errors[i, j];
                                isValid = true;
                            }
                        }
                    }
                }
                if (isValid)
                    return result;
                else return double.NaN;
            }
        }

        public string MaxErrorText
        {
            get
            {
                return ToString(MaxError, OutputDecimals);
            }
        }

        /// <summary>
        /// Fields 0 to 2 are not read. Layout: 3 name, 4 pressure type, 5 accuracy, 6 lower and 7
        /// upper range, 8 pressure unit, 9 cycles, 10 resolution, 11 point count, 12
        /// comma-separated set points, 13 calibrated flag. When the record is calibrated, 14 date,
        /// 15 humidity, 16 temperature and 17 output decimals follow, then for each cycle i a
        /// rising list at 18 + 2i and a falling list at 19 + 2i. Any exception returns false, but
        /// tapc still holds the partly filled gauge, so callers must check the result.
        /// </summary>
        public static bool TryParse(string text, out Tapc tapc)
        {
            tapc = new TDigitalGauge();
            TDigitalGauge tdg = tapc as TDigitalGauge;
            try
            {

                // A fixed culture keeps number and date parsing independent of the machine's
                // current culture.
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo(("zh-CHS"));

                string[] strs = text.Split(new char[] { ':' });
                tdg.Name = strs[3];
                tdg.aPressureType = strs[4];
                tdg.aAccuracy = double.Parse(strs[5], ci);
                tdg.lrv = double.Parse(strs[6], ci);
                tdg.urv = double.Parse(strs[7], ci);
                tdg.PressureUnit = strs[8];
                tdg.aCycles = int.Parse(strs[9], ci);
                tdg.aResolution = double.Parse(strs[10], ci);
                tdg.aCalPoints = int.Parse(strs[11], ci);

                // The array is sized by the declared count. A list with more entries than that
                // throws and fails the parse, while a shorter list leaves the trailing set points
                // at 0.
                tdg.aCalPointList = new double[tdg.CalPoints];
                string[] points = strs[12].Split(new char[] { ',' });
                for (int i = 0; i < points.Length; i++)
                {
                    tdg.aCalPointList[i] = double.Parse(points[i], ci);
                }

                if(points[0].Contains("."))
                {
                    // Input digits come from the first set point alone: in "12.500" the point is
                    // at index 2 of 6 characters, so 6 - 2 - 1 = 3 decimals.
                    tdg.InputDecimals = points[0].Length - points[0].IndexOf('.') - 1;
                }
                else
                {
                    tdg.InputDecimals = 0;
                }


                // Only the exact text "1" marks the record calibrated. Otherwise the date,
                // conditions, OutputDecimals and both data arrays are left untouched, so the
                // arrays stay null.
                tdg.Calibrated = strs[13].Equals("1") ? true : false;
                if (tdg.Calibrated)
                {
                    tdg.aCalDate = DateTime.Parse(strs[14], ci);
                    tdg.aHumidity = double.Parse(strs[15], ci);
                    tdg.aTemperature = double.Parse(strs[16], ci);
                    tdg.OutputDecimals = int.Parse(strs[17], ci);
                    tdg.aUpData = new double[tdg.Cycles, tdg.CalPoints];
                    tdg.aDownData = new double[tdg.Cycles, tdg.CalPoints];

                    // For Cycles = 2 the lists sit at fields 18 and 19 for cycle 0 and at 20 and
                    // 21 for cycle 1. A missing field, or a list with fewer entries than
                    // CalPoints, throws and fails the whole record, unlike an unparseable entry.
                    for (int i = 0; i < tdg.Cycles; i++)
                    {
                        string[] upData = strs[18 + i * 2].Split(new char[] { ',' });
                        string[] downData = strs[19 + i * 2].Split(new char[] { ',' });
                        for (int j = 0; j < tdg.CalPoints; j++)
                        {
                            // Readings use the same culture as the header fields, and an
                            // unparseable entry becomes NaN instead of failing the record.
                            if (!double.TryParse(upData[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out tdg.aUpData[i, j]))
                            {
                                tdg.aUpData[i, j] = double.NaN;
                            }
                            if (!double.TryParse(downData[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out tdg.aDownData[i, j]))
                            {
                                tdg.aDownData[i, j] = double.NaN;
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
