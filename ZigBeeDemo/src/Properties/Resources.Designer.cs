//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx (the form the resx designer generates).
//------------------------------------------------------------------------------

namespace ZigBeeDemo.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZigBeeDemo.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string ChannelIsConflick {
            get {
                return ResourceManager.GetString("ChannelIsConflick", resourceCulture);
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

        internal static string CustomUnit_Failed {
            get {
                return ResourceManager.GetString("CustomUnit_Failed", resourceCulture);
            }
        }

        internal static string CustomUnit_Invalid {
            get {
                return ResourceManager.GetString("CustomUnit_Invalid", resourceCulture);
            }
        }

        internal static string CustomUnit_Succeed {
            get {
                return ResourceManager.GetString("CustomUnit_Succeed", resourceCulture);
            }
        }

        internal static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }

        internal static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }

        internal static string ExportDataSucceed {
            get {
                return ResourceManager.GetString("ExportDataSucceed", resourceCulture);
            }
        }

        internal static string Export_Select_Tip {
            get {
                return ResourceManager.GetString("Export_Select_Tip", resourceCulture);
            }
        }

        internal static string FORM_LOG_REMOVEERRORLOGS_FAILED {
            get {
                return ResourceManager.GetString("FORM_LOG_REMOVEERRORLOGS_FAILED", resourceCulture);
            }
        }

        internal static string FORM_LOG_REMOVEERRORLOGS_SUCCESS {
            get {
                return ResourceManager.GetString("FORM_LOG_REMOVEERRORLOGS_SUCCESS", resourceCulture);
            }
        }

        internal static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }

        internal static string InstallDriver_DisableDriverSignature {
            get {
                return ResourceManager.GetString("InstallDriver_DisableDriverSignature", resourceCulture);
            }
        }

        internal static string InstallDriver_FailGetAddress {
            get {
                return ResourceManager.GetString("InstallDriver_FailGetAddress", resourceCulture);
            }
        }

        internal static string InstallDriver_FileNotFound {
            get {
                return ResourceManager.GetString("InstallDriver_FileNotFound", resourceCulture);
            }
        }

        internal static string InstallDriver_InstallFailed {
            get {
                return ResourceManager.GetString("InstallDriver_InstallFailed", resourceCulture);
            }
        }

        internal static string InstallDriver_InstallSuccessfully {
            get {
                return ResourceManager.GetString("InstallDriver_InstallSuccessfully", resourceCulture);
            }
        }

        internal static string InstallDriver_InstalledAlready {
            get {
                return ResourceManager.GetString("InstallDriver_InstalledAlready", resourceCulture);
            }
        }

        internal static string InstallDriver_Installing {
            get {
                return ResourceManager.GetString("InstallDriver_Installing", resourceCulture);
            }
        }

        internal static string InstallDriver_NoDeviceFound {
            get {
                return ResourceManager.GetString("InstallDriver_NoDeviceFound", resourceCulture);
            }
        }

        internal static string InstallDriver_OneDeviceFound {
            get {
                return ResourceManager.GetString("InstallDriver_OneDeviceFound", resourceCulture);
            }
        }

        internal static string InstallDriver_PlugIntoComputer {
            get {
                return ResourceManager.GetString("InstallDriver_PlugIntoComputer", resourceCulture);
            }
        }

        internal static string InstallDriver_ScanComplete {
            get {
                return ResourceManager.GetString("InstallDriver_ScanComplete", resourceCulture);
            }
        }

        internal static string InstallDriver_ScanHardware {
            get {
                return ResourceManager.GetString("InstallDriver_ScanHardware", resourceCulture);
            }
        }

        internal static string InstallDriver_SearchDriverFiles {
            get {
                return ResourceManager.GetString("InstallDriver_SearchDriverFiles", resourceCulture);
            }
        }

        internal static string InstallDriver_SearchingID {
            get {
                return ResourceManager.GetString("InstallDriver_SearchingID", resourceCulture);
            }
        }

        internal static string LOG_State_FULL {
            get {
                return ResourceManager.GetString("LOG_State_FULL", resourceCulture);
            }
        }

        internal static string LOG_State_OFF {
            get {
                return ResourceManager.GetString("LOG_State_OFF", resourceCulture);
            }
        }

        internal static string LOG_State_ON {
            get {
                return ResourceManager.GetString("LOG_State_ON", resourceCulture);
            }
        }

        internal static string MasterIsLost {
            get {
                return ResourceManager.GetString("MasterIsLost", resourceCulture);
            }
        }

        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }

        internal static string Message_Export_AnalysisAppointedDataFailed {
            get {
                return ResourceManager.GetString("Message_Export_AnalysisAppointedDataFailed", resourceCulture);
            }
        }

        internal static string Message_Export_AnalysisDataCountFailed {
            get {
                return ResourceManager.GetString("Message_Export_AnalysisDataCountFailed", resourceCulture);
            }
        }

        internal static string Message_Export_GetAppointedDataFailed {
            get {
                return ResourceManager.GetString("Message_Export_GetAppointedDataFailed", resourceCulture);
            }
        }

        internal static string Message_Export_GetDataCountFailed {
            get {
                return ResourceManager.GetString("Message_Export_GetDataCountFailed", resourceCulture);
            }
        }

        internal static string Message_Export_GetLogDataFailed {
            get {
                return ResourceManager.GetString("Message_Export_GetLogDataFailed", resourceCulture);
            }
        }

        internal static string Message_Export_LostDataPackage {
            get {
                return ResourceManager.GetString("Message_Export_LostDataPackage", resourceCulture);
            }
        }

        internal static string Message_Export_NoMaster {
            get {
                return ResourceManager.GetString("Message_Export_NoMaster", resourceCulture);
            }
        }

        internal static string Message_Export_StopLogFailed {
            get {
                return ResourceManager.GetString("Message_Export_StopLogFailed", resourceCulture);
            }
        }

        internal static string Message_Export_StopUploadFailed {
            get {
                return ResourceManager.GetString("Message_Export_StopUploadFailed", resourceCulture);
            }
        }

        internal static string Message_FailToFindMaster {
            get {
                return ResourceManager.GetString("Message_FailToFindMaster", resourceCulture);
            }
        }

        internal static string Message_LogDelete_Failed {
            get {
                return ResourceManager.GetString("Message_LogDelete_Failed", resourceCulture);
            }
        }

        internal static string Message_LogIntervalSetting_Failed {
            get {
                return ResourceManager.GetString("Message_LogIntervalSetting_Failed", resourceCulture);
            }
        }

        internal static string Message_LogStartStop_Failed {
            get {
                return ResourceManager.GetString("Message_LogStartStop_Failed", resourceCulture);
            }
        }

        internal static string Message_SearchWilressMeterDevice {
            get {
                return ResourceManager.GetString("Message_SearchWilressMeterDevice", resourceCulture);
            }
        }

        internal static string Message_SearchWirelessMaster {
            get {
                return ResourceManager.GetString("Message_SearchWirelessMaster", resourceCulture);
            }
        }

        internal static string Message_SettingChannel {
            get {
                return ResourceManager.GetString("Message_SettingChannel", resourceCulture);
            }
        }

        internal static string Message_Version_NotSupport {
            get {
                return ResourceManager.GetString("Message_Version_NotSupport", resourceCulture);
            }
        }

        internal static string NormalMode {
            get {
                return ResourceManager.GetString("NormalMode", resourceCulture);
            }
        }

        internal static string OpenFile {
            get {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }

        internal static string Password_Wrong {
            get {
                return ResourceManager.GetString("Password_Wrong", resourceCulture);
            }
        }

        internal static string PeakText {
            get {
                return ResourceManager.GetString("PeakText", resourceCulture);
            }
        }

        internal static string PowerDownMode {
            get {
                return ResourceManager.GetString("PowerDownMode", resourceCulture);
            }
        }

        internal static string PressureHeader {
            get {
                return ResourceManager.GetString("PressureHeader", resourceCulture);
            }
        }

        internal static string Program_MultiOpenPrompt {
            get {
                return ResourceManager.GetString("Program_MultiOpenPrompt", resourceCulture);
            }
        }

        internal static string Reading {
            get {
                return ResourceManager.GetString("Reading", resourceCulture);
            }
        }

        internal static string RefreshRateSetting_Succeed {
            get {
                return ResourceManager.GetString("RefreshRateSetting_Succeed", resourceCulture);
            }
        }

        internal static string SyncTime_Failed {
            get {
                return ResourceManager.GetString("SyncTime_Failed", resourceCulture);
            }
        }

        internal static string SyncTime_Succeed {
            get {
                return ResourceManager.GetString("SyncTime_Succeed", resourceCulture);
            }
        }

        internal static string TemperatureHeader {
            get {
                return ResourceManager.GetString("TemperatureHeader", resourceCulture);
            }
        }

        internal static string Updater_Missing {
            get {
                return ResourceManager.GetString("Updater_Missing", resourceCulture);
            }
        }

        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
