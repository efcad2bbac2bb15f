using System;
using System.Collections.Generic;
using ProtoBuf;
using Selbera.Domain;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Cold-junction compensation of a thermocouple channel; sent and read by name. The board is
    /// never sent manufacturerMeasurement (PCBBase turns it into manufacturerConfigure).
    /// </summary>
    public enum CJCType
    {
        Auto,
        Fixed,
        External,
        manufacturerConfigure,
        manufacturerMeasurement
    }

    /// <summary>
    /// State of the external (side-plate) reference sensor: reply "online,smart,enabled" (1/0 each).
    /// </summary>
    public class ExternalSensorState
    {
        public bool Online { get; set; }
        public bool IsSmart { get; set; }
        public bool Enable { get; set; }
    }

    /// <summary>
    /// The manufacturer's electrical calibration of one test item: its unit, the calibration points
    /// with their standard values, and the calibration date.
    /// </summary>
    public class ManufacturerElectricityCalibrationData
    {
        public ManufacturerElectricityCalibrationData()
        {
            StandardCalibrations = new List<StandardCalibration>();
            NowProjectUnit = Unit.unknown;
        }

        public TestProjectCode ProjectID { get; set; }
        public Unit NowProjectUnit { get; set; }
        public int CalibrationCount { get; set; }
        public List<StandardCalibration> StandardCalibrations { get; set; }
        public DateTime Date { get; set; }

        /// <summary>Adds one calibration point per text (invariant culture).</summary>
        public void AddRange(string[] points)
        {
            foreach (string point in points)
            {
                double value;
                Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(point, out value);
                StandardCalibrations.Add(new StandardCalibration() { point = value });
            }
            CalibrationCount = StandardCalibrations.Count;
        }

        /// <summary>Gives the points added by AddRange their values, in order.</summary>
        public void AddValueRange(string[] values)
        {
            for (int i = 0; i < values.Length && i < StandardCalibrations.Count; i++)
            {
                double value;
                Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(values[i], out value);
                StandardCalibrations[i].value = value;
            }
        }
    }

    /// <summary>
    /// The manufacturer's temperature calibration: unit, points with their standard values, date.
    /// </summary>
    public class ManufacturerTemperatureCalibrationData
    {
        public ManufacturerTemperatureCalibrationData()
        {
            StandardCalibrations = new List<StandardCalibration>();
            NowProjectUnit = Unit.unknown;
        }

        public Unit NowProjectUnit { get; set; }
        public int CalibrationCount { get; set; }
        public List<StandardCalibration> StandardCalibrations { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Readings of the high/low temperature controller (MEASure:PV?/SV?) and of the board channels.
    /// </summary>
    public class MEASureData
    {
        public double lwst { get; set; }
        public double upst { get; set; }
        public double temppr { get; set; }
        public double airpr { get; set; }
        public double mc { get; set; }
        public string PCPressureUnit { get; set; }
        public double ControlBoard { get; set; }
        public double ChannelA { get; set; }
        public double ChannelB { get; set; }
        public double ExternalPRT { get; set; }
    }

    /// <summary>
    /// One segment of a thermocouple polynomial (EMF to temperature or back): its validity range and
    /// its coefficients.
    /// </summary>
    [ProtoContract]
    public class PolynomSegment
    {
        [ProtoMember(1)]
        public double Lower { get; set; }
        [ProtoMember(2)]
        public double Upper { get; set; }
        [ProtoMember(3, OverwriteList = true)]
        public List<double> Coefficients { get; set; }
    }

    /// <summary>
    /// A sensor of the device's sensor library as the header and certificate queries list it.
    /// </summary>
    public class Sensor
    {
        public int SensorId { get; set; }
        public string SensorName { get; set; }
        public string SensorSN { get; set; }
        public string SensorType { get; set; }
        public int SensorSmart { get; set; }
        public string SensorBase64 { get; set; }
        public string SensorCRC16 { get; set; }
        public string TypeName { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public bool IsSmart { get; set; }
        public TemperatureSensorInfo Base64Data { get; set; }
        public string CRC16 { get; set; }
        public TemperatureRange MeasureRange { get; set; }
    }

    public partial class ChannelData
    {
        /// <summary>
        /// One channel block "pvUnitId,pv,svUnitId,sv,tv,extra1,extra2" (unit ids as numbers; a
        /// field that does not parse stays empty).
        /// </summary>
        public static ChannelData Parse(string[] fields)
        {
            ChannelData data = new ChannelData();
            double value;
            int id;
            data.PVUnit = fields.Length > 0 && int.TryParse(fields[0], out id) ? Unit.Parse(id) : Unit.unknown;
            if (fields.Length > 1 && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[1], out value)) data.PV = value;
            data.SVUnit = fields.Length > 2 && int.TryParse(fields[2], out id) ? Unit.Parse(id) : Unit.unknown;
            if (fields.Length > 3 && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3], out value)) data.SV = value;
            if (fields.Length > 4 && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[4], out value)) data.TV = value;
            if (fields.Length > 5 && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[5], out value)) data.Extra1 = value;
            if (fields.Length > 6 && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[6], out value)) data.Extra2 = value;
            return data;
        }
    }

    /// <summary>
    /// The text CAL2PT RESULT sends: "unitId,count,points...,values...,day,month,year,temp,height,kh"
    /// (the layout the CAL2PT readers of PCBBase.CommandElectricityCalibration parse).
    /// </summary>
    public static class CalibrationCalculationHelper
    {
        public static string ElectricityCalibrationDataToString(CalibrationElectricityData data)
        {
            List<string> fields = new List<string>();
            fields.Add(data.NowProjectUnit.StringId);
            fields.Add(data.StandardCalibrations.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));
            foreach (StandardCalibration item in data.StandardCalibrations)
                fields.Add(Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(item.point));
            foreach (StandardCalibration item in data.StandardCalibrations)
                fields.Add(Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(item.value));
            fields.Add(data.Date.Day.ToString(System.Globalization.CultureInfo.InvariantCulture));
            fields.Add(data.Date.Month.ToString(System.Globalization.CultureInfo.InvariantCulture));
            fields.Add(data.Date.Year.ToString(System.Globalization.CultureInfo.InvariantCulture));
            fields.Add(Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(data.Temp));
            fields.Add(Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(data.OptHeight));
            fields.Add(Selbera.Comm.Data.Common.iAnalyzer.DoubleToICString(data.Kh));
            return string.Join(",", fields);
        }
    }

    // The thermistor and ITS sensors of the sensor library. TemperatureSensorInfo names them in its
    // ProtoInclude list; nothing reads members of their own.
    [ProtoContract]
    public class NTCSensor : TemperatureSensorInfo
    {
    }

    [ProtoContract]
    public class NTC_SH1Sensor : TemperatureSensorInfo
    {
    }

    [ProtoContract]
    public class NTC_SH2Sensor : TemperatureSensorInfo
    {
    }

    [ProtoContract]
    public class PTCSensor : TemperatureSensorInfo
    {
    }

    [ProtoContract]
    public class ITS_SR5Sensor : TemperatureSensorInfo
    {
    }
}
