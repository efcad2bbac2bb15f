/*
 * Holds plain data objects for temperature-control work: a logging session record, calibration
 * correction data, calibration stage and state, a set of temperature readings, and accuracy-test
 * results. None of these classes carry protobuf-net attributes, so the ProtoBuf contracts
 * elsewhere in this namespace do not cover them. None contain logic beyond storing values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
using Selbera.Comm.Commander;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Stores one data-logging session's id, name, operator, note, start time, and the paths of its
    /// data file and image. Every value is kept exactly as passed, with no checks.
    /// </summary>
    public class TemControlDataLoggingInfo
    {
        public TemControlDataLoggingInfo() { }
        /// <summary>
        /// Inside this class the simple name Guid means the string property, so this assignment
        /// fills that property; System.Guid must be written out in full here.
        /// </summary>
        public TemControlDataLoggingInfo(string id, string name, string operatePerson, string note, DateTime startTime, string filePath, string imagePath)
        {
            Guid = id;
            Name = name;
            Operator = operatePerson;
            Note = note;
            StartTime = startTime;
            DataFilePath = filePath;
            DataImagePath = imagePath;
        }

        private string _guid;
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        private string _note;

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }
        private DateTime _startTime;

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private string _dataFilePath;

        public string DataFilePath
        {
            get { return _dataFilePath; }
            set { _dataFilePath = value; }
        }
        private string _dataImagePath;

        public string DataImagePath
        {
            get { return _dataImagePath; }
            set { _dataImagePath = value; }
        }
    }

    /// <summary>
    /// 修正/传递点的温度
    /// </summary>
    public class TemperatureCalibrationData
    {
        /// <summary>
        /// 轴向修正数据
        /// </summary>
        public AxialCalibrationData AxialCalibrationDataItem { get; set; }

        /// <summary>
        /// 仪表相对标准温度计修正的数据
        /// 将设定值，及对应的标准温度计的连续显示偏差值
        /// 在下发设定时进行叠加计算
        /// </summary>
        public ManufacturerTemperatureCalibrationData CorrectionData { get; set; }
    }

    /// <summary>
    /// Stage and state are enums, and the two counters are plain ints starting at 0; nothing here
    /// keeps them consistent with one another.
    /// </summary>
    public class TemperatureCalibrationState
    {
        /// <summary>
        /// 当前所处于的校准阶段状态
        /// </summary>
        public CalibrationStage CurrentCalibrationStage { get; set; }

        /// <summary>
        /// 校准状态
        /// </summary>
        public CalibrationState CurrentCalibrationState { get; set; }

        public int CurrentCalibrationNumber { get; set; }

        public int CurrentCalibrationSpot { get; set; }
    }

    /// <summary>
    /// 温度值集合
    /// </summary>
    public class TemperatureDataValue
    {
        /// <summary>
        /// 温度计上显示的温度值
        /// </summary>
        public Temperature CurrentTemperature { get; set; }

        /// <summary>
        /// 内部温度值
        /// </summary>
        public Temperature InsideTemperature { get; set; }

        /// <summary>
        /// 外部温度值
        /// </summary>
        public Temperature ExternalTemperature { get; set; }

        /// <summary>
        /// 外部和Port_CH1温度值之差
        /// </summary>
        public Temperature ExternalCH1TemperatureDifference { get; set; }

        /// <summary>
        /// 内部原始温度值
        /// </summary>
        public Temperature InsideOriginalTemperature { get; set; }

        /// <summary>
        /// 原始的电阻值
        /// </summary>
        public Domain.Electricity.Resistance OriginalResistanceValue { get; set; }

        /// <summary>
        /// 校准和内部显示值之差
        /// </summary>
        public Temperature TemperatureDifference { get; set; }

        /// <summary>
        /// 内部/外部TC差的转换值
        /// </summary>
        public Domain.Electricity.Voltage VoltageDifference { get; set; }
    }


    /// <summary>
    /// 温控仪精度测试数据
    /// </summary>
    public class TemperatureTestData
    {
        /// <summary>
        /// DataCount is set independently of DataList, so it need not match DataList.Count, and
        /// DataList is null until assigned.
        /// </summary>
        public int DataCount { get; set; }

        public List<TemperatureTestItem> DataList { get; set; }

    }

    /// <summary>
    /// Pairs a set point with the external-channel and reference-channel readings taken at it, all
    /// as bare doubles with no unit attached.
    /// </summary>
    public class TemperatureTestItem
    {
        /// <summary>
        /// 设定值
        /// </summary>
        public double SetPoint { get; set; }

        /// <summary>
        /// 外部通道温度（待测温度计温度）
        /// </summary>
        public double EXTTemperatureValue { get; set; }

        /// <summary>
        /// 参考通道温度（标准温度计温度）
        /// </summary>
        public double ReferenceTemperatureValue { get; set; }
    }
}
