/*
 * Carries a single settable Guid, the UUID of a GATT service.
 */
using System;
namespace Selbera.IO.BLECommon
{
	public class BLEGattService
	{
		public Guid Uuid { get; set; }
	}
}
