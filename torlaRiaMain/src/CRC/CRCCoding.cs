/*
 * Picks one of three CRC variants: two 16-bit and one 32-bit.
 */
namespace torlaRia.Main.CRC
{
    public enum CRCCoding
    {
        CRC16CCITT = 0,
        CRC16 = 1,
        CRC32 = 2
    }
}
