namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// The resource keys (torlaRia.Properties.Resources) of the captions the PCB console shows for an instrument's
    /// parameters; each constant is the key of the same name, handed to iResource.GetString.
    /// </summary>
    public static class StringEnum
    {
        public const string AnalogOutput = "AnalogOutput";
        public const string AnalogOutputAccuracy = "AnalogOutputAccuracy";
        public const string Automatic = "Automatic";
        public const string CalData = "CalData";
        public const string ColdEndCompensationType = "ColdEndCompensationType";
        public const string Deadband = "Deadband";
        public const string DueData = "DueData";
        public const string ElectricContact = "ElectricContact";
        public const string Enable = "Enable";
        public const string EnableAnalogOutput = "EnableAnalogOutput";
        public const string Fixed = "Fixed";
        public const string FixedCompensation = "FixedCompensation";
        public const string Input = "Input";
        public const string Name = "Name";
        public const string NormalClose = "NormalClose";
        public const string NormalOpen = "NormalOpen";
        public const string NotEnabled = "NotEnabled";
        public const string Output = "Output";
        public const string Range = "Range";
        public const string Resolution = "Resolution";
        public const string SN = "SN";
        public const string SetPoint = "SetPoint";
        public const string SetPointError = "SetPointError";
        public const string SetPointRange = "SetPointRange";
        public const string SwitchChannelType = "SwitchChannelType";
        public const string SwitchType = "SwitchType";
        public const string TheAccuracyOf = "TheAccuracyOf";
        public const string TheTransitionFunction = "TheTransitionFunction";
        public const string Tolerance = "Tolerance";
        public const string TransferFunction_Linear = "TransferFunction_Linear";
        public const string TransferFunction_SqRoot = "TransferFunction_SqRoot";
        public const string TypeOfThermalResistance = "TypeOfThermalResistance";
        public const string TypeOfThermocouple = "TypeOfThermocouple";
        public const string Wire = "Wire";
    }
}
