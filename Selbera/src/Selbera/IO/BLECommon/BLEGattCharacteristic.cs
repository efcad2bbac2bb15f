/*
 * Carries a single settable Guid, the UUID of a GATT characteristic.
 */
using System;
namespace Selbera.IO.BLECommon
{
	public class BLEGattCharacteristic
	{
		public Guid Uuid { get; set;}
	}
}
