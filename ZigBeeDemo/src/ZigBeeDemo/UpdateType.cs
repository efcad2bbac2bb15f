/*
 * Two-value enum taken by IModule.Update, where Pressure is 0 and Other is 1.
 */
namespace ZigBeeDemo
{
    public enum UpdateType
    {
        Pressure,
        Other
    }
}
