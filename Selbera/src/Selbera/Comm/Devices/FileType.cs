// The kinds of a stored file's part (directory entries of APC2; the data, image and record parts of the
// DPC2/DDT and PGC2 data managers), written from their callers (011, 006). APC2 casts its reply numbers to it.
using System;

namespace Selbera.Comm.Devices
{
    [Serializable]
    public enum FileType
    {
        DIRECTORY = 0,
        FIFE = 1,
        Data = 2,
        Binary = 3,
        Image = 4,
        PressureImageBMP = 5,
        DataLogger_File = 6,
        Primary = 7,
        Secondary = 8
    }
}
