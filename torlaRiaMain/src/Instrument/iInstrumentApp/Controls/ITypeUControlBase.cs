namespace torlaRia.Main.Instrument.iInstrumentApp.Controls
{
    /// <summary>
    /// 任务类型面板（Controls/IHPC）：显示选中任务的数据，并把它导出到文件。
    /// </summary>
    public interface ITypeUControlBase
    {
        void ShowTaskData();

        void ExportTaskData(torlaRia.Main.Instrument.iInstrument instrument, string fullFileName, bool open);
    }
}
