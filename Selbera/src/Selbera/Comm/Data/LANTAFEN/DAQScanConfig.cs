/*
 * Holds scan settings as a count and an NPLC mode. The parameterless constructor leaves them at 0
 * and NPLCType.Fast, and the two-argument constructor sets both with no range checks.
 */
namespace Selbera.Comm.Data.LANTAFEN
{
    public class DAQScanConfig
    {
        private int _Count = 0;

        private NPLCType _NPLC = NPLCType.Fast;

        public int Count { get => _Count; set => _Count = value; }

        public NPLCType NPLC { get => _NPLC; set => _NPLC = value; }

        public DAQScanConfig()
        {

        }

        public DAQScanConfig(int count, NPLCType nplc)
        {
            Count = count;
            NPLC = nplc;
        }
    }
}
