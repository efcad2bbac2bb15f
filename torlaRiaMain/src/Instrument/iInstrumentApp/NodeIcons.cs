namespace torlaRia.Main.Instrument.iInstrumentApp
{
    /// <summary>
    /// 任务树节点的状态图标序号（文件夹为0，与任务树中其余文件夹节点的StateImageIndex相同）。
    /// </summary>
    public enum NodeIcons
    {
        Folder = 0
    }
}
