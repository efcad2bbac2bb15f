/*
 * Exports a form's quick tests to PDF or XLS files and turns quick test data into text rows for a
 * table. ExportAllQuickTest walks the items of lstQTTestList and builds a file name for each test
 * from the instrument's custom name, the test name and the current time. It adds the extension for
 * the chosen format, reads that test's data from the instrument and passes both to
 * ExportQuickTestData. GetQuickTestDataTitle and GetQuickTestDatas both branch on the test's
 * output type, so the header and the body rows always have the same number of columns.
 * TRangeToString formats a range for display, and Dispose releases the designer's components.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selbera.Comm.Devices.DPCEX;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// DPCEX Instrument
    /// </summary>
    public partial class DPCEXInstrument : Form
    {
        #region QT ListView

        /// <summary>
        /// Exports all quick test.
        /// </summary>
        /// <param name="IsExportAsPDFFile">
        /// <c>true</c> if this instance is export as PDF file; otherwise, <c>false</c>.
        /// </param>
        /// <param name="folderPath">The folder path.</param>
        private void ExportAllQuickTest(bool IsExportAsPDFFile, string folderPath)
        {
            // One failing test aborts the whole loop: files already written stay on disk, later
            // tests are skipped, and the error is logged and thrown on.
            try
            {
                //---Set Cursor to WaitCursor---//
                Cursor = Cursors.WaitCursor;

                for (int index = 0; index < lstQTTestList.Items.Count; index++)
                {
                    // Each item's Tag is expected to hold a QuickTestFileInfo; any other object
                    // makes this cast throw.
                    QuickTestFileInfo info = (QuickTestFileInfo)lstQTTestList.Items[index].Tag;
                    // The timestamp is taken again for each test and is 14 digits down to the
                    // second. Two tests with the same name exported within one second therefore
                    // produce the same root name.
                    string default_file_name_root = InstrumentInstance.CustomName + "_" + info.Name + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss");

                    // Invalid file characters are replaced with "_" before the conflict check, so
                    // the name that is checked is the name that ends up in the path.
                    string file_name = Helper.UtilitiesHelper.ReplaceInvalidFileChars(default_file_name_root, "_");
                    // The cleaned name is checked against folderPath here. This is the only step
                    // that can separate equal root names built in the same second.
                    file_name = Helper.UtilitiesHelper.ChangeConflictFileName(file_name, folderPath);

                    string sourceFilePath = string.Empty;

                    // folderPath is joined with a literal backslash, and only the extension
                    // differs between the two formats.
                    if (IsExportAsPDFFile)
                    {
                        sourceFilePath = folderPath + "\\" + file_name + ".pdf";
                    }
                    else
                    {
                        sourceFilePath = folderPath + "\\" + file_name + ".xls";
                    }

                    // The data is read from the instrument inside the loop, once for each test,
                    // just before its file is written.
                    QuickTestData quickTestData = InstrumentInstance.GetQuickTestData(info);
                    ExportQuickTestData(sourceFilePath,
                                        info,
                                        quickTestData);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                // A bare throw keeps the original stack trace after the exception has been logged.
                throw;
            }
            finally
            {
                //---Set Cursor to Default---//
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// TRange To String
        /// </summary>
        /// <param name="tRange">The t range.</param>
        /// <returns></returns>
        private string TRangeToString(TRange tRange)
        {
            string strRange = string.Empty;
            // A null range, or a unit that parses as empty, returns an empty string. For lRV 0 and
            // uRV 100, the result is "(0 ~ 100)" followed by the unit's text.
            if (tRange != null)
            {
                //---Unit---//
                Selbera.Domain.Unit unit = Selbera.Domain.Unit.Parse(tRange.Unit);
                if (!unit.IsEmpty())
                {
                    strRange = string.Format("({0} ~ {1}) {2}", tRange.lRV, tRange.uRV, unit.ToString());
                }
            }
            return strRange;
        }

        /// <summary>
        /// Gets the quick test data title.
        /// </summary>
        /// <param name="quickTestData">The quick test data.</param>
        /// <returns></returns>
        private string[] GetQuickTestDataTitle(QuickTestData quickTestData)
        {
            //---Create Unit---//
            string cptUnitString = Selbera.Domain.Unit.Parse(quickTestData.Setting.InputRange.Unit).ToString();
            string uutUnitString = Selbera.Domain.Unit.Parse(quickTestData.Setting.OutputRange.Unit).ToString();

            // Absolute switch tests get three columns, Set and Reset, with no error column. The
            // Set unit comes from the input range and the Reset unit comes from the output range.
            if (quickTestData.Setting.OutputType == TestOutputType.AbsoluteSwitch)
            {
                return new string[]
                                            {
                                                 Resource.iResource.GetString("Index"),
                                                 Resource.iResource.GetString("Set") + "(" + cptUnitString + ")",
                                                 Resource.iResource.GetString("Reset") + "(" + uutUnitString + ")"
                                            };
            }
            else
            {
                return new string[]
                                            {
                                                 Resource.iResource.GetString("Index"),
                                                 Resource.iResource.GetString("Input") + "(" + cptUnitString + ")",
                                                 Resource.iResource.GetString("Output") + "(" + uutUnitString + ")",
                                                 Resource.iResource.GetString("Error") + "(%FS)"
                                            };
            }
        }

        /// <summary>
        /// Gets the quick test datas.
        /// </summary>
        /// <param name="quickTestData">The quick test data.</param>
        /// <returns></returns>
        private List<string[]> GetQuickTestDatas(QuickTestData quickTestData)
        {
            List<string[]> datas = new List<string[]>();

            // Rows are numbered from 1, and values are shown with three decimals, so 1.5 becomes
            // "1.500".
            for (int i = 0; i < quickTestData.DataLists.Count; i++)
            {
                if (quickTestData.Setting.OutputType == TestOutputType.AbsoluteSwitch)
                {
                    // This row keeps to the three columns of the absolute switch header.
                    datas.Add(new string[] { (i + 1).ToString(),
                                                 quickTestData.DataLists[i].Input.ToString("F3"),
                                                 quickTestData.DataLists[i].Output.ToString("F3"), });
                }
                else
                {
                    // The error is worked out for each point from its input, its output and the
                    // test setting. Only DisplayError goes into the fourth column.
                    ErrorResult result = InstrumentInstance.CalculateQuickTestSinglePointError(quickTestData.DataLists[i].Input, quickTestData.DataLists[i].Output, quickTestData.Setting);
                    datas.Add(new string[] { (i + 1).ToString(),
                                                 quickTestData.DataLists[i].Input.ToString("F3"),
                                                 quickTestData.DataLists[i].Output.ToString("F3"),
                                                 result.DisplayError.ToString("F3") });
                }
            }

            return datas;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the resources used by the Form.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer has added no components, so only base.Dispose
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
