// Test double for UpdateWMDToHID.UC_HID (004 src/uc_hid.xaml.cs), a WPF UserControl that cannot load under Mono:
// the gauge fields that WMDHID's reads use, as plain properties.
namespace UpdateWMDToHID
{
    public class UC_HID
    {
        public string MAC { get; set; }
        public string Address { get; set; }
    }
}
