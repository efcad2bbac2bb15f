/*
 * Shows a recorded pressure log as separate chart segments and exports them to CSV, Excel or PDF.
 * The constructor splits the point list at the given indexes into LineChartData rows bound to the
 * grid. Selecting a row replots it and stores it in lineChart, which both export paths then read.
 * Window_Loaded must run first, since it creates the plot data source and attaches the selection
 * handler. Batch export runs on a worker thread and drives the grid selection through the
 * Dispatcher to load each checked segment in turn, while the checkbox handler caps the checked
 * rows at 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Point = System.Windows.Point;
using System.Windows.Media.Imaging;
using ZigBeeDemo;

namespace ZigBeeDemo
{
    /// <summary>
    /// Interaction logic for ChartPreview.xaml
    /// </summary>
    public partial class ChartPreview : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backs IsExportWithImage. The constructor sets it to true, and both Excel/PDF paths read
        /// it to decide whether the chart snapshot is embedded.
        /// </summary>
        private bool _IsExportWithImage = false;
        public bool IsExportWithImage
        {
            get { return _IsExportWithImage; }
            set
            {
                _IsExportWithImage = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsExportWithImage"));
                }
            }
        }

        /// <summary>
        /// Device whose range sets the decimal digits and the Y scale, and whose address names the
        /// export files.
        /// </summary>
        private Node node;
        private ObservableCollection<LineChartData> _LineDataList;
        /// <summary>
        /// Grid source, rebuilt by BindPressureData. The setter raises PropertyChanged so bindings
        /// on the DataContext pick up the new collection.
        /// </summary>
        public ObservableCollection<LineChartData> LineDataList
        {
            get { return _LineDataList; }
            set
            {
                _LineDataList = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LineDataList"));
                }
            }
        }

        /// <summary>
        /// Number of rows with IsChecked set. It is recomputed by a full scan on every read and
        /// drives the selection tip and the batch export button.
        /// </summary>
        private int BatchExportCount
        {
            get
            {
                return LineDataList.Where(t => t.IsChecked).Count();
            }
        }

        #region 构造函数

        /// <summary>
        /// Segment currently shown in the chart. DgList_SelectionChanged replaces it and both
        /// export methods read its Points, so batch export selects a row before reading it.
        /// </summary>
        private LineChartData lineChart = new LineChartData();
        /// <summary>
        /// Plot data source. It stays null until Window_Loaded creates it.
        /// </summary>
        ObservableDataSource<Point> source = null;
        List<PressureData> pointsList = null;

        /// <summary>
        /// Temperature unit passed on to the Excel export. The CSV header does not use it.
        /// </summary>
        string temperatureUnit = string.Empty;

        public ChartPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets DataContext to itself so the XAML bindings resolve against LineDataList and
        /// IsExportWithImage. It starts with the batch button disabled and a count of zero.
        /// </summary>
        public ChartPreview(List<PressureData> pointList, string currentTemperatureUnit, Node nodeDevice, List<int> devideInfo)
        {
            InitializeComponent();

            this.IsExportWithImage = true;
            this.DataContext = this;

            btnExportAll.IsEnabled = false;
            tbSelectCount.Text = string.Format(Properties.Resources.Export_Select_Tip, 0);

            try
            {
                // Removes the temp image folder under the user's documents folder. Any failure
                // here is swallowed, so the window still opens.
                string path = string.Format("{0}\\Telveria Land Wireless\\tempImages\\", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            catch { }

            node = nodeDevice;
            pointsList = pointList;
            temperatureUnit = currentTemperatureUnit;


            this.BindPressureData(pointList, devideInfo);

            string timeFormatStr = iProfile.GetTimeFormatStr();
            // Labels the cursor's X value as a time by reading it as DateTime ticks divided by
            // 10,000,000,000. NaN gives an empty label.
            cursorGraph.XTextMapping = (double value) =>
            {
                if (!double.IsNaN(value))
                    return new DateTime((long)(value * 10000000000)).ToString(timeFormatStr);
                else
                    return string.Empty;
            };
        }

        /// <summary>
        /// Splits pressureList into segments and turns each into a LineChartData. devideInfo holds
        /// the start index of every segment after the first, in ascending order. For example, ten
        /// points with {3, 7} give segments 0–2, 3–6 and 7–9. A failing range shows a message box,
        /// and the remaining ranges still run.
        /// </summary>
        private void BindPressureData(List<PressureData> pressureList, List<int> devideInfo)
        {
            LineDataList = new ObservableCollection<LineChartData>();
            List<List<PressureData>> plistList = new List<List<PressureData>>();

            if (devideInfo.Count == 0)
            {
                try {
                    // With no split indexes, the caller's list itself is the single segment, so
                    // the tolerance trimming below changes it in place.
                    plistList.Add(pressureList);
                }
                catch {
                    MessageBox.Show("ERROR:devideInfo.Count == 0");
                }
            }
            else if (devideInfo.Count == 1)
            {
                try
                {
                    plistList.Add(this.GroupByIndex(pressureList, 0, devideInfo[0] - 1));
                    plistList.Add(this.GroupByIndex(pressureList, devideInfo[0], pressureList.Count - 1));
                }
                catch {
                    MessageBox.Show("ERROR:devideInfo.Count == 1");
                }
                
            }
            else
            {
                // The first pass adds both the leading segment and the one starting at
                // devideInfo[0]. Each later pass adds only the segment from its own index, and the
                // last one runs to the end of the list.
                for (int i = 0; i < devideInfo.Count; i++)
                {
                    try
                    {
                        if (i == 0)
                        {
                            plistList.Add(this.GroupByIndex(pressureList, 0, devideInfo[i] - 1));
                            plistList.Add(this.GroupByIndex(pressureList, devideInfo[i], devideInfo[i + 1] - 1));
                        }
                        else if (i < devideInfo.Count - 1)
                        {
                            plistList.Add(this.GroupByIndex(pressureList, devideInfo[i], devideInfo[i + 1] - 1));
                        }
                        else if (i == devideInfo.Count - 1)
                            plistList.Add(this.GroupByIndex(pressureList, devideInfo[i], pressureList.Count - 1));
                    }
                    catch {
                        MessageBox.Show("ERROR:devideInfo.Count >1");
                    }
                    
                }
            }

            //bind Line Data
            if (EBDemo.ucSlave.IsEnterTolerenceState)
            {
                // Segments to drop are collected and removed after the loop, so the indexes into
                // plistList stay valid while iterating.
                List<List<PressureData>> tempToRemoveList = new List<List<PressureData>>();
                for (int index = 0; index < plistList.Count; index++)
                {
                    List<PressureData> temp = plistList[index];
                    string u = ZigBeeDemo.Data.Item.units[0];
                    // In tolerance state each segment is cut at its first point with zero
                    // pressure, zero OriTValue and the first unit in the units list.
                    PressureData ttt = temp.Find(t => t.Pressure == 0 && t.OriTValue == 0 && t.Unit == u);
                    if (ttt != null)
                    {
                        int i = temp.IndexOf(ttt);
                        // A marker at index 0 or 1 drops the whole segment. Otherwise everything
                        // from the point just before the marker onward is removed; for example, a
                        // marker at index 5 keeps points 0–3.
                        if (i <= 1)
                        {
                            tempToRemoveList.Add(temp);
                            continue;
                        }
                        else
                        {
                            while (temp.Count > i - 1)
                            {
                                temp.RemoveAt(i - 1);
                            }

                        }
                    }
                }
                foreach (List<PressureData> toRemove in tempToRemoveList)
                {
                    plistList.Remove(toRemove);
                }
            }

            // Each remaining segment becomes one chart row even if it is empty. An empty row has
            // Count 0 and default times.
            foreach (List<PressureData> item in plistList)
            {
                LineChartData line = new LineChartData();
                for (int i = 0; i < item.Count; i++)
                {
                    // This is only true on the first point, so the row's start time, unit and
                    // interval come from item[0].
                    if (line.Count == 0)
                    {
                        line.TimeStart = item[i].DateTime;
                        line.Unit = item[i].Unit;
                        line.Interval = item[i].Interval;
                    }

                    // Point 0 is kept as is, point 1 is skipped, and every later point i is stored
                    // with the time of point i-1 and the values of point i. For example, points a,
                    // b, c, d give (a time, a values), (b time, c values) and (c time, d values),
                    // with Count 3 and TimeEnd at c's time.
                    switch (i)
                    {
                        case 0:
                            line.TimeEnd = item[i].DateTime;
                            line.Points.Add(item[i]);
                            line.Count++;
                            break;
                        case 1:
                            
                            break;
                        default ://lineStart过滤后的点
                            line.TimeEnd = item[i - 1].DateTime;
                            PressureData lineStart = new PressureData(item[i - 1].DateTime, item[i].Pressure, item[i].Unit, item[i].Temperature, item[i].Interval, item[i].OriTValue);
                            line.Points.Add(lineStart);
                            line.Count++;
                            break;
                    }
                }

                LineDataList.Add(line);
            }
        }

        /// <summary>
        /// 根据起止下标截取点集合
        /// </summary>
        /// <param name="pressureList">需要分组的点集合</param>
        /// <returns>返回该段的点集合</returns>
        public List<PressureData> GroupByIndex(List<PressureData> pressureList, int startI, int endI)
        {
            // An endI at or past the last index is clamped to the list end, so a ten-item list
            // with (7, 20) gives items 7–9. A startI beyond the end gives an empty list, and
            // indexes that throw are skipped.
            List<PressureData> line = new List<PressureData>();

            if (endI >= pressureList.Count - 1)
            {
                for (int i = startI; i <= pressureList.Count - 1; i++)
                {
                    try {
                        line.Add(pressureList[i]);
                    }
                    catch (Exception) { }
                }
            }
            else {
                for (int i = startI; i <= endI; i++)
                {
                    try {
                        line.Add(pressureList[i]);
                    }
                    catch (Exception) { }
                }
            }
            return line;

        }
        #endregion

        #region 导出数据

        /// <summary>
        /// Culture name stored in the profile. It becomes the UI culture of the export thread so
        /// its resource strings follow the chosen language.
        /// </summary>
        public string languageSelect { get { return iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath); } }//语言选择的value

        private void btnExportAll_Click(object sender, RoutedEventArgs e)
        {
            // The batch export runs on its own thread. STA is required because the thread shows a
            // SaveFileDialog, and making it a background thread means it does not keep the process
            // alive on exit.
            Thread t = new Thread(AsynExportCertificate);
            t.CurrentUICulture = new System.Globalization.CultureInfo(languageSelect);
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }

        private void AsynExportCertificate()
        {
            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Title = Properties.Resources.ExportData;
                string defaultDic = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(defaultDic))
                {
                    dlg.InitialDirectory = defaultDic;
                }
                // The filter entries map to .xls, .pdf and .csv, and the extension of the chosen
                // file picks the branch below.
                dlg.Filter = "Excel|*.xls|*.pdf|*.pdf|CSV|*.csv";
                // Profile name for the gauge, keyed by device address. An empty value falls back
                // to the address itself.
                string gaugeName = iProfile.GetValue("GaugeName", node.UniqueAddress, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(gaugeName))
                {
                    if (node != null)
                    {
                        gaugeName = node.UniqueAddress;
                    }
                }
                dlg.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
                if (dlg.ShowDialog() == true)
                {
                    if (Path.GetExtension(dlg.FileName).Equals(".pdf"))
                    {
                        // PDF output requires this component check to pass; otherwise the method
                        // returns without writing a file.
                        if (!OfficeHelper.CheckOfficeComponents(true, true))
                            return;
                    }
                    Excel excel = new Excel();
                    NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                    List<object> rows = null;
                    // Grid items belong to the UI thread, so the row list is copied there once
                    // before the loop.
                    this.Dispatcher.Invoke(new ThreadStart(delegate
                    {
                        rows = dgList.Items.Cast<object>().ToList();
                    }));
                    if (Path.GetExtension(dlg.FileName).Equals(".csv"))
                    {
                        List<string> csvLines = new List<string>();
                        string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                        string timeFormatStr = iProfile.GetTimeFormatStr();
                        for (int index = 0; index < rows.Count; index++)
                        {
                            LineChartData row = rows[index] as LineChartData;
                            if (row == null || !row.IsChecked)
                                continue;

                            int digitCount = 2;

                            // Selecting the row on the UI thread raises DgList_SelectionChanged,
                            // which replaces lineChart with this row. The points are read only
                            // after this step and a 100 ms pause.
                            this.Dispatcher.Invoke(new ThreadStart(delegate
                            {
                                dgList.SelectedIndex = index;
                            }));

                            Thread.Sleep(100);
                            // Digits default to 2 and otherwise come from the device range and the
                            // unit of the first point.
                            if (lineChart.Points.Count != 0)
                                digitCount = DataConvert.GetDigit(node._range, lineChart.Points[0].Unit, 5);

                            List<PressureData> lineDatas = new List<PressureData>();
                            lineDatas.AddMany(lineChart.Points);

                            // Each point becomes one line holding the time, the pressure rounded
                            // to the digit count, the unit, the temperature to one decimal and the
                            // interval. The fields are separated by the current culture's list
                            // separator.
                            IEnumerable<string> itemList = from item in lineChart.Points
                                                           select item.DateTime.ToString(timeFormatStr) + separator +
                                                               DataConvert.RoundToString(item.Pressure, digitCount) + separator +
                                                               item.Unit + separator +
                                                               DataConvert.RoundToString(item.Temperature, 1) + separator +
                                                               item.Interval;
                            csvLines.AddRange(itemList);
                        }
                        // All checked segments go into one file under a single header, which
                        // always labels temperature in ℃. Lines are joined with CRLF and written
                        // as UTF-8.
                        string newtemperatureUnit = "℃";
                        string text = string.Format("Datetime{0}Pressure{0}Unit{0}Temperature({1}){0}Interval(s)\r\n", separator, newtemperatureUnit);
                        File.WriteAllText(dlg.FileName, text + string.Join("\r\n", csvLines.ToArray()), Encoding.UTF8);
                    }
                    else
                    {
                        // Only checked rows are exported, as in the CSV branch above.
                        for (int index = 0; index < rows.Count; index++)
                        {
                            LineChartData item = rows[index] as LineChartData;

                            if (item == null || !item.IsChecked)
                                continue;

                            this.Dispatcher.Invoke(new ThreadStart(delegate
                            {
                                dgList.SelectedIndex = index;
                            }));

                            Thread.Sleep(100);
                            int digitCount = 2;
                            if (lineChart.Points.Count != 0)
                                digitCount = DataConvert.GetDigit(node._range, lineChart.Points[0].Unit, 5);

                            // The chart image has to be taken on the UI thread. It is captured for
                            // every row but only embedded when IsExportWithImage is set.
                            Bitmap snapShot = null;
                            this.Dispatcher.Invoke(new ThreadStart(delegate
                            {
                                snapShot = GetScreenSot();
                            }));

                            // Each checked row gets its own sheet named by its grid position, for
                            // example LogData4 for the fifth row.
                            string strHisTitle = string.Format("LogData{0}", index);
                            if (IsExportWithImage)
                            {
                                excel.ExportExcel(workbook, strHisTitle, lineChart.Points, snapShot, temperatureUnit, digitCount);
                            }
                            else
                            {
                                excel.ExportExcel(workbook, strHisTitle, lineChart.Points, temperatureUnit, digitCount);
                            }
                        }
                        // After all segment sheets, the device details are added and the workbook
                        // is written to the chosen file.
                        if (node != null)
                        {
                            excel.ExportExcel(workbook, node, gaugeName);
                        }
                        ExcelToPDF.WriteToExcelOrPDF(workbook, dlg.FileName);
                    }
                    // On success the user may open the file with its associated program.
                    if (MessageBox.Show(Properties.Resources.ExportDataSucceed + "\r\n" + Properties.Resources.OpenFile, Properties.Resources.Message, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        System.Diagnostics.Process.Start(dlg.FileName);
                }
            }
            catch (Exception ex)
            {
                // A failure in any row ends the whole export. It is logged and its message is
                // shown.
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.Message, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Exports only the segment now on screen, working on the UI thread. It offers the same
        /// file choices as the batch export but shows the full exception text on error.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Title = Properties.Resources.ExportData;
                string defaultDic = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
                if (Directory.Exists(defaultDic))
                {
                    dlg.InitialDirectory = defaultDic;
                }
                dlg.Filter = "Excel|*.xls|*.pdf|*.pdf|CSV|*.csv";
                string gaugeName = iProfile.GetValue("GaugeName", node.UniqueAddress, GlobalParameters.ProfileFilePath);
                if (string.IsNullOrEmpty(gaugeName))
                {
                    if (node != null)
                    {
                        gaugeName = node.UniqueAddress;
                    }
                }
                dlg.FileName = string.Format("{0}_{1}", gaugeName, DateTime.Now.ToString("yyyyMMddhhmmss"));
                if (dlg.ShowDialog() == true)
                {
                    // The digit count is worked out once here and used by both the CSV and the
                    // Excel branches.
                    int digitCount = 2;
                    if (lineChart.Points.Count != 0)
                        digitCount = DataConvert.GetDigit(node._range, lineChart.Points[0].Unit, 5);
                    if (Path.GetExtension(dlg.FileName).Equals(".csv"))
                    {
                        string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                        string timeFormatStr = iProfile.GetTimeFormatStr();
                        // Uses the same line format and header as the batch CSV, but for this one
                        // segment only.
                        IEnumerable<string> itemList = from item in lineChart.Points
                                                       select item.DateTime.ToString(timeFormatStr) + separator +
                                                           DataConvert.RoundToString(item.Pressure, digitCount) + separator +
                                                           item.Unit + separator +
                                                           DataConvert.RoundToString(item.Temperature, 1) + separator +
                                                           item.Interval;
                        string newtemperatureUnit = "℃";
                        string text = string.Format("Datetime{0}Pressure{0}Unit{0}Temperature({1}){0}Interval(s)\r\n", separator, newtemperatureUnit);
                        File.WriteAllText(dlg.FileName, text + string.Join("\r\n", itemList.ToArray()), Encoding.UTF8);
                    }
                    else
                    {
                        if (Path.GetExtension(dlg.FileName).Equals(".pdf"))
                        {
                            if (!OfficeHelper.CheckOfficeComponents(true, true))
                                return;
                        }
                        Excel excel = new Excel();
                        NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();

                        Bitmap snapShot = GetScreenSot();
                        // The sheet is named after the index of the selected row.
                        string strHisTitle = string.Format("LogData{0}", dgList.SelectedIndex);
                        if (IsExportWithImage)
                        {
                            excel.ExportExcel(workbook, strHisTitle, lineChart.Points, snapShot, temperatureUnit, digitCount);
                        }
                        else
                        {
                            excel.ExportExcel(workbook, strHisTitle, lineChart.Points, temperatureUnit, digitCount);
                        }
                        if (node != null)
                        {
                            excel.ExportExcel(workbook, node, gaugeName);
                        }
                        ExcelToPDF.WriteToExcelOrPDF(workbook, dlg.FileName);
                    }                    
                    if (MessageBox.Show(Properties.Resources.ExportDataSucceed + "\r\n" + Properties.Resources.OpenFile, Properties.Resources.Message, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        System.Diagnostics.Process.Start(dlg.FileName);
                }                
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                MessageBox.Show(ex.ToString(), Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 获取曲线截图
        /// </summary>
        /// <returns></returns>
        public Bitmap GetScreenSot()
        {
            // Layout is updated first so the screenshot reflects the latest plot. Since the method
            // touches WPF elements, it runs on the UI thread, and the caller owns the returned
            // bitmap.
            this.UpdateLayout();
            BitmapSource screenShot = plotter.CreateScreenshot();
            Bitmap bitmap = new Bitmap(screenShot.PixelWidth, screenShot.PixelHeight, PixelFormat.Format32bppPArgb);
            // The WPF pixels are copied straight into the locked GDI+ buffer of the same size,
            // using its stride. Int32Rect.Empty copies the whole image.
            BitmapData bits = bitmap.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
            screenShot.CopyPixels(System.Windows.Int32Rect.Empty, bits.Scan0, bits.Height * bits.Stride, bits.Stride);
            bitmap.UnlockBits(bits);
            return bitmap;
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = Properties.Resources.ChartView_Title;
                source = new ObservableDataSource<Point>();
                // Points are added already in axis coordinates, so the X/Y mapping is the
                // identity.
                source.SetXYMapping(P => P);
                plotter.AddLineGraph(source, 2, "Pressure");
                plotter.Legend.LegendLeft = 10;

                // The handler is attached only here, after source exists. Selecting row 0 then
                // triggers the first plot.
                this.dgList.SelectionChanged += new SelectionChangedEventHandler(DgList_SelectionChanged);
                if (dgList.Items.Count > 0)
                {
                    dgList.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }           
        }

        private void DgList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The selected row becomes the shared lineChart that the export methods read.
                lineChart = dgList.SelectedItem as LineChartData;

                double maxP = double.NaN;
                double minP = double.NaN;
                List<Point> points = new List<Point>();
                for (int i = 0; i < lineChart.Points.Count; i++)
                {
                    try
                    {
                        // Each point is converted to axis doubles while the min and max Y are
                        // tracked. A point that fails conversion is logged and left out.
                        double x = horDateTimeAxis.ConvertToDouble(lineChart.Points[i].DateTime);
                        double y = verAxis.ConvertToDouble(lineChart.Points[i].Pressure);
                        Point p = new Point(x, y);
                        points.Add(p);
                        if (double.IsNaN(maxP) || maxP < y)
                        {
                            maxP = y;
                        }
                        if (double.IsNaN(minP) || minP > y)
                        {
                            minP = y;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Exception(ex);
                    }
                }
                // The source is cleared and refilled, and the view is fitted to the data before
                // the Y range is reset below.
                source.Collection.Clear();
                source.AppendMany(points);
                plotter.FitToView();
                if (lineChart.Points.Count > 0)
                {
                    // The Y range is reset only when the unit is known, using the device range
                    // converted into that unit.
                    string unit = lineChart.Points[0].Unit;
                    if (UnitCollection.GetUnitIndex(unit) != -1)
                    {
                        double up = UnitCollection.Convert(node._range.Up, node._range.Unit, unit);
                        double down = UnitCollection.Convert(node._range.Down, node._range.Unit, unit);
                        // length is the digit count of the range span, and unitV is 0.1 raised to
                        // 5 minus length. fullScale is 1% of the span in unitV steps. The data
                        // spread in steps is rounded down to a multiple of fullScale, raised by
                        // one fullScale and scaled by 1.2, and the data is centred in that height.
                        // For example, a range of 0–10000 gives length 5, unitV 1 and fullScale
                        // 100. Data from 2000 to 2350 then gives yCount 350 and yTotalCount (300 +
                        // 100) × 1.2 = 480, so Y runs from 1935 to 2415.
                        int length = ((int)(up - down)).ToString().Length;
                        double unitV = Math.Pow(0.1, 5 - length);
                        int fullScale = (int)((up - down) * 0.01 / unitV);
                        Rect visiable = plotter.Visible;
                        int yCount = (int)((maxP - minP) / unitV);
                        int yTotalCount = (int)(((yCount / fullScale) * fullScale + fullScale) * 1.2);
                        visiable.Y = minP - (yTotalCount - yCount) / 2 * unitV;
                        visiable.Height = yTotalCount * unitV;
                        plotter.Visible = visiable;
                    }
                }
                // The axis title shows the unit of the segment.
                vaTitle.Content = lineChart.Unit;
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
            }

        }

        #region 属性

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        private void btnChangeTime_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Applies the clicked box's state to every selected row. A row that would bring the
            // checked count above 100 is unchecked again; with 99 checked and three rows selected,
            // only the first of them stays checked.
            foreach (LineChartData item in dgList.SelectedItems)
            {
                item.IsChecked = (e.Source as CheckBox).IsChecked.GetValueOrDefault();

                if (BatchExportCount > 100)//检查导出数量小于100，大于100 时，从100开始到剩下的全部
                    item.IsChecked = false;
            }

            // The tip and the batch button reflect the count after the cap, and the button is
            // enabled only while at least one row is checked.
            tbSelectCount.Text = string.Format(Properties.Resources.Export_Select_Tip, this.BatchExportCount);
            btnExportAll.IsEnabled = this.BatchExportCount > 0;
        }
    }

    /// <summary>
    /// One chart segment and its grid row. Only IsChecked raises PropertyChanged, so changes to the
    /// other properties are not pushed to bindings.
    /// </summary>
    public class LineChartData : INotifyPropertyChanged
    {
        private DateTime _timeStart;
        private DateTime _timeEnd;
        private List<PressureData> _points;
        private string _unit;
        private int _count;
        private int _interval;
        private bool  _IsChecked=false;

        public LineChartData()
        {
            Count = 0;
            _points = new List<PressureData>();
        }

        public DateTime TimeStart
        {
            get { return _timeStart; }
            set { _timeStart = value; }
        }
        public DateTime TimeEnd
        {
            get { return _timeEnd; }
            set { _timeEnd = value; }
        }
        public List<PressureData> Points
        {
            get { return _points; }
            set { _points = value; }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// Kept apart from Points.Count; BindPressureData increments it as it adds points.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} --- {1}", TimeStart.ToString(), TimeEnd.ToString());
        }

        /// <summary>
        /// Start time in the profile's time format, read from the profile on every call.
        /// </summary>
        public string TimeStartStr
        {
            get
            {
                return TimeStart.ToString(iProfile.GetTimeFormatStr());
            }
        }

        public string TimeEndStr
        {
            get
            {
                return TimeEnd.ToString(iProfile.GetTimeFormatStr());
            }
        }

        #region 属性
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value;
            if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// One logged sample. In tolerance state, zero pressure together with zero OriTValue marks the
    /// point where a segment is cut.
    /// </summary>
    public class PressureData
    {
        private DateTime _dateTime;
        private float _pressure;
        private string _unit;
        private float _temperature;
        private int _interval;

        public PressureData(DateTime dateTime, float pressure, string unit, float temperature, int interval, double oritvalue)
        {
            this.DateTime = dateTime;
            this.Pressure = pressure;
            this.Unit = unit;
            this.Temperature = temperature;
            this.Interval = interval;
            this.OriTValue = oritvalue;
        }
        
        public double OriTValue { get; set; }
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }
        public float Pressure
        {
            get { return _pressure; }
            set { _pressure = value; }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public float Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

    }
}
