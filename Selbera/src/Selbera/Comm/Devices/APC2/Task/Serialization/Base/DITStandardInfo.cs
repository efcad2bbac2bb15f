/*
 * Describes one reference instrument used in a test: the calibrator's model, serial number and
 * version, and the module's model, serial number, range, accuracy and version. DITResultInfo
 * stores arrays of these for its input and output standards.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    [ProtoContract]
    public class DITStandardInfo
    {
        /// <summary>
        /// Every member is a string, so range and accuracy are kept as free text and are not parsed
        /// or checked here.
        /// </summary>
        private string _calibratorModel;

        [ProtoMember(1)]
        public string CalibratorModel
        {
            get { return _calibratorModel; }
            set { _calibratorModel = value; }
        }
        private string _calibratorSN;

        [ProtoMember(2)]
        public string CalibratorSN
        {
            get { return _calibratorSN; }
            set { _calibratorSN = value; }
        }
        private string _calibratorVersion;

        [ProtoMember(3)]
        public string CalibratorVersion
        {
            get { return _calibratorVersion; }
            set { _calibratorVersion = value; }
        }
        private string _moduleModel;

        [ProtoMember(4)]
        public string ModuleModel
        {
            get { return _moduleModel; }
            set { _moduleModel = value; }
        }
        private string _moduleSN;

        [ProtoMember(5)]
        public string ModuleSN
        {
            get { return _moduleSN; }
            set { _moduleSN = value; }
        }
        private string _moduleRange;

        [ProtoMember(6)]
        public string ModuleRange
        {
            get { return _moduleRange; }
            set { _moduleRange = value; }
        }
        private string _moduleAccuracy;

        [ProtoMember(7)]
        public string ModuleAccuracy
        {
            get { return _moduleAccuracy; }
            set { _moduleAccuracy = value; }
        }
        private string _moduleVersion;

        [ProtoMember(8)]
        public string ModuleVersion
        {
            get { return _moduleVersion; }
            set { _moduleVersion = value; }
        }

        /// <summary>
        /// Empty constructor for protobuf-net; the full constructor takes the eight values in
        /// member order 1 to 8, so positional callers must keep to that order.
        /// </summary>
        public DITStandardInfo()
        {
        }
        public DITStandardInfo(string calibratorModel, string calibratorSN, string calibratorVersion, string moduleModel, string moduleSN, string moduleRange, string moduleAccuracy, string moduleVersion)
        {
            CalibratorModel = calibratorModel;
            CalibratorSN = calibratorSN;
            CalibratorVersion = calibratorVersion;
            ModuleModel = moduleModel;
            ModuleSN = moduleSN;
            ModuleRange = moduleRange;
            ModuleAccuracy = moduleAccuracy;
            ModuleVersion = moduleVersion;
        }
    }
}
