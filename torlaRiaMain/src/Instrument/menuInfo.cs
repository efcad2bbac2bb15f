/*
 * Enumerations only: WorkMode and TransferFunctionType number their members from 0 by default,
 * while TransferFunction fixes Linear at 0x00 and SqRoot at 0x01 explicitly.
 */
using System.Windows.Forms;

using SystemEx.Protocols;
using SystemEx.Protocols.Cppi;
using TabStripControlLibrary;
using torlaRia.Main.Forms;
using LanguageControl;
using System.Drawing.Drawing2D;

namespace torlaRia.Main.Instrument
{
    public enum WorkMode
    {
        RefreshGaugeInfo,
        Save,
    }


    public enum TransferFunctionType
    {
        Linear,
        SquareRoot,
    }

    /// <summary>
    /// 传递函数（小数位数设置）
    /// </summary>
    public enum TransferFunction
    {
        Linear = 0x00,
        SqRoot = 0x01,
    }
}
