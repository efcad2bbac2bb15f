/*
 * Describes one entry in a file listing by name, type and size. Children nests entries into a tree
 * and is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Selbera.Comm.Devices.APC2.Data
{
    [Serializable()]
    public class FileInfo
    {
        public string Name { get; set; }

        public FileType Type { get; set; }

        public long Size { get; set; }

        public List<FileInfo> Children { get; set; }
    }
}
