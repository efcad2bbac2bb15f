/*
 * Defines a marshalled packet: a ushort package count followed by an inline data array of exactly
 * 80 bytes.
 */
namespace ZigBeeDemo.Data
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    /// <summary>
    /// 一个从PC端发送给模块端的数据包
    /// </summary> 
    public struct Package
    {
        /// <summary>
        /// 整个文件的总包数(该包数不包括文件名和文件大小能等附加数据包,只有文件数据会被分包)
        /// </summary>
        public ushort PackageNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public byte[] Data;
    }

}
