/*
 * Enumerates six Office application kinds, numbered from 0 in declared order.
 */
namespace ZigBeeDemo
{
    /// <summary>
    /// Office应用类型枚举
    /// </summary>
    public enum OfficeAppType
    {
        Word,
        Excel,
        Outlook,
        Access,
        PowerPoint,
        FrontPage
    }
}
