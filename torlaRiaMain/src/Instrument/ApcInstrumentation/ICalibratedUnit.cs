namespace torlaRia.Main.Instrument.ApcInstrumentation
{
    /// <summary>
    /// A task control of the APC2 console (ucGuage, ucIndicator, ucSwitch, ucTransmitter, ucIPConverter): shows
    /// one task and exports it.
    /// </summary>
    public interface ICalibratedUnit
    {
        void LoadTask(Task2 task);

        void UnLoadTask();

        void Export(iInstrument instrument, string fullFileName, bool open);
    }
}
