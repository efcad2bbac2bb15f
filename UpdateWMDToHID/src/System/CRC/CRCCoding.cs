/*
 * Lists three CRC variants: CRC16CCITT, CRC16 and CRC32.
 */
namespace System.CRC
{
	public enum CRCCoding
	{
		CRC16CCITT,
		CRC16,
		CRC32
	}
}
