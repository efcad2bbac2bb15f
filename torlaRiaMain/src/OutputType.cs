/*
 * Output target, numbered 0 to 2: None, File or Database.
 */
namespace torlaRia.Main
{
    public enum OutputType
    {
        None = 0,
        File = 1,
        Database = 2
    }
}
