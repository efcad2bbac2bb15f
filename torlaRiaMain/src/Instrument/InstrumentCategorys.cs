/*
 * Holds static lookup tables that map localized display names to instrument category codes, one
 * table per device family. Keys are fetched from resources when the class is first used, so they
 * follow the UI culture in effect at that moment. Two tables give plain integer codes, and two
 * give enum members from different device namespaces. If two resource strings in one table resolve
 * to the same text, the duplicate key makes the type initializer throw.
 */
using System.Collections.Generic;
using Selbera.Comm.Devices.HPCTask;
using Resource = torlaRia.Main.Resource;
using Types = Selbera.Comm.Devices.APC2.Task.Types;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Callers look up a display name to get the code or enum to send for the device family in use.
    /// </summary>
    public static class InstrumentCategorys
    {
        /// <summary>
        /// Codes are grouped in numeric bands: pressure 1 to 6, loop and signal 10 to 13,
        /// temperature 20 to 25, flow 30 to 33, and valve 40. Listing order is not numeric, for
        /// example 24 is listed before 23.
        /// </summary>
        public static Dictionary<string, int> dicDPC2Instruments = new Dictionary<string, int>
        {
            {Resource.iResource.GetString("DPC2TaskType_PressureDialGauge"),1},
            {Resource.iResource.GetString("DPC2TaskType_PressureDigitalGauge"),2},
            {Resource.iResource.GetString("DPC2TaskType_PressureTransimtter"),3},
            {Resource.iResource.GetString("DPC2TaskType_PressureSwitch"),4},
            {Resource.iResource.GetString("DPC2TaskType_IPConverter"),5},
            {Resource.iResource.GetString("DPC2TaskType_PressureSensor"),6},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureIndicator"),20},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureTransmitter"),21},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureSwitch"),22},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureTransmitterWithSensor"),24},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureSwitchWithSensor"),23},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureIndicatorWithSensor"),25},
            {Resource.iResource.GetString("DPC2TaskType_LoopIndicators"),10},
            {Resource.iResource.GetString("DPC2TaskType_LoopSignalSource"),12},
            {Resource.iResource.GetString("DPC2TaskType_SignalIsolator_Converter"),11},
            {Resource.iResource.GetString("DPC2TaskType_LimitSwitches"),13},
            {Resource.iResource.GetString("DPC2TaskType_Delta_Pressure_Flowmeters"),30},
            {Resource.iResource.GetString("DPC2TaskType_InstantaneousFlowmeter"),31},
            {Resource.iResource.GetString("DPC2TaskType_FlowVolumeTotalizers"),32},
            {Resource.iResource.GetString("DPC2TaskType_Tachometers_VortexMeters"),33},
            {Resource.iResource.GetString("DPC2TaskType_ValvePositioner"),40},

        };
        /// <summary>
        /// Codes run from 1 to 19 without gaps, but 19 is listed before 15. One entry reads its
        /// text from a DPC2 resource key.
        /// </summary>
        public static Dictionary<string, int> dicDPCExInstruments = new Dictionary<string, int>
        {
            {Resource.iResource.GetString("DPCEXTaskType_PressureDialGauge"),1},
            {Resource.iResource.GetString("DPCEXTaskType_PressureDigitalGauge"),2},
            {Resource.iResource.GetString("DPCEXTaskType_PressureTransmitters"),3},
            {Resource.iResource.GetString("DPCEXTaskType_PressureSwitches"),4},
            {Resource.iResource.GetString("DPCEXTaskType_IPConverters"),5},
            {Resource.iResource.GetString("DPCEXTaskType_PressureSensor"),6},
            {Resource.iResource.GetString("DPCEXTaskType_LoopIndicators"),7},
            {Resource.iResource.GetString("DPCEXTaskType_LoopSignalSource"),8},
            {Resource.iResource.GetString("DPCEXTaskType_SignalIsolator_Converters"),9},
            {Resource.iResource.GetString("DPCEXTaskType_LimitSwitches_Alarms"),10},
            {Resource.iResource.GetString("DPCEXTaskType_TemperatureIndicators_Recorders"),11},
            {Resource.iResource.GetString("DPCEXTaskType_TemperatureTransmitters"),12},
            {Resource.iResource.GetString("DPCEXTaskType_TemperatureNoSensor"),13},
            {Resource.iResource.GetString("DPCEXTaskType_TemperatureSwitches"),14},
            {Resource.iResource.GetString("DPC2TaskType_TemperatureTransmitterWithSensor"),19},
            {Resource.iResource.GetString("DPCEXTaskType_Delta_PressureFlowmeters"),15},
            {Resource.iResource.GetString("DPCEXTaskType_InstantaneousFlowmenters"),16},
            {Resource.iResource.GetString("DPCEXTaskType_FlowVolumeTotalizers"),17},
            {Resource.iResource.GetString("DPCEXTaskType_Techometers_VortexMeters"),18},

        };

        /// <summary>
        /// Values are APC2 enum members reached through the Types alias.
        /// </summary>
        public static Dictionary<string, Types.InstrumentCategory> dicAPCAInstruments = new Dictionary<string, Types.InstrumentCategory>
        {
            {Resource.iResource.GetString("Gauges"),Types.InstrumentCategory.PressureDialGauge},//"压力表仪表类"
            {Resource.iResource.GetString("DigitalGauges"),Types.InstrumentCategory.PressureDigitalGauge},//"数字表仪表类"
            {Resource.iResource.GetString("PressureTransmitters"),Types.InstrumentCategory.PressureTransmitter},//"压力变送器类"
            {Resource.iResource.GetString("PressureTransducer"),Types.InstrumentCategory.PressureTransducer},//"电子压力计/压力传感器类"
            {Resource.iResource.GetString("PressureSwitches"),Types.InstrumentCategory.PressureSwitch},//"压力开关类"
            {Resource.iResource.GetString("IPConverters"),Types.InstrumentCategory.IPConverter},//"I/P转换器类"
            {Resource.iResource.GetString("IIConverter"),Types.InstrumentCategory.IIConverter},
            {Resource.iResource.GetString("ElectricContactPressureGauge"),Types.InstrumentCategory.ElectricContactPressureGauge},//"电接点压力表类"
            {Resource.iResource.GetString("ValveOpeningMeter"),Types.InstrumentCategory.ValveOpeningMeter}//"阀位仪类"
        };

        /// <summary>
        /// The bare InstrumentCategory here is the HPCTask enum. Four keys share resource names
        /// with the APC table, so the same display text maps to a different enum depending on which
        /// table is used.
        /// </summary>
        public static Dictionary<string, Selbera.Comm.Devices.HPCTask.InstrumentCategory> dicHPCInstruments = new Dictionary<string, InstrumentCategory>
        {
            {Resource.iResource.GetString("Gauges"),InstrumentCategory.Gauge},//"压力表仪表类"
            {Resource.iResource.GetString("DigitalGauges"),InstrumentCategory.DigitalGauge},//"数字表仪表类"
            {Resource.iResource.GetString("Transmitters"),InstrumentCategory.PressureTransmitter},//"压力变送器类"
            {Resource.iResource.GetString("Switches"),InstrumentCategory.PressureSwitch},//"压力开关类"
            {Resource.iResource.GetString("IPConverters"),InstrumentCategory.IPConverter},//"I/P转换器类"
            {Resource.iResource.GetString("ValveOpeningMeter"),InstrumentCategory.ValveOpening}//"阀位仪类"
        };
    }
}
