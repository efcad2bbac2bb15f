namespace Selbera.Drivers.DriverInstaller
{
    /// <summary>The programs whose driver packages USBDriverInstaller knows.</summary>
    public enum TelveriaSoftwareName
    {
        /// <summary>Telveria Land (006 torlaRiaMain).</summary>
        ADTLand,
        PGC2
    }
}
