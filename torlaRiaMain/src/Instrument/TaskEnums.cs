namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Layout of a DPC task's calibration points: symmetric lists every point up and down,
    /// dissymmetric shares the top point (n up points give 2n-1).
    /// </summary>
    public enum TaskCalPointMode : byte
    {
        Symmetric = 0,
        Dissymmetric = 1,
    }

    /// <summary>
    /// HART process variable a switch task watches.
    /// </summary>
    public enum TaskHARTType : byte
    {
        PV = 0,
        SV = 1,
        TV = 2,
        QV = 3,
    }

    /// <summary>
    /// Switch trip direction of a task: 0 both, 1 lower, 2 upper.
    /// </summary>
    public enum STActionType : byte
    {
        Both = 0,
        Lower = 1,
        Upper = 2,
    }

    /// <summary>
    /// Contact state a switch task sets.
    /// </summary>
    public enum SwitchState : byte
    {
        Close = 0,
        Open = 1,
    }
}
