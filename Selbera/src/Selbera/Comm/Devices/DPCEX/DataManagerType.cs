// The kinds of file the DPCEX data manager keeps, written from their callers (006). The console's code
// names one kind under several names; each further name stands for the same kind. The numbers are those
// of the DPC2 data manager (Selbera.Comm.Devices.DPC2.DataManagerType).
namespace Selbera.Comm.Devices.DPCEX
{
    public enum DataManagerType
    {
        DataLogger = 0,
        LeakTest = 1,
        Snapshot = 2,
        PSVTestFile = 3,
        QuickTestRecord = 4,
        ATTTestFile = 5,

        Logger = DataLogger,
        Leak = LeakTest,
        LeakLog = LeakTest,
        Log = LeakTest,
        Snap = Snapshot,
        SnapShotManager = Snapshot,
        Data = Snapshot,
        PSV = PSVTestFile,
        QuickTest = QuickTestRecord,
        ATT = ATTTestFile
    }
}
