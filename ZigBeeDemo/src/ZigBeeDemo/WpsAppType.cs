namespace ZigBeeDemo
{
    /// <summary>
    /// WPS applications; UnKnown covers any other program.
    /// </summary>
    public enum WpsAppType
    {
        /// <summary>
        /// Excel应用程序
        /// </summary>
        ET,
        /// <summary>
        /// PowerPoint应用程序
        /// </summary>
        WPP,
        /// <summary>
        /// Word应用程序
        /// </summary>
        WPS,
        /// <summary>
        /// 未知应用
        /// </summary>
        UnKnown
    }
}
