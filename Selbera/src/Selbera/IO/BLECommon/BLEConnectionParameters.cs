namespace Selbera.IO.BLECommon
{
    /// <summary>
    /// Raw connection values are kept in link-layer units; the derived properties convert them to
    /// milliseconds.
    /// </summary>
    public class BLEConnectionParameters
    {
        public int Interval { get; set; }

        public int SupervisionTimeout { get; set; }

        public int SlaveLatency { get; set; }

        public double IntervalTime
        {
            get
            {
                // Each interval unit is 1.25 ms, so an Interval of 24 gives 30 ms.
                return Interval * 1.25;
            }
        }

        public double SupervisionTimeoutTime
        {
            get
            {
                // Each supervision timeout unit is 10 ms, so a SupervisionTimeout of 24 gives 240 ms.
                return SupervisionTimeout * 10;
            }
        }
    }
}
