/*
 * Builds a fixed-size dialog listing each device's friendly name, VID, PID and location, worded in
 * Chinese when the culture's language is zh and in English otherwise; USBDriverInstaller shows it
 * modally, and it closes on OK.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Selbera.Drivers.DriverInstaller
{
    /// <summary>Lists the attached devices whose driver is not installed.</summary>
    public class UninstallDriverDevicesForm : Form
    {
        public ListView DeviceList { get; private set; }

        public UninstallDriverDevicesForm(List<DeviceInfo> devices, CultureInfo culture)
        {
            // A null culture gives the English text.
            bool chinese = culture != null && culture.TwoLetterISOLanguageName == "zh";
            Text = chinese ? "未安装驱动的设备" : "Devices without a driver";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(480, 260);

            Label message = new Label
            {
                Dock = DockStyle.Top,
                Height = 40,
                Text = chinese ? "以下设备已连接，但未安装驱动。请安装驱动后再扫描。" : "These devices are connected, but their driver is not installed. Install the driver, then scan again."
            };
            DeviceList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            DeviceList.Columns.Add(chinese ? "设备" : "Device", 200);
            DeviceList.Columns.Add("VID", 60);
            DeviceList.Columns.Add("PID", 60);
            DeviceList.Columns.Add(chinese ? "位置" : "Location", 140);
            foreach (DeviceInfo device in devices)
            {
                // VID and PID show as four uppercase hex digits, so 0x2E19 appears as "2E19".
                DeviceList.Items.Add(new ListViewItem(new[] { device.FriendlyName, device.Vid.ToString("X4"), device.Pid.ToString("X4"), device.DeviceLocation }));
            }
            // Clicking the button sets DialogResult OK, which closes the modal dialog, and
            // AcceptButton makes Enter do the same.
            Button ok = new Button { Text = chinese ? "确定" : "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            AcceptButton = ok;

            // The Fill list is added first, so it docks last and takes the space left between the
            // Top label and the Bottom button; reordering these calls can let the list cover them.
            Controls.Add(DeviceList);
            Controls.Add(message);
            Controls.Add(ok);
        }
    }
}
