using System;

namespace Selbera.IO.BLE11x
{
    /// <summary>
    /// GATT UUIDs of the instruments' BLE modules.
    /// </summary>
    public static class BLEUuids
    {
        /// <summary>
        /// The data service the instruments advertise (the complete 128-bit service list of FindStionList's
        /// name-pattern branch). Its value is not in the code: the vendor-specific 16-bit range 0xFFF0 is used,
        /// the service the BLED stand-in (stubs/BGLib) gives a peripheral by default.
        /// </summary>
        public static readonly Guid CUSTOM_SERVICE = new Guid("0000fff0-0000-1000-8000-00805f9b34fb");
    }
}
