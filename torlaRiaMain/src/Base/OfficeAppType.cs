/*
 * Six application kinds, numbered 0 to 5, that OfficeVersionHelper turns into registry ProgIDs.
 */
namespace torlaRia.Main.Base
{
    public enum OfficeAppType
    {
        Word = 0,
        Excel = 1,
        Outlook = 2,
        Access = 3,
        PowerPoint = 4,
        FrontPage = 5
    }
}
