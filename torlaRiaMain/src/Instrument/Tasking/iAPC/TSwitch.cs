/*
 * Holds one switch calibration task in which each cycle yields a single up value and a single down
 * value, both compared with the set point. TryParse fills the nominal data and the set point and
 * derives display decimals from the set point text. When the record is calibrated it fills
 * one-dimensional up and down arrays with one entry per cycle. Errors, Hysteresis and their maxima
 * are recomputed from those arrays on each read, and every Text property formats with
 * InputDecimals.
 */
using System;
using System.Linq;

namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class TSwitch : Tapc
    {
        //标称信息
        private String aPressureType; //压力类型 A绝对/G表压/D差压
        private double aAccuracy;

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
        /// Cycles is the length of the reading, error and hysteresis arrays, with one up and one
        /// down value per cycle.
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
        //扩展信息
        private double aSetPoint;
        /// <summary>
        /// Set point from field 10; it is the reference for Errors and the source of the display
        /// decimals.
        /// </summary>
        public double SetPoint
        {
            get { return aSetPoint; }
        }
        public string SetPointText
        {
            get { return ToString(SetPoint, InputDecimals); }
        }
        /// <summary>
        /// Deadband from field 11; nothing in this class uses it besides the getter.
        /// </summary>
        private double aDeadBand;
        public double Deadband
        {
            get { return aDeadBand; }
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
        private int aDecimals;
        public int Decimals
        {
            get { return aDecimals; }
        }
        //校准数据
        private double[] aUpData;
        private double[] aDownData;
        public double[] UpData
        {
            get { return aUpData; }
        }
        /// <summary>
        /// One entry per cycle, formatted with InputDecimals. When UpData is null, as for an
        /// uncalibrated record, every entry is OVERFLOW.
        /// </summary>
        public string[] UpDataText
        {
            get
            {
                string[] result = new string[Cycles];
                for (int i = 0; i < this.Cycles; i++)
                {
                    if (this.UpData != null)
                        result[i] = ToString(this.UpData[i], InputDecimals);
                    else
                        result[i] = OVERFLOW;
                }
                return result;
            }
        }
        public double[] DownData
        {
            get { return aDownData; }
        }
        public string[] DownDataText
        {
            get
            {
                string[] result = new string[Cycles];
                for (int i = 0; i < this.Cycles; i++)
                {
                    if (this.DownData != null)
                        result[i] = ToString(this.DownData[i], InputDecimals);
                    else
                        result[i] = OVERFLOW;
                }
                return result;
            }
        }
        /// <summary>
        /// Each error is the reading minus the set point. With both readings present the larger
        /// magnitude wins, and a tie keeps the up value. Example: set point 2.5, down 2.46 and up
        /// 2.53 give -0.04 and 0.03, so -0.04 is stored. A single valid reading is used alone.
        /// </summary>
        public double[] Errors
        {
            get
            {
                double[] result = new double[Cycles];
                if (Calibrated)
                {
                    for (int i = 0; i < Cycles; i++)
                    {
                        if ((!double.IsNaN(DownData[i])) && (!double.IsNaN(UpData[i])))
                        {
                            double down = DownData[i] - SetPoint;
                            double up = UpData[i] - SetPoint;
                            if (Math.Abs(down) > Math.Abs(up))
                                result[i] = down;
                            else
                                result[i] = up;
                        }
                        else if (!double.IsNaN(DownData[i]))
                        {
                            result[i] = DownData[i] - SetPoint;
                        }
                        else if (!double.IsNaN(UpData[i]))
                        {
                            result[i] = UpData[i] - SetPoint;
                        }
                        else
                        {
                            result[i] = double.NaN;
                        }
                    }
                }
                return result;
            }
        }
        public string[] ErrorsText
        {
            get
            {
                string[] result = new string[Cycles];
                for (int i = 0; i < Cycles; i++)
                {
                    result[i] = ToString(Errors[i], InputDecimals);
                }
                return result;
            }
        }
        /// <summary>
        /// NaN entries never win, because any comparison with NaN is false. The signed entry of
        /// largest magnitude is kept, later ties replace earlier ones, and when every entry is NaN
        /// the result is NaN.
        /// </summary>
        public double MaxError
        {
            get
            {
                double max = 0;
                bool valid = false;
                for (int i = 0; i < Cycles; i++)
                {
                    if (Math.Abs(Errors[i]) >= Math.Abs(max))
                    {
                        max = Errors[i];
                        valid = true;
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
            get { return ToString(MaxError, InputDecimals); }
        }
        /// <summary>
        /// Down minus up per cycle, with NaN when either side is NaN. The Calibrated check keeps
        /// the loop away from the null arrays of an uncalibrated record.
        /// </summary>
        public double[] Hysteresis
        {
            get
            {
                double[] result = new double[Cycles];
                if (Calibrated)
                {
                    for (int i = 0; i < Cycles; i++)
                    {
                        if ((!double.IsNaN(DownData[i])) && (!double.IsNaN(UpData[i])))
                        {
                            result[i] = DownData[i] - UpData[i];
                        }
                        else
                        {
                            result[i] = double.NaN;
                        }
                    }
                }
                return result;
            }
        }
        public string[] HysteresisText
        {
            get
            {
                string[] result = new string[Cycles];
                for (int i = 0; i < Cycles; i++)
                {
                    result[i] = ToString(Hysteresis[i], InputDecimals);
                }
                return result;
            }
        }
        /// <summary>
        /// Same scan as MaxError, applied to Hysteresis: NaN is skipped by the comparison, the sign
        /// is kept, and if nothing is valid the result is NaN.
        /// </summary>
        public double MaxHysteresis
        {
            get
            {
                double max = 0;
                bool valid = false;
                for (int i = 0; i < Cycles; i++)
                {
                    if (Math.Abs(Hysteresis[i]) >= Math.Abs(max))
                    {
                        max = Hysteresis[i];
                        valid = true;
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
            get { return ToString(MaxHysteresis, InputDecimals); }
        }

        /// <summary>
        /// Fields by index are 3 name, 4 type code, 5 accuracy, 6–7 range, 8 unit, 9 cycles, 10 set
        /// point, 11 deadband, 12 calibrated flag, and 13–16 date, humidity, temperature and output
        /// decimals, with readings from 17. tt is assigned before the try, so false still returns
        /// the partly filled instance.
        /// </summary>
        public static bool TryParse(String text,out Tapc tt)
        {
            tt = new TSwitch();
            TSwitch task = tt as TSwitch;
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
                task.aSetPoint = double.Parse(strs[10], ci);
                task.aDeadBand = double.Parse(strs[11], ci);
                task.Calibrated = strs[12].Equals("1");
                // Decimals come from the set point text; for example, "1.25" gives 4 − 1 − 1 = 2
                // for both input and output. A calibrated record then overwrites OutputDecimals
                // from field 16.
                if (strs[10].Contains('.'))
                {
                    task.OutputDecimals = task.InputDecimals = strs[10].Length - strs[10].IndexOf('.') - 1;
                }
                else
                {
                    task.OutputDecimals = task.InputDecimals = 0;
                }
                if (task.Calibrated)
                {
                    task.aCalDate = DateTime.Parse(strs[13], ci);
                    task.aHumidity = double.Parse(strs[14], ci);
                    task.aTemperature = double.Parse(strs[15], ci);
                    task.OutputDecimals = int.Parse(strs[16], ci);
                    task.aUpData = new double[task.Cycles];
                    task.aDownData = new double[task.Cycles];
                    // Each cycle spans four fields, but only the first and third are read: up at
                    // 17 + 4i and down at 19 + 4i. So cycle 1 uses fields 21 and 23, and fields 22
                    // and 24 are skipped.
                    for (int i = 0; i < task.Cycles; i++)
                    {
                        String upStr = strs[17 + i*4];
                        String downStr = strs[19 + i*4];
                        // ci is used here as well; an unreadable reading becomes
                        // NaN.
                        if (!double.TryParse(upStr, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aUpData[i]))
                        {
                            task.aUpData[i]= double.NaN;
                        }

                        if (!double.TryParse(downStr, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aDownData[i]))
                        {
                            task.aDownData[i] = double.NaN;
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }
    }
}
