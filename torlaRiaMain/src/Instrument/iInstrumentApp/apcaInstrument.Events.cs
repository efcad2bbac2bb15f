/*
 * Event handlers and helpers for the instrument form: exporting breather valve records, exporting
 * and refreshing the task tree, reacting to task and result selection, and recolouring the ribbon
 * controls. A breather export reads the record held in lstBreatherValveData.Tag and the chart in
 * picBoxBreatherValve, writes the values into the "BaseInfo" sheet of an xls template, and saves
 * the result as xls or converts it to PDF. Task export sets the form fields suffixName and isOpen
 * before RecursiveExportByTreeNode runs. SetStyle maps a theme name to a base colour and a halo
 * colour, and SetBase applies them through the nested ribbon controls.
 */
namespace torlaRia.Main.Instrument.iInstrumentApp {
	using Aspose.Cells;
	using torlaRia.helper;
	using torlaRia.Main.Base;
	using torlaRia.Main.Common;
	using torlaRia.Main.Common.Control;
	using torlaRia.Main.Helper;
	using torlaRia.Main.Instrument.Dialog;
	using torlaRia.Main.Instrument.iInstrumentApp._211;
	using torlaRia.Main.Instrument.iInstrumentApp._711;
	using torlaRia.Main.Instrument.iInstrumentApp._811A;
	using torlaRia.Main.Resource;
	using Selbera.Domain;
	using Selbera.Log;
	using Selbera.Comm.Devices.APC2;
	using Selbera.Comm.Devices.APC2.BREAther;
	using Selbera.NPOI.Excel;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using torlaRia.Main.Base;
	using torlaRia.Main.Instrument.iInstrumentApp._111B;
 
	public partial class apcaInstrument : Form {
		#region BREAtherValveInfo

		/// <summary>
		/// Both lists are disabled while the dialog and the export run, so the selection cannot
		/// change underneath them. The finally block enables them again after a cancel, a success
		/// or a logged exception.
		/// </summary>
		private void btnBreatherExport_Click(object sender, EventArgs e) {
			try {
				lstBreatherValveInfo.Enabled = false;
				lstBreatherValveData.Enabled = false;
				SaveFileDialog sfd = new SaveFileDialog();
				// The chosen file's extension decides the output: ExportBreather converts the
				// template to PDF only when the extension is ".pdf", and otherwise writes the xls
				// directly.
				sfd.Filter = "*.xls|*.xls|*.pdf|*.pdf";
				// The default directory comes from the profile and is used only if it exists on
				// disk, so a stale path falls back to the dialog's own default.
				string defaultPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
				if (Directory.Exists(defaultPath)) {
					sfd.InitialDirectory = defaultPath;
				}
				// Selecting the record brought lstBreatherValveData to it, which ExportBreather reads.
				if (lstBreatherValveInfo.SelectedItems.Count > 0 && sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					ExportBreather(sfd.FileName, lstBreatherValveInfo.SelectedItems[0]);
				}
			} catch (Exception ex) {
				LogWrapper.Exception(ex);
			} finally {
				lstBreatherValveInfo.Enabled = true;
				lstBreatherValveData.Enabled = true;
			}
		}

		/// <summary>
		/// Writes one xls file per record in lstBreatherValveInfo into the chosen folder. A failed
		/// record does not stop the loop; it only turns the final message into the failure text.
		/// </summary>
		private void btnBreatherExportAll_Click(object sender, EventArgs e) {
			try {
				lstBreatherValveInfo.Enabled = false;
				lstBreatherValveData.Enabled = false;
				FolderBrowserDialog dia = new FolderBrowserDialog();
				dia.ShowNewFolderButton = true;
				string defaultPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
				if (Directory.Exists(defaultPath)) {
					dia.SelectedPath = defaultPath;
				}
				if (dia.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					toolStripStatusLabel1.Text = iResource.GetString("ExportAll_Start");
					bool saved = true;
					for (int i = 0; i < lstBreatherValveInfo.Items.Count; i++) {
						BREAtherValveStruct srt = (BREAtherValveStruct)lstBreatherValveInfo.Items[i].Tag;
						// The name is the record name plus a 17-digit timestamp down to
						// milliseconds. Invalid file characters are replaced with "_", and
						// ChangeConflictFileName adjusts the name against files already in the
						// folder before ".xls" is appended.
						string fileName = srt.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
						string strMatch = UtilitiesHelper.ReplaceInvalidFileChars(fileName, "_");
						strMatch = UtilitiesHelper.ChangeConflictFileName(strMatch, dia.SelectedPath);
						fileName = dia.SelectedPath + "\\" + strMatch + ".xls";
						// ExportBreather reads lstBreatherValveData.Tag and picBoxBreatherValve
						// rather than the item it is passed, so each record's view is refreshed
						// before it is exported.
						RefreshBreatherValveData(srt);
						if (!ExportBreather(fileName, lstBreatherValveInfo.Items[i]))
							saved = false;
					}
					BreatherValveMethod(null);
					System.Windows.Forms.MessageBox.Show(iResource.GetString(saved ? "ExportAll_Successfully" : "ExportAll_Failed"), iResource.GetString("ExportAll_Information"));
					toolStripStatusLabel1.Text = iResource.GetString("ExportAll_End");
					// The path is the explorer executable in the parent of the system directory.
					// The folder is opened in it only when that file exists.
					if (File.Exists(Environment.SystemDirectory + ".\\..\\explorer.exe")) {
						System.Diagnostics.Process.Start(Environment.SystemDirectory + ".\\..\\explorer.exe", dia.SelectedPath);
					}
				}
			} catch (Exception ex) {
				LogWrapper.Exception(ex);
			} finally {
				lstBreatherValveInfo.Enabled = true;
				lstBreatherValveData.Enabled = true;
			}
		}

		// Returns whether the file was written; a failure is logged.
		private bool ExportBreather(string fileName, ListViewItem listViewItem) {
			try {
				if (Path.GetExtension(fileName).Equals(".pdf")) {
					// A PDF needs the office components for the conversion. If the check fails,
					// nothing is written and false is returned.
					if (!OfficeHelper.CheckOfficeComponents(true, true)) {
						return false;
					}
				}
				try {
					string m_str_Language = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					// The default template path is built from the start-up folder, the profile's
					// culture and the "iAPC2" templates folder. A BREAtherValve.xls in
					// APC2CustomDictionaryName replaces it when that file exists.
					string srtSource = string.Format("{0}\\{1}\\Templates\\{2}\\BREAtherValve.xls", Application.StartupPath, m_str_Language, "iAPC2");

					string strCommpanyTemplateFilePath = string.Format("{0}\\BREAtherValve.xls", GlobalParameters.APC2CustomDictionaryName);
					if (File.Exists(strCommpanyTemplateFilePath)) {
						srtSource = strCommpanyTemplateFilePath;
					}
					BREAtherValveStruct srt = (BREAtherValveStruct)lstBreatherValveData.Tag;
					//打开指定的Excle模板文件
					iNPOIExcelApplication excel = new iNPOIExcelApplication(srtSource);

					//数据导出
					int Row = 0, Col = 1;
					List<NPOIValue> liValue = new List<NPOIValue>();
					// ValveType selects which direction is written. With 0, only istype_in_out is
					// true, so the Out values go to rows 2, 4, 6, 8 and 10. With 1, only the In
					// values go to rows 1, 3, 5, 7 and 9. Any other value writes both sets.
					bool istype_in_out = !srt.ValveType.Equals(1);
					bool istype_out_in = !srt.ValveType.Equals(0);
					// Offsets are counted from Row, with Col as the value column. Row 0 holds the
					// unit name, rows 1 and 2 spread the In and Out point arrays across columns
					// starting at 1, and rows 11 to 18 hold the fields common to both directions.
					liValue.Add(new NPOIValue(Row, Col, srt.UnitName));
					if (istype_out_in) {
						for (int i = 0; i < srt.InPointArray.values.Count(); i++) {
							liValue.Add(new NPOIValue(Row + 1, i + 1, srt.InPointArray.values[i]));
						}
						liValue.Add(new NPOIValue(Row + 3, Col, srt.AverageIn));
						liValue.Add(new NPOIValue(Row + 5, Col, srt.TargetIn));
						liValue.Add(new NPOIValue(Row + 7, Col, srt.ErrorIn));
						liValue.Add(new NPOIValue(Row + 9, Col, srt.ToleranceIn));

					}
					if (istype_in_out) {
						for (int i = 0; i < srt.OutPointArray.values.Count(); i++) {
							liValue.Add(new NPOIValue(Row + 2, i + 1, srt.OutPointArray.values[i]));
						}
						liValue.Add(new NPOIValue(Row + 4, Col, srt.AverageOut));
						liValue.Add(new NPOIValue(Row + 6, Col, srt.TargetOut));
						liValue.Add(new NPOIValue(Row + 8, Col, srt.ErrorOut));
						liValue.Add(new NPOIValue(Row + 10, Col, srt.ToleranceOut));
					}
					liValue.Add(new NPOIValue(Row + 11, Col, srt.type));
					liValue.Add(new NPOIValue(Row + 12, Col, srt.ValveType));
					liValue.Add(new NPOIValue(Row + 13, Col, srt.Name));
					liValue.Add(new NPOIValue(Row + 14, Col, srt.Ope));
					liValue.Add(new NPOIValue(Row + 15, Col, srt.Model));
					liValue.Add(new NPOIValue(Row + 16, Col, srt.Sn));
					liValue.Add(new NPOIValue(Row + 17, Col, srt.TestNotes));

					liValue.Add(new NPOIValue(Row + 18, Col, srt.StartTime));
					excel.SetDataByLocation(liValue, "BaseInfo");

					//图片导出
					Bitmap bmp = (Bitmap)picBoxBreatherValve.Image;
					// The chart is inserted only when the picture box holds an image. The image is
					// tagged "PressureChart" before it is placed in the "Certificate" sheet.
					if (bmp != null) {
						picBoxBreatherValve.Image.Tag = "PressureChart";
						excel.InsertCommentPicture("Certificate", "PressureChart", picBoxBreatherValve.Image);
					}
					//保存至指定目录
					if (Path.GetExtension(fileName).Equals(".pdf")) {
						// The PDF is produced from an xls with the same path and name. That xls is
						// written, converted, and deleted after a 100 ms pause, so only the PDF
						// remains.
						string strFilename = Path.ChangeExtension(fileName, "xls");
						excel.WriteToFile(strFilename);
						ExportHelper.XLSConvertToPDF(strFilename, fileName);
						Thread.Sleep(100);
						File.Delete(strFilename);
					} else {
						excel.WriteToFile(fileName);
					}
					return true;
				} catch (Exception ex) {
					LogWrapper.Exception(ex);
				}
			} catch (Exception ex) {
				LogWrapper.Exception(ex);
			}
			// Reached only after one of the catch blocks has logged an exception.
			return false;
		}




		#endregion
		//导出所有（任务项）
		private void btnTaskExportAll_Click(object sender, EventArgs e) {
			// Does nothing unless a tree node is selected. The tree and the task panel stay
			// disabled until the export finishes or is abandoned.
			if (tvTasks.SelectedNode != null) {
				tvTasks.Enabled = false;
				tabPanelTask.Enabled = false;
				FolderBrowserDialog dia = new FolderBrowserDialog();
				dia.ShowNewFolderButton = true;
				string defaultPath = iProfile.GetValue("Globalization", "DefaultDirectory", GlobalParameters.ProfileFilePath);
				if (Directory.Exists(defaultPath)) {
					dia.SelectedPath = defaultPath;
				}
				if (dia.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					string filePathName = dia.SelectedPath;
					// Two yes/no prompts choose the format: Yes to the first sets ".xls", No then
					// Yes sets ".pdf", and No to both restores the controls and returns without
					// exporting.
					DialogResult dr1 = MessageBox.Show(iResource.GetString("Exporting") + " excel?", iResource.GetString("Exporting"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr1 == DialogResult.Yes) {
						suffixName = ".xls";
					} else {
						DialogResult dr2 = MessageBox.Show(iResource.GetString("Exporting") + " pdf?", iResource.GetString("Exporting"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (dr2 == DialogResult.Yes) {
							suffixName = ".pdf";
						} else {
							this.Cursor = System.Windows.Forms.Cursors.Default;
							tvTasks.Enabled = true;
							tabPanelTask.Enabled = true;
							return;
						}
					}
					try {
						// suffixName and isOpen are form fields, not parameters, so they are set
						// before the recursive export starts.
						isOpen = false;
						RecursiveExportByTreeNode(tvTasks.SelectedNode, filePathName);
						MessageBox.Show(iResource.GetString("ExportAll_Successfully"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Starting a process on the folder path opens that folder once the success
						// message is closed.
						System.Diagnostics.Process.Start(dia.SelectedPath);
					} catch (Exception ex) {
						LogWrapper.Exception(ex);
						MessageBox.Show(iResource.GetString("ExportAll_Failed"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
				tvTasks.Enabled = true;
				tabPanelTask.Enabled = true;
			}
		}
		//刷新
		private void refreshToolStripMenuItem_Click(object sender, EventArgs e) {
			// There are three cases. A node whose parent has a Tag moves the selection to that
			// parent and rebuilds it. A node whose parent has a null Tag only has its children
			// cleared. A root node is refreshed by RefreshTasks on a background thread.
			if (tvTasks.SelectedNode != null) {
				if (tvTasks.SelectedNode.Parent != null) {
					if (tvTasks.SelectedNode.Parent.Tag != null) {
						tvTasks.SelectedNode = tvTasks.SelectedNode.Parent;
						// The folder's tasks are taken from its nodes before they are cleared, and
						// placed again with its subfolders read anew from the device.
						List<TreeNode> nodes = new List<TreeNode>();
						GetAllNodes(tvTasks.SelectedNode, nodes);
						tvTasks.SelectedNode.Nodes.Clear();
						// The folder's Tag text must parse as a Guid. A malformed value throws a
						// FormatException here, because this handler has no try block.
						Guid id = new Guid(tvTasks.SelectedNode.Tag.ToString());
						BuidlTreeView(tvTasks.SelectedNode, new Selbera.Comm.Devices.APC2.Task.Serialization.DITGroup() { ID = id }, nodes.Select(n => n.Tag).OfType<TaskInfoHeader>().ToList());
						tvTasks.SelectedNode.ExpandAll();
					} else {
						tvTasks.SelectedNode.Nodes.Clear();
						Guid id = new Guid(tvTasks.SelectedNode.Tag.ToString());
						tvTasks.SelectedNode.ExpandAll();
					}
				} else {
					tabPanelTask.Enabled = false;
					Thread t = new Thread(new ParameterizedThreadStart(RefreshTasks));
					// The worker thread gets the UI culture, so any resource strings it loads
					// match the interface. The form is passed in as the thread parameter.
					t.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
					t.Name = "RefreshTask";
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					t.Start(this);
				}
			}
		}
		//删除
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			Delete(false);
		}
		// The tree's Export writes the selected task's checked results as CSV files (ResultInfoForm),
		// the one caller of ExportDataToCsvByFolder.
		private void exportToolStripMenuItem_Click(object sender, EventArgs e) {
			if (tvTasks.SelectedNode != null && tvTasks.SelectedNode.Tag is TaskInfoHeader)
				ExportDataToCsvByFolder(tvTasks.SelectedNode.Tag as TaskInfoHeader);
		}
		// 添加树节点（根级）
		/// <summary>
		/// Worker threads add nodes through Invoke, which blocks until the UI thread has added the
		/// node.
		/// </summary>
		private void TreeViewRootAdd(object sender, System.Windows.Forms.TreeNode data) {
			if (tvTasks.InvokeRequired) {
				TreeViewAddEventHandle method = new TreeViewAddEventHandle(TreeViewRootAdd);
				this.Invoke(method, new object[] { sender, data });
			} else {
				tvTasks.Nodes.Add(data);
			}
		}

		private void tvTasks_AfterSelect(object sender, TreeViewEventArgs e) {
			// Both export buttons start disabled. A folder node, meaning any non-null Tag that is
			// not a TaskInfoHeader, returns early with only Export All enabled. A task stores its
			// header in taskInfoHeader and loads it through the parameterless overload. Every
			// other path reaches the end with both buttons enabled.
			iAPCA isAPCA = (instrument as iAPCA);

			InitializeHeader();
			btnTaskExport.Enabled = false;
			btnTaskExportAll.Enabled = false;
			if (refresh != null) {
				if (e.Node.Tag != null) {
					try {
						if (!(e.Node.Tag is TaskInfoHeader)) {
							btnTaskExportAll.Enabled = true;
							// This return runs inside the try, so the finally block still resets
							// the cursor.
							return;
						}
						this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
						btnTaskDelete.Enabled = true;
						btnTaskExport.Enabled = true;
						btnTaskExportAll.Enabled = true;
						TaskInfoHeader header = e.Node.Tag as TaskInfoHeader;
						taskInfoHeader = header;
						tvTasks_AfterSelect();
					} catch (Exception ex) {
						LogWrapper.Exception(ex);
					} finally {
						this.Cursor = System.Windows.Forms.Cursors.Default;
					}
				}

			}
			btnTaskExport.Enabled = true;
			btnTaskExportAll.Enabled = true;
		}
		// 报告项被选中，这里是关键功能
		private void clbTaskResults_SelectedIndexChanged(object sender, EventArgs e) {
			InitializeHeader();
			ResultInfo resultInfo = clbTaskResults.SelectedItem as ResultInfo;
			int id = clbTaskResults.Items.IndexOf(clbTaskResults.SelectedItem);
			// Checking the selected result unchecks every other item with the same ResultType and
			// a different ID. For example, with types A, A, B and item 0 checked and selected,
			// item 1 is unchecked and B is left alone.
			if (id >= 0 && clbTaskResults.GetItemChecked(id)) {
				for (int i = 0; i < clbTaskResults.Items.Count; i++) {
					ResultInfo result = clbTaskResults.Items[i] as ResultInfo;
					if (result.Result.ResultType == resultInfo.Result.ResultType && resultInfo.Result.ID != result.Result.ID) {
						clbTaskResults.SetItemChecked(i, false);
					}
				}
			}

			ResultInfo result2 = clbTaskResults.SelectedItem as ResultInfo;
			if (result2 == null)
				return;
			// The selected result is loaded even when it is unchecked. The cache folder is created
			// afterwards if it is missing.
			LoadTaskResultBySelectedItem(result2);
			if (!Directory.Exists(CACHE_FILE_PATH)) {
				Directory.CreateDirectory(CACHE_FILE_PATH);
			}
		}

		private void lstTaskDataResult_Resize(object sender, EventArgs e) {
			ListView listView = sender as ListView;

			// Column 0 keeps its width, and the remaining columns share the list width equally,
			// less 1 pixel each. For example, a width of 600 with 4 columns gives columns 1 to 3
			// each 600 / 3 - 1 = 199. With a single column the loop does not run.
			for (int i = 0; i < listView.Columns.Count - 1; i++) {
				listView.Columns[i + 1].Width = listView.Width / (listView.Columns.Count - 1) - 1;
			}
			listView.Refresh();
		}

		private void lstTaskDataResult_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {
			ListView listView = sender as ListView;
			// Column 0's width is locked: resizing it is cancelled and its current width is
			// restored.
			if (e.ColumnIndex == 0) {
				e.Cancel = true;
				e.NewWidth = listView.Columns[e.ColumnIndex].Width;
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
			if (clbTaskResults.SelectedItems.Count > 0) {
				int selectedIndex = tabControl1.SelectedIndex;
				switch (selectedIndex) {
					case 0://子报告信息视图
						break;
					case 1://子报告图表曲线视图
						break;
				}
			}
		}
		/// <summary>
		/// 设置 界面主体色调
		/// </summary>
		/// <param name="Name"> 色调名称</param>
		public void SetStyle(string Name) {
			// Each theme sets the form's BackColor and passes SetBase a base RGB close to it plus
			// a halo colour. An unrecognised name, or null, takes the default case.
			Color crl = Color.White;
			switch (Name) {
				case "Dark":
					this.BackColor = Color.FromArgb((int)(88), (int)(77), (int)(69));
					crl = Color.FromArgb((int)(200), (int)(200), (int)(200));
					SetBase(87, 61, 53, crl);
					break;
				case "Nature":
					this.BackColor = Color.FromArgb((int)(78), (int)(127), (int)(52));
					crl = Color.FromArgb((int)(254), (int)(209), (int)(94));
					SetBase(73, 118, 46, crl);
					break;
				case "Dawn":
					this.BackColor = Color.FromArgb((int)(177), (int)(108), (int)(45));
					SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
					break;
				case "Corn":
					this.BackColor = Color.FromArgb((int)(230), (int)(193), (int)(106));
					SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
					break;
				case "Chocolate":
					this.BackColor = Color.FromArgb((int)(87), (int)(54), (int)(34));
					SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
					break;
				case "Navy":
					this.BackColor = Color.FromArgb((int)(88), (int)(121), (int)(169));
					SetBase(84, 112, 163, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
				case "Ice":
					this.BackColor = Color.FromArgb((int)(235), (int)(243), (int)(236));
					SetBase(228, 234, 230, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
				case "Vanilla":
					this.BackColor = Color.FromArgb((int)(233), (int)(243), (int)(213));
					SetBase(228, 234, 207, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
				case "Canela":
					this.BackColor = Color.FromArgb((int)(235), (int)(226), (int)(197));
					SetBase(228, 217, 191, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
				case "Cake":
					this.BackColor = Color.FromArgb((int)(235), (int)(213), (int)(197));
					SetBase(228, 204, 198, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
				default:
					this.BackColor = Color.FromArgb((int)(191), (int)(219), (int)(255));
					SetBase(215, 227, 242, crl = Color.FromArgb((int)(254), (int)(209), (int)(94)));
					break;
			}
		}
		/// <summary>
		/// 设置界面基础色
		/// </summary>
		/// <param name="R"></param>
		/// <param name="G"></param>
		/// <param name="B"></param>
		/// <param name="HaloColor">字体颜色</param>
		public void SetBase(int R, int G, int B, Color HaloColor) {
			// Only controls whose exact type matches one of the ribbon types are recoloured, so
			// subclasses are skipped, and the walk begins at the form's direct children. Text is
			// lightened on a dark base and darkened on a light one.
			SuspendLayout();
			foreach (Control c in Controls) {
				//Ribbon
				if (typeof(RibbonStyle.TabStrip) == c.GetType()) {
					((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).HaloColor = HaloColor;
					((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)c).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
					//Label
					for (int i = 0; i < ((RibbonStyle.TabStrip)c).Items.Count; i++) {
						RibbonStyle.Tab tab = (RibbonStyle.Tab)((RibbonStyle.TabStrip)c).Items[i];
						// GetBrightness is (max + min) / 2 / 255. For the Dark base 87, 61, 53
						// that gives 70 / 255, about 0.27, so the tabs get 163, 132, 119. For Ice
						// (228, 234, 230) it is about 0.91, so they get 132, 143, 144. If an
						// offset leaves the 0 to 255 range, FromArgb throws and the catch falls
						// back to 250 or 10 grey.
						if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) { try { tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { tab.ForeColor = Color.FromArgb(250, 250, 250); } } else { try { tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { tab.ForeColor = Color.FromArgb(10, 10, 10); } }
					}
					// The strip background is shifted towards blue relative to the base. For the
					// default base 215, 227, 242 this gives 191, 219, 254.
					c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
				}

				if (typeof(RibbonStyle.TabPageSwitcher) == c.GetType()) {
					c.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);

					foreach (Control ControlGrp in c.Controls) {
						if (typeof(RibbonStyle.TabStripPage) == ControlGrp.GetType()) {

							((RibbonStyle.TabStripPage)ControlGrp).BaseColor = Color.FromArgb(R, G, B);
							((RibbonStyle.TabStripPage)ControlGrp).BaseColorOn = Color.FromArgb(R, G, B);

							foreach (Control ControlPanel in ControlGrp.Controls) {
								if (typeof(RibbonStyle.TabPanel) == ControlPanel.GetType()) {
									if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) { try { ControlPanel.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { ControlPanel.ForeColor = Color.FromArgb(250, 250, 250); } } else { try { ControlPanel.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { ControlPanel.ForeColor = Color.FromArgb(10, 10, 10); } }

									((RibbonStyle.TabPanel)ControlPanel).BaseColor = Color.FromArgb(R, G, B);
									((RibbonStyle.TabPanel)ControlPanel).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);


									foreach (Control ControlButton in ControlPanel.Controls) {
										if (typeof(RibbonStyle.RibbonButton) == ControlButton.GetType()) {
											((RibbonStyle.RibbonButton)ControlButton).InfoColor = Color.FromArgb(R, G, B);
											RibbonStyle.RibbonButton btn = (RibbonStyle.RibbonButton)ControlButton;
											if (Color.FromArgb(R, G, B).GetBrightness() < 0.5) { try { btn.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66); } catch { btn.ForeColor = Color.FromArgb(250, 250, 250); } } else { try { btn.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86); } catch { btn.ForeColor = Color.FromArgb(10, 10, 10); } }


										}
									}
								}
							}
						}
					}
				}
			}
			// Layout was suspended for the whole walk, so the changes are applied together. The
			// false argument resumes layout without forcing an immediate layout pass.
			ResumeLayout(false);
		}
	}
}
