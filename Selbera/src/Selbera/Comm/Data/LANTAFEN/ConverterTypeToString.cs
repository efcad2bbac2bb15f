using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data.ETF;
using Selbera.Comm.Data.SE;
using Selbera.Comm.Data.SW;
using Selbera.Comm.Data.TF;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// Several application types map to "SE" in DicTypeToString, so that map cannot be inverted.
    /// The collection initializers call Add, so a duplicate key throws during type initialization.
    /// </summary>
    public class ConverterTypeToString
    {
        /// <summary>
        /// Mapping from the application type to Excel header string
        /// </summary>
        public static Dictionary<ApplicationTypes, string> DicTypeToString = new Dictionary<ApplicationTypes, string>()
        {
            {ApplicationTypes.SpaceTemperatureFieldTest,"ETF" },//Space Temperature Field Test
            {ApplicationTypes.Switch,"SW" },//Switch
            { ApplicationTypes.TemperatureField,"TF" },//Temperature Field Test
            {ApplicationTypes.SPRT,"SE" },//Sensor
            {ApplicationTypes.RTD,"SE" },//Sensor
            {ApplicationTypes.TC,"SE" },//Sensor
            {ApplicationTypes.StandardTC,"SE" },
            {ApplicationTypes.Thermistor,"SE" },//Sensor
            {ApplicationTypes.Transmitter,"SE" }
        };

        /// <summary>
        /// Application Type and Data Type Mapping Table
        /// </summary>
        public static Dictionary<ApplicationTypes, Type> DicAppTypeToDataType = new Dictionary<ApplicationTypes, Type>() {
            {ApplicationTypes.SpaceTemperatureFieldTest,typeof(PBDataSaveModel_ETF) },//Space Temperature Field Test
             {ApplicationTypes.Switch,typeof(PBDataSaveModel_SW) },//Switch
             {ApplicationTypes.Transmitter,typeof(PBDataSaveModel_SE) },
            {ApplicationTypes.TemperatureField,typeof(PBDataSaveModel_TF) },//Temperature Field Test
            {ApplicationTypes.Sensor,typeof(PBDataSaveModel_SE) },//Sensor
       { ApplicationTypes.SPRT,typeof(PBDataSaveModel_SE) },//Sensor
            {ApplicationTypes.RTD,typeof(PBDataSaveModel_SE) },//Sensor
            {ApplicationTypes.TC,typeof(PBDataSaveModel_SE) },//Sensor
                        { ApplicationTypes.StandardTC,typeof(PBDataSaveModel_SE) },//Sensor
            {ApplicationTypes.Thermistor,typeof(PBDataSaveModel_SE) }//Sensor
        };
    }
}
