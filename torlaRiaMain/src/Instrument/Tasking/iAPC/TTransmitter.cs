/*
 * Turns one colon-separated calibration record for a pressure transmitter into its input range,
 * output span, transfer function, set points and per-cycle rising and falling output readings,
 * then derives hysteresis and error tables. TryParse alone fills the private fields; the other
 * members read them and rebuild their results on every call. IdealOutput maps each set point from
 * the input range onto the output span, and Errors measures readings against those ideal values
 * rather than against the set points. Tables are Cycles by CalPoints, indexed cycle first. The
 * Text variants format through the inherited ToString, with InputDecimals for set points and
 * OutputDecimals for outputs.
 */
using System;
using Selbera.Comm.Devices.Apc2;
using Selbera.Comm.Common;
namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    public class TTransmitter : Tapc
    {
     
        /// <summary>
        /// Letter code from field 4. PressureForm reads it, so TryParse must have set it first,
        /// since calling Equals on a null string throws.
        /// </summary>
        private string aPressureType;
        private double aAccuracy;
        private double lrv;
        private double urv;
        private double aOutputLRV;
        private double aOutputURV;
        private string aOutputUnit;
        private int aTransferFunction;
        private int aHART;
        private int aCycles;
        private double aResolution;
        private int aCalPoints;
        private double[] aCalPointList = null;
        private DateTime aCalDate;
        private double aHumidity;
        private double aTemperature;
        /// <summary>
        /// Rising output readings as [cycle, point]. They are allocated only when the record is
        /// marked calibrated and are null otherwise; unreadable entries hold NaN.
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

        public double OutputLRV
        {
            get { return aOutputLRV; }
        }

        public double OutputURV
        {
            get { return aOutputURV; }
        }

        public string OutputUnit
        {
            get { return aOutputUnit; }
        }

        public TransferFunction TransferFunction
        {
            // Casts the integer from field 14 without a range check, so any number in the record
            // yields an enum value, named or not.
            get { return (TransferFunction)aTransferFunction; }
        }

        public HART HART
        {
            // Same unchecked cast, applied to the integer from field 15.
            get { return (HART)aHART; }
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
        /// Returns null rather than an empty array while no set points have been parsed. Entries
        /// use InputDecimals, taken from the first set point in the record.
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

        /// <summary>
        /// Linear scaling puts a set point's fraction of the input range onto the output span. With
        /// range 0 to 100 and output 4 to 20, point 25 gives 0.25 × 16 + 4 = 8. Every other
        /// transfer function takes the square root of the fraction first, so the same point gives
        /// 0.5 × 16 + 4 = 12.
        /// </summary>
        public double[] IdealOutput
        {
            get
            {
                double[] result = new double[CalPoints];
                for (int i = 0; i < CalPoints; i++)
                {
                    if (TransferFunction == TransferFunction.Linear)
                    {
                        result[i] = ((CalPointList[i] - LRV) / (URV - LRV) * (OutputURV - OutputLRV) + OutputLRV);
                    }
                    else
                    {
                        // A set point below LRV makes the fraction negative and its root NaN. URV
                        // equal to LRV gives an infinite or NaN fraction in either branch.
                        result[i] = (Math.Sqrt((CalPointList[i] - LRV) / (URV - LRV)) * (OutputURV - OutputLRV) + OutputLRV);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// NaN cells become the inherited OVERFLOW text. Other values, infinities included, go
        /// through ToString with OutputDecimals, because these are outputs rather than set points.
        /// </summary>
        public string[] IdealOutputText
        {
            get
            {
                string[] result = new string[CalPoints];
                for(int i=0;i<CalPoints;i++)
                {
                    if (!double.IsNaN(IdealOutput[i]))
                        result[i] = ToString(IdealOutput[i], OutputDecimals);
                    else result[i] = OVERFLOW;
                }
                return result;
            }
        }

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

        public double[,] UpData
        {
            get { return aUpData; }
        }

        /// <summary>
        /// When UpData is null, as for an uncalibrated record, every cell becomes OVERFLOW. The
        /// table still has Cycles by CalPoints cells.
        /// </summary>
        public string[,] UpDataText
        {
            get
            {
                string[,] result = new string[Cycles, CalPoints];
                for(int i=0;i<Cycles;i++)
                {
                    for (int j = 0; j < CalPoints; j++)
                    {
                        if(UpData != null)
                        result[i, j] = ToString(UpData[i, j], OutputDecimals);
                        else result[i, j] =  OVERFLOW;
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
                        if(DownData != null)
                        result[i, j] = ToString(DownData[i, j], OutputDecimals);
                        else result[i, j] = OVERFLOW;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Falling minus rising output in each cell: 12.05 down and 12.01 up give 0.04. Calibrated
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
                        if(Calibrated 
                            && (!double.IsNaN(UpData[i, j])) 
                            && (!double.IsNaN(DownData[i, j])))
                        {
                            result[i, j] = DownData[i, j] - UpData[i, j] ;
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
                    for (int j = 0; j < CalPoints; j++)
                    {
                        result[i, j] = ToString(Hysteresis[i,j], OutputDecimals);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Deviation of each output reading from the ideal output for its set point; every cell is
        /// NaN for an uncalibrated record.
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
                                // When both directions are readable, the one farther from the
                                // ideal is kept with its sign. Ideal 8 with up 8.01 and down 7.98
                                // gives 0.01 and -0.02, so the cell is -0.02. Equal magnitudes go
                                // to the falling error because the comparison is strict.
                                double upError = UpData[i, j] - IdealOutput[j];
                                double downError = DownData[i, j] - IdealOutput[j];
                                if (Math.Abs(upError) > Math.Abs(downError))
                                    result[i, j] = upError;
                                else result[i, j] = downError;
                            }
                            else if (!double.IsNaN(UpData[i, j]))
                            {
                                // With only one direction readable, its error is used alone; with
                                // neither, the cell is NaN. A NaN ideal output also makes the
                                // error NaN.
                                result[i, j] = UpData[i, j] - IdealOutput[j];
                            }
                            else if (!double.IsNaN(DownData[i, j]))
                            {
                                result[i, j] = DownData[i, j] - IdealOutput[j];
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
                        result[i, j] = ToString(errors[i,j], OutputDecimals);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the signed entry of greatest magnitude, so 0.03 and -0.05 give -0.05. Because of
        /// &gt;=, a later entry wins a tie, and a table of zeros returns 0. The result is NaN only
        /// when every entry is NaN or the table is empty.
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
                    for(int j=0;j<CalPoints;j++)
                    {
                        if(!double.IsNaN(hysteresis[i,j]))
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
        /// Same reduction applied to Errors: the signed value of largest magnitude, or NaN when no
        /// entry is a number.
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
        /// Fields 0 to 2 and 10 are not read. Layout: 3 name, 4 pressure type, 5 accuracy, 6 and 7
        /// input range, 8 pressure unit, 9 cycles, 11 and 12 output range, 13 output unit, 14
        /// transfer function, 15 HART, 16 point count, 17 comma-separated set points, 18 calibrated
        /// flag. When calibrated, 19 date, 20 humidity, 21 temperature and 22 output decimals
        /// follow, then for cycle i a rising list at 23 + 2i and a falling list at 24 + 2i. Any
        /// exception returns false, but tt still holds the partly filled transmitter.
        /// </summary>
        public static bool TryParse(string text, out Tapc tt)
        {
            tt = new TTransmitter();
            TTransmitter ttt = tt as TTransmitter;
            try
            {
                // A fixed culture keeps number and date parsing independent of the machine's
                // current culture.
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo(("zh-CHS"));

                string[] strs = text.Split(new char[] { ':' });
                ttt.Name = strs[3];
                ttt.aPressureType = strs[4];
                ttt.aAccuracy = double.Parse(strs[5], ci);
                ttt.lrv = double.Parse(strs[6], ci);
                ttt.urv = double.Parse(strs[7], ci);
                ttt.PressureUnit = strs[8];
                ttt.aCycles = int.Parse(strs[9], ci);
                ttt.aOutputLRV = double.Parse(strs[11], ci);
                ttt.aOutputURV = double.Parse(strs[12], ci);
                ttt.aOutputUnit = strs[13];
                ttt.aTransferFunction = int.Parse(strs[14], ci);
                ttt.aHART = int.Parse(strs[15], ci);
                ttt.aCalPoints = int.Parse(strs[16], ci);

                // Sized by the declared count. More entries than that throws and fails the parse,
                // while a shorter list leaves the trailing set points at 0, which IdealOutput then
                // maps like any other point.
                ttt.aCalPointList = new double[ttt.CalPoints];
                string[] points = strs[17].Split(new char[] { ',' });
                for(int i=0;i<points.Length;i++)
                {
                    ttt.aCalPointList[i] = double.Parse(points[i], ci);
                }

                if(points[0].Contains("."))
                {
                    // Input digits come from the first set point alone: in "12.500" the point is
                    // at index 2 of 6 characters, so 6 - 2 - 1 = 3 decimals.
                    ttt.InputDecimals = points[0].Length - points[0].IndexOf('.') - 1;
                }
                else
                {
                    ttt.InputDecimals = 0;
                }


                // Only the exact text "1" marks the record calibrated. Otherwise the date,
                // conditions, OutputDecimals and both data arrays stay untouched, so the arrays
                // remain null.
                ttt.Calibrated = strs[18].Equals("1") ? true : false;
                if(ttt.Calibrated)
                {
                    ttt.aCalDate = DateTime.Parse(strs[19], ci);
                    ttt.aHumidity = double.Parse(strs[20], ci);
                    ttt.aTemperature = double.Parse(strs[21], ci);
                    ttt.OutputDecimals = int.Parse(strs[22], ci);
                    ttt.aUpData = new double[ttt.Cycles, ttt.CalPoints];
                    ttt.aDownData = new double[ttt.Cycles, ttt.CalPoints];

                    // For Cycles = 2 the lists sit at fields 23 and 24 for cycle 0 and at 25 and
                    // 26 for cycle 1. A missing field, or a list with fewer entries than
                    // CalPoints, throws and fails the whole record, unlike an unparseable entry.
                    for (int i = 0; i < ttt.Cycles; i++)
                    {
                        string[] upData = strs[23 + i * 2].Split(new char[] { ',' });
                        string[] downData = strs[24 + i * 2].Split(new char[] { ',' });
                        for (int j = 0; j < ttt.CalPoints; j++)
                        {
                            // Readings are parsed with the same fixed culture, and a bad entry
                            // becomes NaN instead of failing the record.
                            if(!double.TryParse(upData[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out ttt.aUpData[i, j]))
                            {
                                ttt.aUpData[i,j] = double.NaN;
                            }
                            if(!double.TryParse(downData[j], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, ci, out ttt.aDownData[i, j]))
                            {
                                ttt.aDownData[i, j] = double.NaN;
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
