/*
 * Wraps an Aspose.Cells workbook loaded from a file. It places PNG snapshots at cells tagged by
 * the comment notes "#ChartN#", copies and protects sheets, reads cell text, fits print areas and
 * saves with WriteToFile. Most methods go through GetOrCreateSheet, so naming a missing sheet adds
 * an empty one to the workbook instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Aspose.Cells;
using Aspose.Cells.Drawing;

namespace ZigBeeDemo
{
	public class AsposeHelper
	{
		public Workbook _workbook;

		List<Image> _images = new List<Image>();

		/// <summary>
		/// The license file is read from the application's startup folder and applied before the
		/// workbook is opened.
		/// </summary>
		public AsposeHelper(string fileName)
		{
			License license = new License();
			var MyLicenseFile = Path.Combine(Application.StartupPath, "Aspose.Total.lic");
			license.SetLicense(MyLicenseFile);
			_workbook = new Workbook(fileName);
			_workbook.Settings.MemorySetting = MemorySetting.MemoryPreference;
		}

		/// <summary>
		/// Snapshot i goes to the last Certificate-sheet comment whose note is "#Chart{i+1}#".
		/// Untagged snapshots are stacked on DataCurve from row 0 down, each with a new tagged
		/// comment. With three snapshots and only #Chart1# and #Chart3# present, snapshot 2 lands
		/// in DataCurve row 0 under a new #Chart2# note.
		/// </summary>
		public bool SetPicturesByComment(List<Image> snapShots)
		{
			var worksheet = GetOrCreateSheet("Certificate");
			var snapShortNotHasComment = new List<int>();
			for (int i = 0; i < snapShots.Count; i++)
			{
				if (worksheet.Comments.Any(t => t.Note == $"#Chart{i + 1}#"))
					SetPictureToComment(snapShots[i], worksheet, worksheet.Comments.Last(t => t.Note == $"#Chart{i + 1}#"));
				else
				{
					snapShortNotHasComment.Add(i);
				}
			}
			if (snapShortNotHasComment.Count() > 0)
			{
				var worksheetDataCurve = GetOrCreateSheet("DataCurve");
				for (var i = 0; i < snapShortNotHasComment.Count; i++)
				{
					worksheetDataCurve.Cells.Merge(i, 0, 1, 9);
					var index=worksheetDataCurve.Comments.Add(i,0);
					worksheetDataCurve.Comments[index].Note = $"#Chart{snapShortNotHasComment[i]+1}#";
					SetPictureToComment(snapShots[snapShortNotHasComment[i]], worksheetDataCurve, worksheetDataCurve.Comments[index]);
				}
				worksheetDataCurve.PageSetup.FitToPagesWide = 1;
				worksheetDataCurve.PageSetup.FitToPagesTall = 0;
			}
			return true;
		}

		/// <summary>
		/// Every comment with a matching note gets its own copy of the picture, and snapshots
		/// without a tag are dropped.
		/// </summary>
		public bool SetPicturesByComment(string sheetName, List<Image> snapShots)
		{
			var worksheet = GetOrCreateSheet(sheetName);
			for (int i = 0; i < snapShots.Count; i++)
			{
				foreach (Comment comment in worksheet.Comments)
				{
					if (comment.Note == $"#Chart{i + 1}#")
					{
						SetPictureToComment(snapShots[i], worksheet, comment);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Sets the comment's row to height 400 and scales the picture to that row and to the
		/// merged width counted from the comment's column, in integer percent. A 630-pixel-wide
		/// area and a 1260-pixel-wide image give 630 * 100 / 1260 = 50.
		/// </summary>
		static void SetPictureToComment(Image snapShot, Worksheet sheet, Comment comment)
		{
			using (var tempStream = new MemoryStream())
			{
				snapShot.Save(tempStream, ImageFormat.Png);

				sheet.Cells.SetRowHeight(comment.Row, 400);				
				var merge = sheet.Cells[comment.Row, comment.Column];
				// An unmerged cell has no merged range and counts as one column.
				var mergeCol = merge.GetMergedRange()?.ColumnCount ?? 1;
				int totoalWidth = 0;
				for (int i = comment.Column; i <= comment.Column + mergeCol - 1; i++)
				{
					var colwidth = sheet.Cells.GetColumnWidthPixel(i);
					totoalWidth += colwidth;
				}
		
				sheet.Shapes.AddPicture(
						comment.Row,
						comment.Column,
						tempStream,
						totoalWidth * 100 / snapShot.Width,
						sheet.Cells.GetRowHeightPixel(comment.Row) * 100 / snapShot.Height);
			}
		}

		public void CopySheet(string sheetName, string sheetNameCopy)
		{
			var sheetRef = GetOrCreateSheet(sheetName);
			var sheetCopy = _workbook.Worksheets.Add(sheetNameCopy);
			sheetCopy.Copy(sheetRef);
		}

		private Worksheet GetOrCreateSheet(string sheetName)
		{
			var worksheet = _workbook.Worksheets[sheetName];
			if (worksheet == null)
			{
				worksheet = _workbook.Worksheets.Add(sheetName);
			}

			return worksheet;
		}

		public void WriteToFile(string fileName)
		{
			_workbook.Save(fileName);
		}

		public string GetCellValue(string sheetName, int rowIndex, int colIndex)
		{
			var worksheet = GetOrCreateSheet(sheetName);
			var cell = worksheet.Cells[rowIndex, colIndex];
			return cell.StringValue;
		}

		private Cell GetOrCreateColumn(Worksheet worksheet, int rowIndex, int colIndex)
		{
			return worksheet.Cells[rowIndex, colIndex];
		}

		/// <summary>
		/// 保护表格,防止编辑
		/// </summary>
		public void SetProtect(string password)
		{
			_workbook.Worksheets.ToList().ForEach(worksheet => { worksheet.Protect(ProtectionType.All, password, string.Empty); });
		}

		/// <summary>
		/// For each visible sheet with data, scans rows 0 to measureWidthRows of the last data
		/// column for the rightmost used column, stretching to the end of merged cells. If that
		/// column is F, F4 is merged across F4:H4 and MaxDataRow is 30, the area becomes "A1:H31".
		/// If every probed cell is empty, the area covers column A only.
		/// </summary>
		public void AdjustPrintArea(int measureWidthRows = 20)
		{
			try
			{
				for (int indexWorksheet = 0; indexWorksheet < _workbook.Worksheets.Count; indexWorksheet++)
				{
					if (!_workbook.Worksheets[indexWorksheet].IsVisible)
						continue;
					if (_workbook.Worksheets[indexWorksheet].Cells.MaxDataColumn < 0)
						continue;
					int maxRow = _workbook.Worksheets[indexWorksheet].Cells.MaxDataRow;
					int maxCol = 0;
					for (int rowIndex = 0; rowIndex <= measureWidthRows; rowIndex++)
					{
						var cell = _workbook.Worksheets[indexWorksheet].Cells[rowIndex, _workbook.Worksheets[indexWorksheet].Cells.MaxDataColumn];
						if (cell.IsMerged)
						{
							var range = cell.GetMergedRange();
							int mergedColIndex = range.FirstColumn + range.ColumnCount - 1;
							if (mergedColIndex > maxCol)
								maxCol = mergedColIndex;
						}
						else if (!string.IsNullOrEmpty(cell.Value?.ToString()))
						{
							if (cell.Column > maxCol)
								maxCol = cell.Column;
						}
					}

					_workbook.Worksheets[indexWorksheet].PageSetup.PrintArea = "A1:" + CellsHelper.CellIndexToName(maxRow, maxCol);
				}
			}
			catch (Exception ex)
			{
				// A failure is logged and ends the loop, leaving sheets handled earlier already
				// adjusted.
				ErrorLog.Exception(ex);
			}
		}
	}

	public class CellValue
	{
		public CellValue(int rowIndex, int colIndex, string value)
		{
			ColIndex = colIndex;
			RowIndex = rowIndex;
			Value = value;
		}

		public string Value { get; set; }

		public int RowIndex { get; set; }

		public int ColIndex { get; set; }
	}
}
