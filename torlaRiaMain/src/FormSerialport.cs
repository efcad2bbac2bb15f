/*
 * Shows the communication settings and saves them when OK is pressed. The constructor reads the
 * profile keys, applying defaults where a value is missing, and fills three grids from PortHelper,
 * NetworkHelper and BluetoothHelper through FillGrid, which builds one column per public property.
 * btnOK_Click commits any pending cell edits and reads each grid back with ReadGrid, which finds
 * cells by column name. Only when all three grids convert does it write the profile keys and the
 * three lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using torlaRia.Main.Base;
using torlaRia.Main.Resource;
namespace torlaRia.Main
{
    /// <summary>
    /// 通讯设置：串口（波特率、停止位、是否启用串口、端口黑名单 PortBlacklist.json）、网络仪器（Network.Json）
    /// 和蓝牙仪器（Bluetooth.Json、扫描开关、BLED）。OK 时写入 Profile.ini 和各 JSON 文件，扫描仪器时读取。
    /// </summary>
    public partial class FormSerialport : Form
    {
        public FormSerialport()
        {
            InitializeComponent();
            string profile = GlobalParameters.ProfileFilePath;
            // The same defaults as the scan in FormEntry: 9600 baud, two stop bits unless "One",
            // and the serial port enabled unless the value parses as false.
            string baudrate = iProfile.GetValue("Instrument", "Baudrate", profile);
            // Any text other than empty is kept as is, even one not in the list, because the combo
            // box is editable.
            this.cbBaudrate.Text = string.IsNullOrEmpty(baudrate) ? "9600" : baudrate;
            // Only the exact, case-sensitive text "One" selects One; "one" or an empty value
            // selects Two.
            this.cbStopBits.SelectedItem = iProfile.GetValue("Instrument", "StopBits", profile).Equals("One") ? "One" : "Two";
            bool enabledSerialPort;
            // TryParse ignores case, so "false" and "FALSE" both uncheck the box; empty or
            // unparsable text leaves it checked.
            if (!bool.TryParse(iProfile.GetValue("Instrument", "EnabledSerialport", profile), out enabledSerialPort))
            {
                enabledSerialPort = true;
            }
            this.chkEnabledSerialport.Checked = enabledSerialPort;
            // Must match "True" exactly, which is the text bool.ToString writes in btnOK_Click;
            // anything else leaves the box unchecked.
            this.chkScanSwitch.Checked = iProfile.GetValue("Bluetooth", "ScanSwitch", profile).Equals("True");
            this.chkUseBLED.Checked = iProfile.GetValue("Bluetooth", "IsUseBLED", profile).Equals("True");
            this.chkScanSwitch.Text = iResource.GetString("ScanBLEDevice");

            // An empty file reads as null: the table then starts empty.
            FillGrid(this.dgvPortBlacklist, PortHelper.Read());
            FillGrid(this.dgvNetwork, NetworkHelper.Read());
            FillGrid(this.dgvBluetooth, BluetoothHelper.Read());
        }

        /// <summary>
        /// 每个公共属性一列（bool 为复选框列），每条设置一行。
        /// </summary>
        private static void FillGrid<T>(DataGridView grid, List<T> list)
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // A bool property gets a check box column and every other property gets a text
                // column; the column order follows GetProperties.
                DataGridViewColumn column = property.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                column.Name = property.Name;
                column.HeaderText = property.Name;
                grid.Columns.Add(column);
            }
            // Columns are added even for a null list, so the user can still add rows and ReadGrid
            // can find each cell by property name.
            if (list == null)
            {
                return;
            }
            foreach (T item in list)
            {
                DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                foreach (PropertyInfo property in properties)
                {
                    row.Cells[property.Name].Value = property.GetValue(item, null);
                }
            }
        }

        /// <summary>
        /// 表格的每一行（新行除外）读回一条设置；空单元格保留属性默认值。
        /// </summary>
        private static List<T> ReadGrid<T>(DataGridView grid) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Skips the blank row at the bottom that is used for entering new items.
                if (row.IsNewRow)
                {
                    continue;
                }
                T item = new T();
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    object value = row.Cells[property.Name].Value;
                    // Empty cells are skipped, so clearing a cell gives the property the default
                    // value set by new T().
                    if (value != null && value.ToString().Length > 0)
                    {
                        // The value round-trips through text using the invariant culture. An
                        // unchecked box gives "False", while text such as "abc" for a number
                        // throws, and btnOK_Click catches the exception.
                        property.SetValue(item, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value.ToString()), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        #region 事件

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited; without this, the last value typed would
            // not be read back.
            this.dgvPortBlacklist.EndEdit();
            this.dgvNetwork.EndEdit();
            this.dgvBluetooth.EndEdit();
            List<PortBlacklistSeting> portBlacklist;
            List<NetworkCommunicationSeting> networks;
            List<BluetoothHelper.BluetoothCommunicationSetting> bluetooths;
            // All three grids are read before anything is written, so a bad cell leaves the
            // profile and the lists unchanged.
            try
            {
                portBlacklist = ReadGrid<PortBlacklistSeting>(this.dgvPortBlacklist);
                networks = ReadGrid<NetworkCommunicationSeting>(this.dgvNetwork);
                bluetooths = ReadGrid<BluetoothHelper.BluetoothCommunicationSetting>(this.dgvBluetooth);
            }
            catch (Exception ex)
            {
                // A cell that does not convert (e.g. text in AdvVersion) keeps the dialog open.
                MessageBox.Show(ex.Message, iResource.GetString("Message_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string profile = GlobalParameters.ProfileFilePath;
            iProfile.SetValue("Instrument", "Baudrate", this.cbBaudrate.Text.Trim(), profile);
            iProfile.SetValue("Instrument", "StopBits", this.cbStopBits.SelectedItem.ToString(), profile);
            iProfile.SetValue("Instrument", "EnabledSerialport", this.chkEnabledSerialport.Checked.ToString(), profile);
            iProfile.SetValue("Bluetooth", "ScanSwitch", this.chkScanSwitch.Checked.ToString(), profile);
            iProfile.SetValue("Bluetooth", "IsUseBLED", this.chkUseBLED.Checked.ToString(), profile);
            PortHelper.Write(portBlacklist);
            NetworkHelper.Write(networks);
            BluetoothHelper.Write(bluetooths);
            // btnOK has no DialogResult of its own, so the dialog closes only here, after every
            // save.
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
