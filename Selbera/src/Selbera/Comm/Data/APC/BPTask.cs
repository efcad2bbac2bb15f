/*
 * Exposes one calibration task record, held as a fixed-layout struct of raw bytes, numbers and
 * inline buffers, and turns its codes into enums, unit labels and display strings. The task kind
 * from BPTaskingType steers most of the other getters. It decides which side feeds Range, whether
 * accuracy or resolution text is shown, and whether temperature, signal and transfer-function text
 * is returned at all. Each two-element buffer is read at index 0 by an AsFound property and at
 * index 1 by an AsLeft property. Calibration readings are pulled from AsFoundCalibrationData and
 * AsLeftCalibrationData by fixed slot offsets and grouped into per-point or per-switch result
 * objects.
 */
namespace Selbera.Comm.Data.APC
{
  using Selbera.Comm.Common;
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Text;

  [Serializable]
  public unsafe partial struct BPTask
  {
    /// <summary>
    /// Raw task-kind code decoded by BPTaskingType; codes 1 to 6 have meanings and any other value
    /// reads as Uknown.
    /// </summary>
    private byte _taskType;
    /// <summary>
    /// Task name of up to 16 single-byte characters, zero-terminated when shorter; Range and
    /// SwitchRange treat an empty name as no task and return an empty string.
    /// </summary>
    private fixed byte _fileName[0x10];
    private double _outputLowerValue;
    private double _outputUpperValue;
    /// <summary>
    /// Output unit code using the same order as the input-side pressure table: 0 to 11 name
    /// pressure units in OutputingUnit, and other values give an empty unit.
    /// </summary>
    private byte _outputUnit;
    /// <summary>
    /// Input kind code that is used twice: it is cast straight to TaskInputingType, and it picks
    /// the unit table in InputingUnit (0 mA, 1 V, 2 to 5 pressure, 6 length).
    /// </summary>
    private byte _inputType;
    private double _inputLowerValue;
    private double _inputUpperValue;
    private byte _inputUnit;
    /// <summary>
    /// Accuracy class code used only by Transmitter tasks; both CheckedVeracityItem and
    /// CheckedVeracityValue read it, so the text and the number must stay in step.
    /// </summary>
    private byte _checkedVeracityItem;
    /// <summary>
    /// One error value per calibration point, sized by MAX_CAL_POINT_COUNT; that is a constant, so
    /// declaring it further down is allowed.
    /// </summary>
    private fixed float _rangeErrorValue[MAX_CAL_POINT_COUNT];
    /// <summary>
    /// Stored point count from 0 to 255; it sizes the arrays in RangeErrorValue and
    /// CalibrationPointValue, and it is the count the cycle properties pass to the
    /// Get...CalibrationData methods, which accept only 2 to 17.
    /// </summary>
    private byte _calibrationPointNum;
    private fixed double _calibrationPointValue[MAX_CAL_POINT_COUNT];
    private byte _runTimes;
    private double _tempCoefficient;
    private byte _tempUnit;
    /// <summary>
    /// Resolution code: CheckedVeracityItem turns 0 to 3 into 1, 0.1, 0.01 and 0.001 for tasks that
    /// are neither Transmitter nor Switch, and ResolutionBit returns the code raw.
    /// </summary>
    private byte _checkedDiagraphBit;
    private byte _signal;
    private byte _convertFunction;
    private byte _isHART;
    private byte _whichHARTMeasure;
    /// <summary>
    /// HART tag of up to 9 single-byte characters, which HARTXmitTag reads up to the first zero
    /// byte.
    /// </summary>
    private fixed byte _hartTag[9];
    private byte _switchType;
    private double _switchTripValue;
    private fixed byte _runDate[0x16];
    /// <summary>
    /// Timestamp components that AsFoundTime turns into a DateTime; AsLeftTime does the same with
    /// _asLeftTime.
    /// </summary>
    private aDateTime _asFoundeTime;
    private aDateTime _asLeftTime;
    private fixed float _temperatureValue[2];
    /// <summary>
    /// Humidity is stored as whole bytes, so the humidity properties can only return whole numbers
    /// from 0 to 255.
    /// </summary>
    private fixed byte _humidityValue[2];
    /// <summary>
    /// Status code: Status maps 1, 2 and 3 to TestDataType members, while IsPerformed is true for
    /// any non-zero value.
    /// </summary>
    private byte _isPerformed;
    private fixed byte _pressureIBitNum[2];
    private fixed byte _couloMBitNum[2];
    private fixed byte _strockMode[2];
    private fixed byte _standardBit[2];
    private fixed double _gasHeadCorrection[2];
    private fixed byte _taskReportRunTimesCount[2];
    private fixed byte _taskReportCheckPointCount[2];
    private fixed byte _taskReportUpOrDown[2];
    private fixed float _calibrationPointResultValue[0x264];
    /// <summary>
    /// Point capacity of each block. It caps the copies in RangeErrorValue and
    /// CalibrationPointValue, bounds calPointCount in the Get...CalibrationData methods, and is the
    /// stride between their reading blocks.
    /// </summary>
    public const int MAX_CAL_POINT_COUNT = 0x11;

    /// <summary>
    /// Most other properties branch on this value, so a new task kind needs a case here; otherwise
    /// it reads as Uknown and takes their default paths.
    /// </summary>
    public BPTaskType BPTaskingType
    {
      get
      {
        switch (this._taskType)
        {
          case 1:
            return BPTaskType.Digital;

          case 2:
            return BPTaskType.Mercury;

          case 3:
            return BPTaskType.Box;

          case 4:
            return BPTaskType.PHeight;

          case 5:
            return BPTaskType.Transmitter;

          case 6:
            return BPTaskType.Switch;
        }
        return BPTaskType.Uknown;
      }
    }

    public unsafe string TaskName
    {
      get
      {
        StringBuilder builder = new StringBuilder();
        // Pins the inline buffer so a pointer can be taken, because the struct may sit in movable
        // managed memory.
        fixed (byte* chars = this._fileName)
        {
          // Stops at the first zero byte or after 16 bytes, so a full buffer with no terminator
          // still yields a 16-character name.
          for (int i = 0; i < 0x10; i++)
          {
            if (chars[i] == 0)
            {
              break;
            }
            // Each byte becomes the char with the same code, 0 to 255, and no multi-byte text
            // encoding is decoded; for example, bytes 0x41 0x42 0x00 give "AB".
            builder.Append((char) chars[i]);
          }
        }
        return builder.ToString();
      }
    }

    public double OutputingLow =>
        this._outputLowerValue;

    public double OutputingHigh =>
        this._outputUpperValue;

    public string OutputingUnit
    {
      get
      {
        string str = string.Empty;
        // ToString on an enum gives the member name, so code 10 yields "kg_cm2", and codes above
        // 11 leave the empty string.
        switch (this._outputUnit)
        {
          case 0:
            str = Selbera.Domain.Mechanics.PressureUnit.Pa.ToString();
            break;
          case 1:
            str = Selbera.Domain.Mechanics.PressureUnit.kPa.ToString();
            break;
          case 2:
            str = Selbera.Domain.Mechanics.PressureUnit.MPa.ToString();
            break;
          case 3:
            str = Selbera.Domain.Mechanics.PressureUnit.psi.ToString();
            break;
          case 4:
            str = Selbera.Domain.Mechanics.PressureUnit.bar.ToString();
            break;
          case 5:
            str = Selbera.Domain.Mechanics.PressureUnit.mbar.ToString();
            break;
          case 6:
            str = Selbera.Domain.Mechanics.PressureUnit.inHg.ToString();
            break;
          case 7:
            str = Selbera.Domain.Mechanics.PressureUnit.mmHg.ToString();
            break;
          case 8:
            str = Selbera.Domain.Mechanics.PressureUnit.inH2O.ToString();
            break;
          case 9:
            str = Selbera.Domain.Mechanics.PressureUnit.mmH2O.ToString();
            break;
          case 10:
            str = Selbera.Domain.Mechanics.PressureUnit.kg_cm2.ToString();
            break;
          case 11:
            str = Selbera.Domain.Mechanics.PressureUnit.hPa.ToString();
            break;
        }
        // For PHeight tasks the input unit replaces the output unit, so the stored output code is
        // ignored and the result can be a length unit such as "meters".
        if (this.BPTaskingType == BPTaskType.PHeight)
        {
          str = this.InputingUnit;
        }
        return str;
      }
    }

    /// <summary>
    /// Casts the raw byte with no range check, so a code with no matching enum member still comes
    /// through as its number.
    /// </summary>
    public TaskInputingType InputingType =>
        ((TaskInputingType) this._inputType);

    public double InputingLow =>
        this._inputLowerValue;

    public double InputingHigh =>
        this._inputUpperValue;

    public string InputingUnit
    {
      get
      {
        string str = string.Empty;
        // The table is chosen by input kind first, and _inputUnit is only consulted for kinds 2 to
        // 6; for mA and V inputs the unit code has no effect.
        switch (this._inputType)
        {
          case 0:
            return "mA";

          case 1:
            return "V";

          case 2:
          case 3:
          case 4:
          case 5:
            // Uses the same code-to-unit order as OutputingUnit, so both tables must be changed
            // together.
            switch (this._inputUnit)
            {
              case 0:
                str = Selbera.Domain.Mechanics.PressureUnit.Pa.ToString();
                break;
              case 1:
                str = Selbera.Domain.Mechanics.PressureUnit.kPa.ToString();
                break;
              case 2:
                str = Selbera.Domain.Mechanics.PressureUnit.MPa.ToString();
                break;
              case 3:
                str = Selbera.Domain.Mechanics.PressureUnit.psi.ToString();
                break;
              case 4:
                str = Selbera.Domain.Mechanics.PressureUnit.bar.ToString();
                break;
              case 5:
                str = Selbera.Domain.Mechanics.PressureUnit.mbar.ToString();
                break;
              case 6:
                str = Selbera.Domain.Mechanics.PressureUnit.inHg.ToString();
                break;
              case 7:
                str = Selbera.Domain.Mechanics.PressureUnit.mmHg.ToString();
                break;
              case 8:
                str = Selbera.Domain.Mechanics.PressureUnit.inH2O.ToString();
                break;
              case 9:
                str = Selbera.Domain.Mechanics.PressureUnit.mmH2O.ToString();
                break;
              case 10:
                str = Selbera.Domain.Mechanics.PressureUnit.kg_cm2.ToString();
                break;
              case 11:
                str = Selbera.Domain.Mechanics.PressureUnit.hPa.ToString();
                break;
            }
            return str;

          case 6:
            // Kind 6 uses a length table where 0 is "meters" and 1 is "Feet"; any other unit code
            // returns the empty string.
            switch (this._inputUnit)
            {
              case 0:
                return "meters";

              case 1:
                return "Feet";
            }
            return str;
        }
        // Input kinds above 6 return an empty unit.
        return str;
      }
    }

    public string Range
    {
      get
      {
        // PHeight ranges come from the input side, and every other kind, including Switch, uses
        // the output side. For example, output 0 to 1.6 with unit code 2 gives "(0~1.6)MPa", with
        // numbers in the current culture's format. An empty TaskName gives an empty string
        // whatever numbers are stored.
        if (this.BPTaskingType == BPTaskType.PHeight)
        {
          return ((this.TaskName == "") ? "" : $"({this.InputingLow}~{this.InputingHigh}){this.InputingUnit}");
        }
        return ((this.TaskName == "") ? "" : $"({this.OutputingLow}~{this.OutputingHigh}){this.OutputingUnit}");
      }
    }

    public string SwitchRange
    {
      get
      {
        // Only Switch tasks get a switch range, built from the input side in the same
        // "(low~high)unit" form as Range.
        if (this.BPTaskingType == BPTaskType.Switch)
        {
          return ((this.TaskName == "") ? "" : $"({this.InputingLow}~{this.InputingHigh}){this.InputingUnit}");
        }
        return string.Empty;
      }
    }

    public string CheckedVeracityItem
    {
      get
      {
        string str = string.Empty;
        // Transmitter tasks show the accuracy class; codes 0 and 8 both mean 0.05%FS, and unknown
        // codes give an empty string.
        if (this.BPTaskingType == BPTaskType.Transmitter)
        {
          switch (this._checkedVeracityItem)
          {
            case 0:
            case 8:
              str = "0.05%FS";
              break;
            case 1:
              str = "0.1%FS";
              break;
            case 2:
              str = "0.2%FS";
              break;
            case 3:
              str = "0.5%FS";
              break;
            case 4:
              str = "1.0%FS";
              break;
            case 5:
              str = "1.5%FS";
              break;
            case 6:
              str = "2.0%FS";
              break;
            case 7:
              str = "2.5%FS";
              break;
          }
          return str;
        }
        // Switch tasks get an empty string. Every other non-Transmitter kind, including Uknown,
        // shows the resolution step chosen by _checkedDiagraphBit, and codes above 3 give an empty
        // string.
        if (this.BPTaskingType != BPTaskType.Switch)
        {
          switch (this._checkedDiagraphBit)
          {
            case 0:
              // Formatting with no arguments returns the literal unchanged, so these four cases
              // are fixed strings.
              str = string.Format("1", new object[0]);
              break;
            case 1:
              str = string.Format("0.1", new object[0]);
              break;
            case 2:
              str = string.Format("0.01", new object[0]);
              break;
            case 3:
              str = string.Format("0.001", new object[0]);
              break;
          }
        }
        return str;
      }
    }

    public double CheckedVeracityValue
    {
      get
      {
        // Returns the accuracy class as a fraction of full scale, which is the percentage in
        // CheckedVeracityItem divided by 100; for example, code 3 gives 0.5%FS and 0.005.
        if (this.BPTaskingType == BPTaskType.Transmitter)
        {
          switch (this._checkedVeracityItem)
          {
            case 0:
            case 8:
              return 0.0005;

            case 1:
              return 0.001;

            case 2:
              return 0.002;

            case 3:
              return 0.005;

            case 4:
              return 0.01;

            case 5:
              return 0.015;

            case 6:
              return 0.02;

            case 7:
              return 0.025;
          }
        }
        // Non-Transmitter tasks and unknown codes both give 0.0, so a caller cannot tell them
        // apart by this value alone.
        return 0.0;
      }
    }

    public unsafe float[] RangeErrorValue
    {
      get
      {
        // The result length follows the stored point count, but at most 17 floats are copied. With
        // 20 points the last 3 entries stay 0; with 0 points the array is empty and zero bytes are
        // requested.
        float[] destination = new float[this.CalibrationPointNum];
        fixed (float* target = destination)
        {
          fixed (float* source = this._rangeErrorValue)
          {
            // The byte count is the element count times 4, the size of a float, and the Math.Min
            // cap keeps the copy inside the 17-element source buffer.
            Win32.memcpy(target, source, Math.Min(destination.Length, MAX_CAL_POINT_COUNT) * 4);
          }
        }
        return destination;
      }
    }

    public int CalibrationPointNum =>
        this._calibrationPointNum;

    public unsafe List<double> CalibrationPointValue
    {
      get
      {
        List<double> list = new List<double>();
        // Makes the same capped copy as RangeErrorValue but with 8-byte doubles, then wraps the
        // result in a new list, so points past 17 read as 0.0.
        double[] destination = new double[this.CalibrationPointNum];
        fixed (double* target = destination)
        {
          fixed (double* source = this._calibrationPointValue)
          {
            // The factor 8 is the size of a double; if the element type changed without this
            // factor, the wrong number of bytes would be copied.
            Win32.memcpy(target, source, Math.Min(destination.Length, MAX_CAL_POINT_COUNT) * 8);
          }
        }
        list.AddRange(destination);
        return list;
      }
    }

    public int Cycles =>
        this._runTimes;

    public double TempCoefficient =>
        this._tempCoefficient;

    public string TempUnit
    {
      get
      {
        string str = string.Empty;
        // Only Mercury and Box tasks report a temperature unit; other kinds get an empty string
        // before the code is read.
        if ((this.BPTaskingType != BPTaskType.Mercury) && (this.BPTaskingType != BPTaskType.Box))
        {
          return str;
        }
        // Codes 0, 1 and 2 give the TemperatureUnit member names C, K and F, and other codes give
        // an empty string.
        switch (this._tempUnit)
        {
          case 0:
            str = Selbera.Domain.Thermology.TemperatureUnit.C.ToString();
            break;
          case 1:
            str = Selbera.Domain.Thermology.TemperatureUnit.K.ToString();
            break;
          case 2:
            str = Selbera.Domain.Thermology.TemperatureUnit.F.ToString();
            break;
        }
        return $"{str}";
      }
    }

    public int ResolutionBit =>
        this._checkedDiagraphBit;

    public string Signal
    {
      get
      {
        string str = string.Empty;
        // Signal text is only given for Transmitter tasks, and codes above 7 give an empty string.
        if (this.BPTaskingType != BPTaskType.Transmitter)
        {
          return str;
        }
        switch (this._signal)
        {
          case 0:
            str = "(4-20)mA";
            break;
          case 1:
            str = "(0-10)mA";
            break;
          case 2:
            str = "(0-20)mA";
            break;
          case 3:
            str = "(1-5)V";
            break;
          case 4:
            str = "(0-5)V";
            break;
          case 5:
            str = "(0-10)V";
            break;
          case 6:
            str = "HART";
            break;
          case 7:
            str = "*";
            break;
        }
        return str;
      }
    }

    public string XmittransferFuncion
    {
      get
      {
        // Only Transmitter tasks with code 0 or 1 get a label: 0 gives "线性" and 1 gives "开方". Any
        // other code or task kind falls through to the empty string.
        if (this.BPTaskingType == BPTaskType.Transmitter)
        {
          byte function = this._convertFunction;
          if (function != 0)
          {
            if (function == 1)
            {
              return "开方";
            }
          }
          else
          {
            return "线性";
          }
        }
        return "";
      }
    }

    /// <summary>
    /// Any non-zero byte counts as a HART transmitter.
    /// </summary>
    public bool IsHARTXmit =>
        (this._isHART != 0);

    public Selbera.Comm.Data.Common.HartProcessItem HARTXmitVType
    {
      get
      {
        // Codes 0 to 3 map in order, and any other code falls back to SecondaryVariable, the same
        // result as code 1.
        switch (this._whichHARTMeasure)
        {
          case 0:
            return Selbera.Comm.Data.Common.HartProcessItem.PrimaryVariable;

          case 1:
            return Selbera.Comm.Data.Common.HartProcessItem.SecondaryVariable;

          case 2:
            return Selbera.Comm.Data.Common.HartProcessItem.PrimaryPercnetOfRange;

          case 3:
            return Selbera.Comm.Data.Common.HartProcessItem.AttributePreshureLoop;
        }
        return Selbera.Comm.Data.Common.HartProcessItem.SecondaryVariable;
      }
    }

    public unsafe string HARTXmitTag
    {
      get
      {
        StringBuilder builder = new StringBuilder();
        // Uses the same zero-terminated, byte-to-char reading as TaskName, limited to 9 bytes.
        fixed (byte* chars = this._hartTag)
        {
          for (int i = 0; i < 9; i++)
          {
            if (chars[i] == 0)
            {
              break;
            }
            builder.Append((char) chars[i]);
          }
        }
        return builder.ToString();
      }
    }

    public Selbera.Comm.Data.Common.PressureSwitchTripType TripType
    {
      get
      {
        // Only code 1 gives a falling-edge trip; 0 and every unknown code read as rising-edge.
        switch (this._switchType)
        {
          case 0:
            return Selbera.Comm.Data.Common.PressureSwitchTripType.RisingEdgeTrip;

          case 1:
            return Selbera.Comm.Data.Common.PressureSwitchTripType.FallingEdgeTrip;
        }
        return Selbera.Comm.Data.Common.PressureSwitchTripType.RisingEdgeTrip;
      }
    }

    public double STSetpoint
    {
      get
      {
        return this._switchTripValue;
      }
    }

    public DateTime AsFoundTime
    {
      get
      {
        // The DateTime constructor throws for components that form no valid date or time, such as
        // month 13 or 31 April. The catch returns the current local time instead, so this value
        // cannot show that a record was bad.
        try
        {
          return new DateTime(_asFoundeTime.Year, _asFoundeTime.Month, _asFoundeTime.Day, _asFoundeTime.Hour, _asFoundeTime.Minute, _asFoundeTime.Second);
        }
        catch
        {
          return DateTime.Now;
        }
      }
    }

    public DateTime AsLeftTime
    {
      get
      {
        // Applies the same fallback as AsFoundTime to the as-left components.
        try
        {
          return new DateTime(_asLeftTime.Year, _asLeftTime.Month, _asLeftTime.Day, _asLeftTime.Hour, _asLeftTime.Minute, _asLeftTime.Second);
        }
        catch
        {
          return DateTime.Now;
        }
      }
    }

    public unsafe float AsFoundTemperature
    {
      get
      {
        // Index 0 holds the as-found temperature, and AsLeftTemperature reads index 1 of the same
        // buffer.
        fixed (float* values = this._temperatureValue)
        {
          return *values;
        }
      }
    }

    public unsafe float AsLeftTemperature
    {
      get
      {
        fixed (float* values = this._temperatureValue)
        {
          return values[1];
        }
      }
    }

    public unsafe float AsFoundHumidity
    {
      get
      {
        // The stored byte widens to float, so the result is always a whole number from 0 to 255.
        fixed (byte* values = this._humidityValue)
        {
          return *values;
        }
      }
    }

    public unsafe float AsLeftHumidity
    {
      get
      {
        fixed (byte* values = this._humidityValue)
        {
          return values[1];
        }
      }
    }

    public Selbera.Comm.Common.Data.DataEnumeration.TestDataType Status
    {
      get
      {
        // Code 0 and any code above 3 return -1 cast to the enum. IsPerformed is still true for
        // codes above 3.
        switch (this._isPerformed)
        {
          case 1:
            return Selbera.Comm.Common.Data.DataEnumeration.TestDataType.UnQualified;

          case 2:
            return Selbera.Comm.Common.Data.DataEnumeration.TestDataType.Qualified;

          case 3:
            return Selbera.Comm.Common.Data.DataEnumeration.TestDataType.UnFininsh;
        }
        return (Selbera.Comm.Common.Data.DataEnumeration.TestDataType) (-1);
      }
    }

    public bool IsPerformed =>
        (this._isPerformed != 0);

    /// <summary>
    /// The two-byte field holds the as-found (index 0) and as-left (index 1) pressure digit codes;
    /// a BP task has no separate low-range codes, so the low-range counts read the same two bytes.
    /// Codes 0, 1 and 2 map to 6, 5 and 4. Any other code gives 0.
    /// </summary>
    public unsafe int HighAsFoundPressureIBitNum
    {
      // Reads byte 0 of the buffer. All six IBitNum and CouloMBitNum getters use the same code
      // table, so any change to it must be made in all six.
      get
      {
        fixed (byte* values = this._pressureIBitNum)
        {
          byte code = *values;
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    /// <summary>
    /// Applies the same table as HighAsFoundPressureIBitNum to byte 1; for example, a stored 1
    /// gives 5.
    /// </summary>
    public unsafe int HighAsLeftPressureIBitNum
    {
      get
      {
        fixed (byte* values = this._pressureIBitNum)
        {
          byte code = values[1];
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    /// <summary>
    /// Reads byte 0 exactly as HighAsFoundPressureIBitNum does, so the two always return the same
    /// number.
    /// </summary>
    public unsafe int LowAsFoundPressureIBitNum
    {
      get
      {
        fixed (byte* values = this._pressureIBitNum)
        {
          byte code = *values;
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    /// <summary>
    /// Reads byte 1, so it always equals HighAsLeftPressureIBitNum.
    /// </summary>
    public unsafe int LowAsLeftPressureIBitNum
    {
      get
      {
        fixed (byte* values = this._pressureIBitNum)
        {
          byte code = values[1];
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    /// <summary>
    /// Applies the pressure code table to its own buffer: codes 0, 1 and 2 give 6, 5 and 4, and
    /// anything else gives 0. AsLeftCouloMBitNum does the same with byte 1.
    /// </summary>
    public unsafe int AsFoundCouloMBitNum
    {
      get
      {
        fixed (byte* values = this._couloMBitNum)
        {
          byte code = *values;
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    public unsafe int AsLeftCouloMBitNum
    {
      get
      {
        fixed (byte* values = this._couloMBitNum)
        {
          byte code = values[1];
          byte bitNum = 0;
          switch (code)
          {
            case 0:
              bitNum = 6;
              break;

            case 1:
              bitNum = 5;
              break;

            case 2:
              bitNum = 4;
              break;
          }
          return bitNum;
        }
      }
    }

    /// <summary>
    /// Returns the raw byte with no decoding, unlike the BitNum properties above.
    /// </summary>
    public unsafe int AsFoundStandardBit
    {
      get
      {
        fixed (byte* values = this._standardBit)
        {
          return *values;
        }
      }
    }

    public unsafe int AsLeftStandardBit
    {
      get
      {
        fixed (byte* values = this._standardBit)
        {
          return values[1];
        }
      }
    }

    public unsafe double AsFoundGasHeadCorrection
    {
      get
      {
        fixed (double* values = this._gasHeadCorrection)
        {
          return *values;
        }
      }
    }

    public unsafe double AsLeftGasHeadCorrection
    {
      get
      {
        fixed (double* values = this._gasHeadCorrection)
        {
          return values[1];
        }
      }
    }

    /// <summary>
    /// Byte 0 decides the as-found mode: 0 is RoundTrip, 1 is OneWay and any other value is UnKnow.
    /// AsLeftProcessMode applies the same rule to byte 1.
    /// </summary>
    public unsafe TaskProcessMode AsFoundProcessMode
    {
      get
      {
        fixed (byte* values = this._strockMode)
        {
          if (*values == 0)
          {
            return TaskProcessMode.RoundTrip;
          }
          if (*values == 1)
          {
            return TaskProcessMode.OneWay;
          }
          return TaskProcessMode.UnKnow;
        }
      }
    }

    public unsafe TaskProcessMode AsLeftProcessMode
    {
      get
      {
        fixed (byte* values = this._strockMode)
        {
          if (values[1] == 0)
          {
            return TaskProcessMode.RoundTrip;
          }
          if (values[1] == 1)
          {
            return TaskProcessMode.OneWay;
          }
          return TaskProcessMode.UnKnow;
        }
      }
    }

    /// <summary>
    /// The counts and direction codes from the report buffers are returned undecoded. They are
    /// separate from Cycles and CalibrationPointNum, which the cycle-data properties use instead.
    /// </summary>
    public unsafe int AsFoundCycles
    {
      get
      {
        fixed (byte* values = this._taskReportRunTimesCount)
        {
          return *values;
        }
      }
    }

    public unsafe int AsLeftCycles
    {
      get
      {
        fixed (byte* values = this._taskReportRunTimesCount)
        {
          return values[1];
        }
      }
    }

    public unsafe int AsFoundCalPointCount
    {
      get
      {
        fixed (byte* values = this._taskReportCheckPointCount)
        {
          return *values;
        }
      }
    }

    public unsafe int AsLeftCalPointCount
    {
      get
      {
        fixed (byte* values = this._taskReportCheckPointCount)
        {
          return values[1];
        }
      }
    }

    public unsafe int AsFoundDirection
    {
      get
      {
        fixed (byte* values = this._taskReportUpOrDown)
        {
          return *values;
        }
      }
    }

    public unsafe int AsLeftDirection
    {
      get
      {
        fixed (byte* values = this._taskReportUpOrDown)
        {
          return values[1];
        }
      }
    }

    /// <summary>
    /// Each cycle property passes the task's CalibrationPointNum, not AsFoundCalPointCount,
    /// together with a cycle index of 0, 1 or 2; a point count outside 2 to 17 gives an empty list.
    /// </summary>
    public List<ProcessCalibrationData> AsFoundCalDataCycleOne
    {
      get
      {
        return this.GetAsFoundCalibrationData(this.CalibrationPointNum, 0);
      }
    }

    public List<ProcessCalibrationData> AsFoundCalDataCycleTwo
    {
      get
      {
        return this.GetAsFoundCalibrationData(this.CalibrationPointNum, 1);
      }
    }

    public List<ProcessCalibrationData> AsFoundCalDataCycleThree
    {
      get
      {
        return this.GetAsFoundCalibrationData(this.CalibrationPointNum, 2);
      }
    }

    /// <summary>
    /// As-left versions of the properties above; they read AsLeftCalibrationData under the same
    /// count and cycle rules.
    /// </summary>
    public List<ProcessCalibrationData> AsLeftCalDataCycleOne
    {
      get
      {
        return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 0);
      }
    }

    public List<ProcessCalibrationData> AsLeftCalDataCycleTwo
    {
      get
      {
        return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 1);
      }
    }

    public List<ProcessCalibrationData> AsLeftCalDataCycleThree
    {
      get
      {
        return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 2);
      }
    }

    /// <summary>
    /// Splits one cycle's row into six blocks, each starting at a multiple of 17, and reads the
    /// first calPointCount slots of each. For example, calPointCount 5 reads slots 0–4 for up
    /// readings and 17–21 for down readings. It reads 34–38 and 51–55 for the untapped up and down
    /// readings, and 68–72 and 85–89 for the up and down standards.
    /// </summary>
    public List<ProcessCalibrationData> GetAsFoundCalibrationData(int calPointCount, int cycles)
    {
      List<ProcessCalibrationData> list = new List<ProcessCalibrationData>();
      // A count or cycle out of range returns an empty list. Capping the count at 17 keeps each
      // block's reads inside its own 17-slot stretch; for example, the down block then ends at
      // slot 33, just before the untapped block at 34.
      if (((calPointCount >= 2) && (calPointCount <= MAX_CAL_POINT_COUNT)) && ((cycles >= 0) && (cycles <= 2)))
      {
        int readingUpStart = 0;
        int readingUpEnd = calPointCount;
        int readingDownStart = MAX_CAL_POINT_COUNT;
        int readingDownEnd = MAX_CAL_POINT_COUNT + calPointCount;
        int untappedUpStart = 0x22;
        int untappedUpEnd = 0x22 + calPointCount;
        int untappedDownStart = 0x33;
        int untappedDownEnd = 0x33 + calPointCount;
        int standardUpStart = 0x44;
        int standardUpEnd = 0x44 + calPointCount;
        int standardDownStart = 0x55;
        int standardDownEnd = 0x55 + calPointCount;
        List<float> readingsUp = new List<float>();
        for (int i = readingUpStart; i < readingUpEnd; i++)
        {
          readingsUp.Add((float) this.AsFoundCalibrationData.GetValue(cycles, i));
        }
        List<float> readingsDown = new List<float>();
        for (int j = readingDownStart; j < readingDownEnd; j++)
        {
          readingsDown.Add((float) this.AsFoundCalibrationData.GetValue(cycles, j));
        }
        List<float> untappedReadingsUp = new List<float>();
        for (int k = untappedUpStart; k < untappedUpEnd; k++)
        {
          untappedReadingsUp.Add((float) this.AsFoundCalibrationData.GetValue(cycles, k));
        }
        List<float> untappedReadingsDown = new List<float>();
        for (int m = untappedDownStart; m < untappedDownEnd; m++)
        {
          untappedReadingsDown.Add((float) this.AsFoundCalibrationData.GetValue(cycles, m));
        }
        List<float> standardsUp = new List<float>();
        for (int n = standardUpStart; n < standardUpEnd; n++)
        {
          standardsUp.Add((float) this.AsFoundCalibrationData.GetValue(cycles, n));
        }
        List<float> standardsDown = new List<float>();
        for (int slot = standardDownStart; slot < standardDownEnd; slot++)
        {
          standardsDown.Add((float) this.AsFoundCalibrationData.GetValue(cycles, slot));
        }
        ProcessCalibrationData item = new ProcessCalibrationData();
        // Point p combines slot p of every block into one ProcessCalibrationData, so slot p in
        // each block must describe the same calibration point.
        for (int point = 0; point < calPointCount; point++)
        {
          item = new ProcessCalibrationData {
            ReadingValueUp = readingsUp[point],
            ReadingValueDown = readingsDown[point],
            ReadingValueNoTappedUp = untappedReadingsUp[point],
            ReadingValueNoTappedDown = untappedReadingsDown[point],
            StandardValueUp = standardsUp[point],
            StandardValueDown = standardsDown[point]
          };
          list.Add(item);
        }
      }
      return list;
    }

    /// <summary>
    /// Uses the same six-block slicing, bounds and pairing as GetAsFoundCalibrationData but reads
    /// AsLeftCalibrationData; the offsets must stay identical between the two methods.
    /// </summary>
    public List<ProcessCalibrationData> GetAsLeftCalibrationData(int calPointCount, int cycles)
    {
      List<ProcessCalibrationData> list = new List<ProcessCalibrationData>();
      if (((calPointCount >= 2) && (calPointCount <= MAX_CAL_POINT_COUNT)) && ((cycles >= 0) && (cycles <= 2)))
      {
        int readingUpStart = 0;
        int readingUpEnd = calPointCount;
        int readingDownStart = MAX_CAL_POINT_COUNT;
        int readingDownEnd = MAX_CAL_POINT_COUNT + calPointCount;
        int untappedUpStart = 0x22;
        int untappedUpEnd = 0x22 + calPointCount;
        int untappedDownStart = 0x33;
        int untappedDownEnd = 0x33 + calPointCount;
        int standardUpStart = 0x44;
        int standardUpEnd = 0x44 + calPointCount;
        int standardDownStart = 0x55;
        int standardDownEnd = 0x55 + calPointCount;
        List<float> readingsUp = new List<float>();
        for (int i = readingUpStart; i < readingUpEnd; i++)
        {
          readingsUp.Add((float) this.AsLeftCalibrationData.GetValue(cycles, i));
        }
        List<float> readingsDown = new List<float>();
        for (int j = readingDownStart; j < readingDownEnd; j++)
        {
          readingsDown.Add((float) this.AsLeftCalibrationData.GetValue(cycles, j));
        }
        List<float> untappedReadingsUp = new List<float>();
        for (int k = untappedUpStart; k < untappedUpEnd; k++)
        {
          untappedReadingsUp.Add((float) this.AsLeftCalibrationData.GetValue(cycles, k));
        }
        List<float> untappedReadingsDown = new List<float>();
        for (int m = untappedDownStart; m < untappedDownEnd; m++)
        {
          untappedReadingsDown.Add((float) this.AsLeftCalibrationData.GetValue(cycles, m));
        }
        List<float> standardsUp = new List<float>();
        for (int n = standardUpStart; n < standardUpEnd; n++)
        {
          standardsUp.Add((float) this.AsLeftCalibrationData.GetValue(cycles, n));
        }
        List<float> standardsDown = new List<float>();
        for (int slot = standardDownStart; slot < standardDownEnd; slot++)
        {
          standardsDown.Add((float) this.AsLeftCalibrationData.GetValue(cycles, slot));
        }
        ProcessCalibrationData item = new ProcessCalibrationData();
        for (int point = 0; point < calPointCount; point++)
        {
          item = new ProcessCalibrationData {
            ReadingValueUp = readingsUp[point],
            ReadingValueDown = readingsDown[point],
            ReadingValueNoTappedUp = untappedReadingsUp[point],
            ReadingValueNoTappedDown = untappedReadingsDown[point],
            StandardValueUp = standardsUp[point],
            StandardValueDown = standardsDown[point]
          };
          list.Add(item);
        }
      }
      return list;
    }

    /// <summary>
    /// A switch record uses only the first four slots of rows 0, 1 and 2, giving one result object
    /// per row. Slots 0 and 2 hold switch types, and slots 1 and 3 hold the matching values.
    /// </summary>
    public List<PressureSwitchCalibrationData> AsFoundPressureSwitchCalData
    {
      get
      {
        List<PressureSwitchCalibrationData> list = new List<PressureSwitchCalibrationData>();
        PressureSwitchCalibrationData item = new PressureSwitchCalibrationData();
        float single = (float) this.AsFoundCalibrationData.GetValue(0, 0);
        // The float converts to int by truncation toward zero, so 1.0 and 1.9 both give
        // SwitchTypeMode 1, and no check is made that the number names a defined mode.
        item.SwitchTypeI = (SwitchTypeMode) ((int) single);
        item.SwitchValueI = (float) this.AsFoundCalibrationData.GetValue(0, 1);
        float single2 = (float) this.AsFoundCalibrationData.GetValue(0, 2);
        item.SwitchTypeII = (SwitchTypeMode) ((int) single2);
        item.SwitchValueII = (float) this.AsFoundCalibrationData.GetValue(0, 3);
        list.Add(item);
        PressureSwitchCalibrationData data2 = new PressureSwitchCalibrationData();
        float single3 = (float) this.AsFoundCalibrationData.GetValue(1, 0);
        data2.SwitchTypeI = (SwitchTypeMode) ((int) single3);
        data2.SwitchValueI = (float) this.AsFoundCalibrationData.GetValue(1, 1);
        float single4 = (float) this.AsFoundCalibrationData.GetValue(1, 2);
        data2.SwitchTypeII = (SwitchTypeMode) ((int) single4);
        data2.SwitchValueII = (float) this.AsFoundCalibrationData.GetValue(1, 3);
        list.Add(data2);
        PressureSwitchCalibrationData data3 = new PressureSwitchCalibrationData();
        float single5 = (float) this.AsFoundCalibrationData.GetValue(2, 0);
        data3.SwitchTypeI = (SwitchTypeMode) ((int) single5);
        data3.SwitchValueI = (float) this.AsFoundCalibrationData.GetValue(2, 1);
        float single6 = (float) this.AsFoundCalibrationData.GetValue(2, 2);
        data3.SwitchTypeII = (SwitchTypeMode) ((int) single6);
        data3.SwitchValueII = (float) this.AsFoundCalibrationData.GetValue(2, 3);
        list.Add(data3);
        return list;
      }
    }

    /// <summary>
    /// Uses the same four-slot, three-row layout as AsFoundPressureSwitchCalData, reading
    /// AsLeftCalibrationData. Unlike the cycle methods, it checks neither the point count nor the
    /// task kind.
    /// </summary>
    public List<PressureSwitchCalibrationData> AsLeftPressureSwitchCalData
    {
      get
      {
        List<PressureSwitchCalibrationData> list = new List<PressureSwitchCalibrationData>();
        PressureSwitchCalibrationData item = new PressureSwitchCalibrationData();
        float single = (float) this.AsLeftCalibrationData.GetValue(0, 0);
        item.SwitchTypeI = (SwitchTypeMode) ((int) single);
        item.SwitchValueI = (float) this.AsLeftCalibrationData.GetValue(0, 1);
        float single2 = (float) this.AsLeftCalibrationData.GetValue(0, 2);
        item.SwitchTypeII = (SwitchTypeMode) ((int) single2);
        item.SwitchValueII = (float) this.AsLeftCalibrationData.GetValue(0, 3);
        list.Add(item);
        PressureSwitchCalibrationData data2 = new PressureSwitchCalibrationData();
        float single3 = (float) this.AsLeftCalibrationData.GetValue(1, 0);
        data2.SwitchTypeI = (SwitchTypeMode) ((int) single3);
        data2.SwitchValueI = (float) this.AsLeftCalibrationData.GetValue(1, 1);
        float single4 = (float) this.AsLeftCalibrationData.GetValue(1, 2);
        data2.SwitchTypeII = (SwitchTypeMode) ((int) single4);
        data2.SwitchValueII = (float) this.AsLeftCalibrationData.GetValue(1, 3);
        list.Add(data2);
        PressureSwitchCalibrationData data3 = new PressureSwitchCalibrationData();
        float single5 = (float) this.AsLeftCalibrationData.GetValue(2, 0);
        data3.SwitchTypeI = (SwitchTypeMode) ((int) single5);
        data3.SwitchValueI = (float) this.AsLeftCalibrationData.GetValue(2, 1);
        float single6 = (float) this.AsLeftCalibrationData.GetValue(2, 2);
        data3.SwitchTypeII = (SwitchTypeMode) ((int) single6);
        data3.SwitchValueII = (float) this.AsLeftCalibrationData.GetValue(2, 3);
        list.Add(data3);
        return list;
      }
    }
  }
}
