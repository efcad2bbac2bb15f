/*
 * Turns a finished calibration result into an Excel workbook built from a per-culture,
 * per-instrument .xls template. ExportByInstrument picks the template file from the instrument
 * category and its tapping and contact settings, then hands off to a category exporter. Most
 * exporters chain the shared Save*Info helpers. Each helper fills a two- or three-column DataTable
 * from the form's current display fields and the result list, and passes the table to
 * DataTableToExcel under a fixed sheet name. Each call returns the workbook that the next call
 * receives, so one workbook accumulates the UUT, Reference, AsReport, DataTitle and AsResultData
 * sheets in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Microsoft.Win32;
using Selbera.Log;
using NLog;
using torlaRia.Nsn;
using torlaRia.Language;
using System.Security.Permissions;

using Selbera.Comm;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Task;
using Selbera.Comm.Common;
using Selbera.Comm.Common.Report;

using Selbera.Domain;
using Selbera.Domain.Test.Elements.Wg;
using NPOI.SS.UserModel;

using TaskInfoHeader = torlaRia.Main.Instrument.iInstrumentApp._811A.TaskInfoHeader;
using ResultInfo = torlaRia.Main.Instrument.iInstrumentApp._811A.ResultInfo;
using DIStroke = Selbera.Comm.Devices.APC2.Task.Types.DIStroke;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
	public partial class apcaInstrument : Form
	{
		/// <summary>
		/// Resource keys looked up through iResource.GetString to get the localized row titles of
		/// the pressure switch AsReport sheet.
		/// </summary>
		private const string LanguageKeySetPointDeviation = "SetPointError";
		private const string LanguageKeyRepeatability = "Repeatability";
		private const string LanguageKeyDifferentialGap = "DifferentialGap";
		private const string LanguageKeyDifferentialGapError = "DifferentialGapError";
		/// <summary>
		/// This is a format string, not a resource key: {0} takes the localized label and {1} the
		/// unit, so "Tolerance" with unit "kPa" becomes "Tolerance (kPa)".
		/// </summary>
		private const string LanguageKeyFormatRatail = "{0} ({1})";

		/// <summary>
		/// Resource keys for the row titles written by SaveAsReportInfo and SaveTapAsReportInfo.
		/// </summary>
		private const string LanguageKeyTolerance = "Tolerance";
		private const string LanguageKeyMax = "Max";
		private const string LanguageKeyHysteresis = "Hysteresis";
		private const string LanguageKeyTappedChanges = "TappedChanges";

		#region table export
		/// <summary>
		/// Builds the template path as StartupPath\Culture\Templates\&lt;runtime type name of
		/// instrument&gt;\&lt;Category&gt;&lt;suffix&gt;.xls and calls the matching exporter. The
		/// exporter's result replaces workbook. Categories with no exporter return the passed-in
		/// workbook untouched.
		/// </summary>
		private IWorkbook ExportByInstrument(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook)
		{
			switch (taskInfoHeader.Instrument.Category)
			{
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureDialGauge:
					// Every case reads the culture from the "Langs" section of the profile file,
					// so the template folder follows the configured UI language rather than the
					// thread culture.
					string StrPressureDialGaugeCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string PressureDialGaugeTempFile = string.Empty;
					// The as-cast yields null when ProcessSetting is not a
					// DITDialGaugeProcessTestSettings. Reading TapEnable on the next line would
					// then throw, and this switch has no try around it.
					Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings PressureDialGaugetsetting = ResultInfo.Result.TestInfo.ProcessSetting as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings;
					// The tapping flag only picks the template file. For example, a culture "en"
					// and a tapping-enabled dial gauge give
					// ...\en\Templates\<type>\PressureDialGauge-Tapping.xls.
					if (PressureDialGaugetsetting.TapEnable)
					{
						PressureDialGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}-Tapping.xls", Application.StartupPath, StrPressureDialGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					}
					else
					{
						PressureDialGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrPressureDialGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					}


					// The exporter picks the AsReport layout from the isTapEnable field, not from
					// the TapEnable setting that chose the template.
					workbook = ExportPressureDialGauge(taskInfoHeader, ResultInfo, workbook, PressureDialGaugeTempFile);

					break;
				// The digital gauge, transmitter, switch, I/P converter, valve meter, I/I
				// converter and transducer cases all use the plain "<Category>.xls" template with
				// no suffix.
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureDigitalGauge:
					string StrPressureDigitalGaugeCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string PressureDigitalGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrPressureDigitalGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportPressureDigitalGauge(taskInfoHeader, ResultInfo, workbook, PressureDigitalGaugeTempFile);

					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureTransmitter:
					string StrPressureTransmitterCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string PressureTransmitterTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrPressureTransmitterCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportPressureTransmitter(taskInfoHeader, ResultInfo, workbook, PressureTransmitterTempFile);
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureSwitch:
					string StrPressureSwitchCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string PressureSwitchTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrPressureSwitchCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportPressureSwitch(taskInfoHeader, ResultInfo, workbook, PressureSwitchTempFile);
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.IPConverter:
					string StrIPConverterCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);

					string IPConverterTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrIPConverterCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);

					workbook = ExportIPConverter(taskInfoHeader, ResultInfo, workbook, IPConverterTempFile);
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ValveOpeningMeter:
					string StrValveOpeningMeterCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string ValveOpeningMeterTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrValveOpeningMeterCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportValveOpeningMeter(taskInfoHeader, ResultInfo, workbook, ValveOpeningMeterTempFile);
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ElectricContactPressureGauge:
					string StrElectricContactPressureGaugeCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string ElectricContactPressureGaugeTempFile = string.Empty;
					// Contact enabling comes from the task header's instrument test info, while
					// tapping comes from the result's process settings, so two separate objects
					// pick the template together.
					bool ContactEnable = taskInfoHeader.Instrument.TestInfo.ContactEnable;
					Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings ElectricContacttsetting = ResultInfo.Result.TestInfo.ProcessSetting as Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITDialGaugeProcessTestSettings;
					// The two flags select one of four templates: -Tapping-Contact, -Tapping,
					// -Contact, or no suffix.
					if (ElectricContacttsetting.TapEnable)
					{
						if (ContactEnable)
						{
							ElectricContactPressureGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}-Tapping-Contact.xls", Application.StartupPath, StrElectricContactPressureGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
						}
						else
						{
							ElectricContactPressureGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}-Tapping.xls", Application.StartupPath, StrElectricContactPressureGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
						}
					}
					else
					{
						if (ContactEnable)
						{
							ElectricContactPressureGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}-Contact.xls", Application.StartupPath, StrElectricContactPressureGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
						}
						else
						{
							ElectricContactPressureGaugeTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrElectricContactPressureGaugeCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
						}
					}


					// ContactEnable is passed on so the exporter adds the contact data sheet only
					// when the template chosen above has the contact variant.
					workbook = ExportElectricContactPressureGauge(taskInfoHeader, ResultInfo, workbook, ElectricContactPressureGaugeTempFile, ContactEnable);

					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.IIConverter:
					string StrIIConverterCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string IIConverterTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrIIConverterCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportIIConverter(taskInfoHeader, ResultInfo, workbook, IIConverterTempFile);
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PressureTransducer:
					string StrPressureTransducerCulture = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
					string PressureTransducerTempFile = string.Format("{0}\\{1}\\Templates\\{2}\\{3}.xls", Application.StartupPath, StrPressureTransducerCulture, instrument.GetType().Name, taskInfoHeader.Instrument.Category);
					workbook = ExportPressureTransducer(taskInfoHeader, ResultInfo, workbook, PressureTransducerTempFile);
					break;
				// Fuse, ATCU and any unlisted category fall through with no export, so the caller
				// gets back whatever workbook it passed in.
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.Fuse:
					break;
				case Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.ATCU:
					break;
				default:
					break;
			}

			return workbook;
		}
		#region Pressure Dial Gauge

		/// <summary>
		/// Writes the five standard sheets through the shared helpers into the template. The
		/// AsReport sheet switches to the three-row tapping layout when isTapEnable is set.
		/// </summary>
		private IWorkbook ExportPressureDialGauge(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			#region UUT

			// workbook is reassigned after each helper, so when a later helper throws, the catch
			// returns the workbook produced by the last helper that finished, or the caller's
			// workbook if none finished.
			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion

				#region reportas
				//Bind As As report
				if (isTapEnable)
				{
					workbook = SaveTapAsReportInfo(workbook, tempFileName);
				}
				else
				{
					workbook = SaveAsReportInfo(workbook, tempFileName);
				}
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);



				#endregion
				return workbook;
			}
			catch (Exception ex)
			{
				// The exception is swallowed without logging, and a partly filled workbook is
				// returned as if the export had succeeded.
				return workbook;
			}


			#endregion


		}

		#endregion
		#region Pressure Digital Gauge
		/// <summary>
		/// Same five-sheet sequence as the dial gauge, with no tapping variant and always the
		/// standard three-row AsReport.
		/// </summary>
		private IWorkbook ExportPressureDigitalGauge(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			#region UUT

			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion

				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);



				#endregion
				return workbook;
			}
			catch (Exception ex)
			{
				return workbook;
			}


			#endregion


		}

		#endregion
		#region Pressure Transmitter
		/// <summary>
		/// Same five-sheet sequence as the digital gauge, using the shared helpers with no special
		/// cases.
		/// </summary>
		private IWorkbook ExportPressureTransmitter(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			#region UUT

			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion

				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);



				#endregion
				return workbook;
			}
			catch (Exception ex)
			{
				return workbook;
			}


			#endregion


		}

		#endregion
		#region PressureSwitch
		/// <summary>
		/// Unlike the other exporters, this one builds its Reference, AsReport, DataTitle and
		/// AsResultData tables inline rather than through the shared helpers, and on any failure it
		/// logs and returns null instead of a partial workbook.
		/// </summary>
		private IWorkbook ExportPressureSwitch(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			#region PressureSwitch

			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				System.Data.DataTable dtReference = new System.Data.DataTable();
				// Reference rows here come from the instrument object's Model, SerialNumber,
				// CustomName and Version, while SaveReferenceInfo uses the calibrator display
				// fields.
				dtReference.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
				dtReference.Rows.Add(new object[] { "Model", instrument.Model });
				dtReference.Rows.Add(new object[] { "Serial Number", instrument.SerialNumber });
				dtReference.Rows.Add(new object[] { "Reference CustomName", instrument.CustomName });
				dtReference.Rows.Add(new object[] { "Firmware Version", instrument.Version });
				workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "Reference", dtReference);
				#endregion
				#region reportas
				//Bind As As report
				System.Data.DataTable dtAReport = new System.Data.DataTable();
				dtAReport.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("AsResultMax", typeof(string)) });
				// Switch titles carry OutputingUnit instead of InputingUnit. All four rows share
				// the same Tolerance value in the tolerance column, with the specific measured
				// value in the result column.
				dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeySetPointDeviation), OutputingUnit), Tolerance, SetPointDeviation });//A_Set_Point_deviation
				dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyRepeatability), OutputingUnit), Tolerance, Repeatability });//Repeatability MAX
				dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyDifferentialGap), OutputingUnit), Tolerance, DifferentialGap });//Differential_Gap_MAX
				dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyDifferentialGapError), OutputingUnit), Tolerance, DifferentialGapError });//Differential_Gap_Error

				workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", dtAReport);
				#endregion
				#region DataTitle
				//Bind DataTitle
				System.Data.DataTable dtDataTitle = new System.Data.DataTable();
				// Column 0 of the result list is skipped. A list with 5 columns gives a table
				// COL1..COL4 holding the header texts of list columns 1..4.
				for (int i = 0; i < lstTaskDataResult.Columns.Count - 1; i++)
				{
					dtDataTitle.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
				}
				// With a column count of 0 the array size is -1, which throws and lands in the
				// catch below.
				object[] AsResult = new object[lstTaskDataResult.Columns.Count - 1];
				for (int j = 0; j < lstTaskDataResult.Columns.Count - 1; j++)
				{
					AsResult[j] = lstTaskDataResult.Columns[j + 1].Text;
				}
				dtDataTitle.Rows.Add(AsResult);

				workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "DataTitle", dtDataTitle);
				#endregion
				#region AsResultData
				//Bind AsResultData
				System.Data.DataTable AsResultData = new System.Data.DataTable();
				// Starts at 1 to match the DataTitle sheet, so result columns line up with the
				// titles written above.
				for (int i = 1; i < lstTaskDataResult.Columns.Count; i++)
				{
					AsResultData.Columns.Add(string.Format("COL{0}", i), typeof(string));
				}

				// One row per configured repeat. For example, Repeats = 3 reads the groups
				// "Cycle1", "Cycle2" and "Cycle3".
				for (int i = 0; i < ResultInfo.Result.TestInfo.ProcessSetting.Repeats; i++)
				{
					System.Data.DataRow drAsResultData = AsResultData.NewRow();
					for (int j = 1; j < lstTaskDataResult.Columns.Count; j++)
					{
						// Only the first item of each cycle group is exported. A missing group or
						// empty group makes this lookup fail, so the catch logs the error and the
						// method returns null.
						drAsResultData[j - 1] = lstTaskDataResult.Groups[string.Format("Cycle{0}", i + 1)].Items[0].SubItems[j].Text;
					}
					AsResultData.Rows.Add(drAsResultData);
				}
				// If no workbook has come back by this point, a new HSSF (.xls) workbook is
				// created so the AsResultData sheet has a target.
				if (workbook == null)
				{
					workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
				}
				workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsResultData", AsResultData);
				#endregion
				return workbook;
			}
			catch (Exception exAsResultData)
			{
				// Logs through LogWrapper and returns null. ExportByInstrument passes that null
				// back to its caller.
				LogWrapper.Exception(exAsResultData);
				return null;
			}
			#endregion

		}
		#endregion
		#region IP Converter
		/// <summary>
		/// Standard five-sheet sequence. On failure it quietly returns the workbook from the last
		/// finished step.
		/// </summary>
		private IWorkbook ExportIPConverter(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion
				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);
				#endregion
				return workbook;
			}
			catch (Exception exAsResultData)
			{
				// The exception is neither logged nor rethrown.
				return workbook;
			}

		}
		#endregion
		#region Valve Opening Meter
		/// <summary>
		/// Standard five-sheet sequence, the same as the I/P converter.
		/// </summary>
		private IWorkbook ExportValveOpeningMeter(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion
				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);
				return workbook;
			}
			catch (Exception exAsResultData)
			{
				return workbook;
			}
			#endregion
		}
		#endregion
		#region Electric Contact Pressure Gauge
		/// <summary>
		/// Standard sheets, with the tapping AsReport layout driven by the isTapEnable field, plus
		/// a contact data sheet added last when isContactEnable is true.
		/// </summary>
		private IWorkbook ExportElectricContactPressureGauge(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName, bool isContactEnable)
		{
			#region UUT

			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion

				#region reportas
				//Bind As As report
				if (isTapEnable)
				{
					workbook = SaveTapAsReportInfo(workbook, tempFileName);
				}
				else
				{
					workbook = SaveAsReportInfo(workbook, tempFileName);
				}
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);
				#endregion
				#region Contact Data
				// The contact sheet is written after AsResultData. If an earlier step throws, it
				// is skipped and the partial workbook is returned.
				if (isContactEnable)
				{
					workbook = SaveContactDataInfo(workbook, tempFileName, ResultInfo);
				}
				#endregion

				return workbook;
			}
			catch (Exception ex)
			{
				return workbook;
			}


			#endregion


		}
		#endregion

		#region IConverter
		/// <summary>
		/// Standard five-sheet sequence, the same as the I/P converter.
		/// </summary>
		private IWorkbook ExportIIConverter(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion
				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);
				return workbook;
			}
			catch (Exception exAsResultData)
			{
				return workbook;
			}
			#endregion
		}
		#endregion

		#region ExportPressureTransducer
		/// <summary>
		/// Standard five-sheet sequence. A failure returns the workbook from the last finished step
		/// without logging.
		/// </summary>
		private IWorkbook ExportPressureTransducer(TaskInfoHeader taskInfoHeader, ResultInfo ResultInfo, IWorkbook workbook, string tempFileName)
		{
			#region UUT

			try
			{
				#region UUT
				//Bind UUT
				workbook = SaveUUTDataInfo(workbook, tempFileName, ResultInfo);
				#endregion

				#region Reference
				//Bind Reference
				workbook = SaveReferenceInfo(workbook, tempFileName);
				#endregion
				#region reportas
				//Bind As As report
				workbook = SaveAsReportInfo(workbook, tempFileName);
				#endregion
				#region DataTitle
				//Bind DataTitle
				workbook = SaveDataTitleInfo(workbook, tempFileName);

				#endregion
				#region AsResultData
				//Bind AsResultData
				workbook = SaveCalibrationDataInfo(workbook, tempFileName, ResultInfo);
				return workbook;
			}
			catch (Exception exAsResultData)
			{
				return workbook;
			}
			#endregion
			#endregion
		}
		#endregion
		#region All Engineering Units Info
		/// <summary>
		/// Save UUT Data To Excel
		/// </summary>
		public IWorkbook SaveUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
		{
			System.Data.DataTable dtUUT = new System.Data.DataTable();
			// Any ProcessMode other than DIStroke.OneWay is reported with the two-way label.
			string StrAs_Stroke_Mode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway");
			dtUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
			// Writes 24 Name/Value rows from the form's display fields. Row order and the Name
			// strings are what the "UUT" sheet receives.
			dtUUT.Rows.Add(new object[] { "Task Name", TaskName });
			dtUUT.Rows.Add(new object[] { "Pressure Form", PType });
			dtUUT.Rows.Add(new object[] { "Pressure InputRange", InputRange });
			dtUUT.Rows.Add(new object[] { "Pressure OutputRange", OutputRange });
			dtUUT.Rows.Add(new object[] { "Accuracy", InputModuleAccuracy });
			dtUUT.Rows.Add(new object[] { "Resolution", Resolution });
			dtUUT.Rows.Add(new object[] { "TheTransitionFunction", TheTransitionFunction });
			dtUUT.Rows.Add(new object[] { "AsResult Calibration Date", ExecuteTime });
			dtUUT.Rows.Add(new object[] { "AsResult Stroke Mode", StrAs_Stroke_Mode });
			dtUUT.Rows.Add(new object[] { "AsResult Temperature", AmbientTemperature });
			dtUUT.Rows.Add(new object[] { "AsResult Humidity", Humidity });
			dtUUT.Rows.Add(new object[] { "SerialNumber", SerialNumber });
			dtUUT.Rows.Add(new object[] { "ModuleModel", ModuleModel });
			dtUUT.Rows.Add(new object[] { "Owner", OwnerName });
			dtUUT.Rows.Add(new object[] { "Location", LocationName });
			dtUUT.Rows.Add(new object[] { "Note", NoteName });
			dtUUT.Rows.Add(new object[] { "Pressure InputRange Unit", InputingUnit });
			dtUUT.Rows.Add(new object[] { "Pressure OutputRange Unit", OutputingUnit });
			dtUUT.Rows.Add(new object[] { "SetPoint", SetPoint });
			dtUUT.Rows.Add(new object[] { "ActionType", strSetActionType });
			dtUUT.Rows.Add(new object[] { "SwitchType", strSwitchType });
			dtUUT.Rows.Add(new object[] { "Deadband", Deadband });
			dtUUT.Rows.Add(new object[] { "Tapping", strTapping });
			dtUUT.Rows.Add(new object[] { "Decimals", Decimals });
			// The result replaces workbook so the caller can pass it to the next helper for the
			// following sheet.
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", dtUUT);
			return workbook;
		}
		/// <summary>
		/// Save Digital UUT Data To Excel
		/// </summary>
		public IWorkbook SaveDigitalUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
		{
			// Shorter UUT layout with a single input range and no output range. It adds calibrator
			// model and serial plus separate lower and upper range bounds, and writes to the same
			// "UUT" sheet name.
			System.Data.DataTable dtUUT = new System.Data.DataTable();
			string StrAs_Stroke_Mode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway");
			dtUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)), });

			dtUUT.Rows.Add(new object[] { "Task Name", TaskName });
			dtUUT.Rows.Add(new object[] { "Pressure Form", PType });
			dtUUT.Rows.Add(new object[] { "Pressure Range", InputRange });
			dtUUT.Rows.Add(new object[] { "Accuracy", InputModuleAccuracy });
			dtUUT.Rows.Add(new object[] { "AsResult Calibration Date", ExecuteTime });
			dtUUT.Rows.Add(new object[] { "AsResult Stroke Mode", StrAs_Stroke_Mode });
			dtUUT.Rows.Add(new object[] { "AsResult Temperature", AmbientTemperature });
			dtUUT.Rows.Add(new object[] { "AsResult Humidity", Humidity });
			dtUUT.Rows.Add(new object[] { "Calibrator", CalibratorModel });
			dtUUT.Rows.Add(new object[] { "Serial Number", CalibratorSN });
			dtUUT.Rows.Add(new object[] { "Pressure Range Lower", InputingLow });
			dtUUT.Rows.Add(new object[] { "Pressure Range Upper", InputingHigh });
			dtUUT.Rows.Add(new object[] { "Pressure Range Unit", InputingUnit });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", dtUUT);
			return workbook;
		}
		public IWorkbook SaveSwitchUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
		{
			System.Data.DataTable dtUUT = new System.Data.DataTable();
			// Switch UUT layout that puts SetPoint, ActionType, SwitchType and Deadband before the
			// date and environment rows. It takes its stroke label the same way as
			// SaveUUTDataInfo.
			string StrAs_Stroke_Mode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway");
			dtUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
			dtUUT.Rows.Add(new object[] { "Task Name", TaskName });
			dtUUT.Rows.Add(new object[] { "Pressure Form", PType });
			dtUUT.Rows.Add(new object[] { "Pressure Range", InputRange });
			dtUUT.Rows.Add(new object[] { "Accuracy", InputModuleAccuracy });
			dtUUT.Rows.Add(new object[] { "SetPoint", SetPoint });
			dtUUT.Rows.Add(new object[] { "ActionType", strSetActionType });
			dtUUT.Rows.Add(new object[] { "SwitchType", strSwitchType });
			dtUUT.Rows.Add(new object[] { "Deadband", Deadband });
			dtUUT.Rows.Add(new object[] { "AsResult Calibration Date", ExecuteTime });
			dtUUT.Rows.Add(new object[] { "AsResult Stroke Mode", StrAs_Stroke_Mode });
			dtUUT.Rows.Add(new object[] { "AsResult Temperature", AmbientTemperature });
			dtUUT.Rows.Add(new object[] { "AsResult Humidity", Humidity });
			dtUUT.Rows.Add(new object[] { "Calibrator", CalibratorModel });
			dtUUT.Rows.Add(new object[] { "Serial Number", CalibratorSN });
			dtUUT.Rows.Add(new object[] { "Pressure Range Lower", InputingLow });
			dtUUT.Rows.Add(new object[] { "Pressure Range Upper", InputingHigh });
			dtUUT.Rows.Add(new object[] { "Pressure Range Unit", InputingUnit });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", dtUUT);
			return workbook;
		}


		/// <summary>
		/// Save Tap UUT Data To Excel
		/// </summary>
		public IWorkbook SaveTapUUTDataInfo(IWorkbook workbook, string tempFileName, ResultInfo ResultInfo)
		{
			// Tapping UUT layout that adds Resolution and the Tapping text to the single-range
			// layout used by SaveDigitalUUTDataInfo.
			System.Data.DataTable dtUUT = new System.Data.DataTable();
			string StrAs_Stroke_Mode = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.OneWay ? torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Oneway") : torlaRia.Main.Resource.iResource.GetString("GIStrokeMode_Twoway");
			dtUUT.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
			dtUUT.Rows.Add(new object[] { "Task Name", TaskName });
			dtUUT.Rows.Add(new object[] { "Pressure Form", PType });
			dtUUT.Rows.Add(new object[] { "Pressure Range", InputRange });
			dtUUT.Rows.Add(new object[] { "Accuracy", InputModuleAccuracy });
			dtUUT.Rows.Add(new object[] { "Resolution", Resolution });
			dtUUT.Rows.Add(new object[] { "Tapping", strTapping });
			dtUUT.Rows.Add(new object[] { "AsResult Calibration Date", ExecuteTime });
			dtUUT.Rows.Add(new object[] { "AsResult Stroke Mode", StrAs_Stroke_Mode });
			dtUUT.Rows.Add(new object[] { "AsResult Temperature", AmbientTemperature });
			dtUUT.Rows.Add(new object[] { "AsResult Humidity", Humidity });
			dtUUT.Rows.Add(new object[] { "Calibrator", CalibratorModel });
			dtUUT.Rows.Add(new object[] { "Serial Number", CalibratorSN });
			dtUUT.Rows.Add(new object[] { "Pressure Range Lower", InputingLow });
			dtUUT.Rows.Add(new object[] { "Pressure Range Upper", InputingHigh });
			dtUUT.Rows.Add(new object[] { "Pressure Range Unit", InputingUnit });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "UUT", dtUUT);
			return workbook;
		}

		/// <summary>
		/// Save Reference Data To Excel
		/// </summary>
		public IWorkbook SaveReferenceInfo(IWorkbook workbook, string tempFileName)
		{
			// Four Name/Value rows describing the reference calibrator from the form's calibrator
			// fields, written to the "Reference" sheet.
			System.Data.DataTable dtReference = new System.Data.DataTable();
			dtReference.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Value", typeof(string)) });
			dtReference.Rows.Add(new object[] { "Model", CalibratorModel });
			dtReference.Rows.Add(new object[] { "Serial Number", CalibratorSN });
			dtReference.Rows.Add(new object[] { "Reference CustomName", CustomName });
			dtReference.Rows.Add(new object[] { "Firmware Version", CalibratorVersion });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "Reference", dtReference);
			return workbook;
		}
		/// <summary>
		/// Save AsReport Data To Excel
		/// </summary>
		public IWorkbook SaveAsReportInfo(IWorkbook workbook, string tempFileName)
		{
			System.Data.DataTable dtAReport = new System.Data.DataTable();
			dtAReport.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("AsResultMax", typeof(string)) });
			// The first two rows carry the same Tolerance and MaxError values and differ only in
			// their localized title.
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyTolerance), InputingUnit), Tolerance, MaxError });//Tolerance                         
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyMax), InputingUnit), Tolerance, MaxError });
			// The hysteresis row puts MaxHysteresis in both the tolerance and result columns.
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyHysteresis), InputingUnit), MaxHysteresis, MaxHysteresis });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", dtAReport);
			return workbook;
		}
		/// <summary>
		/// Save Tap AsReport Data To Excel
		/// </summary>
		public IWorkbook SaveTapAsReportInfo(IWorkbook workbook, string tempFileName)
		{
			System.Data.DataTable dtAReport = new System.Data.DataTable();
			dtAReport.Columns.AddRange(new DataColumn[] { new DataColumn("Title", typeof(string)), new DataColumn("Tolerance", typeof(string)), new DataColumn("AsResultMax", typeof(string)) });
			// Tapping layout: it drops the second MaxError row and adds TappedChanges, which, like
			// hysteresis, fills both the tolerance and result columns.
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyTolerance), InputingUnit), Tolerance, MaxError });//Tolerance                         
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyHysteresis), InputingUnit), MaxHysteresis, MaxHysteresis });
			dtAReport.Rows.Add(new object[] { string.Format(LanguageKeyFormatRatail, torlaRia.Main.Resource.iResource.GetString(LanguageKeyTappedChanges), InputingUnit), TappedChanges, TappedChanges });
			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "AsReport", dtAReport);
			return workbook;
		}
		/// <summary>
		/// Save DataTitle Data To Excel
		/// </summary>
		public IWorkbook SaveDataTitleInfo(IWorkbook workbook, string tempFileName)
		{
			System.Data.DataTable dtDataTitle = new System.Data.DataTable();
			// Same layout as the switch exporter's inline DataTitle: list column 0 is skipped, and
			// one row holds the remaining header texts as COL1..COLn-1.
			for (int i = 0; i < lstTaskDataResult.Columns.Count - 1; i++)
			{
				dtDataTitle.Columns.Add(string.Format("COL{0}", i + 1), typeof(string));
			}
			// An empty result list gives an array size of -1, which throws. None of the shared
			// export methods call this helper outside their try blocks.
			object[] AsResult = new object[lstTaskDataResult.Columns.Count - 1];
			for (int j = 0; j < lstTaskDataResult.Columns.Count - 1; j++)
			{
				AsResult[j] = lstTaskDataResult.Columns[j + 1].Text;
			}
			dtDataTitle.Rows.Add(AsResult);

			workbook = torlaRia.Excel.ADOExcelCreater.DataTableToExcel(workbook, tempFileName, "DataTitle", dtDataTitle);
			return workbook;
		}
		#endregion
		#endregion

	}
}
