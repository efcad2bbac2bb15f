namespace System.CRC
{
	/// <summary>
	/// Computes the checksum of a byte array with the chosen CRC variant.
	/// </summary>
	public class CRCEntity
	{
		private readonly CRCCoding coding;

		public CRCEntity(CRCCoding coding)
		{
			this.coding = coding;
		}

		/// <summary>
		/// CRC16CCITT: polynomial 0x1021, start 0xFFFF, not reflected. CRC16: polynomial 0x8005 reflected (0xA001),
		/// start 0. CRC32: polynomial 0x04C11DB7 reflected (0xEDB88320), start and final xor 0xFFFFFFFF.
		/// </summary>
		public uint SumA(byte[] data)
		{
			uint crc;
			switch (coding)
			{
				case CRCCoding.CRC16CCITT:
					crc = 0xFFFF;
					foreach (byte b in data)
					{
						crc ^= (uint)b << 8;
						for (int i = 0; i < 8; i++)
							crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
					}
					return crc;
				case CRCCoding.CRC16:
					crc = 0;
					foreach (byte b in data)
					{
						crc ^= b;
						for (int i = 0; i < 8; i++)
							crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
					}
					return crc;
				default:
					crc = 0xFFFFFFFF;
					foreach (byte b in data)
					{
						crc ^= b;
						for (int i = 0; i < 8; i++)
							crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
					}
					return ~crc;
			}
		}
	}
}
