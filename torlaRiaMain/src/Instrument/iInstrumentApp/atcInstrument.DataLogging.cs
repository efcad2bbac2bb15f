/*
 * Runs the data-logging tab of the instrument form, along with its close handling. Refresh reads
 * the logger records from the device into lstDataLoggerHeader, and each row keeps its
 * TemControlDataLoggingInfo in Tag and its Guid in column 7. Selecting a row starts a worker
 * thread that caches the record's CSV data and PNG image in a temporary folder. That thread then
 * has GiveValue fill lstDataLoggerResult and pictureBox1 on the UI thread. Export writes the
 * selected header and the result list into an xls template and saves it as xls or pdf. Delete
 * removes records on the device by Guid and keeps the sequence column in step with row positions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.ATC.Logging;
using Selbera.Comm.Devices.ATC;
using Selbera.Comm.Devices.Common;
using torlaRia.Excel;
using System.Threading;
using Selbera.Comm.Devices.ATC.Task;
using torlaRia.Main.Base;
using torlaRia.Trend;
using Selbera.Comm.Devices.ATC.Task.Arguments;
using Selbera.Comm.Devices.ATC.Trend;
using torlaRia.IDataBase.Servers;
using Selbera.Log;
using System.Text.RegularExpressions;
using System.IO;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
    public partial class atcInstrument : Form
{
    /// <summary>
    /// 加载转换语言
    /// </summary>
    string GetSwitchCatgoryStr(Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory switchCategory)
    {
        // Turns a switch category into a localized label by resource key; there are three explicit
        // cases.
        switch (switchCategory)
        {
            case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch_NPN:
                return GetLangResourcesShowStr("Switch_NPN");
            case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch_PNP:
                return GetLangResourcesShowStr("Switch_PNP");
            case Selbera.Comm.Devices.PCB.Task.Types.SwitchCategory.Switch:
                return GetLangResourcesShowStr("Switch_Dry");
            default:
                // Any other value of the enum, including ones not listed above, is shown as the
                // wet-contact label.
                return GetLangResourcesShowStr("Switch_Wet");
        }
    }
    private void tab1_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Closes the device before stopping the refresh thread, then disposes the form. Errors from
    /// the abort and from Dispose are swallowed so that closing always continues.
    /// </summary>
    private void atcInstrument_FormClosing(object sender, FormClosingEventArgs e)
    {
        iATC iatc = instrument as iATC;
        iatc.Close();
        try
        {
            if (thdRefresh != null)
            {
                thdRefresh.Abort();
                // Gives the aborted thread time to wind down before its reference is dropped.
                System.Threading.Thread.Sleep(500);
                thdRefresh = null;
            }
        }
        catch { }
        try
        {
            this.Dispose();
        }
        catch { };

    }

    private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
    {

    }

    #region Data Logging

    /// <summary>
    /// Reloads the record list from the device. When the read reports failure, a message is shown,
    /// but any list that came back is still displayed.
    /// </summary>
    private void btnDataLoggerRefresh_Click(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        lstDataLoggerHeader.Items.Clear();
        lstDataLoggerResult.Items.Clear();
        iATC iatc = instrument as iATC;
        bool suc = true;
        List<TemControlDataLoggingInfo> infoList = T01DataLoggingCore.GetItemInfoList(iatc.DeviceInstance, out suc);
        if (suc == false)
        {
            MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGRefreshLoggerError"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        if (infoList != null && infoList.Count > 0)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                // The column order is sequence number (1-based), name, start time, operator, note,
                // data path, image path and Guid. The delete handlers read the Guid at index 7.
                // Groups are looked up by the zero-based index as "#0", "#1" and so on.
                ListViewItem lvItem = new ListViewItem(new string[] { (i + 1).ToString(), infoList[i].Name, infoList[i].StartTime.ToString(), infoList[i].Operator, infoList[i].Note, infoList[i].DataFilePath, infoList[i].DataImagePath, infoList[i].Guid }
                    , lstDataLoggerHeader.Groups[string.Format("#{0}", i)]);
                lvItem.Tag = infoList[i];
                lstDataLoggerHeader.Items.Add(lvItem);
            }

            if (lstDataLoggerHeader.Items.Count > 0)
            {
                btnDataLoggerDeleteALL.Enabled = true;
            }
        }
        iatc.Close();
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Locks the header list, the tab and the buttons and shows the spinners while the selected
    /// record loads on a separate thread. DataloggerLoading unlocks them when it finishes.
    /// </summary>
    private void lstDataLoggerHeader_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (lstDataLoggerHeader.SelectedIndices.Count > 0)
        {
            this.toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("MSGLoggerReading");
            //界面状态
            this.Cursor = Cursors.WaitCursor;
            loadingCircle2.Visible = true;
            loadingCircle2.Active = true;
            loadingCircle3.Visible = true;
            loadingCircle3.Active = true;

            btnDataLoggerDelete.Enabled = false;
            btnDataLoggerExport.Enabled = false;
            tabPanelDataLogger.Enabled = false;
            lstDataLoggerHeader.Enabled = false;
            lstDataLoggerResult.Items.Clear();

            thdSelected = new Thread(DataloggerLoading);
            // Copies the UI culture so that resource strings looked up on the worker are in the
            // same language as the form.
            thdSelected.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thdSelected.Name = "DLSelected";
            thdSelected.Start(this);
        }
    }
    /// <summary>
    /// Runs on the worker thread, so every control access goes through InvokeIfOpen. info is set
    /// inside that callback; if it stays null, the method returns before the cleanup block at the
    /// end.
    /// </summary>
    private void DataloggerLoading(object sender)
    {
        iATC iatc = instrument as iATC;
        TemControlDataLoggingInfo info = null;
        this.InvokeIfOpen(new Action(() =>
        {
            btnDataLoggerDelete.Enabled = true;
            btnDataLoggerExport.Enabled = true;

            info = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
            lblreName.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Name;
            lblreStartTime.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).StartTime.ToString();
            lblreOperator.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Operator;
            lblreNotes.Text = (lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo).Note;
        }));
        if (info == null)
            return;

        // Each record gets its own cache folder, named after its Guid with everything but ASCII
        // letters and digits removed. For example, "a1b2-c3" becomes "a1b2c3".
        string tmpDir = T01DataLoggingCore.TemporaryDir + "\\" + GetNumberAlpha(
            info.Guid);

        // The files are named after the record with an 18-digit start-time stamp, so the CSV and
        // the PNG share the same base name.
        string _dataFilePath = tmpDir + "\\" + info.Name + "_" + info.StartTime.ToString("yyyyMMddHHmmssffff") + ".csv";
        string _imageFilePath = tmpDir + "\\" + info.Name + "_" + info.StartTime.ToString("yyyyMMddHHmmssffff") + ".png";

        // If both files already exist, they are reused and nothing is read from the
        // device again.
        if (File.Exists(_dataFilePath) && File.Exists(_imageFilePath))
        {
            this.InvokeIfOpen(new Action(() => GiveValue(_dataFilePath, _imageFilePath)));
        }
        else
        {
            if (!Directory.Exists(tmpDir))
            {
                Directory.CreateDirectory(tmpDir);
            }
            // The image is fetched first. Because && short-circuits, the data is fetched only if
            // the image was saved. If either step fails, Delete and Export are turned back off.
            if (T01DataLoggingCore.FindAndSaveImage(iatc.DeviceInstance, info, _imageFilePath)
                && T01DataLoggingCore.FindAndSaveData(iatc.DeviceInstance, info, _dataFilePath))
            {
                this.InvokeIfOpen(new Action(() => GiveValue(_dataFilePath, _imageFilePath)));
            }
            else
            {
                this.InvokeIfOpen(new Action(() =>
                {
                    btnDataLoggerDelete.Enabled = false;
                    btnDataLoggerExport.Enabled = false;
                }));
            }
        }

        // Restores the spinners, cursor, tab and list on both the success and the failure paths.
        this.InvokeIfOpen(new Action(() =>
        {
            loadingCircle2.Active = false;
            loadingCircle2.Visible = false;
            loadingCircle3.Active = false;
            loadingCircle3.Visible = false;
            this.Cursor = Cursors.Default;
            tabPanelDataLogger.Enabled = true;
            lstDataLoggerHeader.Enabled = true;
            this.toolStripStatusLabel1.Text = torlaRia.Main.Resource.iResource.GetString("Ready");
        }));

        iatc.Close();
        return;

    }


    /// <summary>
    /// Rebuilds the result columns from the CSV's first line, with "NO." prepended. Column 0 is 35
    /// wide, column 1 is 200, and every later column is 100.
    /// </summary>
    void GiveValue(string dataFilePath,
                    string imageFilePath)
    {
        List<int> loggerHeaderWidthList = new List<int> {35,200,100,100,100,100,100,100,100,100  };
        lstDataLoggerResult.Columns.Clear();
        List<string> headerColumns = ReadCSVColumnNames(dataFilePath, '\t');
        for (int i = 0; i < headerColumns.Count; i++)
        {
     
            lstDataLoggerResult.Columns.Add(headerColumns[i], i < loggerHeaderWidthList.Count ? loggerHeaderWidthList[i] : 100,HorizontalAlignment.Left);
        }
        // Row 0 is the header and is skipped. With a start index of 2, file row 1 gets "--" and
        // file row 2 gets serial 1.
        ReadCSVToListView(dataFilePath, '\t', lstDataLoggerResult, new List<int> { 0 }, 2);

        System.Drawing.Image image = System.Drawing.Image.FromFile(imageFilePath);
        // Copying into a new Bitmap and disposing the loaded image releases the file lock that
        // Image.FromFile holds, so the cached PNG can be replaced or removed later.
        System.Drawing.Image img = new System.Drawing.Bitmap(image);
        image.Dispose();
        pictureBox1.Image = img;
    }

    /// <summary>
    /// Adds one item per line, except the rows listed by index, each prefixed with a serial of
    /// rowIndex+1-StartSequenseIndex, or "--" when that is below 1. Exceptions are logged, and rows
    /// added before the error stay in the list.
    /// </summary>
    public static void ReadCSVToListView(string filePath, char Spliter, ListView lv, List<int> UnloadRowIndexList, int StartSequenseIndex)
    {
        try
        {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string strLine = "";
            int rowIndex = 0;

            while ((strLine = sr.ReadLine()) != null)
            {
                if (!UnloadRowIndexList.Contains(rowIndex))
                {
                    List<string> strList = strLine.Split(Spliter).ToList();
                    // Example: with StartSequenseIndex 2, rowIndex 3 gives 4-2=2, so the serial is
                    // "2".
                    string Serials = ((rowIndex + 1) - StartSequenseIndex) >= 1 ? (rowIndex + 1 - StartSequenseIndex).ToString() : "--";
                    strList.Insert(0, Serials);
                    ListViewItem lvItem = new ListViewItem(strList.ToArray());
                    lv.Items.Add(lvItem);
                }
                rowIndex++;
            }
            sr.Close();
            fs.Close();
        }
        catch (Exception ex)
        {
              LogWrapper.Exception(ex);
        }
      
    }

    /// <summary>
    /// Splits the first line into column names and puts "NO." in front to match the serial column
    /// added by ReadCSVToListView. For an empty file ReadLine returns null and Split throws; the
    /// catch logs it and returns an empty list, so no columns are added.
    /// </summary>
    public static List<string> ReadCSVColumnNames(string filePath, char Spliter)
    {
        List<string> columnNames = new List<string>();
        try
        {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string strLine = "";
            strLine = sr.ReadLine();
            columnNames = strLine.Split(Spliter).ToList();
            columnNames.Insert(0, "NO.");
            sr.Close();
            fs.Close();
            return columnNames;
        }
        catch (Exception ex)
        {
            LogWrapper.Exception(ex);
           return columnNames;
        }
       
     
    }
    /// <summary>取出数字字母</summary>
    public static string GetNumberAlpha(string source)
    {
        // Concatenates every ASCII letter and digit in order. For example, "{1A-2b}" becomes
        // "1A2b", and an input without any gives an empty string.
        String reg = "[A-Za-z0-9]";
        string result = "";
        MatchCollection results = Regex.Matches(source, reg);
        foreach (var item in results)
        {
            result += item.ToString();
        }

        return result;
    }


    #endregion

    private void atcInstrument_FormClosed(object sender, FormClosedEventArgs e)
    {

    }

    private void atcInstrument_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Disables the task controls for the whole export. They are re-enabled at the end and on the
    /// early return after a failed Office check.
    /// </summary>
    private void btnDataLoggerExport_Click(object sender, EventArgs e)
    {
        this.tvTasks.Enabled = false;
        this.tabPanelTask.Enabled = false;

        SaveFileDialog sfd = new SaveFileDialog();
        string localPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);    

        if (Directory.Exists(localPath))
        {
            sfd.InitialDirectory = localPath;
        }
        sfd.Filter = "*.xls|*.xls|*.pdf|*.pdf";
     

        if (sfd.ShowDialog() == DialogResult.OK)
        {
            string expFile = sfd.FileName;
            //记录默认路径
            iProfile.SetValue("Globalization", "DefaultDirectory", Path.GetDirectoryName(sfd.FileName), GlobalParameters.ProfileFilePath);

            try
            {
                // The comparison is ordinal and case-sensitive, so only a lowercase ".pdf"
                // extension triggers the Office components check.
                if (Path.GetExtension(expFile).Equals(".pdf"))
                {
                    if (!OfficeHelper.CheckOfficeComponents(true, true))
                    {
                        this.tvTasks.Enabled = true;
                        this.tabPanelTask.Enabled = true;
                        return;
                    }
                }
                string culture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                // The template is chosen by the profile culture and the instrument's runtime type
                // name under the application's startup folder.
                string templatePath = string.Format(@"{0}\{1}\Templates\{2}\DataLogger.xls", Application.StartupPath, culture, instrument.GetType().Name);
                NPOI.SS.UserModel.IWorkbook book = null;
                // A selected header row is required. Without one, the indexer throws inside the
                // try and the ExportFailed message is shown.
                TemControlDataLoggingInfo info = lstDataLoggerHeader.SelectedItems[0].Tag as TemControlDataLoggingInfo;
                // The header row puts a "--" placeholder in front of name, start time, operator
                // and note, matching the header list's column order.
                List<string> header = new List<string>() { "--", info.Name, info.StartTime.ToString(), info.Operator, info.Note };
                var dt = new DataTable();
                for (int i = 0; i < header.Count; i++)
                    dt.Columns.Add(new DataColumn());
                dt.Rows.Add(header.ToArray());
                book = ADOExcelCreater.DataTableToExcel(book, templatePath, "Detail", dt, 2, 0);
                // A start index of 0 copies every column, including the NO. serial. An empty
                // result list makes the first-item lookup throw, which ends in the ExportFailed
                // message.
                var dtIn = ListViewToDatatable(lstDataLoggerResult, 0);//最初のカラムは、固定の値です。

                List<string> headerColumn = new List<string>();
                for (int i = 0; i < lstDataLoggerResult.Columns.Count; i++)
                {
                    headerColumn.Add(lstDataLoggerResult.Columns[i].Text);
                }
                book = ADOExcelCreater.DataTableToExcelWithColumnHeaderList(book, templatePath, "Detail", dtIn, 3, 0, headerColumn);
                ADOExcelCreater.InsertPicture(book, "DataImage", 0, 0, 0, 0, 0, 0, 7, 18, pictureBox1.Image);
                ADOExcelCreater.FormulaEvaluator(book);
                ADOExcelCreater.WriteToExcelOrPDF(book, expFile);
                // Opens the saved file with the program the system associates with its extension.
                System.Diagnostics.Process.Start(expFile);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("ExportFailed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        // The task controls are turned back on after every path; the Office-check return
        // above does the same.
        this.tvTasks.Enabled = true;
        this.tabPanelTask.Enabled = true;
    }
    /// <summary>
    /// Takes the column count from the first item's subitems. Later rows with fewer subitems are
    /// padded with "", and extra subitems beyond that count are dropped.
    /// </summary>
    private DataTable ListViewToDatatable(ListView lv, int columnIndex)
    {
        int col = lv.Items[0].SubItems.Count;
        DataTable _dt = new DataTable();
        for (int i = 0; i < col; i++)
            _dt.Columns.Add(new DataColumn());
        foreach (ListViewItem item in lv.Items)
        {
            List<string> _list = new List<string>();
            // One value is added per column. A missing subitem throws, and the catch adds
            // an empty placeholder. Subitems with empty text are kept in their cell.
            for (int j = columnIndex; j < col; j++)
            {
                try
                {
                    _list.Add(item.SubItems[j].Text);
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                    _list.Add("");//占位
                }
            }
            _dt.Rows.Add(_list.ToArray());
        }
        return _dt;
    }

    /// <summary>
    /// The sequence number in column 0 is used as a 1-based position for removal. This works
    /// because every removal renumbers the remaining rows from 1 upward.
    /// </summary>
    private void btnDataLoggerDelete_Click(object sender, EventArgs e)
    {
        iATC iatc = instrument as iATC;
        int index = Convert.ToInt32(lstDataLoggerHeader.SelectedItems[0].Text);
        if (index > 0)
        {
            if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString(
                "MSGDeleteLogger"), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;

                // The device deletes by the Guid in column 7. The list is only changed if the
                // device reports success.
                if (iatc.DeleteDataLogging(lstDataLoggerHeader.SelectedItems[0].SubItems[7].Text))
                {
                    lstDataLoggerHeader.Items[index - 1].Remove();
                    btnDataLoggerDelete.Enabled = false;
                    if (lstDataLoggerHeader.Items.Count > 0)
                    {
                        for (int i = 0; i < lstDataLoggerHeader.Items.Count; i++)
                        {
                            lstDataLoggerHeader.Items[i].SubItems[0].Text = (i + 1).ToString();
                        }
                    }
                    else
                    {
                        lstDataLoggerHeader.Items.Clear();
                        btnDataLoggerExport.Enabled = false;
                        btnDataLoggerDeleteALL.Enabled = false;
                    }

                }
                // The result list is cleared once the user confirms, whether or not the delete
                // succeeded.
                lstDataLoggerResult.Items.Clear();
                this.Cursor = Cursors.Default;
            }
        }
        iatc.Close();
    }

    /// <summary>
    /// When any deletion fails, the list is reloaded from the device so that it shows the records
    /// that remain.
    /// </summary>
    private void btnDataLoggerDeleteALL_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show(torlaRia.Main.Resource.iResource.GetString(
           "MSGDeleteLoggerAll"), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
            this.Cursor = Cursors.WaitCursor;
            if (deleteAll())
            {
                lstDataLoggerHeader.Items.Clear();
                btnDataLoggerExport.Enabled = false;
                btnDataLoggerDeleteALL.Enabled = false;
            }
            else
            {
                btnDataLoggerRefresh_Click(null, null);
            }
            lstDataLoggerResult.Items.Clear();
            this.Cursor = Cursors.Default;
        }

    }
    /// <summary>
    /// Tries every row even after a failure and counts the failures. It returns true only when none
    /// failed, which includes an empty list.
    /// </summary>
    private bool deleteAll()
    {
        iATC iatc = instrument as iATC;
        int cnt = 0;
        for (int i = 0; i < lstDataLoggerHeader.Items.Count; i++)
        {           
            if (!iatc.DeleteDataLogging(lstDataLoggerHeader.Items[i].SubItems[7].Text))
            {
                cnt++;
            }
        }
        if (cnt > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Disposes the designer's components container before the base form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

}
}
