/*
 * Four kinds numbered 0 to 3, with UnKnown last at 3 rather than at 0.
 */
namespace torlaRia.Main.Base
{
    public enum WpsAppType
    {
        ET = 0,
        WPP = 1,
        WPS = 2,
        UnKnown = 3
    }
}
