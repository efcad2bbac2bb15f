/*
 * Defines a telegram laid out byte by byte with no padding, wrapping a BPTask between header,
 * address, control, FC, length, CRC and trailer fields, and copies any marshalable struct's bytes
 * into a new array.
 */
using System;
using System.Runtime.InteropServices;
using Selbera.Comm.Common;
using Selbera.Comm.Core;
using Selbera.Domain;

namespace Selbera.Comm.Data.APC
{
	[StructLayout(
		LayoutKind.Sequential,
		Pack=1
	)]
	public unsafe partial struct TelegramBPTask
	{
		// Methods
		public byte[] StructToBytes(object obj)
		{
			int lSize = Marshal.SizeOf(obj);
			byte[] arr = new byte[lSize];
			// Pinning keeps the array from moving while StructureToPtr writes through its raw
			// address; the finally block unpins it even if marshalling throws.
			GCHandle handle = GCHandle.Alloc(arr, GCHandleType.Pinned);
			try
			{
				IntPtr addr = Marshal.UnsafeAddrOfPinnedArrayElement(arr, 0);
				Marshal.StructureToPtr(obj, addr, true);
			}
			finally
			{
				handle.Free();
			}
			return arr;
		}

		// Fields
		public fixed byte Header[4];
		public byte Address;
		public byte Control;
		public fixed byte FC[2];
		public ushort DataLength;
		public BPTask BPTask;
		public ushort CRC;
		public fixed byte Trailer[4];
	}
}
