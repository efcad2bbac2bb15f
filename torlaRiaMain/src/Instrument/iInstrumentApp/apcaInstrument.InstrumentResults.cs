/*
 * Fills the result form's caption and value labels for five instrument kinds from taskInfoHeader
 * and a ResultInfo. The five kinds are digital gauge, transmitter, switch, I/P converter and valve
 * opening meter. Each method casts taskInfoHeader.Instrument to its concrete class and puts a
 * localized caption in each lblNameN. It writes the formatted value to the matching lblDataN and
 * also keeps it in a form field. Last, it hands over to an error-info helper and a header/data
 * pair chosen for that instrument kind. The fields are shared, so each call overwrites the values
 * left by the one before.
 */
using System;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using Selbera.Domain;
using Selbera.Util;
using Selbera.Comm;
using Selbera.Comm.Common;
using Selbera.Comm.Common.Drivers;
using Selbera.Comm.Common.Modules;
using Selbera.Comm.Common.Modules.Commands;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class apcaInstrument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows a digital gauge result in rows 1-10 and 21-23. The cast below uses as, so it
        /// yields null for any other instrument class. The caller must therefore send only gauge
        /// instruments here, or the first member access throws.
        /// </summary>
        private void SetPressureDigitalGauge(torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo ResultInfo)
        {
            SetBaseInfo(taskInfoHeader, ResultInfo);
            // The rows below read device details from the cast type. Ranges and the transfer
            // function are read through the base Instrument property.
            var type = taskInfoHeader.Instrument as Selbera.Comm.Devices.APC2.Task.Serialization.Instruments.DIPressureDigitalGauge;

            lblName1.Text = iResource.GetString("Name");
            // Each chained assignment sets a form field and the label in one step. The shown text
            // stays in the field after the labels are filled.
            lblData1.Text = TaskName = type.Name;

            lblName2.Text = iResource.GetString("XLH");
            lblData2.Text = SerialNumber = type.SN;

            lblName3.Text = iResource.GetString("Model");
            lblData3.Text = ModuleModel = type.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            // GetPTypeByPressureRange turns the stored pressure type into display text.
            lblData4.Text = PType = GetPTypeByPressureRange(type.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");
            // The "yyyy-MM-dd" pattern keeps only the date part, so the time of day is dropped
            // from the display and the field.
            lblData5.Text = ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string DataTemp = ResultInfo.Result.Temperature.ToString();
            // The parsed unit's text follows the temperature with no separator. For example, a
            // temperature of 23.5 gives "23.5" followed at once by the unit text.
            string data = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            lblData6.Text = AmbientTemperature = string.Format("{0}{1}", DataTemp, data);

            lblName7.Text = iResource.GetString("Humidity");
            string dataTemp = ResultInfo.Result.Humidity.ToString();
            // Humidity always gets a fixed "%RH" suffix, so 45 is shown as "45%RH".
            lblData7.Text = Humidity = string.Format("{0}%RH", dataTemp);

            //varInput
            var varInput = taskInfoHeader.Instrument.InputRange;
            // The input unit name is kept in its own field and reused in the range text below.
            InputingUnit = varInput.Unit.Name;

            lblName8.Text = iResource.GetString("Range");
            // The range is written as "(LRV~URV)unit". For example, LRV 0, URV 100 and unit "kPa"
            // give "(0~100)kPa".
            lblData8.Text = InputRange = string.Format("({0}~{1}){2}", varInput.LRV, varInput.URV, InputingUnit);

            lblName9.Text = iResource.GetString("TheAccuracyOf");
            // Only the first entry of TError.Errors is shown: its tolerance value followed
            // directly by the tolerance unit name. An empty error list leaves no first entry to
            // read.
            lblData9.Text = InputModuleAccuracy = string.Format("{0}{1}", type.TError.Errors[0].Tolerace.GetTolerange().Value, type.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            lblName10.Text = iResource.GetString("Decimals");
            // The decimal count is shown as a resolution step of 10 to the power of minus
            // Decimals. For example, Decimals 3 gives "0.001" and Decimals 0 gives "1".
            lblData10.Text = Decimals = Math.Pow(10, -type.Decimals).ToString();
            
            // Owner, location and note go to rows 21-23 for this kind, so rows 11-20 are not
            // written by this method.
            lblName21.Text = iResource.GetString("Owner");
            lblData21.Text = OwnerName = type.Owner;

            lblName22.Text = iResource.GetString("Location");
            lblData22.Text = LocationName = type.Location;

            lblName23.Text = iResource.GetString("Note");
            lblData23.Text = NoteName = type.Note;

            // Error info, table header and table data are filled after the labels, using the
            // general helpers shared with the I/P converter and valve opening meter.
            SetTypicalGeneralErrorInfo(taskInfoHeader, ResultInfo);
            SetTypicalGeneralHeader(taskInfoHeader, ResultInfo);
            SetTypicalGeneralData(taskInfoHeader, ResultInfo);
        }

        /// <summary>
        /// Shows a transmitter result. It differs from the gauge in showing an output range in row
        /// 9, accuracy in row 10 and the transfer function in row 11. It has no decimals row and
        /// uses transmitter-specific header and data helpers.
        /// </summary>
        private void SetPressureTransmitter(torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo ResultInfo)
        {
            SetBaseInfo(taskInfoHeader, ResultInfo);
            var type = taskInfoHeader.Instrument as Selbera.Comm.Devices.APC2.Task.Serialization.Instruments.DIPressureTransmitter;

            lblName1.Text = iResource.GetString("Name");
            lblData1.Text = TaskName = type.Name;

            lblName2.Text = iResource.GetString("XLH");
            lblData2.Text = SerialNumber = type.SN;

            lblName3.Text = iResource.GetString("Model");
            lblData3.Text = ModuleModel = type.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            lblData4.Text = PType = GetPTypeByPressureRange(type.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");
            lblData5.Text = ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string DataTemp = ResultInfo.Result.Temperature.ToString();
            string data = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            lblData6.Text = AmbientTemperature = string.Format("{0}{1}", DataTemp, data);

            lblName7.Text = iResource.GetString("Humidity");
            string dataTemp = ResultInfo.Result.Humidity.ToString();
            lblData7.Text = Humidity = string.Format("{0}%RH", dataTemp);

            //varInput
            var varInput = taskInfoHeader.Instrument.InputRange;
            InputingUnit = varInput.Unit.Name;

            // Here row 8 is captioned "Input" instead of "Range", because an output range follows
            // in row 9.
            lblName8.Text = iResource.GetString("Input");
            lblData8.Text = InputRange = string.Format("({0}~{1}){2}", varInput.LRV, varInput.URV, InputingUnit);
            //varOutput
            var varOutput = taskInfoHeader.Instrument.OutputRange;
            // The output unit is stored separately from the input unit, so the two ranges can
            // carry different units.
            OutputingUnit = varOutput.Unit.Name;

            lblName9.Text = iResource.GetString("Output");
            // Same "(LRV~URV)unit" pattern as the input. For example, 4, 20 and "mA" give
            // "(4~20)mA".
            lblData9.Text = OutputRange = string.Format("({0}~{1}){2}", varOutput.LRV, varOutput.URV, OutputingUnit);

            lblName10.Text = iResource.GetString("TheAccuracyOf");
            lblData10.Text = InputModuleAccuracy = string.Format("{0}{1}", type.TError.Errors[0].Tolerace.GetTolerange().Value, type.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            lblName11.Text = iResource.GetString("TheTransitionFunction");
            // The function type is read from the base Instrument, not from the cast type.
            // ConvetFunType then maps it to display text.
            var TransitionFunction = taskInfoHeader.Instrument.XferFunction.FunType;
            lblData11.Text = TheTransitionFunction = ConvetFunType(TransitionFunction);

            lblName21.Text = iResource.GetString("Owner");
            lblData21.Text = OwnerName = type.Owner;

            lblName22.Text = iResource.GetString("Location");
            lblData22.Text = LocationName = type.Location;

            lblName23.Text = iResource.GetString("Note");
            lblData23.Text = NoteName = type.Note;

            SetTypicalGeneralErrorInfo(taskInfoHeader, ResultInfo);
            // Transmitter results get their own header and data layout, while error info still
            // comes from the general helper.
            SetPressureTransmitterHeader(taskInfoHeader, ResultInfo);
            SetPressureTransmitterData(taskInfoHeader, ResultInfo);
        }

        /// <summary>
        /// Shows a pressure switch result. After the input range and accuracy, rows 10-12 hold set
        /// point, action type and switch type. Owner, location and note move up to rows 13-15
        /// instead of 21-23.
        /// </summary>
        private void SetPressureSwitch(torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo ResultInfo)
        {
            SetBaseInfo(taskInfoHeader, ResultInfo);
            var type = taskInfoHeader.Instrument as Selbera.Comm.Devices.APC2.Task.Serialization.Instruments.DIPressureSwitch;

            lblName1.Text = iResource.GetString("Name");
            lblData1.Text = TaskName = type.Name;

            lblName2.Text = iResource.GetString("XLH");
            lblData2.Text = SerialNumber = type.SN;

            lblName3.Text = iResource.GetString("Model");
            lblData3.Text = ModuleModel = type.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            lblData4.Text = PType = GetPTypeByPressureRange(type.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");
            lblData5.Text = ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string DataTemp = ResultInfo.Result.Temperature.ToString();
            string data = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            lblData6.Text = AmbientTemperature = string.Format("{0}{1}", DataTemp, data);

            lblName7.Text = iResource.GetString("Humidity");
            string dataTemp = ResultInfo.Result.Humidity.ToString();
            lblData7.Text = Humidity = string.Format("{0}%RH", dataTemp);

            //varInput
            var varInput = taskInfoHeader.Instrument.InputRange; InputingUnit = varInput.Unit.Name;
            lblName8.Text = iResource.GetString("Input");
            lblData8.Text = InputRange = string.Format("({0}~{1}){2}", varInput.LRV, varInput.URV, InputingUnit);

            lblName9.Text = iResource.GetString("TheAccuracyOf");
            lblData9.Text = InputModuleAccuracy = string.Format("{0}{1}", type.TError.Errors[0].Tolerace.GetTolerange().Value, type.TError.Errors[0].Tolerace.ToleranceUnit.Name);
            
            lblName10.Text = iResource.GetString("SetPoint");
            // The set point takes the input unit, since it is given on the input side. For
            // example, SetPoint 50 with unit "kPa" gives "50kPa".
            lblData10.Text = SetPoint = string.Format("{0}{1}", type.SetPoint.ToString(), InputingUnit);
            
            lblName11.Text = iResource.GetString("ActionPoint");
            // GetSetActionType and GetSwitchType below turn the switch's enum-like settings into
            // display text kept in strSetActionType and strSwitchType.
            lblData11.Text = strSetActionType = GetSetActionType(type.SetActionType);

            lblName12.Text = iResource.GetString("SwitchType");
            lblData12.Text = strSwitchType = GetSwitchType(type.SwitchCategory);
            
            // Rows 13-15 are used here, so for switches rows 21-23 are not written by this method.
            lblName13.Text = iResource.GetString("Owner");
            lblData13.Text = OwnerName = type.Owner;

            lblName14.Text = iResource.GetString("Location");
            lblData14.Text = LocationName = type.Location;

            lblName15.Text = iResource.GetString("Note");
            lblData15.Text = NoteName = type.Note;

            // Switches use SetSwitchErrorInfo and their own header and data helpers instead of the
            // general error info.
            SetSwitchErrorInfo(taskInfoHeader, ResultInfo);
            SetPressureSwitchHeader(taskInfoHeader, ResultInfo);
            SetPressureSwitchData(taskInfoHeader, ResultInfo);
        }

        /// <summary>
        /// Shows an I/P converter result with the same rows as the transmitter: input, output,
        /// accuracy and transfer function. Its table, though, is filled by the general header and
        /// data helpers.
        /// </summary>
        private void SetIPCovert(torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo ResultInfo)
        {
            SetBaseInfo(taskInfoHeader, ResultInfo);
            var type = taskInfoHeader.Instrument as Selbera.Comm.Devices.APC2.Task.Serialization.Instruments.DIIPConverter;
           
            lblName1.Text = iResource.GetString("Name");
            lblData1.Text = TaskName = type.Name;

            lblName2.Text = iResource.GetString("XLH");
            lblData2.Text = SerialNumber = type.SN;

            lblName3.Text = iResource.GetString("Model");
            lblData3.Text = ModuleModel = type.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            lblData4.Text = PType = GetPTypeByPressureRange(type.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");
            lblData5.Text = ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string DataTemp = ResultInfo.Result.Temperature.ToString();
            string data = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            lblData6.Text = AmbientTemperature = string.Format("{0}{1}", DataTemp, data);

            lblName7.Text = iResource.GetString("Humidity");
            string dataTemp = ResultInfo.Result.Humidity.ToString();
            lblData7.Text = Humidity = string.Format("{0}%RH", dataTemp);

            //varInput
            var varInput = taskInfoHeader.Instrument.InputRange;
            InputingUnit = varInput.Unit.Name;

            lblName8.Text = iResource.GetString("Input");
            lblData8.Text = InputRange = string.Format("({0}~{1}){2}", varInput.LRV, varInput.URV, InputingUnit);
            //varOutput
            var varOutput = taskInfoHeader.Instrument.OutputRange;
            OutputingUnit = varOutput.Unit.Name;

            lblName9.Text = iResource.GetString("Output");
            lblData9.Text = OutputRange = string.Format("({0}~{1}){2}", varOutput.LRV, varOutput.URV, OutputingUnit);

            lblName10.Text = iResource.GetString("TheAccuracyOf");
            lblData10.Text = InputModuleAccuracy = string.Format("{0}{1}", type.TError.Errors[0].Tolerace.GetTolerange().Value, type.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            lblName11.Text = iResource.GetString("TheTransitionFunction");
            var TransitionFunction = taskInfoHeader.Instrument.XferFunction.FunType;
            // The converted function text is also kept in TheTransitionFunction, the same field
            // the transmitter path sets.
            lblData11.Text = TheTransitionFunction = ConvetFunType(TransitionFunction);

            lblName21.Text = iResource.GetString("Owner");
            lblData21.Text = OwnerName = type.Owner;

            lblName22.Text = iResource.GetString("Location");
            lblData22.Text = LocationName = type.Location;

            lblName23.Text = iResource.GetString("Note");
            lblData23.Text = NoteName = type.Note;

            // Same closing sequence as the gauge: general error info, then general header, then
            // general data.
            SetTypicalGeneralErrorInfo(taskInfoHeader, ResultInfo);
            SetTypicalGeneralHeader(taskInfoHeader, ResultInfo);
            SetTypicalGeneralData(taskInfoHeader, ResultInfo);
        }

        /// <summary>
        /// Shows a valve opening meter result with the transmitter's row layout. Unlike the other
        /// four methods, it fills rows 1-11 before calling SetBaseInfo rather than first.
        /// </summary>
        private void SetValveOpeningMeter(torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo ResultInfo)
        {
            var type = taskInfoHeader.Instrument as Selbera.Comm.Devices.APC2.Task.Serialization.Instruments.DIValveOpeningMeter;
          
            lblName1.Text = iResource.GetString("Name");
            lblData1.Text = TaskName = type.Name;

            lblName2.Text = iResource.GetString("XLH");
            lblData2.Text = SerialNumber = type.SN;

            lblName3.Text = iResource.GetString("Model");
            lblData3.Text = ModuleModel = type.Model;

            lblName4.Text = iResource.GetString("bpPressureType");
            lblData4.Text = PType = GetPTypeByPressureRange(type.PType);

            lblName5.Text = iResource.GetString("ExecuteTime");
            lblData5.Text = ExecuteTime = ResultInfo.Result.ExecuteDateTime.ToString("yyyy-MM-dd");

            lblName6.Text = iResource.GetString("AmbientTemperature");
            string DataTemp = ResultInfo.Result.Temperature.ToString();
            string data = Unit.Parse(ResultInfo.Result.TempUnitID).ToString();
            lblData6.Text = AmbientTemperature = string.Format("{0}{1}", DataTemp, data);

            lblName7.Text = iResource.GetString("Humidity");
            string dataTemp = ResultInfo.Result.Humidity.ToString();
            lblData7.Text = Humidity = string.Format("{0}%RH", dataTemp);

            //varInput
            var varInput = taskInfoHeader.Instrument.InputRange;
            InputingUnit = varInput.Unit.Name;

            lblName8.Text = iResource.GetString("Input");
            // Input and output ranges follow the same "(LRV~URV)unit" pattern, each with its own
            // unit field.
            lblData8.Text = InputRange = string.Format("({0}~{1}){2}", varInput.LRV, varInput.URV, InputingUnit);
            //varOutput
            var varOutput = taskInfoHeader.Instrument.OutputRange;
            OutputingUnit = varOutput.Unit.Name;

            lblName9.Text = iResource.GetString("Output");
            lblData9.Text = OutputRange = string.Format("({0}~{1}){2}", varOutput.LRV, varOutput.URV, OutputingUnit);

            lblName10.Text = iResource.GetString("TheAccuracyOf");
            lblData10.Text = InputModuleAccuracy = string.Format("{0}{1}", type.TError.Errors[0].Tolerace.GetTolerange().Value, type.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            lblName11.Text = iResource.GetString("TheTransitionFunction");
            var TransitionFunction = taskInfoHeader.Instrument.XferFunction.FunType;
            lblData11.Text = TheTransitionFunction = ConvetFunType(TransitionFunction);

            // SetBaseInfo runs here, between the transfer-function row and the owner rows, whereas
            // the other methods call it before any label is set.
            SetBaseInfo(taskInfoHeader, ResultInfo);

            lblName21.Text = iResource.GetString("Owner");
            lblData21.Text = OwnerName = type.Owner;

            lblName22.Text = iResource.GetString("Location");
            lblData22.Text = LocationName = type.Location;

            lblName23.Text = iResource.GetString("Note");
            lblData23.Text = NoteName = type.Note;

            // Error info and the table come from the general helpers, as for the gauge and I/P
            // converter.
            SetTypicalGeneralErrorInfo(taskInfoHeader, ResultInfo);
            SetTypicalGeneralHeader(taskInfoHeader, ResultInfo);
            SetTypicalGeneralData(taskInfoHeader, ResultInfo);
        }
    }
}
