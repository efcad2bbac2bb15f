/*
 * Groups a sensor's type name, ID, name, serial number, measuring range and a CRC16 string.
 * Base64Data holds a decoded TemperatureSensorInfo object rather than encoded text.
 */
using System;
using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using Selbera.Domain.Thermology;

namespace Selbera.Comm.Devices.LANTAFEN
{
    public class TemperatureSensorInfoData
    {
        public String TypeName { get; set; }
        public String ID { get; set; }
        public String Name { get; set; }
        public String SerialNumber { get; set; }
        public TemperatureSensorInfo Base64Data { get; set; }
        public TemperatureRange MeasureRange { get; set; }
        public String CRC16 { get; set; }  

        public TemperatureSensorInfoData()
        {

        }
    }
}
