/*
 * Seven members numbered in order from 0 for Y to 6 for MS.
 */
namespace torlaRia.Main
{
    public enum DateTimeFormat
    {
        Y = 0,
        M = 1,
        D = 2,
        H = 3,
        Min = 4,
        S = 5,
        MS = 6
    }
}
