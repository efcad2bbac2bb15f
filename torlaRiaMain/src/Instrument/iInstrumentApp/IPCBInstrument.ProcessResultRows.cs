/*
 * Works out the summary figures of a process calibration and writes them into a list-view row.
 * AddRepaet and AddHyError fill caller-owned lists with per-set-point repeatability spreads and
 * up/down hysteresis differences. Before either is taken, each reading's output is corrected by
 * adding slope times the gap between set value and input. AddProcessResult then reduces the error,
 * hysteresis and repeatability lists to their largest-magnitude value and appends them, with the
 * allowed error, as sub-items of the given row before inserting it into viewItemList. Inner list 0
 * of the nested lists receives primary results and inner list 1 the secondary result points, so
 * that second list must exist whenever secondary points are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selbera.Comm.Devices.PCB.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class IPCBInstrument : Form
    {
        /// <summary>
        /// Gets the spread for each set value in one process direction: readings are grouped by
        /// SetValue, and each group gives max minus min of the corrected output, rounded half away
        /// from zero. Example with slope 0: outputs 10.02 and 9.98 at one set point give 0.04.
        /// </summary>
        private void AddRepaet(DIResult result, double slope, List<List<double>> RepeatList, Int32 demicalOutPut, IGrouping<ProcessDirection, DIProcessResultPoint> ProcessGroup, bool IsContainSecondlyResultPoint)
        {
            var setPointGroup = ProcessGroup.GroupBy(t => t.SetValue);
            var rp = setPointGroup.Select(g =>
            {

                return Math.Round(
                     (g.Max(gg => gg.OutputValue + slope * (gg.SetValue - gg.InputValue)) -
                     g.Min(gg => gg.OutputValue + slope * (gg.SetValue - gg.InputValue))), demicalOutPut, MidpointRounding.AwayFromZero);
            });
            // For these four categories the spread is halved, so the example above is stored as
            // 0.02. The non-short-circuit | evaluates every comparison but gives the same truth
            // value as ||.
            if (result.DUTInstrument.Category == InstrumentCategory.Comparator |
                    result.DUTInstrument.Category == InstrumentCategory.Mechanical |
                    result.DUTInstrument.Category == InstrumentCategory.RotameterPT606 |
                    result.DUTInstrument.Category == InstrumentCategory.Dial)
            {
                rp = rp.Select(t => t / 2);
            }
            RepeatList[0].AddRange(rp.ToList());

            // Secondary points reuse the grouping by the primary SetValue, but the correction uses
            // each secondary point's own set and input values; results go to RepeatList[1].
            if (IsContainSecondlyResultPoint)
            {
                var sd = setPointGroup.Select(g =>
                {
                    return Math.Round(
                        (g.Max(gg => gg.SecondlyResultPoint.OutputValue + slope * (gg.SecondlyResultPoint.SetValue - gg.SecondlyResultPoint.InputValue)) -
                        g.Min(gg => gg.SecondlyResultPoint.OutputValue + slope * (gg.SecondlyResultPoint.SetValue - gg.SecondlyResultPoint.InputValue))), demicalOutPut, MidpointRounding.AwayFromZero);
                });
                if (result.DUTInstrument.Category == InstrumentCategory.Comparator |
                    result.DUTInstrument.Category == InstrumentCategory.Mechanical |
                    result.DUTInstrument.Category == InstrumentCategory.RotameterPT606 |
                    result.DUTInstrument.Category == InstrumentCategory.Dial)
                {
                    sd = sd.Select(t => t / 2);
                }
                RepeatList[1].AddRange(sd.ToList());
            }
        }
        private void AddHyError(double slope, List<List<double>> HyErrorList, Int32 demicalOutPut, IGrouping<double, DIProcessResultPoint> group, bool IsContainSecondlyResultPoint)
        {
            var UpDownGrp = group.GroupBy(t => t.ProcessDirection);

            // Nothing is added unless the readings at this set value include two direction groups.
            if (UpDownGrp.Count() == 2)
            {
                // Every UP point is paired with every DOWN point, and every input value of one
                // with every input value of the other, so the result count is the product of those
                // counts; a point with no input values adds nothing. Each result is the corrected
                // DOWN output minus the corrected UP output, both taken against the UP point's
                // SetValue and rounded with the default to-even midpoint rule. Example: slope 1,
                // set 10, up output 10 at input 9.9 and down output 10 at input 10.1 give -(10.1)
                // + 9.9 = -0.2.
                var ud = UpDownGrp.First(t => t.Key == ProcessDirection.UP).SelectMany(u =>
                   UpDownGrp.First(s => s.Key == ProcessDirection.DOWN), (u, d) =>
                   new { u, d }).SelectMany(a => a.u.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(h => h.a.d.InputProcessValues, (h, dd) => Math.Round(-(h.a.u.OutputValue + slope * ((h.a.u as DIPoint).SetValue - h.uu)) +
                       (h.a.d.OutputValue + slope * ((h.a.u as DIPoint).SetValue - dd)), demicalOutPut)
                       );
                HyErrorList[0].AddRange(ud.ToList());
                if (IsContainSecondlyResultPoint)
                {
                    // Same pairing over the secondary result points, stored in HyErrorList[1].
                    var ud1 = UpDownGrp.First(t => t.Key == ProcessDirection.UP).SelectMany(u =>
                   UpDownGrp.First(s => s.Key == ProcessDirection.DOWN), (u, d) =>
                   new { u, d }).SelectMany(a => a.u.SecondlyResultPoint.InputProcessValues, (a, uu) => new { a, uu }).SelectMany(h => h.a.d.SecondlyResultPoint.InputProcessValues, (h, dd) => Math.Round(-(h.a.u.SecondlyResultPoint.OutputValue + slope * ((h.a.u.SecondlyResultPoint as DIPoint).SetValue - h.uu)) +
                       (h.a.d.SecondlyResultPoint.OutputValue + slope * ((h.a.u.SecondlyResultPoint as DIPoint).SetValue - dd)), demicalOutPut)
                       );
                    HyErrorList[1].AddRange(ud1.ToList());
                }
            }
        }
        /// <summary>
        /// Appends four sub-items to lvird in this order: allowed error, peak error, hysteresis and
        /// repeatability. Each shows "----" when it cannot be worked out, and the row is then
        /// inserted at position index.
        /// </summary>
        private void AddProcessResult(DIResult result, List<ListViewItem> viewItemList, bool IsRoundTrip, List<double> SetPointLsit, List<double> ReferValueLsit, List<double> ValueLsit, List<double> ErrorLsit, List<double> ErrorLsitForDig2, List<double> ErrorLsitForDig, List<double> HyErrorList, List<double> RepeatList, Int32 demicalOutPut, int i, ListViewItem lvird,Int32 index)
        {
            // Non-finite errors are dropped before the largest absolute value is picked, so the
            // peak error is NaN only when no finite error exists.
            var ErrorList = ErrorLsit.Where(t => !double.IsNaN(t) && !double.IsInfinity(t)).ToList();
            double error;
            if (ErrorList == null || ErrorList.Count == 0)
            {
                error = double.NaN;
            }
            else
            {
                error = Math.Round(ErrorList.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut);
            }

            // The peak is searched again over the unfiltered list so its position matches
            // SetPointLsit, ReferValueLsit and ValueLsit; if ErrorLsit is empty, the values are NaN
            // and no allowed error is shown.
            var index1 = ErrorLsit.Count == 0 ? -1 : ErrorLsit.IndexOf(ErrorLsit.OrderByDescending(t => Math.Abs(t)).First());
            var setPoint = index1 < 0 ? double.NaN : SetPointLsit[index1];
            var referValue = index1 < 0 ? double.NaN : ReferValueLsit[index1];
            var value = index1 < 0 ? double.NaN : ValueLsit[index1];
            if (!double.IsNaN(setPoint) && !double.IsInfinity(setPoint) && !double.IsNaN(referValue) && !double.IsInfinity(referValue))
            {
                // index chooses the allowed-error routine as well as the insert position: 1 uses
                // GetAllowedError, any other value uses GetRTDDialGaugeAllowedError.
                if (index==1) lvird.SubItems.Add(GetAllowedError(setPoint, result, referValue, demicalOutPut, value));
                else  lvird.SubItems.Add(GetRTDDialGaugeAllowedError(setPoint, result, referValue, demicalOutPut, value));
            }
            else
            {
                lvird.SubItems.Add("----");
            }
            string unit = string.Empty;
            // Percent is used for span-relative errors and for the digital thermometer's row i ==
            // 1; every other case uses the form's DataUnit.
            if (result.DUTInstrument.ErrorDataInfo.ResultErrorType == ErrorType.RELATIVETOSPAN || (result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && i == 1))
            {
                unit = "%";
            }
            else
            {
                unit = DataUnit;
            }
            // For the digital thermometer's row i == 1 with output enabled, the peak of
            // ErrorLsitForDig2 is shown instead of the general error. Because && short-circuits,
            // the cast runs only after the category check passes.
            if (!(result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((result.DUTInstrument) as DIInstrumentDigitGauge).IsOutEnable) || i != 1)
            {
                lvird.SubItems.Add(GetValidValue(error, unit, demicalOutPut));
            }
            else
            {
                if (ErrorLsitForDig2.Count > 0)
                {
                    lvird.SubItems.Add(GetValidValue(Math.Round(ErrorLsitForDig2.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));
                }
                else
                {
                    lvird.SubItems.Add("----");
                }
            }
            if (!(result.DUTInstrument.Category == InstrumentCategory.DigitalThermometer && ((result.DUTInstrument) as DIInstrumentDigitGauge).IsOutEnable) || i != 1)
            {
                // Hysteresis is shown only for round-trip runs that produced at least one value.
                if (IsRoundTrip && HyErrorList.Count > 0)
                {
                    lvird.SubItems.Add(GetValidValue(Math.Round(HyErrorList.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));
                }
                else
                {
                    lvird.SubItems.Add("----");
                }
            }
            else
            {
                // In the digital-thermometer output case, hysteresis is the second entry minus the
                // first, so 0.1 and 0.3 give 0.2; any count other than two shows "----".
                if (ErrorLsitForDig.Count == 2)
                {
                    lvird.SubItems.Add(GetValidValue(Math.Round(ErrorLsitForDig[1] - ErrorLsitForDig[0], demicalOutPut), unit, demicalOutPut));
                }
                else
                {
                    lvird.SubItems.Add("----");
                }
            }
            if (RepeatList.Count > 0)
            {
                // Picks the largest-magnitude repeatability value and rounds it again to
                // demicalOutPut decimals.
                lvird.SubItems.Add(GetValidValue(Math.Round(RepeatList.OrderByDescending(t => Math.Abs(t)).First(), demicalOutPut), unit, demicalOutPut));
            }
            else
            {
                lvird.SubItems.Add("----");
            }
            // List.Insert throws ArgumentOutOfRangeException if index is negative or greater than
            // the list's current count.
            viewItemList.Insert(index, lvird);
        }
    }
}
