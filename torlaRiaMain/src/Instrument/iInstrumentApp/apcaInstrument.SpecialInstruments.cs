/*
 * Fills a result-detail form for one instrument test result. The form shows paired caption and
 * value labels, a result list view and an optional contact tab. The methods for the electric
 * contact pressure gauge, the II converter and the pressure transducer each cast
 * taskInfoHeader.Instrument to their own type and fill label slots 1 to 11. Each also copies every
 * shown value into a matching string field. They then call SetBaseInfo, write owner, location and
 * note into slots 21 to 23, and run the error-info, list-header and list-data helpers in that
 * order. The helpers reuse label slots 8 to 23, so whichever writes a slot last decides what it
 * shows.
 */
using System;
using System.Linq;
using torlaRia.Main.Instrument.iInstrumentApp._811A;
using torlaRia.Main.Log;
using torlaRia.Main.Resource;
using Selbera.Comm.Core.Common;
using Selbera.Comm.Core.Common.Instruments;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Domain;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
public partial class apcaInstrument
{
    #region ElectricContactPressureGauge

    /// <summary>
    /// The instrument must be a DIPressureContactGauge; otherwise the as cast yields null and the
    /// first property read throws. The test's process setting must likewise be a
    /// DITDialGaugeProcessTestSettings for the tapping flag to be read.
    /// </summary>
    private void SetElectricContactPressureGauge(ResultInfo ResultInfo)
    {
        DIPressureContactGauge electricContactPressureGauge = this.taskInfoHeader.Instrument as DIPressureContactGauge;

        #region 基本信息

        this.lblName1.Text = iResource.GetString("Name");
        // Each chained assignment stores the text in a field and shows the same text in the label,
        // so the field and the label always match.
        lblData1.Text = this.TaskName = electricContactPressureGauge.Name;
        this.lblName2.Text = iResource.GetString("XLH");
        lblData2.Text = this.SerialNumber = electricContactPressureGauge.SN;
        this.lblName3.Text = iResource.GetString("Model");
        lblData3.Text = this.ModuleModel = electricContactPressureGauge.Model;
        this.lblName4.Text = iResource.GetString("bpPressureType");
        // GetPTypeByPressureRange turns the gauge's PType into the text shown in slot 4.
        lblData4.Text = this.PType = GetPTypeByPressureRange(electricContactPressureGauge.PType);
        this.lblName5.Text = iResource.GetString("ExecuteTime");
        // The execute time is shown as a four-digit year, month and day separated by hyphens; the
        // time of day is dropped.
        lblData5.Text = this.ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");
        this.lblName6.Text = iResource.GetString("AmbientTemperature");
        var ambientTemperature = ResultInfo.Result.Temperature.ToString();
        // The parsed temperature unit's text is appended directly after the number with no space,
        // so a reading of 23.5 becomes 23.5 followed by that unit text.
        var tempUnit = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
        lblData6.Text = this.AmbientTemperature = string.Format("{0}{1}", ambientTemperature, tempUnit);
        this.lblName7.Text = iResource.GetString("Humidity");
        var humidity = ResultInfo.Result.Humidity.ToString();
        // A humidity of 45 is shown as "45%RH".
        lblData7.Text = this.Humidity = string.Format("{0}%RH", humidity);
        var inputRange = taskInfoHeader.Instrument.InputRange;
        // InputingUnit is a shared field; SetSwitchErrorInfo later uses it for the deadband text,
        // so it must be set before that method runs.
        this.InputingUnit = inputRange.Unit.Name;
        this.lblName8.Text = iResource.GetString("Range");
        // An input range with LRV 0, URV 10 and unit name kPa is shown as "(0~10)kPa".
        lblData8.Text = this.InputRange = string.Format("({0}~{1}){2}", inputRange.LRV, inputRange.URV, this.InputingUnit);
        this.lblName9.Text = iResource.GetString("TheAccuracyOf");
        // Only the first entry of TError.Errors is used, so the list must hold at least one error;
        // its tolerance value is followed directly by the tolerance unit name.
        lblData9.Text = this.InputModuleAccuracy = string.Format("{0}{1}",
            electricContactPressureGauge.TError.Errors[0].Tolerace.GetTolerange().Value,
            electricContactPressureGauge.TError.Errors[0].Tolerace.ToleranceUnit.Name);
        this.lblName10.Text = iResource.GetString("Resolution");
        // The resolution is the scale division followed by the input range's unit name.
        lblData10.Text = this.Resolution = string.Format("{0}{1}", electricContactPressureGauge.ScaleDivision.ToString(),
            taskInfoHeader.Instrument.InputRange.Unit.Name);

        #endregion 基本信息

        #region Common 信息

        // SetBaseInfo reads the form's own instrument field, not these arguments.
        this.SetBaseInfo(this.taskInfoHeader, ResultInfo);

        #endregion Common 信息

        #region 客户 信息

        // Customer details go to slots 21 to 23, which SetSwitchErrorInfo also writes.
        this.lblName21.Text = iResource.GetString("Owner");
        lblData21.Text = this.OwnerName = electricContactPressureGauge.Owner;
        this.lblName22.Text = iResource.GetString("Location");
        lblData22.Text = this.LocationName = electricContactPressureGauge.Location;
        this.lblName23.Text = iResource.GetString("Note");
        lblData23.Text = this.NoteName = electricContactPressureGauge.Note;

        #endregion 客户 信息

        #region tap data

        // The as cast to DITDialGaugeProcessTestSettings gives null for any other setting type,
        // and reading TapEnable from null throws.
        this.isTapEnable = (ResultInfo.Result.TestInfo.ProcessSetting as DITDialGaugeProcessTestSettings).TapEnable;

        // With tapping on, the error summary fills slots 13 to 19 including tapping tolerance and
        // tapped changes; the header and data helpers then build the list.
        if (isTapEnable)
        {
            this.strTapping = iResource.GetString("Tapping_Enable");
            this.SetTappingGeneralInfo(this.taskInfoHeader, ResultInfo);
            this.SetTappingHeader(this.taskInfoHeader, ResultInfo);
            this.SetTappingData(this.taskInfoHeader, ResultInfo);
        }
        else
        {
            // Without tapping, the non-tapping error summary, header and data helpers are used
            // instead, in the same order.
            this.strTapping = iResource.GetString("Tapping_Disable");
            this.SetTypicalGeneralErrorInfo(this.taskInfoHeader, ResultInfo);
            this.SetTypicalGeneralHeader(this.taskInfoHeader, ResultInfo);
            this.SetTypicalGeneralData(this.taskInfoHeader, ResultInfo);
        }

        #endregion tap data

        #region contract data

        // The contact flag comes from TestInfo, not from the process setting.
        this.isContactEnable = ResultInfo.Result.TestInfo.ContactEnable;

        if (isContactEnable)
        {
            // The contact tab page is only added to the tab control here; nothing in this method
            // removes it when contact is off.
            this.tabControl1.TabPages.Add(this.tabPageContact);
            this.SetContactHeader(this.taskInfoHeader, ResultInfo);
            this.SetContactData(this.taskInfoHeader, ResultInfo);
        }

        #endregion contract data
    }

    #endregion ElectricContactPressureGauge

    #region IIConverter

    /// <summary>
    /// Works like the gauge method, with four differences. Slot 4 is not written. Slots 8 and 9
    /// show the input and output ranges. Slot 11 shows the transfer function. The non-tapping
    /// helpers always run, with no tapping or contact branch.
    /// </summary>
    private void SetIIConverter(ResultInfo ResultInfo)
    {
        DIIIConverter iiConverter = this.taskInfoHeader.Instrument as DIIIConverter;

        #region 基本信息

        this.lblName1.Text = iResource.GetString("Name");
        lblData1.Text = this.TaskName = iiConverter.Name;
        this.lblName2.Text = iResource.GetString("XLH");
        lblData2.Text = this.SerialNumber = iiConverter.SN;
        this.lblName3.Text = iResource.GetString("Model");
        lblData3.Text = this.ModuleModel = iiConverter.Model;

        // Slot 4 keeps whatever it held before this call.
        this.lblName5.Text = iResource.GetString("ExecuteTime");
        lblData5.Text = this.ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");
        this.lblName6.Text = iResource.GetString("AmbientTemperature");
        var ambientTemperature = ResultInfo.Result.Temperature.ToString();
        var tempUnit = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
        lblData6.Text = this.AmbientTemperature = string.Format("{0}{1}", ambientTemperature, tempUnit);
        this.lblName7.Text = iResource.GetString("Humidity");
        var humidity = ResultInfo.Result.Humidity.ToString();
        lblData7.Text = this.Humidity = string.Format("{0}%RH", humidity);
        var input = taskInfoHeader.Instrument.InputRange;
        this.InputingUnit = input.Unit.Name;
        this.lblName8.Text = iResource.GetString("Input");
        lblData8.Text = this.InputRange = string.Format("({0}~{1}){2}", input.LRV, input.URV, this.InputingUnit);
        var output = taskInfoHeader.Instrument.OutputRange;
        this.OutputingUnit = output.Unit.Name;
        this.lblName9.Text = iResource.GetString("Output");
        // The output range uses the same "(LRV~URV)unit" pattern as the input range and also sets
        // the shared OutputingUnit field.
        lblData9.Text = this.OutputRange = string.Format("({0}~{1}){2}", output.LRV, output.URV, this.OutputingUnit);
        this.lblName10.Text = iResource.GetString("TheAccuracyOf");
        lblData10.Text = this.InputModuleAccuracy = string.Format("{0}{1}",
            iiConverter.TError.Errors[0].Tolerace.GetTolerange().Value,
            iiConverter.TError.Errors[0].Tolerace.ToleranceUnit.Name);
        this.lblName11.Text = iResource.GetString("TheTransitionFunction");
        var nFunType = taskInfoHeader.Instrument.XferFunction.FunType;
        // ConvetFunType turns the numeric transfer function type into display text.
        lblData11.Text = this.TheTransitionFunction = ConvetFunType(nFunType);

        #endregion 基本信息

        #region Common 信息

        this.SetBaseInfo(this.taskInfoHeader, ResultInfo);

        #endregion Common 信息

        #region 客户 信息

        this.lblName21.Text = iResource.GetString("Owner");
        lblData21.Text = this.OwnerName = iiConverter.Owner;
        this.lblName22.Text = iResource.GetString("Location");
        lblData22.Text = this.LocationName = iiConverter.Location;
        this.lblName23.Text = iResource.GetString("Note");
        lblData23.Text = this.NoteName = iiConverter.Note;

        #endregion 客户 信息

        // Error info first, then the list header, then the list data; the data helper fills the
        // columns that the header helper creates.
        this.SetTypicalGeneralErrorInfo(this.taskInfoHeader, ResultInfo);
        this.SetTypicalGeneralHeader(this.taskInfoHeader, ResultInfo);
        this.SetTypicalGeneralData(this.taskInfoHeader, ResultInfo);
    }

    #endregion IIConverter

    #region PressureTransducer

    /// <summary>
    /// Matches SetIIConverter, with the pressure type added in slot 4 as in the gauge method; the
    /// instrument must be a DIPressureTransducer.
    /// </summary>
    private void SetPressureTransducer(ResultInfo ResultInfo)
    {
        DIPressureTransducer pressureTransducer = this.taskInfoHeader.Instrument as DIPressureTransducer;

        #region 基本信息

        this.lblName1.Text = iResource.GetString("Name");
        lblData1.Text = this.TaskName = pressureTransducer.Name;
        this.lblName2.Text = iResource.GetString("XLH");
        lblData2.Text = this.SerialNumber = pressureTransducer.SN;
        this.lblName3.Text = iResource.GetString("Model");
        lblData3.Text = this.ModuleModel = pressureTransducer.Model;
        this.lblName4.Text = iResource.GetString("bpPressureType");
        lblData4.Text = this.PType = GetPTypeByPressureRange(pressureTransducer.PType);

        this.lblName5.Text = iResource.GetString("ExecuteTime");
        lblData5.Text = this.ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");
        this.lblName6.Text = iResource.GetString("AmbientTemperature");
        var ambientTemperature = ResultInfo.Result.Temperature.ToString();
        var tempUnit = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
        lblData6.Text = this.AmbientTemperature = string.Format("{0}{1}", ambientTemperature, tempUnit);
        this.lblName7.Text = iResource.GetString("Humidity");
        var humidity = ResultInfo.Result.Humidity.ToString();
        lblData7.Text = this.Humidity = string.Format("{0}%RH", humidity);
        var input = taskInfoHeader.Instrument.InputRange;
        this.InputingUnit = input.Unit.Name;
        this.lblName8.Text = iResource.GetString("Input");
        lblData8.Text = this.InputRange = string.Format("({0}~{1}){2}", input.LRV, input.URV, this.InputingUnit);
        var output = taskInfoHeader.Instrument.OutputRange;
        this.OutputingUnit = output.Unit.Name;
        this.lblName9.Text = iResource.GetString("Output");
        lblData9.Text = this.OutputRange = string.Format("({0}~{1}){2}", output.LRV, output.URV, this.OutputingUnit);
        this.lblName10.Text = iResource.GetString("TheAccuracyOf");
        lblData10.Text = this.InputModuleAccuracy = string.Format("{0}{1}",
            pressureTransducer.TError.Errors[0].Tolerace.GetTolerange().Value,
            pressureTransducer.TError.Errors[0].Tolerace.ToleranceUnit.Name);
        this.lblName11.Text = iResource.GetString("TheTransitionFunction");
        var nFunType = taskInfoHeader.Instrument.XferFunction.FunType;
        lblData11.Text = this.TheTransitionFunction = ConvetFunType(nFunType);

        #endregion 基本信息

        #region Common 信息

        this.SetBaseInfo(this.taskInfoHeader, ResultInfo);

        #endregion Common 信息

        #region 客户 信息

        this.lblName21.Text = iResource.GetString("Owner");
        lblData21.Text = this.OwnerName = pressureTransducer.Owner;
        this.lblName22.Text = iResource.GetString("Location");
        lblData22.Text = this.LocationName = pressureTransducer.Location;
        this.lblName23.Text = iResource.GetString("Note");
        lblData23.Text = this.NoteName = pressureTransducer.Note;

        #endregion 客户 信息

        this.SetTypicalGeneralErrorInfo(this.taskInfoHeader, ResultInfo);
        this.SetTypicalGeneralHeader(this.taskInfoHeader, ResultInfo);
        this.SetTypicalGeneralData(this.taskInfoHeader, ResultInfo);
    }

    #endregion PressureTransducer

    #region Parent_Info

    /// <summary>
    /// Both parameters are ignored; the calibrator's model, serial number, custom name and version
    /// text are copied from the form's instrument field into fields only, with no labels set.
    /// </summary>
    private void SetBaseInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        this.CalibratorModel = instrument.Model;
        this.CalibratorSN = instrument.SerialNumber;
        this.CustomName = instrument.CustomName;
        this.CalibratorVersion = instrument.Version.Text;
    }

    /// <summary>
    /// Each block runs only when its standards array is non-null and non-empty; it uses only the
    /// first standard. It overwrites slots 8 to 18, which the instrument methods also use.
    /// </summary>
    private void SetStandardInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        if (ResultInfo.Result.InputStandards != null && ResultInfo.Result.InputStandards.Length > 0)
        {
            this.InputingUnit = taskInfoHeader.Instrument.InputRange.Unit.Name;
            var instrumentRange = taskInfoHeader.Instrument.InputRange;
            // Because the length was checked above, FirstOrDefault here always returns the first
            // element, not the default.
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITStandardInfo standardInfo = ResultInfo.Result.InputStandards.FirstOrDefault();

            //InputStandard
            this.lblName8.Text = iResource.GetString("Model");
            lblData8.Text = this.InputModuleModel = standardInfo.ModuleModel;
            this.lblName9.Text = iResource.GetString("XLH");
            lblData9.Text = this.InputModuleSN = standardInfo.ModuleSN;
            this.lblName10.Text = iResource.GetString("Version");
            lblData10.Text = this.InputModuleVersion = standardInfo.ModuleVersion;
            this.lblName11.Text = iResource.GetString("Range");
            // Unlike the other range texts, this one has no parentheses: LRV 0, URV 10 and unit
            // kPa give "0~10kPa".
            lblData11.Text = this.InputRange = string.Format("{0}~{1}{2}",
                    instrumentRange.LRV, instrumentRange.URV, this.InputingUnit);
            this.lblName12.Text = iResource.GetString("TheAccuracyOf");
            lblData12.Text = this.InputModuleAccuracy = standardInfo.ModuleAccuracy;
        }

        if (ResultInfo.Result.OutputStandards != null && ResultInfo.Result.OutputStandards.Length > 0)
        {
            //output not null
            this.OutputingUnit = taskInfoHeader.Instrument.OutputRange.Unit.Name;
            var instrumentRange = taskInfoHeader.Instrument.OutputRange;
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITStandardInfo standardInfo = ResultInfo.Result.OutputStandards.FirstOrDefault();

            //Output Standard
            this.lblName13.Text = iResource.GetString("OutputStandard");
            // Slot 13 acts as a section heading for the output standard, so its value is
            // DEFAULT_STRING.
            lblData13.Text = DEFAULT_STRING;

            this.lblName14.Text = iResource.GetString("Model");
            lblData14.Text = this.OutModuleModel = standardInfo.ModuleModel;
            this.lblName15.Text = iResource.GetString("XLH");
            lblData15.Text = this.OutModuleSN = standardInfo.ModuleSN;
            this.lblName16.Text = iResource.GetString("Version");
            lblData16.Text = this.OutModuleVersion = standardInfo.ModuleVersion;
            this.lblName17.Text = iResource.GetString("Range");
            // The output range keeps the parenthesised pattern, for example "(4~20)mA".
            lblData17.Text = this.OutputRange = string.Format("({0}~{1}){2}",
                 instrumentRange.LRV, instrumentRange.URV, this.OutputingUnit);
            this.lblName18.Text = iResource.GetString("TheAccuracyOf");
            lblData18.Text = this.OutModuleAccuracy = standardInfo.ModuleAccuracy;
        }
    }

    #endregion Parent_Info

    #region GeneralSetPoint

    #region GeneralSetPoint_ErrorInfo

    /// <summary>
    /// GetTypicalGeneralInfo returns strings read here by index: 0 tolerance, 1 max error, 2 max
    /// hysteresis, 3 zero error and 4 span error, so it must return at least five entries. The
    /// shared ToleranceUnit field comes from the first instrument error entry.
    /// </summary>
    private void SetTypicalGeneralErrorInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        var strMaxArry = GetTypicalGeneralInfo(taskInfoHeader, ResultInfo);
        ToleranceUnit = taskInfoHeader.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;

        // Force mode is detected from the process mode and changes which rows appear.
        bool isForce = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Force;

        this.lblName13.Text = iResource.GetString("Tolerance");
        lblData13.Text = this.Tolerance = strMaxArry[0];
        this.lblName14.Text = iResource.GetString("MaxError");
        lblData14.Text = this.MaxError = strMaxArry[1];

        // In Force mode the hysteresis row is skipped, so zero and span error move up to slots 15
        // and 16 and slot 17 is not written by this method.
        if (isForce)
        {
            this.lblName15.Text = iResource.GetString("ZeroError");
            lblData15.Text = this.ZeroError = strMaxArry[3];
            this.lblName16.Text = iResource.GetString("SpanError");
            lblData16.Text = this.SpanError = strMaxArry[4];

            // Only MaxHysteresis is cleared, so anything reading the fields sees no hysteresis
            // value in Force mode.
            this.MaxHysteresis = string.Empty;
        }
        else
        {
            // Otherwise all five values appear in slots 13 to 17.
            this.lblName15.Text = iResource.GetString("MaxHysteresis");
            lblData15.Text = this.MaxHysteresis = strMaxArry[2];
            this.lblName16.Text = iResource.GetString("ZeroError");
            lblData16.Text = this.ZeroError = strMaxArry[3];
            this.lblName17.Text = iResource.GetString("SpanError");
            lblData17.Text = this.SpanError = strMaxArry[4];
        }
    }

    #endregion GeneralSetPoint_ErrorInfo

    #region Tapping_ErrorInfo

    /// <summary>
    /// GetTappingGeneralInfo must return at least seven strings; indices 0 to 4 match the
    /// non-tapping layout and 5 and 6 hold tapping tolerance and tapped changes. Hysteresis is
    /// always shown here, whatever the process mode.
    /// </summary>
    private void SetTappingGeneralInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        var strTappingArry = GetTappingGeneralInfo(taskInfoHeader, ResultInfo);

        this.lblName13.Text = iResource.GetString("Tolerance");
        lblData13.Text = this.Tolerance = strTappingArry[0];
        this.lblName14.Text = iResource.GetString("MaxError");
        lblData14.Text = this.MaxError = strTappingArry[1];
        this.lblName15.Text = iResource.GetString("MaxHysteresis");
        lblData15.Text = this.MaxHysteresis = strTappingArry[2];
        this.lblName16.Text = iResource.GetString("ZeroError");
        lblData16.Text = this.ZeroError = strTappingArry[3];
        this.lblName17.Text = iResource.GetString("SpanError");
        lblData17.Text = this.SpanError = strTappingArry[4];
        this.lblName18.Text = iResource.GetString("TappingTolerance");
        lblData18.Text = this.TappingTolerance = strTappingArry[5];
        this.lblName19.Text = iResource.GetString("TappedChanges");
        lblData19.Text = this.TappedChanges = strTappingArry[6];
    }

    #endregion Tapping_ErrorInfo

    #region GeneralSetPoint_Header

    /// <summary>
    /// Column units come from the instrument: the set point and input columns use the input unit,
    /// output uses the output unit and error uses the first error's tolerance unit.
    /// </summary>
    private void SetTypicalGeneralHeader(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        var outUnit = taskInfoHeader.Instrument.OutputRange.Unit.Name;
        var inUnit = taskInfoHeader.Instrument.InputRange.Unit.Name;
        var tUnit = taskInfoHeader.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;

        // ListView.Clear removes both items and columns, so each call rebuilds the list from an
        // empty state.
        this.lstTaskDataResult.Clear();
        // The first column has an empty header and is 30 pixels wide; the four data columns follow
        // in this order.
        this.lstTaskDataResult.Columns.Add(string.Empty, 30, System.Windows.Forms.HorizontalAlignment.Center);
        this.lstTaskDataResult.Columns.Add(
            string.Format("{0}  ({1})", iResource.GetString("SetPoint"), inUnit),
            100, System.Windows.Forms.HorizontalAlignment.Center);
        this.lstTaskDataResult.Columns.Add(
            string.Format("{0}  ({1})", iResource.GetString("Input"), inUnit),
            150, System.Windows.Forms.HorizontalAlignment.Center);
        this.lstTaskDataResult.Columns.Add(
            string.Format("{0}  ({1})", iResource.GetString("Output"), outUnit),
            150, System.Windows.Forms.HorizontalAlignment.Center);
        this.lstTaskDataResult.Columns.Add(
            string.Format("{0}  ({1})", iResource.GetString("Error"), tUnit),
            150, System.Windows.Forms.HorizontalAlignment.Center);
    }

    #endregion GeneralSetPoint_Header
    #endregion GeneralSetPoint

    #region SwitchResult

    /// <summary>
    /// The instrument must be a DIPressureSwitch. The set point, both switching averages and the
    /// repeatability input all come from the first contact point list, while pointCount looks at
    /// every list.
    /// </summary>
    private void SetSwitchErrorInfo(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo)
    {
        var contactPointLists = ResultInfo.Result.ResultData.ContactPointLists.ToList();
        // At least one contact point list is required, because index 0 is read directly.
        TValue nominalValue = GetSetpointValue(contactPointLists[0]);

        var switchSetActionType = (taskInfoHeader.Instrument as DIPressureSwitch).SetActionType;
        // pointCount starts at 1 and ends as the largest ResultPoints count over all lists; with
        // counts 3 and 5 it becomes 5.
        int pointCount = 1;

        foreach (var item in contactPointLists)
        {
            if (pointCount < item.ResultPoints.Count)
                pointCount = item.ResultPoints.Count;
        }

        var deadbandMin = (taskInfoHeader.Instrument as DIPressureSwitch).DeadbandMin;
        var deadbandMax = (taskInfoHeader.Instrument as DIPressureSwitch).DeadbandMax;
        var value = 0.0;
        // For a normally open switch the actuation state is CLOSE and the reset state is OPEN; for
        // any other action type they are swapped. The second call overwrites value, so
        // repeatability later receives the value from the reset-state call.
        var actuationValueAvg = GetSwitchingValueAvg(contactPointLists[0],
                switchSetActionType == SwitchSetActionType.NormallyOpen ? DISwitchStatus.CLOSE : DISwitchStatus.OPEN, out value);
        var resetValueAvg = GetSwitchingValueAvg(contactPointLists[0],
            switchSetActionType == SwitchSetActionType.NormallyOpen ? DISwitchStatus.OPEN : DISwitchStatus.CLOSE, out value);

        // The set point deviation compares the nominal set point with the reset average.
        var setPointResult = TErrorCalculation.CalculateSwitchSetPointDiviationError(taskInfoHeader.Instrument, nominalValue, resetValueAvg);
        var reqeatabilityResult = (ErrorResult)null;

        // Repeatability is only calculated when some list holds more than one point; otherwise the
        // result stays null and its label is left empty.
        if (pointCount > 1)
            reqeatabilityResult = TErrorCalculation.CalculateSwitchRepeatability(taskInfoHeader.Instrument, nominalValue, value);

        // The gap is the absolute difference of the two averages, kept at the reset average's
        // decimals; a reset of 5.20 and an actuation of 4.80 give 0.40.
        TValue differentialGap = new TValue(Math.Abs((double)(resetValueAvg - actuationValueAvg)), resetValueAvg.Decimals);
        double differentialGapError = 0.0;

        // The gap error measures how far the gap falls outside the deadband and is 0 inside it.
        // With a deadband of 0.5 to 1.0, a gap of 0.4 gives 0.1 and a gap of 1.2 gives 0.2.
        if ((double)differentialGap < deadbandMin)
        {
            differentialGapError = Math.Abs((double)((TValue)deadbandMin - (TValue)(double)differentialGap));
        }
        else if ((double)differentialGap > deadbandMax)
        {
            differentialGapError = Math.Abs((double)((TValue)(double)differentialGap - (TValue)deadbandMax));
        }

        #region Label Value

        this.lblName18.Text = iResource.GetString("Tolerance");
        // The deadband text uses the InputingUnit set earlier by an instrument method and is
        // stored in both Deadband and DeadZone.
        lblData18.Text = this.Deadband = this.DeadZone = string.Format("({0}~{1}){2}", deadbandMin, deadbandMax, this.InputingUnit);
        this.lblName19.Text = iResource.GetString("Tolerance");
        lblData19.Text = this.Tolerance = setPointResult.ToleranceText;
        this.lblName20.Text = iResource.GetString("SetPointDeviation");
        lblData20.Text = this.SetPointDeviation = setPointResult.RealErrorText;
        // Slots 21 to 23 are the same ones the instrument methods use for owner, location and
        // note, so whichever method runs later decides what they show.
        this.lblName21.Text = iResource.GetString("Repeatability");
        lblData21.Text = this.Repeatability = reqeatabilityResult == null ? string.Empty : reqeatabilityResult.RealErrorText;
        this.lblName22.Text = iResource.GetString("DifferentialGap");
        lblData22.Text = this.DifferentialGap = differentialGap.ToString();
        this.lblName23.Text = iResource.GetString("DifferentialGapError");
        // The gap error is formatted with the same number of decimals as the gap itself.
        lblData23.Text = this.DifferentialGapError = TextConverter.Format(differentialGapError, differentialGap.Decimals, false);

        #endregion Label Value
    }

    #endregion SwitchResult
}
}
