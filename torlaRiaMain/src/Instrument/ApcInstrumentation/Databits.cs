/*
 * Exposes the integers 6, 5 and 4 as a new array on every read.
 */
namespace torlaRia.Main.Instrument.ApcInstrumentation
{
    public class Databits
    {
        public static int[] Items456
        {
            get { return new[] { 6, 5, 4 }; }
        }
    }
}
