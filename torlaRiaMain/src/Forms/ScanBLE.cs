/*
 * Lets the user pick Bluetooth LE instruments. The constructor loads a scanner type by reflection
 * from a DLL beside the executing assembly. On Load, a background thread repeatedly reads
 * BLEConfig.xml for Vid/Pid pairs and calls the scanner's FindStionList. For each returned station
 * whose Vid and Pid match a config node, it stores that node's UUIDs in deviceUuids under the
 * station MAC and adds a grid row on the UI thread. Done, Cancel and closing the form clear
 * isScanBLE; the thread then finishes its current pass and disposes the scanner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using torlaRia.helper;
using torlaRia.Main.Instrument;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Data;

namespace torlaRia.Main.Forms
{
    public class ScanBLE : Form
    {

        /// <summary>
        /// Scanner type resolved in CreateClient; ScanBLEDevice looks up FindStionList on it, so a
        /// null here makes the scan thread fail at its first step and exit through the outer catch.
        /// </summary>
        private Type _TypeObj;

        /// <summary>
        /// Scanner object created from _TypeObj; it stays null when the type is not found, and
        /// DisposeClient releases and clears it.
        /// </summary>
        private Object _Instance;


        private Thread scanBLEDeviceThread = null;

        /// <summary>
        /// Starts true; the UI thread sets it false and the scan thread tests it only between
        /// passes, so a pass already running completes before the loop stops.
        /// </summary>
        private bool isScanBLE = true;

        /// <summary>
        /// Filled only by the scan thread, keyed by station MAC, with one entry per MAC; each entry
        /// holds the UUIDs of the config node whose Vid and Pid matched that station.
        /// </summary>
        public Dictionary<string, iInstrumentBox.BLEUuid> deviceUuids = new Dictionary<string, iInstrumentBox.BLEUuid>();

        public ScanBLE()
        {
            InitializeComponent();
            // The tip text is a localized heading plus a model list chosen by SoftwareAppType; any
            // other app type shows the heading alone.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Resource.iResource.GetString("BLESupportDevice"));
            if (GlobalParameters.SoftwareAppType.Equals("ConST"))
            {
                sb.AppendLine("Zentro221/Ex,Zentro228,Zentro283,Zentro602/3,");
                sb.AppendLine("Zentro326/Ex,Zentro285/6Ex,Zentro810A,");
                sb.AppendLine("Zentro210/Ex,Zentro218A/P/EX,Zentro211A/Ex");
            }
            else if (GlobalParameters.SoftwareAppType.Equals("ADT"))
            {
                sb.AppendLine("Telveria685/EX,Telveria673,Telveria686,Telveria282/4,");
                sb.AppendLine("Telveria226/7/Ex,Telveria273EX,Telveria260Ex,Telveria760A/S,");
                sb.AppendLine("Telveria601/Ex,Telveria680A/P/EX,Telveria681A/Ex");
            }
            labelTip.Text = sb.ToString();
            // Runs in the constructor so the scanner exists before ScanBLE_Load starts the thread
            // that uses _TypeObj and _Instance.
            CreateClient();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Clearing the flag ends the scan loop after its current pass, which then disposes the
            // scanner.
            isScanBLE = false;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isScanBLE = false;
            DialogResult = DialogResult.Cancel;
        }

        private void ScanBLE_Load(object sender, EventArgs e)
        {
            // As a background thread it does not keep the process alive; its CurrentCulture is set
            // from the UI thread's CurrentUICulture.
            scanBLEDeviceThread = new Thread(ScanBLEDevice);
            scanBLEDeviceThread.IsBackground = true;
            scanBLEDeviceThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
            scanBLEDeviceThread.Start();
        }

        private void ScanBLEDevice()
        {
            try
            {
                bool IsUserCustomBLEScaner = false;

                // Found by name through reflection. If the scanner type has no such public method,
                // findStationList is null and the Invoke below throws on every pass.
                MethodInfo findStationList = _TypeObj.GetMethod("FindStionList");

                string devComm = string.Empty;
                if (IsUserCustomBLEScaner)
                {
                    devComm = BLEScanHelper.GetBLEDComm();
                    if (string.IsNullOrEmpty(devComm))
                        MessageBox.Show(Resource.iResource.GetString("NotFindBLED"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (!(IsUserCustomBLEScaner && devComm.Equals(string.Empty)) || !IsUserCustomBLEScaner)
                {
                    // Passes run back to back with no wait, and the config file is reloaded on
                    // each pass, so edits to it apply on the next pass.
                    while (isScanBLE)
                    {
                        try
                        {
                            List<string> lstPid = new List<string>();
                            List<string> lstVid = new List<string>();
                            XmlDocument doc = new XmlDocument();
                            // The path is built from the application start folder, so the file
                            // must sit under Config\BLE there.
                            doc.Load(Application.StartupPath + @"\Config\BLE\BLEConfig.xml");
                            XmlNode root = doc.SelectSingleNode("BLEConfig");
                            foreach (XmlNode xn in root.ChildNodes)
                            {
                                // Each child of BLEConfig needs Vid and Pid attributes; a missing
                                // one throws inside the pass, and the inner catch starts the next
                                // pass.
                                lstVid.Add(xn.Attributes.GetNamedItem("Vid").Value);
                                lstPid.Add(xn.Attributes.GetNamedItem("Pid").Value);
                            }
                            // The custom path passes the port string ahead of the two lists; the
                            // default path passes only the Pid list and then the Vid list.
                            if (IsUserCustomBLEScaner)
                            {
                                (findStationList.Invoke(_Instance, new object[] { devComm, lstPid, lstVid }) as List<Selbera.Comm.Core.Data.BLEStation>).ForEach(t =>
                                {
                                    AddDeviceToList(t, root);
                                });
                            }
                            else
                            {
                                (findStationList.Invoke(_Instance, new object[] { lstPid, lstVid }) as List<Selbera.Comm.Core.Data.BLEStation>).ForEach(t =>
                                {
                                    AddDeviceToList(t, root);
                                });
                            }


                        }
                        catch (Exception)
                        {
                            // Any failure in a pass restarts the loop while isScanBLE is true.
                            // This includes a missing file, a failed Invoke, or a result that is
                            // not a BLEStation list, which leaves the as-cast null.
                            continue;
                        }

                    }

                    // Disposal happens here on the scan thread, only after the loop has ended
                    // normally.
                    DisposeClient();
                }

            }
            catch (Exception)
            {

            }
        }

        private void AddDeviceToList(Selbera.Comm.Core.Data.BLEStation t,XmlNode root)
        {
            // A station whose MAC is already a key is skipped, so a device seen on every pass is
            // stored and listed once.
            if (!deviceUuids.Any(t1 => t1.Key == t.Mac )|| deviceUuids.Count<1)
            {
                // Every config node with the same Vid and Pid is tried; a second match for one MAC
                // makes Add throw, and that ends the pass through the catch in ScanBLEDevice.
                foreach (XmlNode xn in root.ChildNodes)
                {
                    if (t.Vid.Equals(xn.Attributes.GetNamedItem("Vid").Value) &&
                       t.Pid.Equals(xn.Attributes.GetNamedItem("Pid").Value))
                    {
                        // The write characteristic is optional and becomes an empty string when
                        // absent; ServiceUuid and CharacteristicUuid must exist or the pass fails.
                        XmlNode write = xn.Attributes.GetNamedItem("WriteCharacteristicUuid");

                        // Name is the config element's name, not the name the station advertised,
                        // which goes to the grid instead.
                        deviceUuids.Add(t.Mac, new iInstrumentBox.BLEUuid()
                        {
                            Name = xn.Name,
                            ServiceUuid = xn.Attributes.GetNamedItem("ServiceUuid").Value,
                            CharacteristicUuid = xn.Attributes.GetNamedItem("CharacteristicUuid").Value,
                            WriteCharacteristicUuid = write == null? string.Empty: write.Value,
                            Address = t.Address,
                            AdvVersion = t.AdvVersion,
                        });
                        AddList(t);
                    }
                }

            }
        }
        private void CreateClient()
        {
            // Releasing any earlier scanner first means a repeated call does not leave two
            // instances alive.
            DisposeClient();
            string strDllPath = null;
            string strTypeName = null;

            bool codeVersion = false;

            if (codeVersion == false)
            {
                strDllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Selbera.IO.Win10BLE.dll";
                strTypeName = "Selbera.IO.Win10BLE.WindowsBLEScanner";
            }
            else
            {
                strDllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Selbera.IO.BLE11x.dll";
                strTypeName = "Selbera.IO.BLE11x.BLE11xCommClient";
            }

            // The DLL is read into memory and loaded from bytes rather than loaded by path.
            var fileContent = File.ReadAllBytes(strDllPath);
            Assembly byteAssembly = Assembly.Load(fileContent);
            _TypeObj = byteAssembly.GetType(strTypeName);
            // If the type name is absent, _Instance stays null and no exception is raised here.
            if (byteAssembly != null && _TypeObj != null)
            {
                _Instance = Activator.CreateInstance(_TypeObj);
            }
        }
        private void DisposeClient()
        {
            if (_Instance != null)
            {
                // Only an instance implementing ICommClient is disposed; any other object is just
                // dropped when _Instance is cleared.
                ICommClient byteInstance = _Instance as ICommClient;
                if (byteInstance != null)
                    byteInstance.Dispose();
            }
            _Instance = null;
            GC.Collect();
        }

        private void AddList(Selbera.Comm.Core.Data.BLEStation t)
        {
            //如果已经存在的话，则不进行添加
            foreach (DataGridViewRow dr in dgvBLEDevice.Rows)
            {
                // Column 0 holds the MAC, so a row already listing that MAC stops the add.
                if (dr.Cells[0].Value.ToString() == t.Mac)
                    return;
            }
            // Invoke runs the row creation on the UI thread and blocks the scan thread until it is
            // done.
            this.Invoke(new Action(() =>
            {
                dgvBLEDevice.Rows.Add();
                DataGridViewRow dr = dgvBLEDevice.Rows[dgvBLEDevice.Rows.Count - 1];
                dr.Cells[0].Value = t.Mac;
                dr.Cells[1].Value = t.Name;
                // Column 2 is the check box; new devices start checked.
                dr.Cells[2].Value = true;
            }));
           
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closing by the title bar also stops the scan loop, not only the two buttons.
            isScanBLE = false;
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbBLEDeviceList;
        /// <summary>
        /// Public, so code holding the form can read the rows and their check boxes after the
        /// dialog returns.
        /// </summary>
        public System.Windows.Forms.DataGridView dgvBLEDevice;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelscaning;
        private Panel panel8;
        private Label labelTip;

        /// <summary>
        /// Text, sizes and positions come from the form's resources through ApplyResources; the
        /// code sets only colours, grid styles, column weights and event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanBLE));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelscaning = new System.Windows.Forms.Label();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbBLEDeviceList = new System.Windows.Forms.GroupBox();
            this.dgvBLEDevice = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel8 = new System.Windows.Forms.Panel();
            this.labelTip = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbBLEDeviceList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBLEDevice)).BeginInit();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.panel1.Controls.Add(this.labelscaning);
            this.panel1.Controls.Add(this.btnDone);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelscaning
            // 
            resources.ApplyResources(this.labelscaning, "labelscaning");
            this.labelscaning.Name = "labelscaning";
            // 
            // btnDone
            // 
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.Name = "btnDone";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbBLEDeviceList
            // 
            this.gbBLEDeviceList.Controls.Add(this.dgvBLEDevice);
            resources.ApplyResources(this.gbBLEDeviceList, "gbBLEDeviceList");
            this.gbBLEDeviceList.Name = "gbBLEDeviceList";
            this.gbBLEDeviceList.TabStop = false;
            // 
            // dgvBLEDevice
            // 
            this.dgvBLEDevice.AllowDrop = true;
            this.dgvBLEDevice.AllowUserToAddRows = false;
            this.dgvBLEDevice.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.GhostWhite;
            this.dgvBLEDevice.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBLEDevice.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvBLEDevice.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dgvBLEDevice.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBLEDevice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvBLEDevice.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewCheckBoxColumn1});
            resources.ApplyResources(this.dgvBLEDevice, "dgvBLEDevice");
            this.dgvBLEDevice.Name = "dgvBLEDevice";
            this.dgvBLEDevice.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvBLEDevice.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvBLEDevice.RowTemplate.Height = 23;
            this.dgvBLEDevice.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 175F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 125F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.labelTip);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // labelTip
            // 
            resources.ApplyResources(this.labelTip, "labelTip");
            this.labelTip.Name = "labelTip";
            // 
            // ScanBLE
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.gbBLEDeviceList);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanBLE";
            this.Load += new System.EventHandler(this.ScanBLE_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbBLEDeviceList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBLEDevice)).EndInit();
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
