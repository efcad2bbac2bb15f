/*
 * Holds one converter calibration task whose output readings are compared with ideal values
 * computed from an input range. TryParse reads the output range, an input range with its own unit,
 * and calibration points given on the input side. When calibrated, it also reads two fields per
 * cycle into Cycles × CalPoints up and down matrices. IdealOutput maps each point linearly onto
 * LRV..URV, and Errors subtracts that ideal from the readings. Hysteresis, the maxima and the Text
 * grids are all recomputed from the stored readings on every read.
 */
using System;
using System.Linq;

namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class TIPConverter : Tapc
    {
        //标称信息
        private String aPressureType; //压力类型 A绝对/G表压/D差压
        /// <summary>
        /// Nominal accuracy from field 5; nothing in this class uses it besides the getter.
        /// </summary>
        private double aAccuracy;

        /// <summary>
        /// LRV and URV form the output range that IdealOutput maps onto, so they set the reference
        /// that every error is measured against.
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
        /// The match is exact and case-sensitive: "A" is Absolute, "D" is Differential, and any
        /// other code is Gauge.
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
        //通用信息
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
        private double aIntputLRV;
        /// <summary>
        /// Input range bounds from fields 11 and 12; they are the source range of the linear
        /// mapping in IdealOutput.
        /// </summary>
        public double InputLRV
        {
            get { return aIntputLRV; }
        }
        private double aIntputURV;
        public double InputURV
        {
            get { return aIntputURV; }
        }
        /// <summary>
        /// Unit of the input side, taken verbatim from field 13 and not used in any calculation
        /// here.
        /// </summary>
        private String aIntputUnit;
        public String IntputUnit
        {
            get { return aIntputUnit; }
        }

        /// <summary>
        /// Has to agree with the number of values in field 16; it sizes the point array and the
        /// second dimension of the reading matrices.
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
        /// Points are input-side values, so they are shown with InputDecimals. The result is null
        /// when no list has been parsed.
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
        /// <summary>
        /// Maps each point linearly from the input range to the output range: (point − InputLRV) /
        /// (InputURV − InputLRV) × (URV − LRV) + LRV. Example: input 0..100, output 4..20, point 25
        /// gives 0.25 × 16 + 4 = 8. Equal input bounds make the divisor zero, which in double
        /// arithmetic yields Infinity or NaN instead of an exception.
        /// </summary>
        public double[] IdealOutput
        {
            get
            {
                double[] result = new double[CalPoints];
                for (int i = 0; i < CalPoints; i++)
                {
                    result[i] = ((CalPointList[i] - InputLRV) / (InputURV - InputLRV)) * (URV - LRV) + LRV;
                }
                return result;
            }
        }
        /// <summary>
        /// Ideal outputs are output-side values, so they use OutputDecimals, which TryParse sets
        /// only for calibrated records.
        /// </summary>
        public string[] IdealOutputText
        {
            get
            {
                string[] result = new string[CalPoints];
                for (int i = 0; i < CalPoints; i++)
                {
                    result[i] = ToString(IdealOutput[i], OutputDecimals);
                }
                return result;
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
        /// Fresh Cycles × CalPoints grid on each read. When UpData is null, as for an uncalibrated
        /// record, every cell is the OVERFLOW marker.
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
        /// Down minus up per cell. The Calibrated test comes first so the null matrices of an
        /// uncalibrated record are never indexed, and a NaN reading on either side gives NaN.
        /// </summary>
        public double[,] Hysteresis
        {
            get
            {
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
        /// Each cell is the error against the ideal output for its point. Example: ideal 8 with up
        /// 8.05 and down 7.98 gives 0.05 and -0.02, so 0.05 is kept. Equal magnitudes keep the down
        /// value, a single valid direction is used alone, and no valid reading gives NaN.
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
                                double up = UpData[i, j] - IdealOutput[j];
                                double down = DownData[i, j] - IdealOutput[j];
                                if (Math.Abs(up) > Math.Abs(down))
                                    result[i, j] = up;
                                else
                                    result[i, j] = down;
                            }
                            else if (!double.IsNaN(UpData[i, j]))
                            {
                                result[i, j] = UpData[i, j] - IdealOutput[j];
                            }
                            else if (!double.IsNaN(DownData[i, j]))
                            {
                                result[i, j] = DownData[i, j] - IdealOutput[j];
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
        /// Errors is read once into e, since every read of it rebuilds the matrix and IdealOutput.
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
        /// Keeps the signed entry of largest magnitude. A later entry of equal magnitude replaces
        /// an earlier one because of &gt;=, NaN cells are skipped, and if no cell is valid the
        /// result is NaN.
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
        /// Same scan over Errors, so the sign of the worst deviation survives, e.g. -0.07 beats
        /// 0.05.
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
        /// Fields by index are 3 name, 4 type code, 5 accuracy, 6–7 output range, 8 unit, 9 cycles,
        /// 11–12 input range, 13 input unit, 15 point count, 16 points, 17 calibrated flag, and
        /// 18–21 date, humidity, temperature and output decimals. Two fields per cycle follow from
        /// 22. Fields 0–2, 10 and 14 are skipped. tt is created before the try, so a false result
        /// still returns a partly filled object.
        /// </summary>
        public static bool TryParse(String text,out Tapc tt)
        {
            tt = new TIPConverter();
            TIPConverter task = tt as TIPConverter;
            try
            {
                // The culture lookup sits inside the try, so a CultureNotFoundException also makes
                // the method return false.
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("zh-CHS");
                String[] strs = text.Split(':');//':' Ascii码58
                task.Name = strs[3];
                task.aPressureType = strs[4];
                task.aAccuracy = double.Parse(strs[5], ci);
                task.lrv = double.Parse(strs[6], ci);
                task.urv = double.Parse(strs[7], ci);
                task.PressureUnit = strs[8];
                task.aCycles = int.Parse(strs[9], ci);
                task.aIntputLRV = double.Parse(strs[11], ci);
                task.aIntputURV = double.Parse(strs[12], ci);
                task.aIntputUnit = strs[13];

                task.aCalPoints = (int)int.Parse(strs[15], ci);
                task.aCalPointList = new double[task.CalPoints];
                String[] pntsStr = strs[16].Split(',');
                // The point array has the declared size. Extra values throw and end in false,
                // while missing ones stay 0.
                for (int i = 0; i < pntsStr.Length; i++)
                {
                    task.aCalPointList[i] = double.Parse(pntsStr[i], ci);
                }
                // Digits are counted after the dot of the first point only: "12" gives 0 and "4.0"
                // gives 1.
                if (pntsStr[0].Contains('.'))
                {
                    task.InputDecimals = pntsStr[0].Length - pntsStr[0].IndexOf('.') - 1;
                }
                else
                {
                    task.InputDecimals = 0;
                }
                // Only the exact string "1" marks the record calibrated and causes the remaining
                // fields to be read.
                task.Calibrated = strs[17].Equals("1");
                if (task.Calibrated)
                {
                    task.aCalDate = DateTime.Parse(strs[18], ci);
                    task.aHumidity = double.Parse(strs[19], ci);
                    task.aTemperature = double.Parse(strs[20], ci);
                    task.OutputDecimals = int.Parse(strs[21], ci);
                    task.aUpData = new double[task.Cycles, task.CalPoints];
                    task.aDownData = new double[task.Cycles, task.CalPoints];
                    // Cycle i reads up from field 22 + 2i and down from 23 + 2i, so cycle 2 uses
                    // fields 26 and 27. Each must split into at least CalPoints values or the
                    // parse fails.
                    for (int i = 0; i < task.Cycles; i++)
                    {
                        String[] upStr = strs[22 + i * 2].Split(',');
                        String[] downStr = strs[23 + i*2].Split(',');
                        for (int j = 0; j < task.CalPoints; j++)
                        {
                            // Readings use ci as well, and unreadable ones become NaN so
                            // they are skipped in errors and maxima.
                            if (!double.TryParse(upStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aUpData[i, j]))
                            {
                                task.aUpData[i, j] = double.NaN;
                            }

                            if (!double.TryParse(downStr[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out task.aDownData[i, j]))
                            {
                                task.aDownData[i, j] = double.NaN;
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
