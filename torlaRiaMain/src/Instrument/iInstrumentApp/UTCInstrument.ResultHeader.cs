/*
 * Fills the header of a result form from one DIResult: the identity fields of the device under
 * test, a block of up to seven caption/value label pairs whose meaning depends on the instrument
 * category, the first reference standard, and the test conditions. A single method reads the
 * result and writes label texts, with GetLangResourcesShowStr supplying the localized captions and
 * GetValidValue wrapping many raw values. The DataUnit member is shared state: it is taken from
 * the instrument's output unit and later serves as the fallback unit for the ambient temperature.
 * The method never clears labels, so any label a branch does not write keeps the text it already
 * had.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.ATCU;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Domain.Common.Utilities;
using Selbera.Util.Schema;
using Selbera.Util.Schema.Schemas;
using Selbera.Util.Schema.Serialization;
using DIInstrumentThermometersForTransformerWindings = Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentThermometersForTransformerWindings;
using DIInstrumentSwitch = Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments.DIInstrumentSwitch;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class UTCInstrument : Form
    {
        /// <summary>
        ///     固定头
        /// </summary>
        private void GiveFixedValueHeader1(DIResult result)
        {
            // result is read here and at the switch without a null check, so callers must pass a
            // non-null result. The device type caption depends only on the category, so it is set
            // even when DUTInstrument is null.
            lblDeviceTypeR.Text = GetValidValue(GetDUTName(result.Category));
            // With no DUTInstrument, the five identity labels below keep whatever text they held
            // before this call.
            if (result.DUTInstrument != null)
            {
                lblDeviceNameR.Text = GetValidValue(result.DUTInstrument.Name);
                lblDeviceSNR.Text = GetValidValue(result.DUTInstrument.SN);
                lblNoteR.Text = GetValidValue(result.DUTInstrument.Note);
                lblCompanyR.Text = GetValidValue(result.DUTInstrument.Owner);
                lblWeizhiR.Text = GetValidValue(result.DUTInstrument.Location);
            }

            // DataUnit changes only when the output unit name is non-empty; otherwise the earlier
            // value stays. It is reused below as the fallback unit for the test temperature.
            DataUnit = !string.IsNullOrEmpty(result?.DUTInstrument?.OutputInfo?.Unit?.Name) ? result?.DUTInstrument?.OutputInfo?.Unit?.Name : DataUnit;

            // Default tolerance text. Every branch that shows a tolerance resets it to "----"
            // before trying to build the segment list.
            var s = "-----";
            // Each category writes its own lblTempN captions and lblTempNR values. The `as` casts
            // require DUTInstrument's runtime type to match the category: a mismatch yields null
            // and the following member access throws. DUTInstrument and OutputInfo are also read
            // without null checks inside the branches.
            switch (result.Category)
            {
                // Temperature controller branch: range, segmented tolerance, resolution and
                // electric contacts.
                case InstrumentCategory.TemperatureController:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    // Range text is "(Lrv～Urv)" followed by the unit name, with a full-width
                    // tilde. For example, Lrv 0, Urv 150 and unit "X" give "(0～150)X".
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");
                    s = "----";
                    // The tolerance list is built only when there is exactly one more segment
                    // point than error string, because N error texts describe the N intervals
                    // between N+1 boundary points. A null part or any count mismatch keeps the
                    // "----" placeholder.
                    if (result.DUTInstrument.ErrorDataInfo != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count()+1== result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        s = string.Empty;
                        // The count check above guarantees that SegmentPoints[i + 1] exists for
                        // the last i. For example, error strings ["A","B"], points [0,50,100] and
                        // unit "X" give "A(0-50)X   " and "B(50-100)X   ", each followed by
                        // Environment.NewLine, so there is one segment per line.
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            s += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] +
                                 ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    // The label receives either the placeholder or the multi-line list, and the
                    // tooltip below gets the same text.
                    lblTemp2R.Text = s;
                    toolTip1.SetToolTip(lblTemp2R, s);
                    // Refresh repaints the label immediately instead of waiting for the next paint
                    // message. Only this branch does so.
                    lblTemp2R.Refresh();
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    // Contacts render as "first" or "first:second". For example, FirstContact 80
                    // and SecondContact 95 give "80:95". With SecondContact NaN the outer test
                    // still passes and only "80" is shown. With FirstContact NaN the label stays
                    // "----".
                    var setpoints = "----";
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).FirstContact) &&
                        !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
                    {
                        setpoints = (result.DUTInstrument as DIInstrumentTemperatureController).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact) &&
                            !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
                        {
                            setpoints += ":" + (result.DUTInstrument as DIInstrumentTemperatureController).SecondContact;
                        }
                    }
                    lblTemp4R.Text = setpoints;
                    break;
                // Bimetallic, filled-system and transformer-winding thermometers share one layout:
                // range, percentage accuracy, resolution and contacts. They differ only in the
                // subtype the instrument is cast to.
                case InstrumentCategory.BimetallicThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    // Accuracy gets a percent sign appended; for example, 1.5 shows as "1.5%".
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    // setpoints was declared in the temperature controller section. All sections
                    // of one switch share a scope, so later sections only reassign it, and each
                    // does so before reading it.
                    setpoints = "----";
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact) &&
                        !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                    {
                        setpoints =
                            (result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact.ToString();
                        if (
                            !double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact) &&
                            !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                        {
                            setpoints +=
                                ":" + (result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact;
                        }
                    }
                    lblTemp4R.Text = setpoints;
                    break;
                // Same layout and contact formatting as the bimetallic branch, but read through
                // DIInstrumentFilledSystemThermometer.
                case InstrumentCategory.FilledSystemThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    setpoints = "----";
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact) &&
                        !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                    {
                        setpoints =
                            (result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact.ToString();
                        if (
                            !double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact) &&
                            !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                        {
                            setpoints += ":" +
                                         (result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact;
                        }
                    }                    
                    lblTemp4R.Text = setpoints;
                    break;

                // Same layout again, read through the transformer-winding thermometer type
                // imported by the alias at the top.
                case InstrumentCategory.ThermometersForTransformerWindings:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    setpoints = "----";
                    // The contact text follows the same "first" or "first:second" rule as the
                    // branches above, and "----" stays when FirstContact is NaN.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact)
                        &&
                        !double.IsInfinity(
                            (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                    {
                        setpoints =
                            (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact
                                .ToString();
                        if (
                            !double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings)
                                .SecondContact) &&
                            !double.IsInfinity(
                                (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                        {
                            setpoints += ":" +
                                         (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings)
                                             .SecondContact;
                        }
                    }
                    lblTemp4R.Text = setpoints;
                    break;
                // Liquid-in-glass and surface thermometers share this branch: range, tolerance and
                // resolution. Nothing is written to lblTemp4 or the later pairs.
                case InstrumentCategory.LiquidInGlassThermometer:
                case InstrumentCategory.SurfaceThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");
                    // Same segment rule as before: the tolerance list needs one more point than
                    // error string, or the placeholder stays.
                    s = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count()+ 1 ==
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        s = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            // Unlike the other tolerance builders, these entries carry no unit
                            // name. For example, error "A" over points 0 and 50 gives "A(0-50)   "
                            // plus a newline.
                            s += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] +
                                 ")" + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = s;
                    toolTip1.SetToolTip(lblTemp2R, s);
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    break;
                // RTD branch: range, segmented tolerance, wiring, sensor type and R0.
                case InstrumentCategory.RTD:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");
                    s = "----";
                    // Tolerance list built exactly as in the temperature controller branch,
                    // including the unit name after each interval.
                    if (result.DUTInstrument.ErrorDataInfo != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count()+1 ==
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        s = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            s += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] +
                                 ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = s;
                    toolTip1.SetToolTip(lblTemp2R, s);
                    lblTemp3.Text = GetLangResourcesShowStr("Wire");
                    // Wire.Two maps to "2", Wire.Three to "3", and any other value to "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Two ? "2" : ((result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Three ? "3" : "4");
                    lblTemp4.Text = GetLangResourcesShowStr("TypeOfThermalResistance");
                    // Both the sensor type and R0 come from SensorInfo, which must be non-null for
                    // an RTD result.
                    lblTemp4R.Text = ((result.DUTInstrument as DIInstrumentRTD).SensorInfo).SensorType.ToString();
                    lblTemp5.Text = "R0";
                    lblTemp5R.Text = ((result.DUTInstrument as DIInstrumentRTD).SensorInfo).R0.ToString();
                    break;
                // Thermistor branch: range, tolerance and wiring, plus Param1, Param2 and Param3
                // shown under the fixed captions Rtn, Tn and β. These three captions are not
                // localized.
                case InstrumentCategory.Thermistor: //热敏电阻
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");
                    s = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count()+1 ==
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        s = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            s += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] +
                                 ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = s;
                    toolTip1.SetToolTip(lblTemp2R, s);
                    lblTemp3.Text = GetLangResourcesShowStr("Wire");
                    // Same wiring mapping as the RTD branch, but read from WiredType: Two gives
                    // "2", Three gives "3", and anything else gives "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Two
                        ? "2"
                        : ((result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Three ? "3" : "4");
                    lblTemp4.Text = "Rtn";
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param1.ToString();
                    lblTemp5.Text = "Tn";
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param2.ToString();
                    lblTemp6.Text = "β";
                    lblTemp6R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param3.ToString();

                    break;
                // Thermocouple branch: range, tolerance, thermocouple type and cold-end
                // compensation.
                case InstrumentCategory.TC: //热电偶
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Tolerance");
                    s = "----";
                    if (result.DUTInstrument.ErrorDataInfo != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints != null &&
                        result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count()+1 ==
                        result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        s = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            s += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" +
                                 result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] +
                                 ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = s;
                    toolTip1.SetToolTip(lblTemp2R, s);
                    lblTemp3.Text = GetLangResourcesShowStr("TypeOfThermocouple");
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentTC).TCType.ToString();
                    lblTemp4.Text = GetLangResourcesShowStr("ColdEndCompensationType");
                    // Any CJCType other than Auto displays the Fixed text. The fixed compensation
                    // row below, however, is written only when CJCType equals Fixed.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Auto
                        ? GetLangResourcesShowStr("Automatic")
                        : GetLangResourcesShowStr("Fixed");
                    if ((result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Fixed)
                    {
                        lblTemp5.Text = GetLangResourcesShowStr("FixedCompensation");
                        // FixedCJC is shown as a bare number without a unit.
                        lblTemp5R.Text = (result.DUTInstrument as DIInstrumentTC).FixedCJC.ToString();
                    }
                    break;
                // Transmitter branch: input and output spans, transfer function and accuracy. This
                // is the first branch that reads InputInfo, which must be non-null here.
                case InstrumentCategory.Transmitter:
                    lblTemp1.Text = GetLangResourcesShowStr("Input");
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" +
                                     result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("Output");
                    lblTemp2R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp3.Text = GetLangResourcesShowStr("TheTransitionFunction");
                    // Only XferFunType.Linear gets the linear caption; every other function type
                    // is shown as square root.
                    lblTemp3R.Text = result.DUTInstrument.XferFunction.FunType == XferFunType.Linear
                        ? GetLangResourcesShowStr("TransferFunction_Linear")
                        : GetLangResourcesShowStr("TransferFunction_SqRoot");
                    lblTemp4.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp4R.Text = result.DUTInstrument.Accuracy + "%";
                    break;
                // The digital thermometer is read as DIInstrumentDigitGauge. Its span comes from
                // InputInfo, while its resolution comes from OutputInfo.
                case InstrumentCategory.DigitalThermometer:
                    lblTemp1.Text = GetLangResourcesShowStr("Input");
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" +
                                     result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("TheAccuracyOf");
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = GetLangResourcesShowStr("Resolution");
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();

                    lblTemp4.Text = GetLangResourcesShowStr("ElectricContact");
                    setpoints = "----";
                    // Here both the NaN test and the infinity test apply to FirstContact.
                    // SecondContact is appended after a colon only when it is finite, so 80 and 95
                    // give "80:95".
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact) &&
                        !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact))
                    {
                        setpoints = (result.DUTInstrument as DIInstrumentDigitGauge).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact) &&
                            !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact))
                        {
                            setpoints += ":" + (result.DUTInstrument as DIInstrumentDigitGauge).SecondContact;
                        }
                    }
                    lblTemp4R.Text =  setpoints;
                    lblTemp5.Text = GetLangResourcesShowStr("EnableAnalogOutput");
                    // Whether analog output is enabled is always shown. The analog rows below
                    // depend on it.
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable
                        ? GetLangResourcesShowStr("Enable")
                        : GetLangResourcesShowStr("NotEnabled");
                    // The analog output rows are written only when output is enabled and
                    // AnalogOutputInfo exists; otherwise lblTemp6 and lblTemp7 keep their earlier
                    // text.
                    if ((result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable &&
                        (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
                    {
                        lblTemp6.Text = GetLangResourcesShowStr("AnalogOutput");
                        // The analog span is assembled as "(Lrv～Urv)unit" and then passed whole to
                        // GetValidValue.
                        lblTemp6R.Text = GetValidValue("(" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv + "～" +
                                               (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv + ")" +
                                              (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name);
                        lblTemp7.Text = GetLangResourcesShowStr("AnalogOutputAccuracy");
                        // GetValidValue receives the raw accuracy value, and "%" is appended to
                        // whatever it returns.
                        lblTemp7R.Text = GetValidValue((result.DUTInstrument as DIInstrumentDigitGauge).AnalogAccuracy)+ "%";
                    }
                    break;
                // Switch branch: every numeric value carries the output unit name. For example,
                // SetPoint 10 with unit "X" shows "10X".
                case InstrumentCategory.Switch:
                    lblTemp1.Text = GetLangResourcesShowStr("Range");
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" +
                                     result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = GetLangResourcesShowStr("SetPoint");
                    lblTemp2R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetPoint +
                                     result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp3.Text = GetLangResourcesShowStr("SetPointRange");
                    // The set point range uses the same "(lower～upper)unit" form as the instrument
                    // range.
                    lblTemp3R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).SetpointLower + "～" +
                                     (result.DUTInstrument as DIInstrumentSwitch).SetpointUpper + ")" +
                                     result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp4.Text = GetLangResourcesShowStr("SwitchType");
                    // SwitchType.NO shows the normally open text; any other value shows normally
                    // closed.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentSwitch).SwitchType == SwitchType.NO
                        ? GetLangResourcesShowStr("NormalOpen")
                        : GetLangResourcesShowStr("NormalClose");
                    lblTemp5.Text = GetLangResourcesShowStr("SetPointError");
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetpointError +
                                     result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp6.Text = GetLangResourcesShowStr("SwitchChannelType");
                    // The channel type text comes from GetSwitchCatgoryStr, which is given the raw
                    // SwitchCategory value.
                    lblTemp6R.Text = GetSwitchCatgoryStr((result.DUTInstrument as DIInstrumentSwitch).SwitchCategory);
                    lblTemp7.Text = GetLangResourcesShowStr("Deadband");
                    // Deadband is shown as "(DeadBandMin～DeadBandMax)unit".
                    lblTemp7R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMin + "～" +
                                     (result.DUTInstrument as DIInstrumentSwitch).DeadBandMax + ")" +
                                     result.DUTInstrument.OutputInfo.Unit.Name;
                    break;
                // An unknown category writes nothing to the variable block, so its labels keep
                // their earlier text.
                case InstrumentCategory.Unkown:
                   
                    break;
            }
            // Reference captions are set on every call, whatever the category and whether or not a
            // standard exists.
            lblReferName.Text = GetLangResourcesShowStr("Name");
            lblReferRange.Text = GetLangResourcesShowStr("Range");
            lblReferSN.Text = GetLangResourcesShowStr("SN");
            lblReferTemp1.Text = GetLangResourcesShowStr("CalData");
            lblReferTemp2.Text = GetLangResourcesShowStr("DueData");
            // Only the first standard is displayed and any further entries are ignored. With an
            // empty or null list, the value labels keep their earlier text.
            if (result != null && result.Standards != null && result.Standards.Count > 0)
            {
                lblReferNameR.Text = GetValidValue(result.Standards[0].Name);
                lblReferRangeR.Text = GetValidValue(result.Standards[0].Range);
                lblReferSNR.Text = GetValidValue(result.Standards[0].Sn);
                lblReferTemp1R.Text = GetValidValue(result.Standards[0].CalDate);
                lblReferTemp2R.Text = GetValidValue(result.Standards[0].DueDate);
            }
            // Test conditions are shown only when the task and its TestInfo are both present.
            if (result != null && result.Task != null && result.Task.TestInfo != null)
            {
                // The unit is looked up by TemperatureUnitId in TemperatureUnits.DicTemperature;
                // an unknown id falls back to DataUnit, the instrument output unit set above. For
                // example, temperature 23 with an unmapped id and DataUnit "X" shows "23X".
                lblTempteratureR.Text = result.Task.TestInfo.Temperature +
                                      (TemperatureUnits.DicTemperature.Keys.Contains(
                                          result.Task.TestInfo.TemperatureUnitId)
                                          ? TemperatureUnits.DicTemperature[result.Task.TestInfo.TemperatureUnitId]
                                          : DataUnit);
                // Humidity gets "%RH" appended; for example, 45 shows as "45%RH".
                lblhumididyR.Text = result.Task.TestInfo.Humidity + "%RH";
                lblOperatorR.Text = result.Task.TestInfo.Operator;
                // The custom format string is applied literally, so the output keeps the spaces
                // around the date dashes and after the hour colon.
                lblExcuteDateR.Text = result.Task.TestInfo.ExecuteDateTime.ToString("yyyy - MM - dd HH: mm:ss");
            }
        }

    }

}
