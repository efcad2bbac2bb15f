namespace Selbera.Comm.Devices.PCB.Task.Types
{
    /// <summary>
    /// Signal protocol of the transmitter; values are spaced by ten, so stored numbers must not be
    /// renumbered.
    /// </summary>
    public enum TransmitterType
    {
        Analog = 0,

        /// <summary>
        /// Hart
        /// </summary>
        HART = 10,

        /// <summary>
        /// Profibus PA
        /// </summary>
        PA = 20,

        /// <summary>
        /// Fieldbus Foundation
        /// </summary>
        FF = 30
    }
}
