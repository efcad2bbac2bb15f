/*
 * Delegate type for click handlers that receive an iInstrumentItem sender and plain EventArgs.
 */
using System;
using System.Windows.Forms;

namespace torlaRia.Main.Instrument
{
    public delegate void OnInstrumentClickEventHandler(iInstrumentItem sender, EventArgs e);

}
