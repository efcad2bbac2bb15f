/*
 * Holds one calibration task read from a colon-separated text record and derives its report values
 * from it. TryParse fills the private fields, including two reading rows per calibration point for
 * the as-found and as-left passes, with a flag array marking which readings parsed. The read-only
 * properties unpack the packed bytes, compute nominal outputs, per-point errors, span, zero,
 * hysteresis and deadband figures, and format them as text. The category sets the shape of the
 * results: switch tasks use three trip readings against the first calibration point, flow
 * totalizer tasks use three readings against the output maximum, and other categories use
 * percent-of-span errors per calibration point. Derived values are recomputed on every access, and
 * NaN marks a missing result, shown as the OVERFLOW text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Common;
using System.Globalization;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Instances come from TryParse, which starts from a default-constructed object; fields that
    /// parsing does not reach keep their defaults, so flags are false and readings zero until a
    /// record fills them.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// Text shown in place of any NaN value by both ToString overloads, and for readings whose
        /// flag is false in the data text properties.
        /// </summary>
        public const string OVERFLOW = "-----";

        /// <summary>
        /// Fixed capacity of the calibration point list and of the second dimension of the reading
        /// arrays; CalPointCount and the parsed token counts must stay at or below it, or indexing
        /// throws.
        /// </summary>
        public const int CAL_POINTS_COUNT = 11;
               
        /// <summary>
        /// Packed as two nibbles read by AsFoundCalibrated and AsLeftCalibrated; it is parsed from
        /// a hexadecimal field, so "11" gives 0x11 and both read true, while "10" marks only the
        /// as-found pass.
        /// </summary>
        byte aIsCalibrated;

        /// <summary>
        /// The high nibble is read as InstrumentMainType and the low nibble as InstrumentSubType,
        /// while InstrumentType casts the whole byte.
        /// </summary>
        byte aInstrumentType;

        string aUUT_Identify;

        DateTime aUpdateDate;

        byte asCalCategory;

        string aUUT_Name;

        string aUUT_Customer;

        string aOperator;

        double aTemperature;

        double aHumidity;

        string aUUT_InputName;

        /// <summary>
        /// Four bytes packed from the highest: app type, source number, then two parameter bytes;
        /// for example 0x01020304 unpacks to type 1, number 2 and parameters 3 and 4.
        /// </summary>
        uint aUUT_InputAppNumber;

        double aUUT_InputMin;

        double aUUT_InputMax;

        byte aUUT_InputDataBits;

        byte aUUT_InputDecimals;

        string aUUT_InputUnit;

        string aUUT_OutputName;

        /// <summary>
        /// Same byte layout as the input app number, but its second byte is read as an
        /// AppMEANumber.
        /// </summary>
        uint aUUT_OutputAppNumber;

        double aUUT_OutputMin;

        double aUUT_OutputMax;

        byte aUUT_OutputDataBits;

        byte aUUT_OutputDecimals;

        string aUUT_OutputUnit;

        byte aTransFunc;

        double aTolerance;

        byte aToleranceDecimals;

        byte aCalPoints;

        /// <summary>
        /// Input-side calibration points filled from a comma list; the properties read only the
        /// first CalPointCount entries.
        /// </summary>
        double[] aCalPointList = new double[CAL_POINTS_COUNT];

        byte aPressureUnitId;

        byte aTemperatureUnitId;

        byte aTCCJCMode;

        double aTCCJCValue;

        double aPulseFreq;

        double aK;

        byte aTripFunctionType;

        DateTime asFoundDate;

        DateTime asLeftDate;

        /// <summary>
        /// Indexed [row, point], true where the reading at that row and point parsed as a number;
        /// the error, span and deadband properties use it to skip missing readings.
        /// </summary>
        bool[,] asFoundFlag = new bool[2, CAL_POINTS_COUNT];

        bool[,] asLeftFlag = new bool[2, CAL_POINTS_COUNT];

        /// <summary>
        /// Readings matching asFoundFlag; TryParse stores NaN wherever the flag is false, and
        /// positions past the parsed token count keep 0 with a false flag.
        /// </summary>
        double[,] asFoundData = new double[2, CAL_POINTS_COUNT];

        /// <summary>
        /// Same layout and NaN rule as asFoundData, for the as-left pass.
        /// </summary>
        double[,] asLeftData = new double[2, CAL_POINTS_COUNT];

        /// <summary>
        /// Casts the whole packed byte, so InstrumentType values compare against both nibbles
        /// together.
        /// </summary>
        public InstrumentType InstrumentType { get { return (InstrumentType)aInstrumentType; } }

        /// <summary>
        /// Example: a type byte of 0x23 gives main type 2 here and sub type 3 below.
        /// </summary>
        public byte InstrumentMainType { get { return (byte)((aInstrumentType & 0xF0) >> 4); } }

        public byte InstrumentSubType { get { return (byte)(aInstrumentType & 0x0F); } }

        public AppType InputAppType { get { return (AppType)((aUUT_InputAppNumber & 0xFF000000) >> 24); } }

        /// <summary>
        /// The input's second byte is read as AppSourceNumber, while the output's, below, is read
        /// as AppMEANumber; ToleranceText tests the output pair.
        /// </summary>
        public AppSourceNumber InputAppNumber { get { return (AppSourceNumber)((aUUT_InputAppNumber & 0x00FF0000) >> 16); } }

        public byte InputAppParam1 { get { return (byte)((aUUT_InputAppNumber & 0x0000FF00) >> 8); } }

        public byte InputAppParam2 { get { return (byte)(aUUT_InputAppNumber & 0x000000FF); } }

        public AppType OutputAppType { get { return (AppType)((aUUT_OutputAppNumber & 0xFF000000) >> 24); } }

        public AppMEANumber OutputAppNumber { get { return (AppMEANumber)((aUUT_OutputAppNumber & 0x00FF0000) >> 16); } }

        public byte OutputAppParam1 { get { return (byte)((aUUT_OutputAppNumber & 0x0000FF00) >> 8); } }

        public byte OutputAppParam2 { get { return (byte)(aUUT_OutputAppNumber & 0x000000FF); } }

        /// <summary>
        /// Compares the whole high nibble with 1, so a high nibble of 2 or more also reads false.
        /// </summary>
        public bool AsFoundCalibrated { get { return aIsCalibrated >> 4 == 1; } }

        /// <summary>
        /// Only a low nibble of exactly 1 counts; the high nibble is masked off first.
        /// </summary>
        public bool AsLeftCalibrated { get { return (aIsCalibrated & 0x0F) == 1; } }

        public string UUT_Identify { get { return aUUT_Identify; } }

        public DateTime UpdateDate { get { return aUpdateDate; } }

        /// <summary>
        /// Cast of the raw byte; every value other than SWITCH and FLOWTOTALIZER takes the
        /// per-point percent branches in the error properties.
        /// </summary>
        public AsCalCategory Category { get { return (AsCalCategory)this.asCalCategory; } }

        

        public string UUT_Name { get { return aUUT_Name; } }

        public string UUT_Customer { get { return aUUT_Customer; } }

        public string Operator { get { return aOperator; } }

        public double Temperature { get { return aTemperature; } }

        /// <summary>
        /// One decimal, so 23.46 shows as 23.5 followed by the degree sign.
        /// </summary>
        public string TemperatureText { get { return string.Format("{0:0.0}℃", Temperature); } }

        public double Humidity { get { return aHumidity; } }

        /// <summary>
        /// F0 rounds to a whole number, so 45.6 shows as 46%RH.
        /// </summary>
        public string HumidityText { get { return string.Format("{0:F0}%RH", Humidity); } }

        public string UUT_InputName { get { return aUUT_InputName; } }

        public double UUT_InputMin { get { return aUUT_InputMin; } }

        /// <summary>
        /// Up to four decimals with trailing zeros dropped, so 4.50000 shows as 4.5 and 20 as 20.
        /// </summary>
        public string UUT_InputMinText { get { return string.Format("{0:0.####}", UUT_InputMin); } }

        public double UUT_InputMax { get { return aUUT_InputMax; } }

        public string UUT_InputMaxText { get { return string.Format("{0:0.####}", UUT_InputMax); } }

        public byte UUT_InputDataiBts { get { return aUUT_InputDataBits; } }

        public byte UUT_InputDecimals { get { return aUUT_InputDecimals; } }

        public string UUT_InputUnit { get { return aUUT_InputUnit; } }

        public string UUT_OutputName { get { return aUUT_OutputName; } }

        public double UUT_OutputMin { get { return aUUT_OutputMin; } }

        public string UUT_OutputMinText { get { return string.Format("{0:0.####}", UUT_OutputMin); } }

        public double UUT_OutputMax { get { return aUUT_OutputMax; } }

        public string UUT_OutputMaxText { get { return string.Format("{0:0.####}", UUT_OutputMax); } }

        public byte UUT_OutputDataBits { get { return aUUT_OutputDataBits; } }

        public byte UUT_OutputDecimals { get { return aUUT_OutputDecimals; } }

        public string UUT_OutputUnit { get { return aUUT_OutputUnit; } }

        public TransferFunction TransFunction { get { return (TransferFunction)aTransFunc; } }

        /// <summary>
        /// Uses the enum member's name, or the bare number when the byte matches no member.
        /// </summary>
        public string TransFunctionText { get { return string.Format("{0}", TransFunction); } }

        public double Tolerance { get { return aTolerance; } }

        /// <summary>
        /// The unit depends on the task: flow totalizers show the raw tolerance with the output
        /// unit, an E/ST output app shows it with the input unit, and every other case shows a
        /// percent with up to four decimals, so 0.25 becomes 0.25%.
        /// </summary>
        public string ToleranceText
        {
            get
            {
                if (InstrumentType == InstrumentType.FlowTotalizer)
                {
                    return string.Format("{0}{1}", Tolerance, UUT_OutputUnit);
                }
                else
                {
                    if (OutputAppType == AppType.E && OutputAppNumber == AppMEANumber.ST)
                    {
                        return string.Format("{0}{1}", aTolerance, UUT_InputUnit);
                    }
                    else
                    {
                        return string.Format("{0:0.####}%", aTolerance);
                    }
                }
            }
        }

        /// <summary>
        /// The percent-style error texts below use one decimal more than this value.
        /// </summary>
        public byte ToleranceDecimals { get { return aToleranceDecimals; } }

        public byte CalPointCount { get { return aCalPoints; } }

        /// <summary>
        /// Returns the backing array itself, so writing into it changes the task; the flag and data
        /// array properties below do the same.
        /// </summary>
        public double[] CalPointList { get { return aCalPointList; } }

        public string[] CalPointListText
        {
            get
            {
                // CalPointCount comes from its own field and not from the list length, so it must
                // not exceed CAL_POINTS_COUNT. Entries use the input decimals because calibration
                // points are input values.
                string[] texts = new string[CalPointCount];
                for (int i = 0; i < CalPointCount; i++)
                    texts[i] = ToString(CalPointList[i], UUT_InputDecimals);

                return texts;
            }
        }

        public byte PressureUnitId { get { return aPressureUnitId; } }

        public byte TemperatureUnitId { get { return aTemperatureUnitId; } }

        public byte TCCJCMode { get { return aTCCJCMode; } }

        public double TCCJCValue { get { return aTCCJCValue; } }

        /// <summary>
        /// TCCJCValue shows two decimals, PulseFreq one and K up to four, each through its own
        /// format string.
        /// </summary>
        public string TCCJCValueText { get { return string.Format("{0:0.00}", TCCJCValue); } }

        public double PulseFreq { get { return aPulseFreq; } }

        public string PulseFreqText { get { return string.Format("{0:0.0}", PulseFreq); } }

        public double K { get { return aK; } }

        public string KText { get { return string.Format("{0:0.####}", K); } }

        public byte TripFunctionType { get { return aTripFunctionType; } }

        public DateTime AsFoundCalDate { get { return asFoundDate; } }

        public DateTime AsLeftCalDate { get { return asLeftDate; } }

        public bool[,] AsFoundFlag { get { return asFoundFlag; } }

        public bool[,] AsLeftFlag { get { return asLeftFlag; } }

        public double[,] AsFoundData { get { return asFoundData; } }

        /// <summary>
        /// Text grid of the as-found readings, with the same [row, point] layout as AsFoundData.
        /// </summary>
        public string[,] AsFoundDataText
        {
            get
            {
                // Switch tasks always show three columns with input decimals, because
                // AsFoundErrors compares their readings with an input point; other categories show
                // one column per calibration point with output decimals.
                if (Category == AsCalCategory.SWITCH)
                {
                    string[,] texts = new string[2, 3];
                    for (int i = 0; i < 3; i++)
                    {
                        // A reading whose flag is false shows the OVERFLOW text instead of its
                        // stored NaN.
                        texts[0, i] = AsFoundFlag[0, i] ? ToString(AsFoundData[0, i], UUT_InputDecimals) : Task.OVERFLOW;
                        texts[1, i] = AsFoundFlag[1, i] ? ToString(AsFoundData[1, i], UUT_InputDecimals) : Task.OVERFLOW;
                    }

                    return texts;
                }
                else
                {
                    string[,] texts = new string[2, CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        texts[0, i] = AsFoundFlag[0, i] ? ToString(AsFoundData[0, i], UUT_OutputDecimals) : Task.OVERFLOW;
                        texts[1, i] = AsFoundFlag[1, i] ? ToString(AsFoundData[1, i], UUT_OutputDecimals) : Task.OVERFLOW;
                    }

                    return texts;
                }
            }
        }

        public double[,] AsLeftData { get { return asLeftData; } }

        public string[,] AsLeftDataText
        {
            get
            {
                // Same layout and decimal rules as AsFoundDataText, applied to the as-left arrays.
                if (Category == AsCalCategory.SWITCH)
                {
                    string[,] texts = new string[2, 3];
                    for (int i = 0; i < 3; i++)
                    {
                        texts[0, i] = AsLeftFlag[0, i] ? ToString(AsLeftData[0, i], UUT_InputDecimals) : Task.OVERFLOW;
                        texts[1, i] = AsLeftFlag[1, i] ? ToString(AsLeftData[1, i], UUT_InputDecimals) : Task.OVERFLOW;
                    }

                    return texts;
                }
                else
                {
                    string[,] texts = new string[2, CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        texts[0, i] = AsLeftFlag[0, i] ? ToString(AsLeftData[0, i], UUT_OutputDecimals) : Task.OVERFLOW;
                        texts[1, i] = AsLeftFlag[1, i] ? ToString(AsLeftData[1, i], UUT_OutputDecimals) : Task.OVERFLOW;
                    }

                    return texts;
                }
            }
        }
        
        /// <summary>
        /// Returns the signed error of largest magnitude from AsFoundErrors, or NaN when every
        /// entry is NaN. The switch and flow totalizer branches scan all three entries; the last
        /// branch scans CalPointCount entries, which is the array length there.
        /// </summary>
        public double AsFoundMaxError
        {
            get
            {
                // Switch errors are measured in input units, so the largest trip error is an
                // input-unit value.
                if (Category == AsCalCategory.SWITCH)
                {
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsFoundErrors;
                    for (int i = 0; i < AsFoundErrors.Length; i++)
                    {
                        // With >=, a later error of equal magnitude replaces an earlier one, so
                        // -0.2 followed by 0.2 yields 0.2. Because maxError starts at 0, an error
                        // of exactly 0 still counts as found.
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found)
                    {
                        return maxError;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    // Flow totalizer errors are in output units, measured against the output
                    // maximum.
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsFoundErrors;
                    for (int i = 0; i < errors.Length; i++)
                    {
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found) return maxError;
                    else return double.NaN;
                }
                else
                {
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsFoundErrors;
                    // Example: errors 0.1, -0.3, NaN and 0.25 give -0.3; NaN entries are passed
                    // over, and errors here are already a percent of the output span.
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found)
                    {
                        return maxError;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Switch and flow totalizer results are absolute values and carry a unit; the percent
        /// result of other categories gets no unit and one decimal more than the tolerance. When
        /// the error is NaN, the unit is dropped and only the OVERFLOW text shows.
        /// </summary>
        public string AsFoundMaxErrorText
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    return string.Format("{0}{1}", ToString(AsFoundMaxError, UUT_InputDecimals), double.IsNaN(AsFoundMaxError) ? "" : UUT_InputUnit);
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    return string.Format("{0}{1}", ToString(AsFoundMaxError, UUT_OutputDecimals), double.IsNaN(AsFoundMaxError) ? "" : UUT_OutputUnit);
                }
                else
                {
                    return ToString(AsFoundMaxError, ToleranceDecimals + 1);
                }
            }
        }

        /// <summary>
        /// Largest difference between row 1 and row 0 at any point, as a percent of the output
        /// span. Points where either reading is NaN are skipped, and a later difference replaces
        /// the kept one only when its magnitude is strictly larger.
        /// </summary>
        public double AsFoundMaxHysteresis
        {
            get
            {
                double maxError = 0;
                bool hasValue = false;
                for (int i = 0; i < CalPointCount; i++)
                {
                    if (!double.IsNaN(AsFoundData[0, i]) && !double.IsNaN(AsFoundData[1, i]))
                    {
                        // Example: output span 4 to 20, a row 0 reading of 12.00 and a row 1
                        // reading of 12.08 give 0.08, which is returned as 0.5 percent.
                        double err = AsFoundData[1, i] - AsFoundData[0, i];
                        hasValue = true;
                        if (Math.Abs(err) > Math.Abs(maxError))
                        {
                            maxError = err;
                        }
                    }
                }
                // hasValue becomes true even when every difference is 0, so such a task reports 0
                // and not NaN; a zero output span makes the division give infinity or NaN.
                if (hasValue)
                {
                    return 100d * (maxError / Math.Abs(UUT_OutputMax - UUT_OutputMin));
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Hysteresis is a percent of span, so it uses the tolerance-plus-one decimals of the other
        /// percent texts.
        /// </summary>
        public string AsFoundMaxHysteresisText
        {
            get
            {
                return ToString(AsFoundMaxHysteresis, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Compares the measured span between the first and last readings with the nominal output
        /// span, as a percent. It runs only when the first and last calibration points equal the
        /// input limits within 0.0001; otherwise, or when neither row has both end readings, the
        /// result is NaN. CalPointCount must be at least 1, since the last index is CalPointCount -
        /// 1.
        /// </summary>
        public double AsFoundSpanError
        {
            get
            {
                if (Math.Abs(CalPointList[0] - UUT_InputMin) < 0.0001 && Math.Abs(CalPointList[CalPointCount - 1] - UUT_InputMax) < 0.0001)
                {
                    List<double> valueList = new List<double>();
                    if (AsFoundFlag[0, 0] && AsFoundFlag[0, CalPointCount - 1])
                    {
                        // Row 0 contributes only when both of its end readings parsed; row 1 below
                        // follows the same rule.
                        valueList.Add(AsFoundData[0, CalPointCount - 1] - AsFoundData[0, 0]);
                    }
                    if (AsFoundFlag[1, 0] && AsFoundFlag[1, CalPointCount - 1])
                    {
                        valueList.Add(AsFoundData[1, CalPointCount - 1] - AsFoundData[1, 0]);
                    }
                    if (valueList.Count > 0)
                    {
                        double maxError = 0;
                        for (int i = 0; i < valueList.Count; i++)
                        {
                            // Example: output 4 to 20 with end readings 4.02 and 19.98 gives a
                            // measured span of 15.96, so the error is (15.96 - 16) / 16 * 100 =
                            // -0.25.
                            double err = (valueList[i] - Math.Abs(UUT_OutputMax - UUT_OutputMin)) / Math.Abs(UUT_OutputMax - UUT_OutputMin);
                            err *= 100d;
                            // With >= a later row of equal magnitude wins, so from -0.25 and 0.25
                            // the result is 0.25.
                            if (Math.Abs(err) >= Math.Abs(maxError))
                            {
                                maxError = err;
                            }
                        }
                        return maxError;
                    }
                }

                return double.NaN;
            }
        }

        public string AsFoundSpanErrorText
        {
            get
            {
                return ToString(AsFoundSpanError, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Entry 0 of AsFoundErrors: the first calibration point's percent error for ordinary
        /// tasks, or the first trip or reading error for switch and flow totalizer tasks.
        /// </summary>
        public double AsFoundZeroError
        {
            get
            {
                return AsFoundErrors[0];
            }
        }

        public string AsFoundZeroErrorText
        {
            get
            {
                // Formatted with one decimal more than the tolerance whatever the category, unlike
                // AsFoundMaxErrorText.
                return ToString(AsFoundZeroError, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Builds a fresh array on each access. Switch tasks get three trip errors against
        /// CalPointList[0] in input units; flow totalizer tasks get three row 0 errors against
        /// UUT_OutputMax in output units; every other category gets one percent-of-span error per
        /// calibration point against NominalOutputPoint.
        /// </summary>
        public double[] AsFoundErrors
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double[] errors = new double[3];
                    for (int i = 0; i < errors.Length; i++)
                    {
                        if (AsFoundFlag[0, i] && AsFoundFlag[1, i])
                        {
                            double err1 = AsFoundData[0, i] - CalPointList[0];
                            double err2 = AsFoundData[1, i] - CalPointList[0];
                            // When both readings parsed, the one further from the point is kept;
                            // on equal magnitudes row 0 wins because of >=.
                            if (Math.Abs(err1) >= Math.Abs(err2))
                            {
                                errors[i] = err1;
                            }
                            else
                            {
                                errors[i] = err2;
                            }
                        }
                        else if (AsFoundFlag[0, i])
                        {
                            errors[i] = AsFoundData[0, i] - CalPointList[0];
                        }
                        else if (AsFoundFlag[1, i])
                        {
                            errors[i] = AsFoundData[1, i] - CalPointList[0];
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }
                    }
                    return errors;
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    double[] errors = new double[3];
                    for (int i = 0; i < errors.Length; i++)
                    {
                        // Only row 0 is read for flow totalizers, so row 1 flags and data play no
                        // part here.
                        if (AsFoundFlag[0, i])
                        {
                            errors[i] = AsFoundData[0, i] - UUT_OutputMax;
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }
                    }
                    return errors;
                }
                else
                {
                    double[] errors = new double[CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        if (AsFoundFlag[0, i] && AsFoundFlag[1, i])
                        {
                            // Example: input 0 to 100, output 4 to 20, linear, point 50 gives
                            // nominal 12; readings 12.03 and 11.95 give 0.03 and -0.05, so -0.05
                            // is kept and scaled below to -0.3125.
                            double err1 = AsFoundData[0, i] - NominalOutputPoint[i];
                            double err2 = AsFoundData[1, i] - NominalOutputPoint[i];
                            if (Math.Abs(err1) >= Math.Abs(err2))
                            {
                                errors[i] = err1;
                            }
                            else
                            {
                                errors[i] = err2;
                            }
                        }
                        else if (AsFoundFlag[0, i] && !AsFoundFlag[1, i])
                        {
                            double err = AsFoundData[0, i] - NominalOutputPoint[i];
                            errors[i] = err;
                        }
                        else if (!AsFoundFlag[0, i] && AsFoundFlag[1, i])
                        {
                            double err = AsFoundData[1, i] - NominalOutputPoint[i];
                            errors[i] = err;
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }

                        // Scaling is skipped for NaN; a NaN nominal point, such as a square-root
                        // point below the input minimum, also ends here as NaN and prints as the
                        // OVERFLOW text.
                        if (!double.IsNaN(errors[i]))
                        {
                            errors[i] = errors[i] / Math.Abs(UUT_OutputMax - UUT_OutputMin);
                            errors[i] = errors[i] * 100d;
                        }
                    }

                    return errors;
                }
            }
        }

        /// <summary>
        /// Switch errors are input-unit values and use the input decimals; flow totalizer errors
        /// and the percent errors of other categories use one decimal more than the tolerance.
        /// </summary>
        public string[] AsFoundErrorsText
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    string[] texts = new string[3];
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i] = ToString(AsFoundErrors[i], UUT_InputDecimals);
                    }

                    return texts;
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    string[] texts = new string[3];
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i] = ToString(AsFoundErrors[i], ToleranceDecimals + 1);
                    }

                    return texts;
                }
                else
                {
                    string[] texts = new string[CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        texts[i] = ToString(AsFoundErrors[i], ToleranceDecimals + 1);
                    }

                    return texts;
                }
            }
        }

        /// <summary>
        /// Mirrors AsFoundMaxError over AsLeftErrors, with the same tie rule and NaN result; a
        /// change to one should be matched in the other.
        /// </summary>
        public double AsLeftMaxError
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsLeftErrors;
                    for (int i = 0; i < AsLeftErrors.Length; i++)
                    {
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found)
                    {
                        return maxError;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsLeftErrors;
                    for (int i = 0; i < errors.Length; i++)
                    {
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found) return maxError;
                    else return double.NaN;
                }
                else
                {
                    double maxError = 0;
                    bool found = false;
                    double[] errors = AsLeftErrors;
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        if (!double.IsNaN(errors[i]) && Math.Abs(errors[i]) >= Math.Abs(maxError))
                        {
                            maxError = errors[i];
                            found = true;
                        }
                    }
                    if (found)
                    {
                        return maxError;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Same unit and decimal rules as AsFoundMaxErrorText, with the unit again dropped for NaN.
        /// </summary>
        public string AsLeftMaxErrorText
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    return string.Format("{0}{1}", ToString(AsLeftMaxError, UUT_InputDecimals), double.IsNaN(AsLeftMaxError) ? "" : UUT_InputUnit);
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    return string.Format("{0}{1}", ToString(AsLeftMaxError, UUT_OutputDecimals), double.IsNaN(AsLeftMaxError) ? "" : UUT_OutputUnit);
                }
                else
                {
                    return ToString(AsLeftMaxError, ToleranceDecimals + 1);
                }
            }
        }

        /// <summary>
        /// Same calculation as AsFoundMaxHysteresis over the as-left readings, returning NaN when
        /// no point has two non-NaN readings.
        /// </summary>
        public double AsLeftMaxHysteresis
        {
            get
            {
                double maxError = 0;
                bool hasValue = false;
                for (int i = 0; i < CalPointCount; i++)
                {
                    if (!double.IsNaN(AsLeftData[0, i]) && !double.IsNaN(AsLeftData[1, i]))
                    {
                        double err = AsLeftData[1, i] - AsLeftData[0, i];
                        hasValue = true;
                        if (Math.Abs(err) > Math.Abs(maxError))
                        {
                            maxError = err;
                        }
                    }
                }
                if (hasValue)
                {
                    return 100d * (maxError / Math.Abs(UUT_OutputMax - UUT_OutputMin));
                }
                else return double.NaN;
            }
        }

        public string AsLeftMaxHysteresisText
        {
            get
            {
                return ToString(AsLeftMaxHysteresis, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Same span check as AsFoundSpanError over the as-left readings; the end points must again
        /// match the input limits within 0.0001.
        /// </summary>
        public double AsLeftSpanError
        {
            get
            {
                if (Math.Abs(CalPointList[0] - UUT_InputMin) < 0.0001 && Math.Abs(CalPointList[CalPointCount - 1] - UUT_InputMax) < 0.0001)
                {
                    List<double> valueList = new List<double>();
                    if (AsLeftFlag[0, 0] && AsLeftFlag[0, CalPointCount - 1])
                    {
                        valueList.Add(AsLeftData[0, CalPointCount - 1] - AsLeftData[0, 0]);
                    }
                    if (AsLeftFlag[1, 0] && AsLeftFlag[1, CalPointCount - 1])
                    {
                        valueList.Add(AsLeftData[1, CalPointCount - 1] - AsLeftData[1, 0]);
                    }
                    if (valueList.Count > 0)
                    {
                        double maxError = 0;
                        for (int i = 0; i < valueList.Count; i++)
                        {
                            // The error is relative to the nominal output span, so a measured span
                            // of 16.08 on 4 to 20 gives +0.5.
                            double err = (valueList[i] - Math.Abs(UUT_OutputMax - UUT_OutputMin)) / Math.Abs(UUT_OutputMax - UUT_OutputMin);
                            err *= 100d;
                            if (Math.Abs(err) >= Math.Abs(maxError))
                            {
                                maxError = err;
                            }
                        }
                        return maxError;
                    }
                }

                return double.NaN;
            }
        }

        public string AsLeftSpanErrorText
        {
            get
            {
                return ToString(AsLeftSpanError, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Entry 0 of AsLeftErrors, so its unit follows the category just as AsFoundZeroError does.
        /// </summary>
        public double AsLeftZeroError
        {
            get
            {
                return AsLeftErrors[0];
            }
        }

        public string AsLeftZeroErrorText
        {
            get
            {
                return ToString(AsLeftZeroError, ToleranceDecimals + 1);
            }
        }

        /// <summary>
        /// Same three category branches and rules as AsFoundErrors, applied to the as-left flags
        /// and readings.
        /// </summary>
        public double[] AsLeftErrors
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double[] errors = new double[3];
                    for (int i = 0; i < errors.Length; i++)
                    {
                        if (AsLeftFlag[0, i] && AsLeftFlag[1, i])
                        {
                            double err1 = AsLeftData[0, i] - CalPointList[0];
                            double err2 = AsLeftData[1, i] - CalPointList[0];
                            if (Math.Abs(err1) >= Math.Abs(err2))
                            {
                                errors[i] = err1;
                            }
                            else
                            {
                                errors[i] = err2;
                            }
                        }
                        else if (AsLeftFlag[0, i])
                        {
                            errors[i] = AsLeftData[0, i] - CalPointList[0];
                        }
                        else if (AsLeftFlag[1, i])
                        {
                            errors[i] = AsLeftData[1, i] - CalPointList[0];
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }
                    }

                    return errors;
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    double[] errors = new double[3];
                    for (int i = 0; i < errors.Length; i++)
                    {
                        // As in the as-found branch, only row 0 is used and compared with the
                        // output maximum; a maximum of 1000 and a reading of 1002.5 give 2.5.
                        if (AsLeftFlag[0, i])
                        {
                            errors[i] = AsLeftData[0, i] - UUT_OutputMax;
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }
                    }
                    return errors;
                }
                else
                {
                    double[] errors = new double[CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        if (AsLeftFlag[0, i] && AsLeftFlag[1, i])
                        {
                            double err1 = AsLeftData[0, i] - NominalOutputPoint[i];
                            double err2 = AsLeftData[1, i] - NominalOutputPoint[i];
                            if (Math.Abs(err1) >= Math.Abs(err2))
                            {
                                errors[i] = err1;
                            }
                            else
                            {
                                errors[i] = err2;
                            }
                        }
                        else if (AsLeftFlag[0, i] && !AsLeftFlag[1, i])
                        {
                            double err = AsLeftData[0, i] - NominalOutputPoint[i];
                            errors[i] = err;
                        }
                        else if (!AsLeftFlag[0, i] && AsLeftFlag[1, i])
                        {
                            double err = AsLeftData[1, i] - NominalOutputPoint[i];
                            errors[i] = err;
                        }
                        else
                        {
                            errors[i] = double.NaN;
                        }

                        // Dividing by the absolute output span keeps the sign of the deviation
                        // even when the output range runs from high to low.
                        if (!double.IsNaN(errors[i]))
                        {
                            errors[i] = errors[i] / Math.Abs(UUT_OutputMax - UUT_OutputMin);
                            errors[i] = errors[i] * 100d;
                        }
                    }

                    return errors;
                }
            }
        }

        /// <summary>
        /// Same decimal rules as AsFoundErrorsText.
        /// </summary>
        public string[] AsLeftErrorsText
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    string[] texts = new string[3];
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i] = ToString(AsLeftErrors[i], UUT_InputDecimals);
                    }

                    return texts;
                }
                else if (Category == AsCalCategory.FLOWTOTALIZER)
                {
                    string[] texts = new string[3];
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i] = ToString(AsLeftErrors[i], ToleranceDecimals + 1);
                    }

                    return texts;
                }
                else
                {
                    string[] texts = new string[CalPointCount];
                    for (int i = 0; i < CalPointCount; i++)
                    {
                        texts[i] = ToString(AsLeftErrors[i], ToleranceDecimals + 1);
                    }

                    return texts;
                }
            }
        }

        /// <summary>
        /// Smallest deadband of the three switch trips, where a deadband is row 1 minus row 0 and
        /// both readings must have parsed; other categories always give NaN.
        /// </summary>
        public double AsFoundMinDeadband
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double minDeadband = double.MaxValue;
                    bool found = false;
                    for (int i = 0; i < 3; i++)
                    {
                        if (AsFoundFlag[0, i] && AsFoundFlag[1, i])
                        {
                            double band = AsFoundData[1, i] - AsFoundData[0, i];
                            // Strict < keeps the earlier of equal magnitudes, so bands 0.5, -0.3
                            // and 0.3 give -0.3; starting at double.MaxValue lets the first band
                            // always replace it.
                            if (Math.Abs(band) < Math.Abs(minDeadband))
                            {
                                minDeadband = band;
                                found = true;
                            }
                        }
                    }
                    if (found)
                    {
                        return minDeadband;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        public string AsFoundMinDeadbandText
        {
            get
            {
                // Deadbands are differences of input readings, so they use the input decimals and
                // unit, and the unit is dropped for NaN.
                return string.Format("{0}{1}", ToString(AsFoundMinDeadband, UUT_InputDecimals), double.IsNaN(AsFoundMinDeadband) ? "" : UUT_InputUnit);
            }
        }

        /// <summary>
        /// Signed deadband of largest magnitude among the three switch trips, NaN when no trip has
        /// both readings or the category is not SWITCH.
        /// </summary>
        public double AsFoundMaxDeadband
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double maxDeadband = 0;
                    bool found = false;
                    for (int i = 0; i < 3; i++)
                    {
                        if (AsFoundFlag[0, i] && AsFoundFlag[1, i])
                        {
                            double band = AsFoundData[1, i] - AsFoundData[0, i];
                            // With the start at 0 and >=, a band of exactly 0 still sets found,
                            // and from 0.5 and -0.5 the later -0.5 is kept.
                            if (Math.Abs(band) >= Math.Abs(maxDeadband))
                            {
                                maxDeadband = band;
                                found = true;
                            }
                        }
                    }
                    if (found)
                    {
                        return maxDeadband;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        public string AsFoundMaxDeadbandText
        {
            get
            {
                return string.Format("{0}{1}", ToString(AsFoundMaxDeadband, UUT_InputDecimals), double.IsNaN(AsFoundMaxDeadband) ? "" : UUT_InputUnit);
            }
        }

        /// <summary>
        /// Same rule as AsFoundMinDeadband over the as-left readings, including the earlier-wins
        /// tie.
        /// </summary>
        public double AsLeftMinDeadband
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    double minDeadband = double.MaxValue;
                    bool found = false;
                    for (int i = 0; i < 3; i++)
                    {
                        if (AsLeftFlag[0, i] && AsLeftFlag[1, i])
                        {
                            double band = AsLeftData[1, i] - AsLeftData[0, i];
                            if (Math.Abs(band) < Math.Abs(minDeadband))
                            {
                                minDeadband = band;
                                found = true;
                            }
                        }
                    }
                    if (found)
                    {
                        return minDeadband;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        public string AsLeftMinDeadbandText
        {
            get
            {
                return string.Format("{0}{1}", ToString(AsLeftMinDeadband, UUT_InputDecimals), double.IsNaN(AsLeftMinDeadband) ? "" : UUT_InputUnit);
            }
        }

        /// <summary>
        /// Signed deadband of largest magnitude among the three as-left switch trips, NaN for other
        /// categories.
        /// </summary>
        public double AsLeftMaxDeadband
        {
            get
            {
                if (Category == AsCalCategory.SWITCH)
                {
                    // The first deadband is taken, a later one only with a strictly larger
                    // magnitude. The as-found version starts at 0 with >=, so on ties the as-left
                    // result keeps the earlier reading.
                    double maxDeadband = double.MinValue;
                    bool found = false;
                    for (int i = 0; i < 3; i++)
                    {
                        if (AsLeftFlag[0, i] && AsLeftFlag[1, i])
                        {
                            double band = AsLeftData[1, i] - AsLeftData[0, i];
                            if (!found || Math.Abs(band) > Math.Abs(maxDeadband))
                            {
                                maxDeadband = band;
                                found = true;
                            }
                        }
                    }
                    if (found)
                    {
                        return maxDeadband;
                    }
                    else
                    {
                        return double.NaN;
                    }
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        public string AsLeftMaxDeadbandText
        {
            get
            {
                return string.Format("{0}{1}", ToString(AsLeftMaxDeadband, UUT_InputDecimals), double.IsNaN(AsLeftMaxDeadband) ? "" : UUT_InputUnit);
            }
        }

        /// <summary>
        /// 数值转换为字符串，当数值为NaN时，显示为"超范围"
        /// </summary>
        public string ToString(double value, int decimals)
        {
            // Fixed-point text with the given decimals in the current culture, so 3.14159 with 2
            // gives 3.14, and NaN gives the OVERFLOW text.
            if (double.IsNaN(value)) return OVERFLOW;
            return string.Format("{0:F" + decimals.ToString() + "}", value);
        }

        /// <summary>
        /// 数值转换为字符串，当数值为NaN时，显示为"超范围"
        /// </summary>
        public string ToString(double value, int databits, int decimals)
        {
            if (double.IsNaN(value)) return OVERFLOW;
            // The magnitude is formatted first so the sign can go in front of the zero padding.
            string text = string.Format("{0:F" + decimals.ToString() + "}", Math.Abs(value));
            // Pads with leading zeros to databits digits, counting one more character when a '.'
            // is present: -3.5 with databits 4 and decimals 1 gives 3.5, then 003.5, then -003.5.
            // In a culture whose decimal separator is not '.', no extra character is counted.
            text = text.PadLeft(databits + (text.Contains(".") ? 1 : 0), '0');
            if (value < 0)
                text = "-" + text;
            return text;
        }


        /// <summary>
        /// Nominal output for each calibration point, rebuilt on every access. Loop indicators take
        /// the point itself; other types map the point's fraction of the input range onto the
        /// output range, through a square root for SqRoot.
        /// </summary>
        double[] NominalOutputPoint
        {
            get
            {
                // Sized by CalPointCount so its indices line up with the error arrays built from
                // the same count.
                double[] nops = new double[CalPointCount];

                for (int i = 0; i < CalPointCount; i++)
                {
                    if (InstrumentType == Main.Instrument.InstrumentType.LoopIndicator)//循环指示器...
                    {
                        nops[i] = CalPointList[i];
                    }
                    else
                    {
                        if (TransFunction == TransferFunction.SqRoot)
                        {
                            // Example: input 0 to 100, output 4 to 20 and point 25 give sqrt(0.25)
                            // = 0.5, so 4 + 0.5 * 16 = 12; a point below the input minimum makes
                            // the root NaN.
                            nops[i] = Math.Sqrt((CalPointList[i] - UUT_InputMin) / (UUT_InputMax - UUT_InputMin)) * (UUT_OutputMax - UUT_OutputMin) + UUT_OutputMin;
                        }
                        else
                        {
                            // Linear case: point 25 on the same ranges gives 0.25 * 16 + 4 = 8;
                            // equal input limits divide by zero.
                            nops[i] = (CalPointList[i] - UUT_InputMin) / (UUT_InputMax - UUT_InputMin) * (UUT_OutputMax - UUT_OutputMin) + UUT_OutputMin;
                        }
                    }
                }
                
                return nops;
            }
        }

        /// <summary>
        /// Returns true only when the text contains F:TASK and every field up to index 44 parses; t
        /// is always assigned, even on false, so callers must check the result before using it.
        /// </summary>
        public static bool TryParse(string text, out Task t)
        {
            t = new Task();
            // Numbers are parsed with the zh-CHS culture so their format does not follow the
            // machine's culture; the update date and the input data bits field use the current
            // culture instead.
            CultureInfo c = CultureInfo.GetCultureInfo("zh-CHS");
            // Any exception inside, such as a missing field, a malformed number or a null text, is
            // swallowed and becomes a false return.
            try
            {
                if (text.Contains("F:TASK"))
                {
                    // Fields are split on every colon and read by fixed index from 3 to 44;
                    // indices 0 to 2 are not read, and a colon inside any field shifts all later
                    // indices.
                    string[] strs = text.Split(new char[] { ':' });
                    t.aUUT_Identify = strs[3];
                    t.aUUT_Name = strs[4];
                    t.aUUT_Customer = strs[5];
                    t.aTemperature = double.Parse(strs[6], c);
                    t.aHumidity = double.Parse(strs[7], c);
                    t.aOperator = strs[8];
                    // A date the current culture cannot read throws and fails the whole record,
                    // unlike the as-found and as-left dates, which use TryParse.
                    t.aUpdateDate = DateTime.Parse(strs[9]);
                    t.aInstrumentType = byte.Parse(strs[10], c);
                    t.asCalCategory = byte.Parse(strs[11], c);
                    t.aUUT_InputName = strs[12];
                    t.aUUT_InputAppNumber = uint.Parse(strs[13], c);
                    t.aUUT_InputMin = double.Parse(strs[14], c);
                    t.aUUT_InputMax = double.Parse(strs[15], c);
                    t.aUUT_InputDataBits = byte.Parse(strs[16]);
                    t.aUUT_InputDecimals = byte.Parse(strs[17], c);
                    // Unit codes go through ParseAppUnit so the stored unit is already the display
                    // text.
                    t.aUUT_InputUnit = ParseAppUnit(strs[18]);
                    t.aUUT_OutputName = strs[19];
                    t.aUUT_OutputAppNumber = uint.Parse(strs[20], c);
                    t.aUUT_OutputMin = double.Parse(strs[21], c);
                    t.aUUT_OutputMax = double.Parse(strs[22], c);
                    t.aUUT_OutputDataBits = byte.Parse(strs[23], c);
                    t.aUUT_OutputDecimals = byte.Parse(strs[24], c);
                    t.aUUT_OutputUnit = ParseAppUnit(strs[25]);
                    t.aTransFunc = byte.Parse(strs[26], c);
                    t.aTolerance = double.Parse(strs[27], c);
                    t.aToleranceDecimals = byte.Parse(strs[28], c);
                    t.aCalPoints = byte.Parse(strs[29], c);
                    // The token count is not tied to aCalPoints; more than CAL_POINTS_COUNT tokens
                    // index past the array and make the parse fail.
                    string[] tokens = strs[30].Split(new char[] { ',' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        t.aCalPointList[i] = double.Parse(tokens[i], c);
                    }
                    t.aPressureUnitId = byte.Parse(strs[31], c);
                    t.aTemperatureUnitId = byte.Parse(strs[32], c);
                    t.aTCCJCMode = byte.Parse(strs[33], c);
                    t.aTCCJCValue = double.Parse(strs[34], c);
                    t.aPulseFreq = double.Parse(strs[35], c);
                    t.aK = double.Parse(strs[36], c);
                    t.aTripFunctionType = byte.Parse(strs[37], c);
                    // Read as hexadecimal, so the two nibbles appear as two digits in the record.
                    t.aIsCalibrated = System.Convert.ToByte(strs[38], 16);
                    // A date that fails to parse leaves DateTime.MinValue and does not fail the
                    // record.
                    DateTime.TryParse(strs[39], out t.asFoundDate);
                    DateTime.TryParse(strs[40], out t.asLeftDate);
                    tokens = strs[41].Split(new char[] { ',' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        // A token that is empty or not a number clears its flag and stores NaN, so
                        // later properties can tell missing readings apart; the three rows below
                        // follow the same rule, and positions past the last token keep a false
                        // flag.
                        if (double.TryParse(tokens[i], NumberStyles.Float, c, out t.asFoundData[0, i]))
                        {
                            t.asFoundFlag[0, i] = true;
                        }
                        else
                        {
                            t.asFoundFlag[0, i] = false;
                            t.asFoundData[0, i] = double.NaN;
                        }
                    }
                    tokens = strs[42].Split(new char[] { ',' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        if (double.TryParse(tokens[i], NumberStyles.Float, c, out t.asFoundData[1, i]))
                        {
                            t.asFoundFlag[1, i] = true;
                        }
                        else
                        {
                            t.asFoundFlag[1, i] = false;
                            t.asFoundData[1, i] = double.NaN;
                        }
                    }
                    tokens = strs[43].Split(new char[] { ',' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        if (double.TryParse(tokens[i], NumberStyles.Float, c, out t.asLeftData[0, i]))
                        {
                            t.asLeftFlag[0, i] = true;
                        }
                        else
                        {
                            t.asLeftFlag[0, i] = false;
                            t.asLeftData[0, i] = double.NaN;
                        }
                    }
                    tokens = strs[44].Split(new char[] { ',' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        if (double.TryParse(tokens[i], NumberStyles.Float, c, out t.asLeftData[1, i]))
                        {
                            t.asLeftFlag[1, i] = true;
                        }
                        else
                        {
                            t.asLeftFlag[1, i] = false;
                            t.asLeftData[1, i] = double.NaN;
                        }
                    }
                    
                    // Reached only when indices 3 through 44 all existed and parsed, which needs
                    // at least 45 colon-separated parts.
                    return true;
                }
            }
            catch
            {
            }

            // Reached when F:TASK is absent or an exception was caught.
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive matches map three codes to their symbols; any other unit text is
        /// returned unchanged.
        /// </summary>
        private static string ParseAppUnit(string value)
        {
            if (value.Equals("C")) return "℃";
            else if (value.Equals("F")) return "℉";
            else if (value.Equals("OHM")) return "Ω";
            return value;
        }
    }
}
