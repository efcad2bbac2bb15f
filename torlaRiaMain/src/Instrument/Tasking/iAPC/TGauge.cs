/*
 * Holds one gauge calibration task read from a colon-separated record, and computes its results
 * from the raw readings. TryParse splits the record and fills the nominal range, the cycle and
 * point counts and the calibration point list. When the calibrated flag is "1" it also fills the
 * conditions and the per-cycle up, down and tapping readings as Cycles × CalPoints matrices.
 * Hysteresis and Errors rebuild their matrices from those readings on every read, and the Max
 * properties scan those matrices. The Text properties format values with InputDecimals or
 * OutputDecimals, so the getters depend on the state TryParse leaves behind.
 */
using System;
using System.Linq;

namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class TGauge : Tapc 
    {
        //标称信息
        private String aPressureType; //压力类型 A绝对/G表压/D差压
        /// <summary>
        /// Nominal accuracy from field 5 of the record; nothing in this class reads it except the
        /// Accuracy getter.
        /// </summary>
        private double aAccuracy;

        /// <summary>
        /// Lower and upper range values come from fields 6 and 7 and are only exposed; the error
        /// calculation measures against the calibration points, not against this range.
        /// </summary>
        private double lrv;
        public double LRV
        {
            get { return lrv; }
        }
        private double urv;
        public double URV
        {
            get { return urv; }
        }
        /// <summary>
        /// The match on the type code is exact and case-sensitive: "A" gives Absolute, "D" gives
        /// Differential, and every other code, "G" or a lowercase "a" included, falls through to
        /// Gauge. If TryParse failed before field 4 was stored, the code is still null and this
        /// getter throws NullReferenceException.
        /// </summary>
        public PressureForm PressureForm
        {
            get
            {
                if (aPressureType.Equals("A")) return PressureForm.Absolute;
                else if (aPressureType.Equals("D")) return PressureForm.Differential;
                else return PressureForm.Gauge;
            }
        }
        /// <summary>
        /// Number of up/down runs; it is the first dimension of every reading, tapping, hysteresis
        /// and error matrix.
        /// </summary>
        private int aCycles;
        public int Cycles
        {
            get { return aCycles; }
        }
        public double Accuracy
        {
            get { return aAccuracy; }
        }
        /// <summary>
        /// Resolution is read from field 10 and only exposed; the digits shown in the text grids
        /// come from InputDecimals and OutputDecimals instead.
        /// </summary>
        public double Resolution
        {
            get { return aResolution; }
        }        
        //扩展信息
        private double aResolution;
        /// <summary>
        /// CalPoints sizes the point array and the second dimension of all matrices, so it has to
        /// match the number of comma-separated values in field 14.
        /// </summary>
        private int aCalPoints;       
        private double[] aCalPointList = null;
        public int CalPoints
        {
            get { return aCalPoints; }
        }
        public double[] CalPointList
        {
            get { return aCalPointList; }
        }
        /// <summary>
        /// Formats each nominal point with InputDecimals, which TryParse takes from the text of the
        /// first point. It returns null rather than an empty array when no list has been parsed.
        /// </summary>
        public string[] CalPointListText
        {
            get
            {
                if (CalPointList != null)
                {
                    string[] result = new string[CalPointList.Length];
                    for (int i = 0; i < result.Length; i++)
                    { result[i] = ToString(CalPointList[i], InputDecimals); }
                    return result;
                }
                else
                    return null;                                               
            }
        }
        //校准参数
        private DateTime aCalDate;
        private double aHumidity;
        private double aTemperature;

        public DateTime CalDate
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
        //校准数据
        private double[,] aUpData;
        private double[,] aDownData;
        public double[,] UpData
        {
            get { return aUpData; }
        }
        /// <summary>
        /// Builds a fresh Cycles × CalPoints grid on each read. When the record was not calibrated,
        /// UpData is null and every cell gets the OVERFLOW marker instead of a number.
        /// </summary>
        public string[,] UpDataText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (this.UpData != null)
                            result[i, j] = ToString(this.UpData[i, j], OutputDecimals);
                        else
                            result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }
        public double[,] DownData
        {
            get { return aDownData; }
        }
        public string[,] DownDataText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (this.DownData != null)
                            result[i, j] = ToString(this.DownData[i, j], OutputDecimals);
                        else
                            result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }
        
        /// <summary>
        /// Raw flag from field 11; only the exact string "1" enables the tapping readings.
        /// </summary>
        private string aTappingEnabled;
        public bool TappingEnabled
        {
            get { return aTappingEnabled.Equals("1"); }
        }
        private double[,] aUpTapping;
        private double[,] aDownTapping;
        public double[,] UpTapping
        {
            get { return aUpTapping; }
        }
        /// <summary>
        /// TryParse stores tapping values as magnitudes, or as NaN when tapping is disabled, so
        /// this grid only formats non-negative numbers or NaN.
        /// </summary>
        public string[,] UpTappingText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (this.DownData != null)
                            result[i, j] = ToString(this.UpTapping[i, j], OutputDecimals);
                        else
                            result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }
        public double[,] DownTapping
        {
            get { return aDownTapping; }
        }
        public string[,] DownTappingText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (this.DownData != null)
                            result[i, j] = ToString(this.DownTapping[i, j], OutputDecimals);
                        else
                            result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Hysteresis is down minus up at each cycle and point. For example, up 10.02 and down
        /// 10.05 give 0.03. Calibrated is tested first so that &amp;&amp; stops before it indexes
        /// the null reading arrays of an uncalibrated task, which then yields an all-NaN grid. A
        /// NaN on either side also gives NaN.
        /// </summary>
        public double[,] Hysteresis
        {
            get {
                double[,] result = new double[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (this.Calibrated && (!double.IsNaN(this.UpData[i, j])) && (!double.IsNaN(this.DownData[i, j])))
                        {
                            result[i, j] = this.DownData[i, j] - this.UpData[i, j];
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
        /// <summary>
        /// Each cell is formatted with OutputDecimals, the digit count parsed from field 19 of a
        /// calibrated record.
        /// </summary>
        public string[,] HysteresisText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        result[i, j] = ToString(this.Hysteresis[i, j], OutputDecimals);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Each cell is the reading minus its nominal point. With both directions present, the
        /// deviation of larger magnitude wins, and a tie keeps the down value because the
        /// comparison is strict. Example: point 10, up 10.02 and down 9.97 give 0.02 and -0.03, so
        /// -0.03 is stored. If one direction is NaN the other is used alone, and if both are NaN
        /// the cell is NaN.
        /// </summary>
        public double[,] Errors
        {
            get
            {
                double[,] result = new double[this.Cycles, this.CalPoints];
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        if (Calibrated)
                        {
                            if ((!double.IsNaN(UpData[i, j])) && (!double.IsNaN(DownData[i, j])))
                            {
                                // These are plain differences from the point; they are not scaled
                                // by span or accuracy.
                                double up = UpData[i, j] - CalPointList[j];
                                double down = DownData[i, j] - CalPointList[j];
                                if (Math.Abs(up) > Math.Abs(down))
                                    result[i, j] = up;
                                else
                                    result[i, j] = down;
                            }
                            else if (!double.IsNaN(UpData[i, j]))
                            {
                                result[i, j] = UpData[i, j] - CalPointList[j];
                            }
                            else if (!double.IsNaN(DownData[i, j]))
                            {
                                result[i, j] = DownData[i, j] - CalPointList[j];
                            }
                            else
                            {
                                result[i, j] = double.NaN;
                            }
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
        /// <summary>
        /// Errors is read once into e, because each read of that property rebuilds the whole
        /// matrix.
        /// </summary>
        public string[,] ErrorsText
        {
            get
            {
                string[,] result = new string[this.Cycles, this.CalPoints];
                double[,] e = Errors;
                for (int i = 0; i < this.Cycles; i++)
                {
                    for (int j = 0; j < this.CalPoints; j++)
                    {
                        result[i, j] = ToString(e[i, j], OutputDecimals);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Returns the signed entry with the largest magnitude. The scan starts from 0, so the
        /// first non-NaN entry always qualifies. Because the test is &gt;=, a later entry of equal
        /// magnitude replaces an earlier one: 0.03 followed by -0.03 ends at -0.03. An all-NaN grid
        /// leaves valid false and returns NaN.
        /// </summary>
        public double MaxHyteresis
        {
            get
            {
                double max = 0;
                bool valid = false;
                double[,] hystr = this.Hysteresis;
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (!double.IsNaN(hystr[i, j]))
                            if (Math.Abs(hystr[i, j]) >= Math.Abs(max))
                            {
                                max = hystr[i, j];
                                valid = true;
                            }
                    }
                }
                if (valid)
                    return max;
                else
                    return double.NaN;
            }
        }
        public string MaxHysteresisText
        {
            get { return ToString(this.MaxHyteresis, OutputDecimals); }
        }                

        /// <summary>
        /// Same scan over the Errors matrix: NaN cells are skipped and the sign of the winner is
        /// kept. If nothing is valid the result is NaN rather than 0.
        /// </summary>
        public double MaxError
        {
            get
            {
                double max = 0;
                bool valid = false;
                double[,] error = this.Errors;
                for (int i = 0; i < Cycles; i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if (!double.IsNaN(error[i, j]))
                            if (Math.Abs(error[i, j]) >= Math.Abs(max))
                            {
                                max = error[i, j];
                                valid = true;
                            }
                    }
                }
                if (valid)
                    return max;
                else
                    return double.NaN;
            }
        }
        public string MaxErrorText
        {
            get { return ToString(this.MaxError, OutputDecimals); }
        }

        
        /// <summary>
        /// Fields by index after the split on ':' are 3 name, 4 type code, 5 accuracy, 6–7 range, 8
        /// unit, 9 cycles, 10 resolution, 11 tapping flag, 13 point count, 14 points, 15 calibrated
        /// flag, and 16–19 date, humidity, temperature and output decimals. Four fields per cycle
        /// follow from 20. Fields 0–2 and 12 are not read. t is assigned before the try block, so a
        /// false result still hands the caller the partly filled instance.
        /// </summary>
        public static bool TryParse(String text,out Tapc t)
        {
            t = new TGauge();
            TGauge task = t as TGauge;
            // Numbers and the date parse with the fixed zh-CHS culture rather than the thread
            // culture, so the result does not change with the machine's regional settings.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("zh-CHS");
            try
            {
                String[] strs = text.Split(':');//':' Ascii码58
                task.Name = strs[3];
                task.aPressureType = strs[4];
                task.aAccuracy = double.Parse(strs[5], ci);
                task.lrv = double.Parse(strs[6], ci);
                task.urv = double.Parse(strs[7], ci);
                task.PressureUnit = strs[8];
                task.aCycles = int.Parse(strs[9], ci);
                task.aResolution = (double)System.Double.Parse(strs[10], ci);
                task.aTappingEnabled = strs[11];
                task.aCalPoints = (int)int.Parse(strs[13], ci);
                // The array is sized from the declared count but filled from the split list. More
                // values than the count throw, and the catch turns that into false; fewer values
                // leave the remaining points at 0.
                task.aCalPointList = new double[task.CalPoints];
                String[] pntsStr = strs[14].Split(',');
                for (int i = 0; i < pntsStr.Length; i++)
                {
                    task.aCalPointList[i] = double.Parse(pntsStr[i], ci);
                }
                // Input decimals come from the first point only. For example, "0.250" has length 5
                // and its dot at index 1, giving 5 - 1 - 1 = 3.
                if (pntsStr[0].Contains('.'))
                {
                    task.InputDecimals = pntsStr[0].Length - pntsStr[0].IndexOf('.') - 1;
                }
                else
                {
                    task.InputDecimals = 0;
                }
                // Only "1" marks the record calibrated. Otherwise the reading arrays stay null,
                // and the derived properties fall back to NaN or OVERFLOW.
                task.Calibrated = strs[15].Equals("1");
                if (task.Calibrated)
                {
                    task.aCalDate = DateTime.Parse(strs[16], ci);
                    task.aHumidity = double.Parse(strs[17], ci);
                    task.aTemperature = double.Parse(strs[18], ci);
                    // Here output decimals are an explicit field; they are not derived from the
                    // text of the readings.
                    task.OutputDecimals = int.Parse(strs[19], ci);
                    task.aUpData = new double[task.Cycles, task.CalPoints];
                    task.aDownData = new double[task.Cycles, task.CalPoints];
                    task.aUpTapping = new double[task.Cycles, task.CalPoints];
                    task.aDownTapping = new double[task.Cycles, task.CalPoints];
                    // Each cycle takes four consecutive fields in the order up, down, up tapping,
                    // down tapping, so cycle i = 1 reads fields 24 to 27. Each field is split on
                    // ',' and must hold at least CalPoints values; otherwise the
                    // IndexOutOfRangeException ends the parse with false.
                    for (int i = 0; i < task.Cycles; i++)
                    {
                        String[] upStr = strs[20+i*4].Split(',');
                        String[] downStr = strs[21+i*4].Split(',');
                        String[] upTapStr = strs[22+i*4].Split(',');
                        String[] downTapStr = strs[23+i*4].Split(',');
                        for (int j = 0; j < task.CalPoints; j++)
                        {
                            // Readings use TryParse with ci. A blank or
                            // unreadable reading becomes NaN instead of failing the whole record.
                            if (!double.TryParse(upStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aUpData[i, j]))
                            {
                                task.aUpData[i, j] = double.NaN;
                            }

                            if (!double.TryParse(downStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aDownData[i, j]))
                            {
                                task.aDownData[i, j] = double.NaN;
                            }
                            // With tapping disabled, the two tapping fields must still exist
                            // because they are split above, but their contents are ignored and NaN
                            // is stored.
                            if (task.TappingEnabled)
                            {
                                if (!double.TryParse(upTapStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aUpTapping[i, j]))
                                {
                                    task.aUpTapping[i, j] = double.NaN;
                                }
                                else
                                {
                                    // Tapping is kept as a magnitude, so any sign in the record is
                                    // dropped.
                                    task.aUpTapping[i, j] = Math.Abs(task.aUpTapping[i, j]);
                                }
                                if (!double.TryParse(downTapStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aDownTapping[i, j]))
                                {
                                    task.aDownTapping[i, j] = double.NaN;
                                }
                                else
                                {
                                    task.aDownTapping[i, j] = Math.Abs(task.aDownTapping[i, j]);
                                }
                            }
                            else
                            {
                                task.aUpTapping[i, j] = double.NaN;
                                task.aDownTapping[i, j] = double.NaN;
                            }
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }
    }
}
