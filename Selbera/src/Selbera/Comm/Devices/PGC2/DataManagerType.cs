// The kinds of file the PGC2 data manager keeps, written from their callers (006). The console's code
// names one kind under several names; each further name stands for the same kind. The numbers are those
// of the DPC2 data manager (Selbera.Comm.Devices.DPC2.DataManagerType).
namespace Selbera.Comm.Devices.PGC2
{
    public enum DataManagerType
    {
        DataLogger = 0,
        LeakTest = 1,
        PSVTest = 3,
        QuickTest = 4,

        DATALOG = DataLogger,
        LEAKTEST = LeakTest,
        LEAK_TEST = LeakTest,
        PSVTEST = PSVTest,
        PSVtest = PSVTest,
        QUICKTEST = QuickTest,
        QUICKTASK = QuickTest,
        QUICKtest = QuickTest
    }
}
