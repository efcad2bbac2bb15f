/*
 * Holds one row of string values, given to the constructor or set later.
 */
namespace torlaRia.Main.Instrument
{
    public class ReplaceListViewItem
    {
        public ReplaceListViewItem()
        {
        }

        public ReplaceListViewItem(string[] vs)
        {
            // Keeps the caller's array reference rather than a copy.
            Item = vs;
        }

        public string[] Item { get; set; }
    }
}
