// The kinds of file the DPC2/DDT data manager keeps, written from their callers (006). The console's code
// names one kind under several names; each further name stands for the same kind. The number is what the
// data-manager commands send (stubs/devices/README.md, section DPC2).
namespace Selbera.Comm.Devices.DPC2
{
    public enum DataManagerType
    {
        DataLoggerData = 0,
        LeakData = 1,
        SnapshotData = 2,
        PSVTestData = 3,
        TaskData = 6,
        TipsData = 7,

        DataLogger = DataLoggerData,
        DATALOGGER = DataLoggerData,
        DataLoggerDataManager = DataLoggerData,
        LEAKTEST = LeakData,
        LeakTradeFile = LeakData,
        LeakageTestDataManager = LeakData,
        SNAPSHOT = SnapshotData,
        SnapShotFile = SnapshotData,
        SnapShotDataManager = SnapshotData,
        PSVTest = PSVTestData
    }
}
