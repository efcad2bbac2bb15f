namespace torlaRia.Properties {
    using System;
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torlaRia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AbsoluteError {
            get {
                return ResourceManager.GetString("AbsoluteError", resourceCulture);
            }
        }

        internal static string ActionPoint {
            get {
                return ResourceManager.GetString("ActionPoint", resourceCulture);
            }
        }

        internal static string ActualCount {
            get {
                return ResourceManager.GetString("ActualCount", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Add {
            get {
                object obj = ResourceManager.GetObject("Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Addd {
            get {
                object obj = ResourceManager.GetObject("Addd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string AlarmUpperLower {
            get {
                return ResourceManager.GetString("AlarmUpperLower", resourceCulture);
            }
        }

        internal static string AmbientTemperature {
            get {
                return ResourceManager.GetString("AmbientTemperature", resourceCulture);
            }
        }

        internal static string AnalogOutput {
            get {
                return ResourceManager.GetString("AnalogOutput", resourceCulture);
            }
        }

        internal static string AnalogOutputAccuracy {
            get {
                return ResourceManager.GetString("AnalogOutputAccuracy", resourceCulture);
            }
        }

        internal static string AneroidBarometer {
            get {
                return ResourceManager.GetString("AneroidBarometer", resourceCulture);
            }
        }

        internal static string AsFound {
            get {
                return ResourceManager.GetString("AsFound", resourceCulture);
            }
        }

        internal static string AsLeft {
            get {
                return ResourceManager.GetString("AsLeft", resourceCulture);
            }
        }

        internal static string ATCNeedHighVersion {
            get {
                return ResourceManager.GetString("ATCNeedHighVersion", resourceCulture);
            }
        }

        internal static string Atmosphere {
            get {
                return ResourceManager.GetString("Atmosphere", resourceCulture);
            }
        }

        internal static string Automatic {
            get {
                return ResourceManager.GetString("Automatic", resourceCulture);
            }
        }

        internal static string AveValue {
            get {
                return ResourceManager.GetString("AveValue", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap B_click {
            get {
                object obj = ResourceManager.GetObject("B_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap B_click1 {
            get {
                object obj = ResourceManager.GetObject("B_click1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap B_click11 {
            get {
                object obj = ResourceManager.GetObject("B_click11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap B_on {
            get {
                object obj = ResourceManager.GetObject("B_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap B_on1 {
            get {
                object obj = ResourceManager.GetObject("B_on1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap B_on11 {
            get {
                object obj = ResourceManager.GetObject("B_on11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BarometricAltimeter {
            get {
                return ResourceManager.GetString("BarometricAltimeter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap bgBule {
            get {
                object obj = ResourceManager.GetObject("bgBule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BimetallicThermometer {
            get {
                return ResourceManager.GetString("BimetallicThermometer", resourceCulture);
            }
        }

        internal static string BLESupportDevice {
            get {
                return ResourceManager.GetString("BLESupportDevice", resourceCulture);
            }
        }

        internal static string bpAccuracy {
            get {
                return ResourceManager.GetString("bpAccuracy", resourceCulture);
            }
        }

        internal static string bpCycles {
            get {
                return ResourceManager.GetString("bpCycles", resourceCulture);
            }
        }

        internal static string bpDate {
            get {
                return ResourceManager.GetString("bpDate", resourceCulture);
            }
        }

        internal static string bpDeadband {
            get {
                return ResourceManager.GetString("bpDeadband", resourceCulture);
            }
        }

        internal static string bpHumidity {
            get {
                return ResourceManager.GetString("bpHumidity", resourceCulture);
            }
        }

        internal static string bpMaxDeadband {
            get {
                return ResourceManager.GetString("bpMaxDeadband", resourceCulture);
            }
        }

        internal static string bpMaxDeadbandError {
            get {
                return ResourceManager.GetString("bpMaxDeadbandError", resourceCulture);
            }
        }

        internal static string bpMaxHysteresisError {
            get {
                return ResourceManager.GetString("bpMaxHysteresisError", resourceCulture);
            }
        }

        internal static string bpMaxIndicatorError {
            get {
                return ResourceManager.GetString("bpMaxIndicatorError", resourceCulture);
            }
        }

        internal static string bpMaxRepeatabilityError {
            get {
                return ResourceManager.GetString("bpMaxRepeatabilityError", resourceCulture);
            }
        }

        internal static string bpMaxSetPointError {
            get {
                return ResourceManager.GetString("bpMaxSetPointError", resourceCulture);
            }
        }

        internal static string bpMeasure {
            get {
                return ResourceManager.GetString("bpMeasure", resourceCulture);
            }
        }

        internal static string bpPressureType {
            get {
                return ResourceManager.GetString("bpPressureType", resourceCulture);
            }
        }

        internal static string bpRang {
            get {
                return ResourceManager.GetString("bpRang", resourceCulture);
            }
        }

        internal static string bpResolution {
            get {
                return ResourceManager.GetString("bpResolution", resourceCulture);
            }
        }

        internal static string bpSetPoint {
            get {
                return ResourceManager.GetString("bpSetPoint", resourceCulture);
            }
        }

        internal static string bpStrokeMode {
            get {
                return ResourceManager.GetString("bpStrokeMode", resourceCulture);
            }
        }

        internal static string bpTempCoef {
            get {
                return ResourceManager.GetString("bpTempCoef", resourceCulture);
            }
        }

        internal static string bpTemperature {
            get {
                return ResourceManager.GetString("bpTemperature", resourceCulture);
            }
        }

        internal static string bpTolerance {
            get {
                return ResourceManager.GetString("bpTolerance", resourceCulture);
            }
        }

        internal static string bpTransferFcn {
            get {
                return ResourceManager.GetString("bpTransferFcn", resourceCulture);
            }
        }

        internal static string bpTripPoint {
            get {
                return ResourceManager.GetString("bpTripPoint", resourceCulture);
            }
        }

        internal static string bpTripType {
            get {
                return ResourceManager.GetString("bpTripType", resourceCulture);
            }
        }

        internal static string CalData {
            get {
                return ResourceManager.GetString("CalData", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CancelZero {
            get {
                object obj = ResourceManager.GetObject("CancelZero", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CDIdealOutputDown {
            get {
                return ResourceManager.GetString("CDIdealOutputDown", resourceCulture);
            }
        }

        internal static string CDIdealOutputUp {
            get {
                return ResourceManager.GetString("CDIdealOutputUp", resourceCulture);
            }
        }

        internal static string CDIndicatorDown {
            get {
                return ResourceManager.GetString("CDIndicatorDown", resourceCulture);
            }
        }

        internal static string CDIndicatorUp {
            get {
                return ResourceManager.GetString("CDIndicatorUp", resourceCulture);
            }
        }

        internal static string CDStandardDown {
            get {
                return ResourceManager.GetString("CDStandardDown", resourceCulture);
            }
        }

        internal static string CDStandardUp {
            get {
                return ResourceManager.GetString("CDStandardUp", resourceCulture);
            }
        }

        internal static string CDTappedDown {
            get {
                return ResourceManager.GetString("CDTappedDown", resourceCulture);
            }
        }

        internal static string CDTappedUp {
            get {
                return ResourceManager.GetString("CDTappedUp", resourceCulture);
            }
        }

        internal static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }

        internal static string ChartView_ChartHeader {
            get {
                return ResourceManager.GetString("ChartView_ChartHeader", resourceCulture);
            }
        }

        internal static string ChartView_ChartMultiHeader {
            get {
                return ResourceManager.GetString("ChartView_ChartMultiHeader", resourceCulture);
            }
        }

        internal static string ChartView_DataCounts {
            get {
                return ResourceManager.GetString("ChartView_DataCounts", resourceCulture);
            }
        }

        internal static string ChartView_DateTime {
            get {
                return ResourceManager.GetString("ChartView_DateTime", resourceCulture);
            }
        }

        internal static string ChartView_Export {
            get {
                return ResourceManager.GetString("ChartView_Export", resourceCulture);
            }
        }

        internal static string ChartView_ExportAll {
            get {
                return ResourceManager.GetString("ChartView_ExportAll", resourceCulture);
            }
        }

        internal static string ChartView_HorizontialTitle {
            get {
                return ResourceManager.GetString("ChartView_HorizontialTitle", resourceCulture);
            }
        }

        internal static string ChartView_Interval {
            get {
                return ResourceManager.GetString("ChartView_Interval", resourceCulture);
            }
        }

        internal static string ChartView_Title {
            get {
                return ResourceManager.GetString("ChartView_Title", resourceCulture);
            }
        }

        internal static string ChartView_Unit {
            get {
                return ResourceManager.GetString("ChartView_Unit", resourceCulture);
            }
        }

        internal static string ChooseOneUUTTypeAtLeast {
            get {
                return ResourceManager.GetString("ChooseOneUUTTypeAtLeast", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ClearPeak {
            get {
                object obj = ResourceManager.GetObject("ClearPeak", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        internal static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }

        internal static string ClosedValue {
            get {
                return ResourceManager.GetString("ClosedValue", resourceCulture);
            }
        }

        internal static string ColdEndCompensationType {
            get {
                return ResourceManager.GetString("ColdEndCompensationType", resourceCulture);
            }
        }

        internal static string Common_Retry {
            get {
                return ResourceManager.GetString("Common_Retry", resourceCulture);
            }
        }

        internal static string ConfirmDeletion {
            get {
                return ResourceManager.GetString("ConfirmDeletion", resourceCulture);
            }
        }

        internal static string ConpletedDataExportPictures {
            get {
                return ResourceManager.GetString("ConpletedDataExportPictures", resourceCulture);
            }
        }

        internal static string CreateBLEConnect {
            get {
                return ResourceManager.GetString("CreateBLEConnect", resourceCulture);
            }
        }

        internal static string CreateDate {
            get {
                return ResourceManager.GetString("CreateDate", resourceCulture);
            }
        }

        internal static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }

        internal static string CustomName {
            get {
                return ResourceManager.GetString("CustomName", resourceCulture);
            }
        }

        internal static string CycleIndex {
            get {
                return ResourceManager.GetString("CycleIndex", resourceCulture);
            }
        }

        internal static string Cycles {
            get {
                return ResourceManager.GetString("Cycles", resourceCulture);
            }
        }

        internal static string DataLogFunction_Available {
            get {
                return ResourceManager.GetString("DataLogFunction_Available", resourceCulture);
            }
        }

        internal static string DataLogFunction_Unvailable {
            get {
                return ResourceManager.GetString("DataLogFunction_Unvailable", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DataLogging {
            get {
                object obj = ResourceManager.GetObject("DataLogging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Deadband {
            get {
                return ResourceManager.GetString("Deadband", resourceCulture);
            }
        }

        internal static string DeadbandError {
            get {
                return ResourceManager.GetString("DeadbandError", resourceCulture);
            }
        }

        internal static string DeadZone {
            get {
                return ResourceManager.GetString("DeadZone", resourceCulture);
            }
        }

        internal static string Decimals {
            get {
                return ResourceManager.GetString("Decimals", resourceCulture);
            }
        }

        internal static string DeleteFailed {
            get {
                return ResourceManager.GetString("DeleteFailed", resourceCulture);
            }
        }

        internal static string DeleteSuccess {
            get {
                return ResourceManager.GetString("DeleteSuccess", resourceCulture);
            }
        }

        internal static string DetailedData {
            get {
                return ResourceManager.GetString("DetailedData", resourceCulture);
            }
        }

        internal static string DetailedValue {
            get {
                return ResourceManager.GetString("DetailedValue", resourceCulture);
            }
        }

        internal static string DifferentialGap {
            get {
                return ResourceManager.GetString("DifferentialGap", resourceCulture);
            }
        }

        internal static string DifferentialGapError {
            get {
                return ResourceManager.GetString("DifferentialGapError", resourceCulture);
            }
        }

        internal static string DigitalBarometer {
            get {
                return ResourceManager.GetString("DigitalBarometer", resourceCulture);
            }
        }

        internal static string DigitalGauges {
            get {
                return ResourceManager.GetString("DigitalGauges", resourceCulture);
            }
        }

        internal static string DigitalThermometer {
            get {
                return ResourceManager.GetString("DigitalThermometer", resourceCulture);
            }
        }

        internal static string Disconnect {
            get {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }

        internal static string DisplayPassword {
            get {
                return ResourceManager.GetString("DisplayPassword", resourceCulture);
            }
        }

        internal static string DoubleContactSwitch {
            get {
                return ResourceManager.GetString("DoubleContactSwitch", resourceCulture);
            }
        }

        internal static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }

        internal static string DownloadingData {
            get {
                return ResourceManager.GetString("DownloadingData", resourceCulture);
            }
        }

        internal static string DPC2TaskType_Delta_Pressure_Flowmeters {
            get {
                return ResourceManager.GetString("DPC2TaskType_Delta_Pressure_Flowmeters", resourceCulture);
            }
        }

        internal static string DPC2TaskType_FlowVolumeTotalizers {
            get {
                return ResourceManager.GetString("DPC2TaskType_FlowVolumeTotalizers", resourceCulture);
            }
        }

        internal static string DPC2TaskType_InstantaneousFlowmeter {
            get {
                return ResourceManager.GetString("DPC2TaskType_InstantaneousFlowmeter", resourceCulture);
            }
        }

        internal static string DPC2TaskType_IPConverter {
            get {
                return ResourceManager.GetString("DPC2TaskType_IPConverter", resourceCulture);
            }
        }

        internal static string DPC2TaskType_LimitSwitches {
            get {
                return ResourceManager.GetString("DPC2TaskType_LimitSwitches", resourceCulture);
            }
        }

        internal static string DPC2TaskType_LoopIndicators {
            get {
                return ResourceManager.GetString("DPC2TaskType_LoopIndicators", resourceCulture);
            }
        }

        internal static string DPC2TaskType_LoopSignalSource {
            get {
                return ResourceManager.GetString("DPC2TaskType_LoopSignalSource", resourceCulture);
            }
        }

        internal static string DPC2TaskType_PressureDialGauge {
            get {
                return ResourceManager.GetString("DPC2TaskType_PressureDialGauge", resourceCulture);
            }
        }

        internal static string DPC2TaskType_PressureDigitalGauge {
            get {
                return ResourceManager.GetString("DPC2TaskType_PressureDigitalGauge", resourceCulture);
            }
        }

        internal static string DPC2TaskType_PressureSensor {
            get {
                return ResourceManager.GetString("DPC2TaskType_PressureSensor", resourceCulture);
            }
        }

        internal static string DPC2TaskType_PressureSwitch {
            get {
                return ResourceManager.GetString("DPC2TaskType_PressureSwitch", resourceCulture);
            }
        }

        internal static string DPC2TaskType_PressureTransimtter {
            get {
                return ResourceManager.GetString("DPC2TaskType_PressureTransimtter", resourceCulture);
            }
        }

        internal static string DPC2TaskType_SignalIsolator_Converter {
            get {
                return ResourceManager.GetString("DPC2TaskType_SignalIsolator_Converter", resourceCulture);
            }
        }

        internal static string DPC2TaskType_Tachometers_VortexMeters {
            get {
                return ResourceManager.GetString("DPC2TaskType_Tachometers_VortexMeters", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureIndicator {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureIndicator", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureIndicatorWithSensor {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureIndicatorWithSensor", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureSwitch {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureSwitch", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureSwitchWithSensor {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureSwitchWithSensor", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureTransmitter {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureTransmitter", resourceCulture);
            }
        }

        internal static string DPC2TaskType_TemperatureTransmitterWithSensor {
            get {
                return ResourceManager.GetString("DPC2TaskType_TemperatureTransmitterWithSensor", resourceCulture);
            }
        }

        internal static string DPC2TaskType_ValvePositioner {
            get {
                return ResourceManager.GetString("DPC2TaskType_ValvePositioner", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DPCEX_PGC {
            get {
                object obj = ResourceManager.GetObject("DPCEX_PGC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DPCEX_PTR {
            get {
                object obj = ResourceManager.GetObject("DPCEX_PTR", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DPCEXTaskType_Delta_PressureFlowmeters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_Delta_PressureFlowmeters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_FlowVolumeTotalizers {
            get {
                return ResourceManager.GetString("DPCEXTaskType_FlowVolumeTotalizers", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_InstantaneousFlowmenters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_InstantaneousFlowmenters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_IPConverters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_IPConverters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_LimitSwitches_Alarms {
            get {
                return ResourceManager.GetString("DPCEXTaskType_LimitSwitches_Alarms", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_LoopIndicators {
            get {
                return ResourceManager.GetString("DPCEXTaskType_LoopIndicators", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_LoopSignalSource {
            get {
                return ResourceManager.GetString("DPCEXTaskType_LoopSignalSource", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_PressureDialGauge {
            get {
                return ResourceManager.GetString("DPCEXTaskType_PressureDialGauge", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_PressureDigitalGauge {
            get {
                return ResourceManager.GetString("DPCEXTaskType_PressureDigitalGauge", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_PressureSensor {
            get {
                return ResourceManager.GetString("DPCEXTaskType_PressureSensor", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_PressureSwitches {
            get {
                return ResourceManager.GetString("DPCEXTaskType_PressureSwitches", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_PressureTransmitters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_PressureTransmitters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_SignalIsolator_Converters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_SignalIsolator_Converters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_Techometers_VortexMeters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_Techometers_VortexMeters", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_TemperatureIndicators_Recorders {
            get {
                return ResourceManager.GetString("DPCEXTaskType_TemperatureIndicators_Recorders", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_TemperatureNoSensor {
            get {
                return ResourceManager.GetString("DPCEXTaskType_TemperatureNoSensor", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_TemperatureSwitches {
            get {
                return ResourceManager.GetString("DPCEXTaskType_TemperatureSwitches", resourceCulture);
            }
        }

        internal static string DPCEXTaskType_TemperatureTransmitters {
            get {
                return ResourceManager.GetString("DPCEXTaskType_TemperatureTransmitters", resourceCulture);
            }
        }

        internal static string DPFlowmeter {
            get {
                return ResourceManager.GetString("DPFlowmeter", resourceCulture);
            }
        }

        internal static string DueData {
            get {
                return ResourceManager.GetString("DueData", resourceCulture);
            }
        }

        internal static string ElectricalContactData {
            get {
                return ResourceManager.GetString("ElectricalContactData", resourceCulture);
            }
        }

        internal static string ElectricContact {
            get {
                return ResourceManager.GetString("ElectricContact", resourceCulture);
            }
        }

        internal static string ElectricContactPressureGauge {
            get {
                return ResourceManager.GetString("ElectricContactPressureGauge", resourceCulture);
            }
        }

        internal static string Electricity {
            get {
                return ResourceManager.GetString("Electricity", resourceCulture);
            }
        }

        internal static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }

        internal static string EnableAnalogOutput {
            get {
                return ResourceManager.GetString("EnableAnalogOutput", resourceCulture);
            }
        }

        internal static string EndP {
            get {
                return ResourceManager.GetString("EndP", resourceCulture);
            }
        }

        internal static string EndPTime {
            get {
                return ResourceManager.GetString("EndPTime", resourceCulture);
            }
        }

        internal static string EndT {
            get {
                return ResourceManager.GetString("EndT", resourceCulture);
            }
        }

        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string ExecuteTime {
            get {
                return ResourceManager.GetString("ExecuteTime", resourceCulture);
            }
        }

        internal static string Exit_Software_With_Updater_Running {
            get {
                return ResourceManager.GetString("Exit_Software_With_Updater_Running", resourceCulture);
            }
        }

        internal static string ExpiratoryPoint {
            get {
                return ResourceManager.GetString("ExpiratoryPoint", resourceCulture);
            }
        }

        internal static string Export_AskCheck {
            get {
                return ResourceManager.GetString("Export_AskCheck", resourceCulture);
            }
        }

        internal static string ExportAll_End {
            get {
                return ResourceManager.GetString("ExportAll_End", resourceCulture);
            }
        }

        internal static string ExportAll_Information {
            get {
                return ResourceManager.GetString("ExportAll_Information", resourceCulture);
            }
        }

        internal static string ExportAll_Start {
            get {
                return ResourceManager.GetString("ExportAll_Start", resourceCulture);
            }
        }

        internal static string ExportAll_Successfully {
            get {
                return ResourceManager.GetString("ExportAll_Successfully", resourceCulture);
            }
        }

        internal static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }

        internal static string ExportFailed {
            get {
                return ResourceManager.GetString("ExportFailed", resourceCulture);
            }
        }

        internal static string Exporting {
            get {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }

        internal static string ExpTime {
            get {
                return ResourceManager.GetString("ExpTime", resourceCulture);
            }
        }

        internal static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", resourceCulture);
            }
        }

        internal static string FilledSystemThermometer {
            get {
                return ResourceManager.GetString("FilledSystemThermometer", resourceCulture);
            }
        }

        internal static string FirmwareVersion {
            get {
                return ResourceManager.GetString("FirmwareVersion", resourceCulture);
            }
        }

        internal static string FirstOrder {
            get {
                return ResourceManager.GetString("FirstOrder", resourceCulture);
            }
        }

        internal static string Fixed {
            get {
                return ResourceManager.GetString("Fixed", resourceCulture);
            }
        }

        internal static string FixedCompensation {
            get {
                return ResourceManager.GetString("FixedCompensation", resourceCulture);
            }
        }

        internal static string FlowIntegrator {
            get {
                return ResourceManager.GetString("FlowIntegrator", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Folder_add {
            get {
                object obj = ResourceManager.GetObject("Folder_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap font_type_3_icon {
            get {
                object obj = ResourceManager.GetObject("font_type_3_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Form_DevieManage {
            get {
                return ResourceManager.GetString("Form_DevieManage", resourceCulture);
            }
        }

        internal static string FORM_LOG_REMOVEERRORLOGS_FAILED {
            get {
                return ResourceManager.GetString("FORM_LOG_REMOVEERRORLOGS_FAILED", resourceCulture);
            }
        }

        internal static string FORM_LOG_REMOVEERRORLOGS_QUESTION {
            get {
                return ResourceManager.GetString("FORM_LOG_REMOVEERRORLOGS_QUESTION", resourceCulture);
            }
        }

        internal static string FORM_LOG_REMOVEERRORLOGS_SUCCESS {
            get {
                return ResourceManager.GetString("FORM_LOG_REMOVEERRORLOGS_SUCCESS", resourceCulture);
            }
        }

        internal static string FullIPAndPort {
            get {
                return ResourceManager.GetString("FullIPAndPort", resourceCulture);
            }
        }

        internal static string Gauges {
            get {
                return ResourceManager.GetString("Gauges", resourceCulture);
            }
        }

        internal static string GeneralTemperatureSwitch {
            get {
                return ResourceManager.GetString("GeneralTemperatureSwitch", resourceCulture);
            }
        }

        internal static string GeneralTemperatureTransmitter {
            get {
                return ResourceManager.GetString("GeneralTemperatureTransmitter", resourceCulture);
            }
        }

        internal static string GeneratingReport {
            get {
                return ResourceManager.GetString("GeneratingReport", resourceCulture);
            }
        }

        internal static string GICycle {
            get {
                return ResourceManager.GetString("GICycle", resourceCulture);
            }
        }

        internal static string GIHumidity {
            get {
                return ResourceManager.GetString("GIHumidity", resourceCulture);
            }
        }

        internal static string GIIsKnock {
            get {
                return ResourceManager.GetString("GIIsKnock", resourceCulture);
            }
        }

        internal static string GIPressureForm {
            get {
                return ResourceManager.GetString("GIPressureForm", resourceCulture);
            }
        }

        internal static string GIPressureRange {
            get {
                return ResourceManager.GetString("GIPressureRange", resourceCulture);
            }
        }

        internal static string GIResolution {
            get {
                return ResourceManager.GetString("GIResolution", resourceCulture);
            }
        }

        internal static string GIStrokeMode_Oneway {
            get {
                return ResourceManager.GetString("GIStrokeMode_Oneway", resourceCulture);
            }
        }

        internal static string GIStrokeMode_Twoway {
            get {
                return ResourceManager.GetString("GIStrokeMode_Twoway", resourceCulture);
            }
        }

        internal static string GITemperature {
            get {
                return ResourceManager.GetString("GITemperature", resourceCulture);
            }
        }

        internal static string GITime {
            get {
                return ResourceManager.GetString("GITime", resourceCulture);
            }
        }

        internal static string GIVeractity {
            get {
                return ResourceManager.GetString("GIVeractity", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Hourglass {
            get {
                object obj = ResourceManager.GetObject("Hourglass", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Humidity {
            get {
                return ResourceManager.GetString("Humidity", resourceCulture);
            }
        }

        internal static string Hysteresis {
            get {
                return ResourceManager.GetString("Hysteresis", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iTelveria601 {
            get {
                object obj = ResourceManager.GetObject("iTelveria601", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iTelveria680A {
            get {
                object obj = ResourceManager.GetObject("iTelveria680A", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iTelveria680P {
            get {
                object obj = ResourceManager.GetObject("iTelveria680P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iAPC {
            get {
                object obj = ResourceManager.GetObject("iAPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iAPC2 {
            get {
                object obj = ResourceManager.GetObject("iAPC2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iATC {
            get {
                object obj = ResourceManager.GetObject("iATC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDDT {
            get {
                object obj = ResourceManager.GetObject("iDDT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IdealOutput {
            get {
                return ResourceManager.GetString("IdealOutput", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iDPC {
            get {
                object obj = ResourceManager.GetObject("iDPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPC2 {
            get {
                object obj = ResourceManager.GetObject("iDPC2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPCEX {
            get {
                object obj = ResourceManager.GetObject("iDPCEX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPG2 {
            get {
                object obj = ResourceManager.GetObject("iDPG2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPG3 {
            get {
                object obj = ResourceManager.GetObject("iDPG3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPG4 {
            get {
                object obj = ResourceManager.GetObject("iDPG4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPGRefresh {
            get {
                object obj = ResourceManager.GetObject("iDPGRefresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iDPSEX {
            get {
                object obj = ResourceManager.GetObject("iDPSEX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iHPC {
            get {
                object obj = ResourceManager.GetObject("iHPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IIConverter {
            get {
                return ResourceManager.GetString("IIConverter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iLPC {
            get {
                object obj = ResourceManager.GetObject("iLPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Image_icon {
            get {
                object obj = ResourceManager.GetObject("Image_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ImportFailed {
            get {
                return ResourceManager.GetString("ImportFailed", resourceCulture);
            }
        }

        internal static string ImportSuccessful {
            get {
                return ResourceManager.GetString("ImportSuccessful", resourceCulture);
            }
        }

        internal static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }

        internal static string Indicator {
            get {
                return ResourceManager.GetString("Indicator", resourceCulture);
            }
        }

        internal static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }

        internal static string InputStandard {
            get {
                return ResourceManager.GetString("InputStandard", resourceCulture);
            }
        }

        internal static string InspiratoryPoint {
            get {
                return ResourceManager.GetString("InspiratoryPoint", resourceCulture);
            }
        }

        internal static string InstantaneousFlowmeter {
            get {
                return ResourceManager.GetString("InstantaneousFlowmeter", resourceCulture);
            }
        }

        internal static string Instrumentlow {
            get {
                return ResourceManager.GetString("Instrumentlow", resourceCulture);
            }
        }

        internal static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iPCalibrator {
            get {
                object obj = ResourceManager.GetObject("iPCalibrator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iPCB {
            get {
                object obj = ResourceManager.GetObject("iPCB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iPCBS {
            get {
                object obj = ResourceManager.GetObject("iPCBS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IPConverters {
            get {
                return ResourceManager.GetString("IPConverters", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap iPGauge {
            get {
                object obj = ResourceManager.GetObject("iPGauge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iPGC2 {
            get {
                object obj = ResourceManager.GetObject("iPGC2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iPGC2_S {
            get {
                object obj = ResourceManager.GetObject("iPGC2_S", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iLANTAFEN {
            get {
                object obj = ResourceManager.GetObject("iLANTAFEN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iWMD {
            get {
                object obj = ResourceManager.GetObject("iWMD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iXPC {
            get {
                object obj = ResourceManager.GetObject("iXPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LampOFF {
            get {
                object obj = ResourceManager.GetObject("LampOFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LampON {
            get {
                object obj = ResourceManager.GetObject("LampON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LeakAge {
            get {
                return ResourceManager.GetString("LeakAge", resourceCulture);
            }
        }

        internal static string LeakRate {
            get {
                return ResourceManager.GetString("LeakRate", resourceCulture);
            }
        }

        internal static string LeakTest {
            get {
                return ResourceManager.GetString("LeakTest", resourceCulture);
            }
        }

        internal static string LeakValue {
            get {
                return ResourceManager.GetString("LeakValue", resourceCulture);
            }
        }

        internal static string LimitSwitch {
            get {
                return ResourceManager.GetString("LimitSwitch", resourceCulture);
            }
        }

        internal static string LiquidInGlassThermometer {
            get {
                return ResourceManager.GetString("LiquidInGlassThermometer", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Load {
            get {
                object obj = ResourceManager.GetObject("Load", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Load24 {
            get {
                object obj = ResourceManager.GetObject("Load24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Loaded_icon {
            get {
                object obj = ResourceManager.GetObject("Loaded_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap loading {
            get {
                object obj = ResourceManager.GetObject("loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }

        internal static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LockOFF {
            get {
                object obj = ResourceManager.GetObject("LockOFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LockON {
            get {
                object obj = ResourceManager.GetObject("LockON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LogData_Delete_Failed {
            get {
                return ResourceManager.GetString("LogData_Delete_Failed", resourceCulture);
            }
        }

        internal static string LogData_Delete_Succeed {
            get {
                return ResourceManager.GetString("LogData_Delete_Succeed", resourceCulture);
            }
        }

        internal static string LogSpan {
            get {
                return ResourceManager.GetString("LogSpan", resourceCulture);
            }
        }

        internal static string LogState_FULL {
            get {
                return ResourceManager.GetString("LogState_FULL", resourceCulture);
            }
        }

        internal static string LogState_OFF {
            get {
                return ResourceManager.GetString("LogState_OFF", resourceCulture);
            }
        }

        internal static string LogState_ON {
            get {
                return ResourceManager.GetString("LogState_ON", resourceCulture);
            }
        }

        internal static string LogTime {
            get {
                return ResourceManager.GetString("LogTime", resourceCulture);
            }
        }

        internal static string LoopDisplayer {
            get {
                return ResourceManager.GetString("LoopDisplayer", resourceCulture);
            }
        }

        internal static string LoopTransmitter {
            get {
                return ResourceManager.GetString("LoopTransmitter", resourceCulture);
            }
        }

        internal static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        internal static string MaxDeadband {
            get {
                return ResourceManager.GetString("MaxDeadband", resourceCulture);
            }
        }

        internal static string MaxError {
            get {
                return ResourceManager.GetString("MaxError", resourceCulture);
            }
        }

        internal static string MaxHysteresis {
            get {
                return ResourceManager.GetString("MaxHysteresis", resourceCulture);
            }
        }

        internal static string MaxP {
            get {
                return ResourceManager.GetString("MaxP", resourceCulture);
            }
        }

        internal static string MaxPTime {
            get {
                return ResourceManager.GetString("MaxPTime", resourceCulture);
            }
        }

        internal static string MaxT {
            get {
                return ResourceManager.GetString("MaxT", resourceCulture);
            }
        }

        internal static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }

        internal static string MercuryBarometer {
            get {
                return ResourceManager.GetString("MercuryBarometer", resourceCulture);
            }
        }

        internal static string Message_Error {
            get {
                return ResourceManager.GetString("Message_Error", resourceCulture);
            }
        }

        internal static string Message_Failed {
            get {
                return ResourceManager.GetString("Message_Failed", resourceCulture);
            }
        }

        internal static string MESSAGE_I_DIRECTORY_CLEAR {
            get {
                return ResourceManager.GetString("MESSAGE_I_DIRECTORY_CLEAR", resourceCulture);
            }
        }

        internal static string MESSAGE_I_DIRECTORY_CLEAR_FAILED {
            get {
                return ResourceManager.GetString("MESSAGE_I_DIRECTORY_CLEAR_FAILED", resourceCulture);
            }
        }

        internal static string MESSAGE_I_DIRECTORY_CLEAR_SUCCEEDED {
            get {
                return ResourceManager.GetString("MESSAGE_I_DIRECTORY_CLEAR_SUCCEEDED", resourceCulture);
            }
        }

        internal static string MESSAGE_I_DIRECTORY_INVALID {
            get {
                return ResourceManager.GetString("MESSAGE_I_DIRECTORY_INVALID", resourceCulture);
            }
        }

        internal static string MESSAGE_I_DIRECTORY_SELECT {
            get {
                return ResourceManager.GetString("MESSAGE_I_DIRECTORY_SELECT", resourceCulture);
            }
        }

        internal static string Message_Info {
            get {
                return ResourceManager.GetString("Message_Info", resourceCulture);
            }
        }

        internal static string Message_ReadingSettings {
            get {
                return ResourceManager.GetString("Message_ReadingSettings", resourceCulture);
            }
        }

        internal static string Message_ReadingTasks {
            get {
                return ResourceManager.GetString("Message_ReadingTasks", resourceCulture);
            }
        }

        internal static string Message_SavingSettings {
            get {
                return ResourceManager.GetString("Message_SavingSettings", resourceCulture);
            }
        }

        internal static string Message_Successful {
            get {
                return ResourceManager.GetString("Message_Successful", resourceCulture);
            }
        }

        internal static string Message_Version_Need_Upgrade {
            get {
                return ResourceManager.GetString("Message_Version_Need_Upgrade", resourceCulture);
            }
        }

        internal static string Message_Warning {
            get {
                return ResourceManager.GetString("Message_Warning", resourceCulture);
            }
        }

        internal static string MinDeadband {
            get {
                return ResourceManager.GetString("MinDeadband", resourceCulture);
            }
        }

        internal static string MinP {
            get {
                return ResourceManager.GetString("MinP", resourceCulture);
            }
        }

        internal static string MinPTime {
            get {
                return ResourceManager.GetString("MinPTime", resourceCulture);
            }
        }

        internal static string MinT {
            get {
                return ResourceManager.GetString("MinT", resourceCulture);
            }
        }

        internal static string MinValue {
            get {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Misc_Download_icon {
            get {
                object obj = ResourceManager.GetObject("Misc_Download_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }

        internal static string MSG_NOTINTALLEXCEL {
            get {
                return ResourceManager.GetString("MSG_NOTINTALLEXCEL", resourceCulture);
            }
        }

        internal static string MSG_OFFICENEEDPDF {
            get {
                return ResourceManager.GetString("MSG_OFFICENEEDPDF", resourceCulture);
            }
        }

        internal static string MSG_OFFICETOLOW {
            get {
                return ResourceManager.GetString("MSG_OFFICETOLOW", resourceCulture);
            }
        }

        internal static string MSGClearTaskClass {
            get {
                return ResourceManager.GetString("MSGClearTaskClass", resourceCulture);
            }
        }

        internal static string MSGConnectionError {
            get {
                return ResourceManager.GetString("MSGConnectionError", resourceCulture);
            }
        }

        internal static string MSGDeleteAllSnapshotFailed {
            get {
                return ResourceManager.GetString("MSGDeleteAllSnapshotFailed", resourceCulture);
            }
        }

        internal static string MSGDeleteAllTasks {
            get {
                return ResourceManager.GetString("MSGDeleteAllTasks", resourceCulture);
            }
        }

        internal static string MSGDeleteLogger {
            get {
                return ResourceManager.GetString("MSGDeleteLogger", resourceCulture);
            }
        }

        internal static string MSGDeleteLoggerAll {
            get {
                return ResourceManager.GetString("MSGDeleteLoggerAll", resourceCulture);
            }
        }

        internal static string MSGDeleteResult {
            get {
                return ResourceManager.GetString("MSGDeleteResult", resourceCulture);
            }
        }

        internal static string MSGDeleteSnapshotFailed {
            get {
                return ResourceManager.GetString("MSGDeleteSnapshotFailed", resourceCulture);
            }
        }

        internal static string MSGDeleteTaskInstrument {
            get {
                return ResourceManager.GetString("MSGDeleteTaskInstrument", resourceCulture);
            }
        }

        internal static string MSGDeleteTasks {
            get {
                return ResourceManager.GetString("MSGDeleteTasks", resourceCulture);
            }
        }

        internal static string MSGGetDataBreak {
            get {
                return ResourceManager.GetString("MSGGetDataBreak", resourceCulture);
            }
        }

        internal static string MSGGetDataFailed {
            get {
                return ResourceManager.GetString("MSGGetDataFailed", resourceCulture);
            }
        }

        internal static string MSGLogError {
            get {
                return ResourceManager.GetString("MSGLogError", resourceCulture);
            }
        }

        internal static string MSGLoggerReading {
            get {
                return ResourceManager.GetString("MSGLoggerReading", resourceCulture);
            }
        }

        internal static string MSGObtaingCalibratorFailed {
            get {
                return ResourceManager.GetString("MSGObtaingCalibratorFailed", resourceCulture);
            }
        }

        internal static string MSGObtainingTaskError {
            get {
                return ResourceManager.GetString("MSGObtainingTaskError", resourceCulture);
            }
        }

        internal static string MSGQueryDeleteAllSnapshots {
            get {
                return ResourceManager.GetString("MSGQueryDeleteAllSnapshots", resourceCulture);
            }
        }

        internal static string MSGQueryDeleteAllTask {
            get {
                return ResourceManager.GetString("MSGQueryDeleteAllTask", resourceCulture);
            }
        }

        internal static string MSGQueryRestartApplication {
            get {
                return ResourceManager.GetString("MSGQueryRestartApplication", resourceCulture);
            }
        }

        internal static string MSGReadTaskError {
            get {
                return ResourceManager.GetString("MSGReadTaskError", resourceCulture);
            }
        }

        internal static string MSGRefreshLoggerError {
            get {
                return ResourceManager.GetString("MSGRefreshLoggerError", resourceCulture);
            }
        }

        internal static string MSGTaskDeleteFailed {
            get {
                return ResourceManager.GetString("MSGTaskDeleteFailed", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string No_ {
            get {
                return ResourceManager.GetString("No.", resourceCulture);
            }
        }

        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        internal static string NoQualifiedDataWasFound {
            get {
                return ResourceManager.GetString("NoQualifiedDataWasFound", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Noresponse {
            get {
                object obj = ResourceManager.GetObject("Noresponse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NormalClose {
            get {
                return ResourceManager.GetString("NormalClose", resourceCulture);
            }
        }

        internal static string NormalOpen {
            get {
                return ResourceManager.GetString("NormalOpen", resourceCulture);
            }
        }

        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }

        internal static string NotEnabled {
            get {
                return ResourceManager.GetString("NotEnabled", resourceCulture);
            }
        }

        internal static string NotFindBLED {
            get {
                return ResourceManager.GetString("NotFindBLED", resourceCulture);
            }
        }

        internal static string NotTappedValue {
            get {
                return ResourceManager.GetString("NotTappedValue", resourceCulture);
            }
        }

        internal static string OneWay {
            get {
                return ResourceManager.GetString("OneWay", resourceCulture);
            }
        }

        internal static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }

        internal static string OpenedValue {
            get {
                return ResourceManager.GetString("OpenedValue", resourceCulture);
            }
        }

        internal static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }

        internal static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }

        internal static string OutputStandard {
            get {
                return ResourceManager.GetString("OutputStandard", resourceCulture);
            }
        }

        internal static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }

        internal static string Password_Not_Correct {
            get {
                return ResourceManager.GetString("Password_Not_Correct", resourceCulture);
            }
        }

        internal static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }

        internal static string PleaseSelectTheDataToDelete {
            get {
                return ResourceManager.GetString("PleaseSelectTheDataToDelete", resourceCulture);
            }
        }

        internal static string PleaseSelectTheDataToExport {
            get {
                return ResourceManager.GetString("PleaseSelectTheDataToExport", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Powerpoint32x32 {
            get {
                object obj = ResourceManager.GetObject("Powerpoint32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }

        internal static string PressureForm_A {
            get {
                return ResourceManager.GetString("PressureForm_A", resourceCulture);
            }
        }

        internal static string PressureForm_D {
            get {
                return ResourceManager.GetString("PressureForm_D", resourceCulture);
            }
        }

        internal static string PressureForm_G {
            get {
                return ResourceManager.GetString("PressureForm_G", resourceCulture);
            }
        }

        internal static string PressureGauge {
            get {
                return ResourceManager.GetString("PressureGauge", resourceCulture);
            }
        }

        internal static string PressureSensor {
            get {
                return ResourceManager.GetString("PressureSensor", resourceCulture);
            }
        }

        internal static string PressureSpan {
            get {
                return ResourceManager.GetString("PressureSpan", resourceCulture);
            }
        }

        internal static string PressureSwitches {
            get {
                return ResourceManager.GetString("PressureSwitches", resourceCulture);
            }
        }

        internal static string PressureTransducer {
            get {
                return ResourceManager.GetString("PressureTransducer", resourceCulture);
            }
        }

        internal static string PressureTransmitters {
            get {
                return ResourceManager.GetString("PressureTransmitters", resourceCulture);
            }
        }

        internal static string Program_MultiOpenPrompt {
            get {
                return ResourceManager.GetString("Program_MultiOpenPrompt", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap progressbar {
            get {
                object obj = ResourceManager.GetObject("progressbar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Pulse {
            get {
                return ResourceManager.GetString("Pulse", resourceCulture);
            }
        }

        internal static string QueryTimeError {
            get {
                return ResourceManager.GetString("QueryTimeError", resourceCulture);
            }
        }

        internal static string QuickTestType_PressureGuage {
            get {
                return ResourceManager.GetString("QuickTestType_PressureGuage", resourceCulture);
            }
        }

        internal static string QuickTestType_PressureSwitch {
            get {
                return ResourceManager.GetString("QuickTestType_PressureSwitch", resourceCulture);
            }
        }

        internal static string QuickTestType_PressureTransmitterHART {
            get {
                return ResourceManager.GetString("QuickTestType_PressureTransmitterHART", resourceCulture);
            }
        }

        internal static string QuickTestType_PressureTransmittermA {
            get {
                return ResourceManager.GetString("QuickTestType_PressureTransmittermA", resourceCulture);
            }
        }

        internal static string QuickTestType_PressureTransmitterV {
            get {
                return ResourceManager.GetString("QuickTestType_PressureTransmitterV", resourceCulture);
            }
        }

        internal static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }

        internal static string Reading {
            get {
                return ResourceManager.GetString("Reading", resourceCulture);
            }
        }

        internal static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }

        internal static string RecordingTime {
            get {
                return ResourceManager.GetString("RecordingTime", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Refreshing {
            get {
                return ResourceManager.GetString("Refreshing", resourceCulture);
            }
        }

        internal static string Remote {
            get {
                return ResourceManager.GetString("Remote", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Remove {
            get {
                object obj = ResourceManager.GetObject("Remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Repeatability {
            get {
                return ResourceManager.GetString("Repeatability", resourceCulture);
            }
        }

        internal static string Repetitive {
            get {
                return ResourceManager.GetString("Repetitive", resourceCulture);
            }
        }

        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }

        internal static string ResetPoint {
            get {
                return ResourceManager.GetString("ResetPoint", resourceCulture);
            }
        }

        internal static string Resolution {
            get {
                return ResourceManager.GetString("Resolution", resourceCulture);
            }
        }

        internal static string RoundTrip {
            get {
                return ResourceManager.GetString("RoundTrip", resourceCulture);
            }
        }

        internal static string RTD {
            get {
                return ResourceManager.GetString("RTD", resourceCulture);
            }
        }

        internal static string RTDDialGaugeThermometer {
            get {
                return ResourceManager.GetString("RTDDialGaugeThermometer", resourceCulture);
            }
        }

        internal static string Samples {
            get {
                return ResourceManager.GetString("Samples", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ScanBLEDevice {
            get {
                return ResourceManager.GetString("ScanBLEDevice", resourceCulture);
            }
        }

        internal static string Sensor {
            get {
                return ResourceManager.GetString("Sensor", resourceCulture);
            }
        }

        internal static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }

        internal static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }

        internal static string SetPoint {
            get {
                return ResourceManager.GetString("SetPoint", resourceCulture);
            }
        }

        internal static string SetPointDeviation {
            get {
                return ResourceManager.GetString("SetPointDeviation", resourceCulture);
            }
        }

        internal static string SetPointError {
            get {
                return ResourceManager.GetString("SetPointError", resourceCulture);
            }
        }

        internal static string SetPointRange {
            get {
                return ResourceManager.GetString("SetPointRange", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Setting {
            get {
                object obj = ResourceManager.GetObject("Setting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string SignalIsolator {
            get {
                return ResourceManager.GetString("SignalIsolator", resourceCulture);
            }
        }

        internal static string SingleTrip {
            get {
                return ResourceManager.GetString("SingleTrip", resourceCulture);
            }
        }

        internal static string SN {
            get {
                return ResourceManager.GetString("SN", resourceCulture);
            }
        }

        internal static string SpaceTemperatureFieldTest {
            get {
                return ResourceManager.GetString("SpaceTemperatureFieldTest", resourceCulture);
            }
        }

        internal static string SpaceTemperatureFieldTest1 {
            get {
                return ResourceManager.GetString("SpaceTemperatureFieldTest1", resourceCulture);
            }
        }

        internal static string SpanError {
            get {
                return ResourceManager.GetString("SpanError", resourceCulture);
            }
        }

        internal static string SPRT {
            get {
                return ResourceManager.GetString("SPRT", resourceCulture);
            }
        }

        internal static string StandardTC {
            get {
                return ResourceManager.GetString("StandardTC", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Start {
            get {
                object obj = ResourceManager.GetObject("Start", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string StartP {
            get {
                return ResourceManager.GetString("StartP", resourceCulture);
            }
        }

        internal static string StartPTime {
            get {
                return ResourceManager.GetString("StartPTime", resourceCulture);
            }
        }

        internal static string StartT {
            get {
                return ResourceManager.GetString("StartT", resourceCulture);
            }
        }

        internal static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stoped_icon {
            get {
                object obj = ResourceManager.GetObject("Stoped_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string SurfaceThermometer {
            get {
                return ResourceManager.GetString("SurfaceThermometer", resourceCulture);
            }
        }

        internal static string Switch {
            get {
                return ResourceManager.GetString("Switch", resourceCulture);
            }
        }

        internal static string Switch_Dry {
            get {
                return ResourceManager.GetString("Switch_Dry", resourceCulture);
            }
        }

        internal static string Switch_High {
            get {
                return ResourceManager.GetString("Switch_High", resourceCulture);
            }
        }

        internal static string Switch_Low {
            get {
                return ResourceManager.GetString("Switch_Low", resourceCulture);
            }
        }

        internal static string Switch_Normal {
            get {
                return ResourceManager.GetString("Switch_Normal", resourceCulture);
            }
        }

        internal static string Switch_NPN {
            get {
                return ResourceManager.GetString("Switch_NPN", resourceCulture);
            }
        }

        internal static string Switch_PNP {
            get {
                return ResourceManager.GetString("Switch_PNP", resourceCulture);
            }
        }

        internal static string Switch_V {
            get {
                return ResourceManager.GetString("Switch_V", resourceCulture);
            }
        }

        internal static string Switch_Wet {
            get {
                return ResourceManager.GetString("Switch_Wet", resourceCulture);
            }
        }

        internal static string SwitchChannelType {
            get {
                return ResourceManager.GetString("SwitchChannelType", resourceCulture);
            }
        }

        internal static string Switches {
            get {
                return ResourceManager.GetString("Switches", resourceCulture);
            }
        }

        internal static string SwitchType {
            get {
                return ResourceManager.GetString("SwitchType", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap System_Security_OFF_24 {
            get {
                object obj = ResourceManager.GetObject("System_Security_OFF_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap System_Security_ON_24 {
            get {
                object obj = ResourceManager.GetObject("System_Security_ON_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string TappedChanges {
            get {
                return ResourceManager.GetString("TappedChanges", resourceCulture);
            }
        }

        internal static string TappedValue {
            get {
                return ResourceManager.GetString("TappedValue", resourceCulture);
            }
        }

        internal static string Tapping_Disable {
            get {
                return ResourceManager.GetString("Tapping_Disable", resourceCulture);
            }
        }

        internal static string Tapping_Enable {
            get {
                return ResourceManager.GetString("Tapping_Enable", resourceCulture);
            }
        }

        internal static string TappingDown {
            get {
                return ResourceManager.GetString("TappingDown", resourceCulture);
            }
        }

        internal static string TappingTolerance {
            get {
                return ResourceManager.GetString("TappingTolerance", resourceCulture);
            }
        }

        internal static string TappingUp {
            get {
                return ResourceManager.GetString("TappingUp", resourceCulture);
            }
        }

        internal static string Tare {
            get {
                return ResourceManager.GetString("Tare", resourceCulture);
            }
        }

        internal static string TaskCategory {
            get {
                return ResourceManager.GetString("TaskCategory", resourceCulture);
            }
        }

        internal static string TaskContainsLeastOneRecord {
            get {
                return ResourceManager.GetString("TaskContainsLeastOneRecord", resourceCulture);
            }
        }

        internal static string TaskHeader_Error {
            get {
                return ResourceManager.GetString("TaskHeader_Error", resourceCulture);
            }
        }

        internal static string TaskHeader_Indicator {
            get {
                return ResourceManager.GetString("TaskHeader_Indicator", resourceCulture);
            }
        }

        internal static string TaskHeader_Standard {
            get {
                return ResourceManager.GetString("TaskHeader_Standard", resourceCulture);
            }
        }

        internal static string TC {
            get {
                return ResourceManager.GetString("TC", resourceCulture);
            }
        }

        internal static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }

        internal static string TemperatureController {
            get {
                return ResourceManager.GetString("TemperatureController", resourceCulture);
            }
        }

        internal static string TemperatureField {
            get {
                return ResourceManager.GetString("TemperatureField", resourceCulture);
            }
        }

        internal static string TemperatureIndicator {
            get {
                return ResourceManager.GetString("TemperatureIndicator", resourceCulture);
            }
        }

        internal static string TemperatureNoSensor {
            get {
                return ResourceManager.GetString("TemperatureNoSensor", resourceCulture);
            }
        }

        internal static string TemperatureSwitch {
            get {
                return ResourceManager.GetString("TemperatureSwitch", resourceCulture);
            }
        }

        internal static string TemperatureSwitchWithSensor {
            get {
                return ResourceManager.GetString("TemperatureSwitchWithSensor", resourceCulture);
            }
        }

        internal static string TemperatureTransmitter {
            get {
                return ResourceManager.GetString("TemperatureTransmitter", resourceCulture);
            }
        }

        internal static string TemperatureTransmitterWithSensor {
            get {
                return ResourceManager.GetString("TemperatureTransmitterWithSensor", resourceCulture);
            }
        }

        internal static string TestResultOfElectricContact {
            get {
                return ResourceManager.GetString("TestResultOfElectricContact", resourceCulture);
            }
        }

        internal static string TestTimeSeconds {
            get {
                return ResourceManager.GetString("TestTimeSeconds", resourceCulture);
            }
        }

        internal static string TheAccuracyOf {
            get {
                return ResourceManager.GetString("TheAccuracyOf", resourceCulture);
            }
        }

        internal static string Thermistor {
            get {
                return ResourceManager.GetString("Thermistor", resourceCulture);
            }
        }

        internal static string ThermometersForTransformerWindings {
            get {
                return ResourceManager.GetString("ThermometersForTransformerWindings", resourceCulture);
            }
        }

        internal static string TheTransitionFunction {
            get {
                return ResourceManager.GetString("TheTransitionFunction", resourceCulture);
            }
        }

        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        internal static string Tolerance {
            get {
                return ResourceManager.GetString("Tolerance", resourceCulture);
            }
        }

        internal static string TransferFunction {
            get {
                return ResourceManager.GetString("TransferFunction", resourceCulture);
            }
        }

        internal static string TransferFunction_Linear {
            get {
                return ResourceManager.GetString("TransferFunction_Linear", resourceCulture);
            }
        }

        internal static string TransferFunction_SqRoot {
            get {
                return ResourceManager.GetString("TransferFunction_SqRoot", resourceCulture);
            }
        }

        internal static string TransferFunction_Square {
            get {
                return ResourceManager.GetString("TransferFunction_Square", resourceCulture);
            }
        }

        internal static string Transmitter {
            get {
                return ResourceManager.GetString("Transmitter", resourceCulture);
            }
        }

        internal static string Transmitters {
            get {
                return ResourceManager.GetString("Transmitters", resourceCulture);
            }
        }

        internal static string Trip {
            get {
                return ResourceManager.GetString("Trip", resourceCulture);
            }
        }

        internal static string TXTExportOYO {
            get {
                return ResourceManager.GetString("TXTExportOYO", resourceCulture);
            }
        }

        internal static string TypeOfThermalResistance {
            get {
                return ResourceManager.GetString("TypeOfThermalResistance", resourceCulture);
            }
        }

        internal static string TypeOfThermocouple {
            get {
                return ResourceManager.GetString("TypeOfThermocouple", resourceCulture);
            }
        }

        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        internal static string Unkown {
            get {
                return ResourceManager.GetString("Unkown", resourceCulture);
            }
        }

        internal static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }

        internal static string Update_Software_Not_Exist {
            get {
                return ResourceManager.GetString("Update_Software_Not_Exist", resourceCulture);
            }
        }

        internal static string UpdateDate {
            get {
                return ResourceManager.GetString("UpdateDate", resourceCulture);
            }
        }

        internal static string ValidIPAndPort {
            get {
                return ResourceManager.GetString("ValidIPAndPort", resourceCulture);
            }
        }

        internal static string ValueTestResults {
            get {
                return ResourceManager.GetString("ValueTestResults", resourceCulture);
            }
        }

        internal static string ValveOpeningMeter {
            get {
                return ResourceManager.GetString("ValveOpeningMeter", resourceCulture);
            }
        }

        internal static string ValvePositioner {
            get {
                return ResourceManager.GetString("ValvePositioner", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Verify {
            get {
                object obj = ResourceManager.GetObject("Verify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }

        internal static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }

        internal static string VortexFlowmeter {
            get {
                return ResourceManager.GetString("VortexFlowmeter", resourceCulture);
            }
        }

        internal static string WaitTimeSeconds {
            get {
                return ResourceManager.GetString("WaitTimeSeconds", resourceCulture);
            }
        }

        internal static string Wire {
            get {
                return ResourceManager.GetString("Wire", resourceCulture);
            }
        }

        internal static string XLH {
            get {
                return ResourceManager.GetString("XLH", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap zero {
            get {
                object obj = ResourceManager.GetObject("zero", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ZeroError {
            get {
                return ResourceManager.GetString("ZeroError", resourceCulture);
            }
        }
        
        internal static string 샘플 {
            get {
                return ResourceManager.GetString("샘플", resourceCulture);
            }
        }
    }
}
