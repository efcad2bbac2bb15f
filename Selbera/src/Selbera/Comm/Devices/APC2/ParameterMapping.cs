/*
 * Translates between the enums used by the APC2 device code and the short text tokens or integer
 * indexes that appear in its command strings and replies. Every method is a standalone switch with
 * no shared state, so calls need no particular order. Two failure styles are used: the index, mode
 * and function parsers return a fallback member (0, AllPressure, None or NONE) for input they do
 * not recognise, while the one-letter channel conversions throw ArgumentOutOfRangeException.
 * APC2Base passes the two electric-function parsers as converters into its reply handlers.
 */
using System;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.APC2.Data;
using PressureControlMode = Selbera.Comm.Data.Common.PressureControlMode;

namespace Selbera.Comm.Devices.APC2
{
    public static class ParameterMapping
    {
        #region PressureModelType <-> Index

        /// <summary>
        /// 获取压力的Index序号（有些命令所使用的压力序号是从0开始，而0为整机压力）
        /// </summary>
        /// <param name="pressureModelType"></param>
        /// <returns></returns>
        public static int PressureModel2Index(PressureModel pressureModelType)
        {
            // Gives a zero-based index where AllPressure is 0 and the eight specific pressures
            // follow as 1 to 8, for example ExternalAPressure gives 4.
            switch (pressureModelType)
            {
                case PressureModel.AllPressure:
                    return 0;
                case PressureModel.ControllerModule:
                    return 1;
                case PressureModel.InterHighPressure:
                    return 2;
                case PressureModel.InterLowPressure:
                    return 3;
                case PressureModel.ExternalAPressure:
                    return 4;
                case PressureModel.ExternalBPressure:
                    return 5;
                case PressureModel.PositivePressure:
                    return 6;
                case PressureModel.NegativePressure:
                    return 7;
                case PressureModel.AtmosPressure:
                    return 8;
                // Any value not listed, such as an enum value cast from an out-of-range int, falls
                // back to 0 and so cannot be told apart from AllPressure.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 把表示压力Index的字符串翻译成枚举类型
        /// </summary>
        /// <param name="pressureModelIndexString"></param>
        /// <returns></returns>
        public static PressureModel String2PressureModel(String pressureModelIndexString)
        {
            // Inverse of PressureModel2Index for "0" to "8": turning an index into text and back
            // returns the same member. Matching is exact, so " 4" or "04" do not match.
            switch (pressureModelIndexString)
            {
                case "0":
                    return PressureModel.AllPressure;
                case "1":
                    return PressureModel.ControllerModule;
                case "2":
                    return PressureModel.InterHighPressure;
                case "3":
                    return PressureModel.InterLowPressure;
                case "4":
                    return PressureModel.ExternalAPressure;
                case "5":
                    return PressureModel.ExternalBPressure;
                case "6":
                    return PressureModel.PositivePressure;
                case "7":
                    return PressureModel.NegativePressure;
                case "8":
                    return PressureModel.AtmosPressure;
                // Null, empty or unknown text yields AllPressure, the same result as "0".
                default:
                    return PressureModel.AllPressure;
            }
        }

        /// <summary>
        /// 获取压力在ASCII字符串命令中的通道名称
        /// 这个函数把适用范围缩小，只返回内部高低压A和B(即外部A、B)的压力的通道名称
        /// </summary>
        /// <param name="pressureModelType"></param>
        /// <returns></returns>
        public static string PressureModel2ControlModelString(PressureModel pressureModelType)
        {
            // Only the four channels that have a one-letter name in command strings are accepted,
            // for example InterLowPressure gives "L".
            switch (pressureModelType)
            {
                case PressureModel.InterHighPressure:
                    return "H";
                case PressureModel.InterLowPressure:
                    return "L";
                case PressureModel.ExternalAPressure:
                    return "A";
                case PressureModel.ExternalBPressure:
                    return "B";
                default:
                    // AllPressure, ControllerModule and the other pressures end here; the
                    // exception carries the rejected value and a message naming the four allowed
                    // members.
                    throw new ArgumentOutOfRangeException("pressureModelType", pressureModelType, 
                        string.Format("Only {0}/{1}/{2}/{3} are allowed.", 
                        PressureModel.InterHighPressure, PressureModel.InterLowPressure,
                        PressureModel.ExternalAPressure, PressureModel.ExternalBPressure));
            }
        }

        /// <summary>
        /// 把压力在ASCII字符串命令中的通道名称翻译为枚举类型
        /// </summary>
        /// <param name="controlModelString"></param>
        /// <returns></returns>
        public static PressureModel ControlModelString2PressureModel(string controlModelString)
        {
            // Matching is case-sensitive, so "h" is rejected.
            switch (controlModelString)
            {
                case "H":
                    return PressureModel.InterHighPressure;
                case "L":
                    return PressureModel.InterLowPressure;
                case "A":
                    return PressureModel.ExternalAPressure;
                case "B":
                    return PressureModel.ExternalBPressure;
                // The -CTRL forms map to the same members as plain A and B, so converting back
                // with PressureModel2ControlModelString gives "A" or "B", not the -CTRL text.
                case "A-CTRL":
                    return PressureModel.ExternalAPressure;
                case "B-CTRL":
                    return PressureModel.ExternalBPressure;
                default:
                    // Null or any other string throws.
                    throw new ArgumentOutOfRangeException("controlModelString", controlModelString, "Only H/L/A/B are allowed.");
            }
        }

        #endregion

        #region CommandUnitStatus->Index

        /// <summary>
        /// 把命令设置类型转为Index
        /// </summary>
        /// <param name="commandUnitStatus"></param>
        /// <returns></returns>
        public static int CommandUnitStatus2Index(CommandUnitStatus commandUnitStatus)
        {
            switch (commandUnitStatus)
            {
                case CommandUnitStatus.Value:
                    return 0;
                case CommandUnitStatus.Display:
                    return 1;
                // Any other value breaks out and reaches the final return, so it is treated like
                // Display and gives 1.
                default:
                    break;
            }
            return 1;
        }
        #endregion

        #region PressureControlMode->Index

        /// <summary>
        /// 把字符型的压力控制模式转为控制压力模式类型
        /// </summary>
        /// <param name="pressureControlModeString">控制压力模式的字符串表示</param>
        /// <returns>控制压力模式类型</returns>
        public static PressureControlMode String2PressureControlMode(string pressureControlModeString)
        {
            // Matches upper-case keywords exactly; "vent" or "VENT " yields None.
            switch (pressureControlModeString)
            {
                case "VENT":
                    return PressureControlMode.Vent;
                case "MEASURE":
                    return PressureControlMode.Measure;
                case "CONTROL":
                    return PressureControlMode.Control;
                case "EXHAUST":
                    return PressureControlMode.Exhaust;
                default:
                    return PressureControlMode.None;
            }
        }


        #endregion

        #region ElectricMeasureFunction->Index

        public static ElectricMeasureFunction String2ElectricMeasureFunction(string electricMeasureFunctionString)
        {
            // Digits 1 to 6 select a function; null, blank or other text gives NONE rather than
            // throwing, so callers that must reject blank replies, as the APC2Base query handlers
            // do, have to check before calling this.
            switch (electricMeasureFunctionString)
            {
                case "1":
                    return ElectricMeasureFunction.CURR;
                case "2":
                    return ElectricMeasureFunction.VOL;
                case "3":
                    return ElectricMeasureFunction.MVOL;
                case "4":
                    return ElectricMeasureFunction.SW;
                case "5":
                    return ElectricMeasureFunction.HART;
                case "6":
                    return ElectricMeasureFunction.PA;
                default:
                    return ElectricMeasureFunction.NONE;
            }
        }
        #endregion
        #region ElectricSourceFunction->Index

        public static ElectricSourceFunction String2ElectricSourceFunction(string electricSourceFunctionString)
        {
            // Only 1 to 3 are recognised; everything else, including null, gives None.
            switch (electricSourceFunctionString)
            {
                case "1":
                    return ElectricSourceFunction.mA;
                case "2":
                    return ElectricSourceFunction.V;
                case "3":
                    return ElectricSourceFunction.V2;
                default:
                    return ElectricSourceFunction.None;
            }
        }
        #endregion
    }
}
