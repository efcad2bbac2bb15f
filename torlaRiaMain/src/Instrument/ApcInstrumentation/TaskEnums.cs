namespace torlaRia.Main.Instrument.ApcInstrumentation
{
    /// <summary>
    /// Stroke of an APC2 task: readings on the way up only, or up and down.
    /// </summary>
    public enum TaskProcessMode : byte
    {
        Oneway = 0,
        Twoway = 1,
    }

    /// <summary>
    /// How far an APC2 task has been done.
    /// </summary>
    public enum TaskDoingStatus : byte
    {
        None = 0,
        NotDo = 1,
        AsFound = 2,
        AsLeft = 3,
        AsFoundAsLeft = 4,
        Stoped = 5,
        Unknown = 0xFF,
    }

    /// <summary>
    /// Direction of a reading of an APC2 task.
    /// </summary>
    public enum TaskProcessDirection : byte
    {
        Up = 0,
        Down = 1,
    }
}
