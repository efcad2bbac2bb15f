/*
 * Function kinds with fixed values; only the first three carry description keys.
 */
namespace Selbera.Comm.Devices.PCB.Task.Types
{
    public enum XferFunType
    {
        [EnumDescription("ATCU_Xfunc_Linear")]
        Linear = 0,

        [EnumDescription("ATCU_Xfunc_SquareRoot")]
        SquareRoot = 1,

        [EnumDescription("ATCU_Xfunc_Square")]
        Square = 2,

        /// <summary>
        /// Value 3 is skipped, so numbering resumes at 4.
        /// </summary>
        Pow3SquareRoot = 4,

        Pow5SquareRoot = 5,

        Switch = 0x10,

        Formula = 0x20
    }
}
