/*
 * Fills the header area of the result view on the atcInstrument form from a DIResult. It shows
 * device identity labels, a category-specific block of up to seven caption/value label pairs, the
 * first reference standard, and the test conditions. Captions come from GetLangResourcesShowStr
 * keys. Values are read from result.DUTInstrument, cast with 'as' to the concrete instrument type
 * for each category. The DataUnit field is refreshed from the device output unit before the
 * environment block runs, because the ambient temperature falls back to it when its unit id is not
 * recognised. Labels that a category does not write keep whatever text they held before the call.
 */
using System;
using System.Windows.Forms;
using Selbera.Comm.Devices.ATC.Task;
using DIInstrumentSwitch = Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentSwitch;
using ATC.Documenting.Serialization.DIResults;
using System.Linq;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.ATC.Service.Task.Serialization;
using Selbera.Comm.Devices.ATC.Service.Commands;


namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
    {
        //自己加的类，用于显示结果信息
        #region Public
        /// <summary>
        /// 设置证书头
        /// </summary>
        /// <param name="result"></param>
        private void GiveFixedValueHeader1(DIResult result)
        {
            // The device type label is set whether or not DUTInstrument is present, since only
            // result.Category is passed through GetDUTName and then GetValidValue.
            lblDeviceTypeR.Text = this.GetValidValue(GetDUTName(result.Category));

            // The identity fields are written only when a device is attached. With a null
            // DUTInstrument these five labels keep their previous text.
            if (result.DUTInstrument != null)
            {
                lblDeviceNameR.Text = this.GetValidValue(result.DUTInstrument.Name);
                lblDeviceSNR.Text = this.GetValidValue(result.DUTInstrument.SN);
                lblNoteR.Text = this.GetValidValue(result.DUTInstrument.Note);
                lblCompanyR.Text = this.GetValidValue(result.DUTInstrument.Owner);
                lblWeizhiR.Text = this.GetValidValue(result.DUTInstrument.Location);
            }

            // DataUnit changes only when the whole chain down to the output unit name is non-null
            // and non-empty; otherwise it keeps its value from earlier calls. It is read again at
            // the end of the method as the fallback temperature unit.
            DataUnit = !string.IsNullOrEmpty(result?.DUTInstrument?.OutputInfo?.Unit?.Name) ? result.DUTInstrument.OutputInfo.Unit.Name : DataUnit;

            // tol and electricContact are shared by the branches below. Every branch that displays
            // them first resets them to its own "----" placeholder, so the initial value here is
            // never shown.
            string tol = "-----";
            string electricContact;
            // Each case fills the lblTempN caption/value pairs in its own layout. A category with
            // no case here leaves all of these labels unchanged from the previous call.
            switch (result.Category)
            {
                case InstrumentCategory.TemperatureController:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    // The range is shown as (Lrv～Urv) followed by the output unit name, e.g. Lrv
                    // 0, Urv 150 and unit ℃ give "(0～150)℃".
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");

                    tol = "----";
                    // The tolerance text is built only when n segment error strings come with
                    // exactly n+1 boundary points, because the loop reads SegmentPoints[i + 1] for
                    // every segment. Any other shape, or a missing ErrorDataInfo, keeps the
                    // placeholder.
                    if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tol = string.Empty;
                        for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            // Each segment adds one line: errors ["±0.5", "±1"] with points [0,
                            // 100, 200] and unit ℃ give "±0.5(0-100)℃   " and "±1(100-200)℃   ",
                            // each followed by a newline.
                            tol += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    // The same text goes to the tooltip so the multi-line list can be read in full
                    // on hover. Refresh repaints the label at once.
                    lblTemp2R.Text = tol; this.toolTip1.SetToolTip(this.lblTemp2R, tol);
                    lblTemp2R.Refresh();
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    // Resolution is shown with its default ToString formatting and no unit.
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    electricContact = "----";
                    // The contact value is shown only when FirstContact is not NaN and
                    // SecondContact is not infinite; otherwise the "----" placeholder stays.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
                    {
                        electricContact = (result.DUTInstrument as DIInstrumentTemperatureController).FirstContact.ToString();
                        // The second contact is appended only when it is a finite number.
                        // FirstContact 10 and SecondContact 20 show "10:20", while a NaN second
                        // contact shows just "10".
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
                        {
                            electricContact += ":" + (result.DUTInstrument as DIInstrumentTemperatureController).SecondContact;
                        }
                    }
                    lblTemp4R.Text = electricContact;
                    break;
                // Bimetallic, filled-system and transformer-winding thermometers share one layout:
                // range, accuracy, resolution and electric contact. Each reads its contacts
                // through its own concrete type.
                case InstrumentCategory.BimetallicThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    // Accuracy is concatenated with a percent sign, so 1.5 shows as "1.5%".
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    electricContact = "----";
                    // This uses the same contact rule as the temperature controller: FirstContact
                    // must not be NaN and SecondContact must not be infinite before anything
                    // replaces the placeholder.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                    {
                        electricContact = (result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                        {
                            electricContact += ":" + (result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact;
                        }
                    }
                    lblTemp4R.Text = electricContact;
                    break;
                case InstrumentCategory.FilledSystemThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    electricContact = "----";
                    // The contacts are read through DIInstrumentFilledSystemThermometer, with the
                    // same NaN and infinity tests as the cases above.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                    {
                        electricContact = (result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                        {
                            electricContact += ":" + (result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact;
                        }
                    }
                    lblTemp4R.Text = electricContact;
                    break;
                case InstrumentCategory.ThermometersForTransformerWindings:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    electricContact = "----";
                    // The contacts are read through
                    // DIInstrumentThermometersForTransformerWindings, with the same NaN and
                    // infinity tests as the cases above.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                    {
                        electricContact = (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                        {
                            electricContact += ":" + (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact;
                        }
                    }
                    lblTemp4R.Text = electricContact;
                    break;
                // Liquid-in-glass and surface thermometers share this case. It shows range,
                // tolerance and resolution only, with no contact row.
                case InstrumentCategory.LiquidInGlassThermometer:
                case InstrumentCategory.SurfaceThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");

                    tol = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tol = string.Empty;
                        for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            // Unlike the other tolerance loops, no unit name follows the closing
                            // parenthesis here. Points 0 and 50 with error "±1" give "±1(0-50)
                            // ".
                            tol += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tol; this.toolTip1.SetToolTip(this.lblTemp2R, tol);

                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    break;
                // RTD shows range, tolerance, wiring, sensor type and R0. The caption "R0" is a
                // fixed string rather than a language resource.
                case InstrumentCategory.RTD:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");

                    tol = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tol = string.Empty;
                        for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tol += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tol; this.toolTip1.SetToolTip(this.lblTemp2R, tol);
                    lblTemp3.Text = GetLangResourcesShowStr("Wire");
                    // Wire.Two maps to "2" and Wire.Three to "3"; any other value falls through to
                    // "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Two ? "2" : (result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Three ? "3" : "4";
                    lblTemp4.Text = GetLangResourcesShowStr("TypeOfThermalResistance");
                    // The sensor type and R0 both come from SensorInfo and are shown with their
                    // default ToString text.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.SensorType.ToString();
                    lblTemp5.Text = "R0";
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.R0.ToString();
                    break;
                // Thermistor shows range, tolerance, wiring and three parameters. The Rtn, Tn and
                // β captions are fixed strings, and their values come from Param1, Param2 and
                // Param3 in that order.
                case InstrumentCategory.Thermistor:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");

                    tol = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tol = string.Empty;
                        for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tol += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tol; this.toolTip1.SetToolTip(this.lblTemp2R, tol);

                    lblTemp3.Text = GetLangResourcesShowStr("Wire");
                    // This uses the same wire mapping as RTD: Two and Three are explicit, and any
                    // other WiredType shows "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Two ? "2" : (result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Three ? "3" : "4";
                    lblTemp4.Text = "Rtn";
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param1.ToString();
                    lblTemp5.Text = "Tn";
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param2.ToString();
                    lblTemp6.Text = "β";
                    lblTemp6R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param3.ToString();
                    break;
                // Thermocouple shows range, tolerance, thermocouple type and cold-end
                // compensation, plus the fixed compensation value when one applies.
                case InstrumentCategory.TC:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");

                    tol = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tol = string.Empty;
                        for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tol += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tol; this.toolTip1.SetToolTip(this.lblTemp2R, tol);

                    lblTemp3.Text = GetLangResourcesShowStr("TypeOfThermocouple");
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentTC).TCType.ToString();
                    lblTemp4.Text = GetLangResourcesShowStr("ColdEndCompensationType");
                    // Only CJCType.Auto shows the Automatic caption; every other value shows
                    // Fixed.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Auto ? GetLangResourcesShowStr("Automatic") : GetLangResourcesShowStr("Fixed");
                    // The fixed compensation row is written only for CJCType.Fixed. Otherwise
                    // lblTemp5 and lblTemp5R keep their earlier text.
                    if ((result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Fixed)
                    {
                        lblTemp5.Text = GetLangResourcesShowStr("FixedCompensation");
                        lblTemp5R.Text = (result.DUTInstrument as DIInstrumentTC).FixedCJC.ToString();
                    }
                    break;
                // Transmitter is the one case that reports both the input range from InputInfo and
                // the output range from OutputInfo, each in its own unit.
                case InstrumentCategory.Transmitter:
                    lblTemp1.Text = GetLangResourcesShowStr("Input");
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" + result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Output");
                    lblTemp2R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp3.Text = GetLangResourcesShowStr("TheTransitionFunction");
                    // Linear selects the linear caption, and any other XferFunType selects the
                    // square-root caption.
                    lblTemp3R.Text = result.DUTInstrument.XferFunction.FunType == XferFunType.Linear ? GetLangResourcesShowStr("TransferFunction_Linear") : GetLangResourcesShowStr("TransferFunction_SqRoot");
                    lblTemp4.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp4R.Text = result.DUTInstrument.Accuracy + "%";
                    break;
                // The digital thermometer range comes from InputInfo, while resolution still comes
                // from OutputInfo.
                case InstrumentCategory.DigitalThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Input");
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" + result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;

                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    electricContact = "----";
                    // Here FirstContact is tested for both NaN and infinity before it is shown.
                    // The second contact follows the same finite check used elsewhere.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact))
                    {
                        electricContact = (result.DUTInstrument as DIInstrumentDigitGauge).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact))
                        {
                            electricContact += ":" + (result.DUTInstrument as DIInstrumentDigitGauge).SecondContact;
                        }
                    }
                    lblTemp4R.Text = electricContact;

                    lblTemp5.Text = GetLangResourcesShowStr("EnableAnalogOutput");
                    // IsOutEnable selects the Enable or NotEnabled caption for the analog output
                    // row.
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable ? GetLangResourcesShowStr("Enable") : GetLangResourcesShowStr("NotEnabled");
                    // The analog output range and accuracy rows appear only when output is enabled
                    // and AnalogOutputInfo is present. Otherwise lblTemp6 and lblTemp7 keep their
                    // earlier text.
                    if ((result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
                    {
                        lblTemp6.Text = GetLangResourcesShowStr("AnalogOutput");
                        // The whole range string is assembled first and then passed through
                        // GetValidValue as one value.
                        lblTemp6R.Text = this.GetValidValue("(" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv + "～" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv + ")" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name);

                        lblTemp7.Text = GetLangResourcesShowStr("AnalogOutputAccuracy");
                        // The percent sign is appended after GetValidValue, so it follows whatever
                        // text that call returns.
                        lblTemp7R.Text = this.GetValidValue((result.DUTInstrument as DIInstrumentDigitGauge).AnalogAccuracy) + "%";
                    }
                    break;
                // Switch uses all seven label pairs: range, set point, set point range, contact
                // type, set point error, channel category and deadband. Every value is expressed
                // in the output unit.
                case InstrumentCategory.Switch:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = GetLangResourcesShowStr("SetPoint");
                    // Values are concatenated directly with the unit name, so SetPoint 2.5 with
                    // unit MPa shows "2.5MPa".
                    lblTemp2R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetPoint + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp3.Text = GetLangResourcesShowStr("SetPointRange");
                    // The set point range uses the same (lower～upper)unit form as the measuring
                    // range.
                    lblTemp3R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).SetpointLower + "～" + (result.DUTInstrument as DIInstrumentSwitch).SetpointUpper + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp4.Text = GetLangResourcesShowStr("SwitchType");
                    // Only SwitchType.NO shows NormalOpen; any other value shows NormalClose.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentSwitch).SwitchType == SwitchType.NO ? GetLangResourcesShowStr("NormalOpen") : GetLangResourcesShowStr("NormalClose");

                    lblTemp5.Text = GetLangResourcesShowStr("SetPointError");
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetpointError + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp6.Text = GetLangResourcesShowStr("SwitchChannelType");
                    // The channel category text is produced by GetSwitchCatgoryStr from
                    // SwitchCategory.
                    lblTemp6R.Text = this.GetSwitchCatgoryStr((result.DUTInstrument as DIInstrumentSwitch).SwitchCategory);

                    lblTemp7.Text = GetLangResourcesShowStr("Deadband");
                    // The deadband is shown in the same (min～max)unit form as the ranges, e.g. 0.1
                    // and 0.3 in MPa give "(0.1～0.3)MPa".
                    lblTemp7R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMin + "～" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMax + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    break;
            }

            // The reference-standard captions are set on every call, even when the result carries
            // no standard.
            lblReferName.Text = GetLangResourcesShowStr("Name");
            lblReferRange.Text = GetLangResourcesShowStr("Range");
            lblReferSN.Text = GetLangResourcesShowStr("SN");
            lblReferTemp1.Text = GetLangResourcesShowStr("CalData");
            lblReferTemp2.Text = GetLangResourcesShowStr("DueData");
            // Only the first entry of Standards is displayed. With a null or empty list the value
            // labels keep their previous text.
            if (result != null && result.Standards != null && result.Standards.Count > 0)
            {
                lblReferNameR.Text = GetValidValue(result.Standards[0].Name);
                lblReferRangeR.Text = GetValidValue(result.Standards[0].Range);
                lblReferSNR.Text = GetValidValue(result.Standards[0].Sn);
                lblReferTemp1R.Text = GetValidValue(result.Standards[0].CalDate);
                lblReferTemp2R.Text = GetValidValue(result.Standards[0].DueDate);
            }

            // The test conditions are filled only when both Task and TestInfo are present.
            if (result.Task != null && result.Task.TestInfo != null)
            {
                // The temperature suffix is looked up by TemperatureUnitId in
                // TemperatureUnits.DicTemperature. An id not found there falls back to DataUnit,
                // which may have just been set from the device output unit above.
                lblTempteratureR.Text = result.Task.TestInfo.Temperature + (TemperatureUnits.DicTemperature.Keys.Contains(result.Task.TestInfo.TemperatureUnitId) ? TemperatureUnits.DicTemperature[result.Task.TestInfo.TemperatureUnitId] : DataUnit);
                // Humidity always gets the fixed "%RH" suffix, with no formatting of the number.
                lblhumididyR.Text = result.Task.TestInfo.Humidity + "%RH";
                lblOperatorR.Text = result.Task.TestInfo.Operator;
                // The format string keeps its literal spaces around the separators, so the output
                // has spaced dashes and a space after the first colon.
                lblExcuteDateR.Text = result.Task.TestInfo.ExecuteDateTime.ToString("yyyy - MM - dd HH: mm:ss");
            }
        }

        #endregion Public
    }

}
