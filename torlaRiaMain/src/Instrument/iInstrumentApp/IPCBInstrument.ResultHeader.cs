/*
 * Fills the fixed text of a result's header on this form from a single DIResult: who and what the
 * tested device is, a set of category-specific specification rows, the first reference standard,
 * and the test conditions. The one method here reads the result, sets the caption and value text
 * of the labels in that order, and leaves the form's DataUnit field holding the device's output
 * unit name. DataUnit is then reused as the fallback unit for the ambient temperature row. The
 * method only writes labels and never clears them, so rows it does not set for a category keep
 * whatever text they held before.
 */
using eXmasLib.Const;
using torlaRia.Main.Resource;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB;
using Selbera.Comm.Devices.PCB.Task.Base;
using Selbera.Comm.Devices.PCB.Task.Communication;
using Selbera.Comm.Devices.PCB.Task.Communication.Serialization;
using Selbera.Comm.Devices.PCB.Task.Communication.Serialization.System;
using Selbera.Comm.Devices.PCB.Task.Communication.Serialization.TestPoint;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.Configurations;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.Global;
using Selbera.Comm.Devices.PCB.Task.Serialization.Global.InstrumentType;
using Selbera.Comm.Devices.PCB.Task.Serialization.Global.InstrumentType.InstrumentMainType;
using Selbera.Comm.Devices.PCB.Task.Serialization.PointAccuracies;
using Selbera.Comm.Devices.PCB.Task.Serialization.PointAccuracies.ForceMaxDataInfos;
using Selbera.Comm.Devices.PCB.Task.Serialization.PointAccuracies.PressureMaxDataInfos;
using Selbera.Comm.Devices.PCB.Task.Serialization.PointAccuracies.ResolutionDataInfos;
using Selbera.Comm.Devices.PCB.Task.Serialization.PointAccuracies.ResponseDataInfos;
using Selbera.Comm.Devices.PCB.Task.Serialization.StandardInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.StandardUnits.EnergyUnits;
using Selbera.Comm.Devices.PCB.Task.Serialization.StandardUnits.ForceUnits;
using Selbera.Comm.Devices.PCB.Task.Serialization.StandardUnits.OtherUnits;
using Selbera.Comm.Devices.PCB.Task.Serialization.StandardUnits.PressureUnits;
using Selbera.Comm.Devices.PCB.Task.Serialization.System.BJDeviceGetLocations;
using Selbera.Comm.Devices.PCB.Task.Serialization.System.BJDevices;
using Selbera.Comm.Devices.PCB.Task.Serialization.System.BJInstruments;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Domain.Interface.Base;


namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {
        #region 画图部分数据

        /// <summary>
        /// Writes every header label for one result. It first fills the identity rows, then updates
        /// DataUnit, then picks caption/value pairs lblTemp1 to lblTemp7 by category, then fills
        /// the reference and test-condition rows. Each case sets only the rows it uses. For
        /// example, a Transmitter sets rows 1 to 4 and leaves rows 5 to 7 as they were, so a caller
        /// that shows results of several categories one after another sees those rows carry over.
        /// </summary>
        private void GiveFixedValueHeader1(DIResult result)
        {
            // The device-type row comes from the category through GetDUTName, so it is filled even
            // when DUTInstrument is null.
            lblDeviceTypeR.Text = this.GetValidValue(this.GetDUTName(result.Category));
            // The null test guards only the five identity rows. When DUTInstrument is null these
            // labels are not touched and keep their previous text.
            if (result.DUTInstrument != null)
            {
                lblDeviceNameR.Text = this.GetValidValue(result.DUTInstrument.Name);
                lblDeviceSNR.Text = this.GetValidValue(result.DUTInstrument.SN);
                lblNoteR.Text = this.GetValidValue(result.DUTInstrument.Note);
                lblCompanyR.Text = this.GetValidValue(result.DUTInstrument.Owner);
                lblWeizhiR.Text = this.GetValidValue(result.DUTInstrument.Location);
            }

            // The output unit name replaces DataUnit only when it is non-empty. Otherwise the unit
            // from an earlier call is kept. For example, a result whose unit is "kPa" sets
            // DataUnit to "kPa", and a following result with no unit leaves it at "kPa". The
            // null-conditional chain stops a missing OutputInfo or Unit from throwing here.
            DataUnit = !string.IsNullOrEmpty(result?.DUTInstrument?.OutputInfo?.Unit?.Name) ? result?.DUTInstrument?.OutputInfo?.Unit?.Name : DataUnit;

            // tempErrStr and eContactString are declared outside the switch so that the case
            // sections, which share one scope, can each assign them without redeclaring.
            var tempErrStr = string.Empty;
            string eContactString;
            switch (result.Category)
            {
                case InstrumentCategory.TemperatureController:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    // A range is shown as "(" + lower + "～" + upper + ")" followed by the unit
                    // name. For example, Lrv 0, Urv 150 and unit "℃" become "(0～150)℃".
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                    // "----" is the placeholder shown when no usable per-segment tolerance is
                    // available.
                    tempErrStr = "----";
                    // A list of N tolerance strings needs N+1 boundary points, so the text is
                    // built only when the counts differ by exactly one. Any other pairing, or a
                    // null list, leaves "----".
                    if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tempErrStr = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            // Each segment i uses its own error string with the bounds
                            // SegmentPoints[i] and SegmentPoints[i+1]. For example, errors
                            // ["±1","±2"] with points [0,100,200] give "±1(0-100)" and
                            // "±2(100-200)", each followed by the unit, three spaces and a line
                            // break.
                            tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tempErrStr;
                    // The same multi-line text goes into the tooltip so that the whole list can be
                    // read by hovering over the label.
                    toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                    // Refresh repaints the tolerance label immediately instead of waiting for the
                    // next paint cycle. This is done only in this case.
                    lblTemp2R.Refresh();
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    // When the instrument really is a temperature controller, its ScaleInterval
                    // replaces the generic resolution just written. If the cast fails, the
                    // OutputInfo resolution stays.
                    if ((result.DUTInstrument as DIInstrumentTemperatureController) is { } su1)
                        lblTemp3R.Text = su1.ScaleInterval.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ElectricContact);
                    eContactString = "----";
                    if ((result.DUTInstrument as DIInstrumentTemperatureController) is { } itc)
                    {
                        // The first contact is shown only when the controller reports at least one
                        // contact and the value is a finite number.
                        if (itc.ContactCount > 0 && !double.IsNaN(itc.FirstContact) && !double.IsInfinity(itc.FirstContact))
                        {
                            eContactString = itc.FirstContact.ToString();
                        }
                        // The second contact is appended after a colon only when at least two
                        // contacts are reported and it is finite. For example, contacts 40 and 80
                        // with ContactCount 2 give "40:80".
                        if (itc.ContactCount > 1 && !double.IsNaN(itc.SecondContact) && !double.IsInfinity(itc.SecondContact))
                        {
                            eContactString += ":" + itc.SecondContact;
                        }
                    }
                    lblTemp4R.Text = eContactString;
                    break;
                case InstrumentCategory.BimetallicThermometer:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = iResource.GetString(StringEnum.TheAccuracyOf);
                    // Accuracy is shown as a bare percentage, for example 1.5 gives "1.5%".
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    // As in the controller case, a successful cast makes ScaleInterval override
                    // the generic resolution.
                    if ((result.DUTInstrument as DIInstrumentBimetallicThermometer) is { } sul)
                        lblTemp3R.Text = sul.ScaleInterval.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ElectricContact);
                    eContactString = "----";
                    // This case has no contact count, so whether contacts are shown depends only
                    // on the contact values. The explicit casts throw a NullReferenceException if
                    // DUTInstrument is not a DIInstrumentBimetallicThermometer.
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                    {
                        eContactString = (result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact.ToString();
                        // The second contact is joined with ":" only inside the first-contact
                        // branch, so it never appears without the first.
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
                        {
                            eContactString += ":" + (result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact;
                        }
                    }
                    lblTemp4R.Text = eContactString;
                    break;
                // Same layout as the bimetallic case: range, accuracy, resolution or scale
                // interval, and contacts. It uses the filled-system instrument type for the casts.
                case InstrumentCategory.FilledSystemThermometer:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.TheAccuracyOf);
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    if ((result.DUTInstrument as DIInstrumentFilledSystemThermometer) is { } sl)
                        lblTemp3R.Text = sl.ScaleInterval.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ElectricContact);
                    eContactString = "----";
                    // As in the bimetallic case, the contact values alone decide whether a contact
                    // string replaces "----".
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                    {
                        eContactString = (result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
                        {
                            eContactString += ":" + (result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact;
                        }
                    }
                    lblTemp4R.Text = eContactString;
                    break;
                // Same layout again, using the transformer-winding instrument type for the
                // scale-interval and contact casts.
                case InstrumentCategory.ThermometersForTransformerWindings:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.TheAccuracyOf);
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    if ((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings) is { } sau1)
                        lblTemp3R.Text = sau1.ScaleInterval.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ElectricContact);
                    eContactString = "----";
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                    {
                        eContactString = (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
                        {
                            eContactString += ":" + (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact;
                        }
                    }
                    lblTemp4R.Text = eContactString;
                    break;
                // Liquid-in-glass and surface thermometers share one section. Only the first three
                // rows are set, so row 4 keeps any earlier text.
                case InstrumentCategory.LiquidInGlassThermometer:
                case InstrumentCategory.SurfaceThermometer:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                    tempErrStr = "----";
                    if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tempErrStr = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            // Unlike the other cases, this segment text adds no three-space
                            // padding before each line break.
                            tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tempErrStr;
                    toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    // ScaleInterval is used only when the instrument casts to DIInstrumentSurface.
                    // For an instrument that does not, including a liquid-in-glass one of another
                    // type, the OutputInfo resolution remains.
                    if ((result.DUTInstrument as DIInstrumentSurface) is { } sul1)
                        lblTemp3R.Text = sul1.ScaleInterval.ToString();
                    break;
                case InstrumentCategory.RTD:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                    tempErrStr = "----";
                    if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tempErrStr = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tempErrStr;
                    toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                    lblTemp3.Text = iResource.GetString(StringEnum.Wire);
                    // The wiring enum is shown as a digit: Two gives "2", Three gives "3", and any
                    // other value gives "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Two ? "2" : (result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Three ? "3" : "4";
                    lblTemp4.Text = iResource.GetString(StringEnum.TypeOfThermalResistance);
                    // Row 4 shows the sensor type enum's name, and row 5 shows the nominal
                    // resistance R0 of the sensor information.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.SensorType.ToString();

                    lblTemp5.Text = "R0";
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.R0.ToString();
                    break;
                case InstrumentCategory.RTDDialGaugeThermometer:
                    {
                        // A braced block keeps lRTD local to this case. lRTD is the same object as
                        // DUTInstrument, cast once for the dial tolerance lookup.
                        var lRTD = result.DUTInstrument as DIInstrumentRTDDialGauge;
                        lblTemp1.Text = iResource.GetString(StringEnum.Range);
                        lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                        lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                        tempErrStr = "----";
                        if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                        {
                            tempErrStr = string.Empty;
                            for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                            {
                                tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                            }
                            // Dial tolerance lines are appended after the segment lines, one per
                            // line with no range or unit. This happens only when the segment lists
                            // passed the count check above. Otherwise the text stays "----" even
                            // if dial tolerances exist.
                            if (lRTD.DialErrorDataInfo is { SegmentErrorStrs: not null })
                            {
                                for (var i = 0; i < lRTD.DialErrorDataInfo.SegmentErrorStrs.Count(); i++)
                                {
                                    tempErrStr += lRTD.DialErrorDataInfo.SegmentErrorStrs[i] + Environment.NewLine;
                                }
                            }

                        }
                        lblTemp2R.Text = tempErrStr;
                        toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                        lblTemp3.Text = iResource.GetString(StringEnum.Wire);
                        // Same digit mapping as the RTD case: Two gives "2", Three gives "3", and
                        // anything else gives "4".
                        lblTemp3R.Text = (result.DUTInstrument as DIInstrumentRTDDialGauge).RTDWiredType == Wire.Two ? "2" : (result.DUTInstrument as DIInstrumentRTDDialGauge).RTDWiredType == Wire.Three ? "3" : "4";
                        lblTemp4.Text = iResource.GetString(StringEnum.TypeOfThermalResistance);
                        lblTemp4R.Text = (result.DUTInstrument as DIInstrumentRTDDialGauge).SensorInfo.SensorType.ToString();

                        lblTemp5.Text = "R0";
                        lblTemp5R.Text = (result.DUTInstrument as DIInstrumentRTDDialGauge).SensorInfo.R0.ToString();
                    }
                    break;
                case InstrumentCategory.Thermistor:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;

                    lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                    tempErrStr = "----";
                    if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tempErrStr = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tempErrStr;
                    toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                    lblTemp3.Text = iResource.GetString(StringEnum.Wire);
                    // The thermistor's own WiredType property is used here, with the same
                    // Two/Three/other mapping to "2", "3" and "4".
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Two ? "2" : (result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Three ? "3" : "4";
                    lblTemp4.Text = "Rtn";
                    // The three parameters fill rows 4 to 6 in order, under the fixed captions
                    // "Rtn", "Tn" and "β". These captions are literal text and are not taken from
                    // the resource strings.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param1.ToString();
                    lblTemp5.Text = "Tn";
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param2.ToString();
                    lblTemp6.Text = "β";
                    lblTemp6R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param3.ToString();
                    break;
                case InstrumentCategory.TC:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.Tolerance);
                    tempErrStr = "----";
                    if (result.DUTInstrument.ErrorDataInfo is { SegmentErrorStrs: not null, SegmentPoints: not null } && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count())
                    {
                        tempErrStr = string.Empty;
                        for (var i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
                        {
                            tempErrStr += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i] + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1] + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
                        }
                    }
                    lblTemp2R.Text = tempErrStr;
                    toolTip1.SetToolTip(lblTemp2R, tempErrStr);
                    lblTemp3.Text = iResource.GetString(StringEnum.TypeOfThermocouple);
                    // The thermocouple type enum is shown by its name.
                    lblTemp3R.Text = (result.DUTInstrument as DIInstrumentTC).TCType.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ColdEndCompensationType);
                    // Only Auto is shown as automatic. Every other CJCType value is shown with the
                    // fixed-compensation caption.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Auto ? iResource.GetString(StringEnum.Automatic) : iResource.GetString(StringEnum.Fixed);
                    // The fixed compensation row is written only when the type is exactly Fixed.
                    // For any other type, row 5 keeps its previous text.
                    if ((result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Fixed)
                    {
                        lblTemp5.Text = iResource.GetString(StringEnum.FixedCompensation);
                        lblTemp5R.Text = (result.DUTInstrument as DIInstrumentTC).FixedCJC.ToString();
                    }
                    break;
                // A transmitter has both an input range and an output range, each formatted as
                // "(lower～upper)unit".
                case InstrumentCategory.Transmitter:
                    lblTemp1.Text = iResource.GetString(StringEnum.Input);
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" + result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.Output);
                    lblTemp2R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp3.Text = iResource.GetString(StringEnum.TheTransitionFunction);
                    // Only Linear gives the linear caption. Every other function type is shown as
                    // square root.
                    lblTemp3R.Text = result.DUTInstrument.XferFunction.FunType == XferFunType.Linear ? iResource.GetString(StringEnum.TransferFunction_Linear) : iResource.GetString(StringEnum.TransferFunction_SqRoot);
                    lblTemp4.Text = iResource.GetString(StringEnum.TheAccuracyOf);
                    lblTemp4R.Text = result.DUTInstrument.Accuracy + "%";
                    break;
                case InstrumentCategory.DigitalThermometer:
                    // A digital thermometer's first row shows its input range, not its output
                    // range.
                    lblTemp1.Text = iResource.GetString(StringEnum.Input);
                    lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv + "～" + result.DUTInstrument.InputInfo.Urv + ")" + result.DUTInstrument.InputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.TheAccuracyOf);
                    lblTemp2R.Text = result.DUTInstrument.Accuracy + "%";
                    lblTemp3.Text = iResource.GetString(StringEnum.Resolution);
                    lblTemp3R.Text = result.DUTInstrument.OutputInfo.Resolution.ToString();
                    lblTemp4.Text = iResource.GetString(StringEnum.ElectricContact);
                    eContactString = "----";
                    // Here both checks test FirstContact, and the second contact is appended after
                    // ":" only when it is also finite. For example, 10 and 20 give "10:20".
                    if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact))
                    {
                        eContactString = (result.DUTInstrument as DIInstrumentDigitGauge).FirstContact.ToString();
                        if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact))
                        {
                            eContactString += ":" + (result.DUTInstrument as DIInstrumentDigitGauge).SecondContact;
                        }
                    }
                    lblTemp4R.Text = eContactString;
                    lblTemp5.Text = iResource.GetString(StringEnum.EnableAnalogOutput);
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable ? iResource.GetString(StringEnum.Enable) : iResource.GetString(StringEnum.NotEnabled);
                    // The analog output rows 6 and 7 are filled only when output is enabled and
                    // its information exists. Otherwise those rows keep earlier text.
                    if ((result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
                    {
                        lblTemp6.Text = iResource.GetString(StringEnum.AnalogOutput);
                        lblTemp6R.Text = GetValidValue("(" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv + "～" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv + ")" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name);

                        lblTemp7.Text = iResource.GetString(StringEnum.AnalogOutputAccuracy);
                        // The analog accuracy goes through GetValidValue before "%" is appended.
                        lblTemp7R.Text = GetValidValue((result.DUTInstrument as DIInstrumentDigitGauge).AnalogAccuracy) + "%";
                    }
                    break;
                case InstrumentCategory.Switch:
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.SetPoint);
                    // The setpoint value is printed directly followed by the unit name, with no
                    // separator. For example, 2.5 and "MPa" give "2.5MPa".
                    lblTemp2R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetPoint + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp3.Text = iResource.GetString(StringEnum.SetPointRange);
                    lblTemp3R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).SetpointLower + "～" + (result.DUTInstrument as DIInstrumentSwitch).SetpointUpper + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp4.Text = iResource.GetString(StringEnum.SwitchType);
                    // Only SwitchType.NO is shown as normally open. Every other value is shown as
                    // normally closed.
                    lblTemp4R.Text = (result.DUTInstrument as DIInstrumentSwitch).SwitchType == SwitchType.NO ? iResource.GetString(StringEnum.NormalOpen) : iResource.GetString(StringEnum.NormalClose);
                    lblTemp5.Text = iResource.GetString(StringEnum.SetPointError);
                    lblTemp5R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetpointError + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp6.Text = iResource.GetString(StringEnum.SwitchChannelType);
                    // The channel type text comes from GetSwitchCatgoryStr for the switch's
                    // category.
                    lblTemp6R.Text = GetSwitchCatgoryStr((result.DUTInstrument as DIInstrumentSwitch).SwitchCategory);
                    lblTemp7.Text = iResource.GetString(StringEnum.Deadband);
                    // The deadband is shown as a range "(min～max)" followed by the unit.
                    lblTemp7R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMin + "～" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMax + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    break;
                case InstrumentCategory.DoubleContactSwitch:
                    // The double-contact switch is cast once and reused. Every row below shows the
                    // first and second contact's values separated by a comma.
                    var ldcs = result.DUTInstrument as DIIstrumentDoubleContactSwitch;
                    lblTemp1.Text = iResource.GetString(StringEnum.Range);
                    lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv + "～" + result.DUTInstrument.OutputInfo.Urv + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp2.Text = iResource.GetString(StringEnum.SetPoint);
                    // For example, setpoints 1.5 and 3 with unit "MPa" give "1.5,3MPa". The unit
                    // is written once, after the pair.
                    lblTemp2R.Text = string.Format("{0},{1}", ldcs.FirstSetpoint, ldcs.SecondSetpoint) + result.DUTInstrument.OutputInfo.Unit.Name;
                    lblTemp3.Text = iResource.GetString(StringEnum.SetPointRange);
                    // Each contact's setpoint range is shown in its own parentheses, with one unit
                    // at the end, for example "(1～2),(2.5～3.5)MPa".
                    lblTemp3R.Text = string.Format("({0}～{1}),({2}～{3}){4}", ldcs.SetpointLower, ldcs.SetpointUpper, ldcs.SecondSetpointLower, ldcs.SecondSetpointUpper, result.DUTInstrument.OutputInfo.Unit.Name);
                    lblTemp4.Text = iResource.GetString(StringEnum.SwitchType);
                    lblTemp4R.Text = (ldcs.SwitchType == SwitchType.NO ? iResource.GetString(StringEnum.NormalOpen) : iResource.GetString(StringEnum.NormalClose)) +
                                     "," + (ldcs.SecondSwitchType == SwitchType.NO ? iResource.GetString(StringEnum.NormalOpen) : iResource.GetString(StringEnum.NormalClose));
                    lblTemp5.Text = iResource.GetString(StringEnum.SetPointError);
                    lblTemp5R.Text = string.Format("{0},{1}{2}", ldcs.SetpointError, ldcs.SecondSetpointError, result.DUTInstrument.OutputInfo.Unit.Name);
                    lblTemp6.Text = iResource.GetString(StringEnum.SwitchChannelType);
                    lblTemp6R.Text = GetSwitchCatgoryStr(ldcs.SwitchCatgory) + "," + GetSwitchCatgoryStr(ldcs.SecondSwitchCatgory);
                    lblTemp7.Text = iResource.GetString(StringEnum.Deadband);
                    lblTemp7R.Text = "(" + ldcs.DeadBandMin + "～" + ldcs.DeadBandMax + "),(" + ldcs.SecondDeadBandMin + "～" + ldcs.SecondDeadBandMax + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
                    break;
                // An unknown category sets no specification rows, so all of lblTemp1 to lblTemp7
                // keep their previous text.
                case InstrumentCategory.Unkown:
                    break;
            }

            // The reference-standard captions are set for every result, even when no standard is
            // attached.
            lblReferName.Text = iResource.GetString(StringEnum.Name);
            lblReferRange.Text = iResource.GetString(StringEnum.Range);
            lblReferSN.Text = iResource.GetString(StringEnum.SN);
            lblReferTemp1.Text = iResource.GetString(StringEnum.CalData);
            lblReferTemp2.Text = iResource.GetString(StringEnum.DueData);
            // Only the first standard in the list is shown. When the list is null or empty, the
            // value labels keep their previous text.
            if (result != null && result.Standards != null && result.Standards.Count > 0)
            {
                lblReferNameR.Text = GetValidValue(result.Standards[0].Name);
                lblReferRangeR.Text = GetValidValue(result.Standards[0].Range);
                lblReferSNR.Text = GetValidValue(result.Standards[0].Sn);
                lblReferTemp1R.Text = GetValidValue(result.Standards[0].CalDate);
                lblReferTemp2R.Text = GetValidValue(result.Standards[0].DueDate);
            }
            // The test-condition rows are filled only when both the task and its test information
            // exist.
            if (result.Task != null && result.Task.TestInfo != null)
            {
                // The temperature unit is looked up by TemperatureUnitId in DicTemperature. An id
                // that is not found falls back to DataUnit, which holds the DUT output unit set
                // above or kept from an earlier call.
                lblTempteratureR.Text = result.Task.TestInfo.Temperature + (TemperatureUnits.DicTemperature.Keys.Contains(result.Task.TestInfo.TemperatureUnitId) ? TemperatureUnits.DicTemperature[result.Task.TestInfo.TemperatureUnitId] : DataUnit);
                // Humidity is shown as the raw value with a fixed "%RH" suffix.
                lblhumididyR.Text = result.Task.TestInfo.Humidity + "%RH";
                lblOperatorR.Text = result.Task.TestInfo.Operator;
                // ToString() with no format formats the date and time using the current culture.
                lblExcuteDateR.Text = result.Task.TestInfo.ExecuteDateTime.ToString();

            }


        }


        #endregion
    }
}
