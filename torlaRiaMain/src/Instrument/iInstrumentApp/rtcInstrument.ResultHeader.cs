/*
 * Fills the result header of the rtcInstrument form from one DIResult: the identity labels of the
 * device under test, a block of caption/value label pairs (lblTempN and lblTempNR) that depends on
 * the instrument category, the first reference standard, and the test environment.
 * GiveFixedValueHeader1 reads result.Category and casts result.DUTInstrument to the matching
 * DIInstrument subtype to reach fields that belong only to that type. Each category writes only
 * the label pairs it uses, taking captions from iResource and building the values as strings. The
 * method also updates the form's DataUnit field from the output unit, and the ambient-temperature
 * line later uses that value as a fallback unit, so this assignment has to run before that step.
 */
using System;
using System.ComponentModel;
using System.Data;
using StyleControls;
using System.Windows.Forms;
using System.Data.OleDb;
using BasicElement.Common;
using BasicElement.Utilities.NanoXml;
using ContactExecution.UIServices.Execution;
using UnitTreeContainer;
using System.Linq;
using BasicElement.Utilities.Model;
using System.Text;
using System.Diagnostics;
using Aspose.Cells;

using torlaRia.Main.Element.TreeNode;
using torlaRia.Main.Element.Control;
using torlaRia.Main.StaticDatas;
using torlaRia.Main.Element.NodeObj;
using torlaRia.Main.Element.User.Object_Factory;
using torlaRia.Main.Element.User.FileControl.Export;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using torlaRia.Main.LoopQueue;
using System.Windows.Forms.DataVisualization.Charting;
using Selbera.Validation;
using BasicElement.Common.Event;
using ContactExecution.Entity.Event;
using Selbera.Comm.Devices.PCB.Task.Types;
using Selbera.Comm.Devices.ATCU.Task;
using ContactExecution.UI.UIServices.Views;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.ATCU.Task.Services.DeviceVerify;
using BasicElement.Common.Converter;
using Selbera.Comm.Devices.APC2.Aux;

using torlaRia.Main.Instrument.iInstrumentApp.ElecAndMagnet;
using BasicElement.Common.Themes;
using Elec;
using ContactExecution.UI.UIServices.UIInfo;
using PrimaryElec;
using XMAS12.UI.Services.UIInfo;
using TF3000E_PWA_Elec4;
using ContactExecution.UIServices.ValueDispose;
using ContactCheck_UI;
using ContactExecution.Entity;
using torlaRia.Main.Element.Util.UserControls;
using ContactExecution.Commands.Station;
using ContactExecution.Commands.DB;
using ContactExecution.Commands.Encryption;
using ContactCheck_Commands.DBImportRemap;
using PrimaryElec.Station.Task;
using CT.CustomForm.Common;
using CT.CkeckItemExports;
using XMAS12.UI.Services.Model;
using CT.Exports.Items;
using CT.Models.View.ViewModels;
using XMAS12.UI.Services;
using Projects.Station.Common;
using torlaRia.Main.Instrument.iInstrumentApp.PcbinfoMappin;
using torlaRia.Main.Instrument.iInstrumentApp.SYSYS;
using DalveLiaElec;
using System.Web;
using ElecTestElReslut_UIService.UIPresenter;
using Sysy;
using CT.UUTMapping.Serivce;
using CT.Commands.WebCommand;
using CT.Commands.UUTMapping;
using ContactExecution.UIServices.MapTestMsg;
using BasicElement.Common.Enums;
using ContactExecution.UIServices.UUTMapping;
using CT.Serials.Serivce;
using ContactCheck._2._0.Control.OperateWarn;
using ContactCheck._2._0.Control.BankView;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIResults.Stds;
using BasicElement.View.Element;
using CT.Util.File;
using NPOI.HSSF.UserModel;
using CT.DI.ExcelTestItems;

using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using MeterERP;
using Org.BouncyCastle.Utilities;


using torlaRia.Main.Element.User.Object_Factory.FactoryEx;
using OpenQA.Selenium.DevTools;
using torlaRia.Main.FunctionForm;
using torlaRia.Main.FunctionForm.WebResult;
using torlaRia.Main.FunctionForm.WebResult.DataContract.Request;
using torlaRia.Main.FunctionForm.WebResult.DataContract.Response;
using torlaRia.Main.FunctionForm.WebResult.DataContract.Sync;
using torlaRia.Main.FunctionForm.WebResult.DBRemash;
using torlaRia.Main.FunctionForm.WebResult.Service;
using torlaRia.Main.FunctionForm.WebResult.Service.WebService;
using torlaRia.Main.Helper;
using torlaRia.Main.OtherForms.Login;
using torlaRia.Main.OtherForms.TestModel;
using torlaRia.Main.OtherForms.WebResult;
using torlaRia.Main.OtherForms.WebResult.Service;
using torlaRia.Main.OtherForms.WebResult.Service.WebService;
using torlaRia.Main.OtherForms.ScanLabel;
using torlaRia.Main.Untilty;
using torlaRia.Main.FunctionForm.WebResult.DataContract;
using torlaRia.Main.OtherForms.Common;
using Selbera.Comm.Devices.DYZ;
using XMAS12.Services.Service.DYZ_Service;
using Sysy.Model;
using NPOI.XSSF.Model;
using System.Security.Cryptography;
using System.Web.Security;
using DevExpress.Data.Native;
using System.Text.Json;
using System.Net.Http;

namespace torlaRia.Main.Instrument.iInstrumentApp
{
public partial class rtcInstrument : Form
{
/// <summary>
/// Writes every header label for one result in a fixed order: identity, unit, category block,
/// standard captions and values, then environment. Captions come from iResource.GetString by key,
/// and values are plain string concatenations. Helpers such as GetValidValue, GetDUTName and
/// GetSwitchCatgoryStr are only called here.
/// </summary>
private void GiveFixedValueHeader1(DIResult result)
				{
					// The device-type label is derived from the category, so it is set even when
					// no DUTInstrument is attached.
					lblDeviceTypeR.Text = GetValidValue(GetDUTName(result.Category));
					// The five identity labels are written only when an instrument exists.
					// Otherwise they keep whatever text they already had.
					if (result.DUTInstrument != null)
					{
						lblDeviceNameR.Text = GetValidValue(result.DUTInstrument.Name);
						lblDeviceSNR.Text = GetValidValue(result.DUTInstrument.SN);
						lblNoteR.Text = GetValidValue(result.DUTInstrument.Note);
						lblCompanyR.Text = GetValidValue(result.DUTInstrument.Owner);
						lblWeizhiR.Text = GetValidValue(result.DUTInstrument.Location);
					}
			
					// DataUnit is a form-level field. When the output unit name is null or empty,
					// the previous DataUnit value is kept rather than cleared. For example, a unit
					// name of "℃" replaces it, while a missing unit leaves the last one in place.
					DataUnit = (!string.IsNullOrEmpty(result?.DUTInstrument?.OutputInfo?.Unit?.Name)) ? result?.DUTInstrument?.OutputInfo?.Unit?.Name : DataUnit;
					// Shared by the category branches that show a segmented tolerance. Each of
					// those branches resets it before building the text.
					string tolerance = "-----";
					// Each case assumes DUTInstrument and its OutputInfo/InputInfo are non-null.
					// The as-casts assume the instrument is the subtype that matches the category.
					// If it is not, as yields null and the following member access throws
					// NullReferenceException.
					switch (result.Category)
					{
						case InstrumentCategory.TemperatureController:
							lblTemp1.Text = iResource.GetString("Range");
							// Range text takes the form "(Lrv～Urv)unit" with a fullwidth tilde.
							// For example, Lrv 0, Urv 150 and unit "℃" give "(0～150)℃".
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Tolerance");
			
							tolerance = "----";
							// A segmented tolerance is shown only when there is exactly one more
							// boundary point than error strings, so each error string has a lower
							// and an upper point. In every other case, including null lists, the
							// text stays "----".
							if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null
							   && (result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count()))
							{
								tolerance = string.Empty;
								// With SegmentErrorStrs ["±1", "±2"], SegmentPoints [0, 100, 200]
								// and unit "℃", the loop produces "±1(0-100)℃   " and then
								// "±2(100-200)℃   ", each followed by a newline. Index i+1 stays
								// in range because of the count check above.
								for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
								{
									tolerance += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i].ToString() + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1].ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
								}
							}
							lblTemp2R.Text = tolerance;
							// The tooltip carries the same multi-line tolerance text, so it can be
							// read on hover.
							toolTip1.SetToolTip(lblTemp2R, tolerance);
							lblTemp2R.Refresh();
			
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							lblTemp4.Text = iResource.GetString("ElectricContact");
							// Electric contact text is "----" when no valid first contact exists.
							// It is "first" when only that contact is usable, and "first:second"
							// when both are, for example "30:80".
							string dutEle = "----";
							if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
							{
								dutEle = (result.DUTInstrument as DIInstrumentTemperatureController).FirstContact.ToString();
								if (!double.IsNaN((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentTemperatureController).SecondContact))
								{
									dutEle += ":" + (result.DUTInstrument as DIInstrumentTemperatureController).SecondContact.ToString();
								}
							}
							lblTemp4R.Text = dutEle;
							break;
						// Bimetallic thermometers show accuracy instead of a segmented tolerance.
						// The other fields follow the same pattern as the temperature controller,
						// using their own subtype for the contact values.
						case InstrumentCategory.BimetallicThermometer:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("TheAccuracyOf");
							// Accuracy is concatenated with a percent sign, so 1.5 is shown as
							// "1.5%".
							lblTemp2R.Text = (result.DUTInstrument.Accuracy) + "%";
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							lblTemp4.Text = iResource.GetString("ElectricContact");
							string fdsawe = "----";
							if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
							{
								fdsawe = (result.DUTInstrument as DIInstrumentBimetallicThermometer).FirstContact.ToString();
								if (!double.IsNaN((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact))
								{
									fdsawe += ":" + (result.DUTInstrument as DIInstrumentBimetallicThermometer).SecondContact.ToString();
								}
							}
							lblTemp4R.Text = fdsawe;
							break;
						// Filled-system thermometers use the same layout as the bimetallic case:
						// range, accuracy, resolution and contact.
						case InstrumentCategory.FilledSystemThermometer:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("TheAccuracyOf");
							lblTemp2R.Text = (result.DUTInstrument.Accuracy) + "%";
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							lblTemp4.Text = iResource.GetString("ElectricContact");
							string fsfsdaa = "----";
							if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
							{
								fsfsdaa = (result.DUTInstrument as DIInstrumentFilledSystemThermometer).FirstContact.ToString();
								if (!double.IsNaN((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact))
								{
									fsfsdaa += ":" + (result.DUTInstrument as DIInstrumentFilledSystemThermometer).SecondContact.ToString();
								}
							}
							lblTemp4R.Text = fsfsdaa;
							break;
						// Transformer-winding thermometers repeat the bimetallic layout, reading
						// contacts from their own subtype.
						case InstrumentCategory.ThermometersForTransformerWindings:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("TheAccuracyOf");
							lblTemp2R.Text = (result.DUTInstrument.Accuracy) + "%";
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							lblTemp4.Text = iResource.GetString("ElectricContact");
							string dsadsa = "----";
							if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
							{
								dsadsa = (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).FirstContact.ToString();
								if (!double.IsNaN((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact))
								{
									dsadsa += ":" + (result.DUTInstrument as DIInstrumentThermometersForTransformerWindings).SecondContact.ToString();
								}
							}
							lblTemp4R.Text = dsadsa;
							break;
						// Liquid-in-glass and surface thermometers share one branch. It shows
						// range, segmented tolerance and resolution, and sets no fourth label
						// pair.
						case InstrumentCategory.LiquidInGlassThermometer:
						case InstrumentCategory.SurfaceThermometer:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Tolerance");
			
							tolerance = "----";
							if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null
							   && (result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count()))
							{
								tolerance = string.Empty;
								for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
								{
									// Unlike the other tolerance loops, this one puts no unit
									// after the closing parenthesis. With error "±0.5" and points
									// 0 and 50, a line reads "±0.5(0-50)   ".
									tolerance += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i].ToString() + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1].ToString() + ")   " + Environment.NewLine;
								}
							}
							lblTemp2R.Text = tolerance;
							toolTip1.SetToolTip(lblTemp2R, tolerance);
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							break;
						// RTD shows range, tolerance, wiring, sensor type and R0 across five label
						// pairs.
						case InstrumentCategory.RTD:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Tolerance");
			
							tolerance = "----";
							if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null
							   && (result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count()))
							{
								tolerance = string.Empty;
								for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
								{
									tolerance += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i].ToString() + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1].ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
								}
							}
							lblTemp2R.Text = tolerance;
							toolTip1.SetToolTip(lblTemp2R, tolerance);
							lblTemp3.Text = iResource.GetString("Wire");
							// Wiring maps Two to "2" and Three to "3". Any other RTDWiredType
							// value is shown as "4".
							lblTemp3R.Text = ((result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Two) ? "2" : ((result.DUTInstrument as DIInstrumentRTD).RTDWiredType == Wire.Three) ? "3" : "4";
							lblTemp4.Text = iResource.GetString("TypeOfThermalResistance");
							// Sensor type and R0 are read from SensorInfo, which must be non-null
							// for an RTD result.
							lblTemp4R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.SensorType.ToString();
							lblTemp5.Text = "R0";
							lblTemp5R.Text = (result.DUTInstrument as DIInstrumentRTD).SensorInfo.R0.ToString();
							break;
						// Thermistor uses six label pairs: range, tolerance, wiring, and the three
						// parameters Param1, Param2 and Param3.
						case InstrumentCategory.Thermistor:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Tolerance");
			
							tolerance = "----";
							if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null
							   && (result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count()))
							{
								tolerance = string.Empty;
								for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
								{
									tolerance += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i].ToString() + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1].ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
								}
							}
							lblTemp2R.Text = tolerance;
							toolTip1.SetToolTip(lblTemp2R, tolerance);
							lblTemp3.Text = iResource.GetString("Wire");
							// Same wiring mapping as RTD, read from WiredType: Two gives "2",
							// Three gives "3", anything else gives "4".
							lblTemp3R.Text = ((result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Two) ? "2" : ((result.DUTInstrument as DIInstrumentThermistor).WiredType == Wire.Three) ? "3" : "4";
							// The captions Rtn, Tn and β are fixed text, not resource lookups.
							// They label Param1, Param2 and Param3 in that order.
							lblTemp4.Text = "Rtn";
							lblTemp4R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param1.ToString();
							lblTemp5.Text = "Tn";
							lblTemp5R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param2.ToString();
							lblTemp6.Text = "β";
							lblTemp6R.Text = (result.DUTInstrument as DIInstrumentThermistor).Param3.ToString();
							break;
						// Thermocouple shows range, tolerance, thermocouple type and cold-junction
						// mode. A fifth pair is added only for fixed compensation.
						case InstrumentCategory.TC:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Tolerance");
			
							tolerance = "----";
							if (result.DUTInstrument.ErrorDataInfo != null && result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs != null && result.DUTInstrument.ErrorDataInfo.SegmentPoints != null
							   && (result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count() + 1 == result.DUTInstrument.ErrorDataInfo.SegmentPoints.Count()))
							{
								tolerance = string.Empty;
								for (int i = 0; i < result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs.Count(); i++)
								{
									tolerance += result.DUTInstrument.ErrorDataInfo.SegmentErrorStrs[i] + "(" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i].ToString() + "-" + result.DUTInstrument.ErrorDataInfo.SegmentPoints[i + 1].ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name + "   " + Environment.NewLine;
								}
							}
							lblTemp2R.Text = tolerance;
							toolTip1.SetToolTip(lblTemp2R, tolerance);
							lblTemp3.Text = iResource.GetString("TypeOfThermocouple");
							lblTemp3R.Text = (result.DUTInstrument as DIInstrumentTC).TCType.ToString();
							lblTemp4.Text = iResource.GetString("ColdEndCompensationType");
							// Auto shows the "Automatic" resource text. Every other CJCType value
							// shows "Fixed".
							lblTemp4R.Text = ((result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Auto) ? iResource.GetString("Automatic") : iResource.GetString("Fixed");
							// The fixed compensation value is written only when CJCType is Fixed.
							// In the Auto case lblTemp5 and lblTemp5R are left untouched.
							if ((result.DUTInstrument as DIInstrumentTC).CJCType == CJCType.Fixed)
							{
								lblTemp5.Text = iResource.GetString("FixedCompensation");
								lblTemp5R.Text = (result.DUTInstrument as DIInstrumentTC).FixedCJC.ToString();
							}
							break;
						// Transmitter is the only case that shows the input range as well as the
						// output range. Both use the same "(Lrv～Urv)unit" form.
						case InstrumentCategory.Transmitter:
							lblTemp1.Text = iResource.GetString("Input");
							lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv.ToString() + "～" + result.DUTInstrument.InputInfo.Urv.ToString() + ")" + result.DUTInstrument.InputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("Output");
							lblTemp2R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp3.Text = iResource.GetString("TheTransitionFunction");
							// Linear selects the linear transfer-function text. Every other
							// FunType shows the square-root text.
							lblTemp3R.Text = (result.DUTInstrument.XferFunction.FunType == XferFunType.Linear) ? iResource.GetString("TransferFunction_Linear") : iResource.GetString("TransferFunction_SqRoot");
							lblTemp4.Text = iResource.GetString("TheAccuracyOf");
							lblTemp4R.Text = (result.DUTInstrument.Accuracy) + "%";
							break;
						// Digital thermometers cast to DIInstrumentDigitGauge. They can use up to
						// seven label pairs when analog output is enabled.
						case InstrumentCategory.DigitalThermometer:
							lblTemp1.Text = iResource.GetString("Input");
							lblTemp1R.Text = "(" + result.DUTInstrument.InputInfo.Lrv.ToString() + "～" + result.DUTInstrument.InputInfo.Urv.ToString() + ")" + result.DUTInstrument.InputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("TheAccuracyOf");
							lblTemp2R.Text = (result.DUTInstrument.Accuracy) + "%";
							lblTemp3.Text = iResource.GetString("Resolution");
							lblTemp3R.Text = (result.DUTInstrument.OutputInfo.Resolution).ToString();
							lblTemp4.Text = iResource.GetString("ElectricContact");
							string s = "----";
							// Both checks here test FirstContact, so a NaN or infinite first
							// contact leaves the text as "----". A valid second contact is
							// appended only after a valid first one.
							if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).FirstContact))
							{
								s = (result.DUTInstrument as DIInstrumentDigitGauge).FirstContact.ToString();
								if (!double.IsNaN((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact) && !double.IsInfinity((result.DUTInstrument as DIInstrumentDigitGauge).SecondContact))
								{
									s += ":" + (result.DUTInstrument as DIInstrumentDigitGauge).SecondContact.ToString();
								}
							}
							lblTemp4R.Text = s;
							lblTemp5.Text = iResource.GetString("EnableAnalogOutput");
							// The enabled state is always written. The analog range and accuracy
							// pairs below appear only when output is enabled and AnalogOutputInfo
							// is present.
							lblTemp5R.Text = (result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable ? iResource.GetString("Enable") : iResource.GetString("NotEnabled");
							if ((result.DUTInstrument as DIInstrumentDigitGauge).IsOutEnable && (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo != null)
							{
			
								lblTemp6.Text = iResource.GetString("AnalogOutput");
								// The analog range string is built first and then passed through
								// GetValidValue as a whole.
								lblTemp6R.Text = GetValidValue("(" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Lrv.ToString() +
																			 "～" + (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Urv.ToString() + ")" +
																			 (result.DUTInstrument as DIInstrumentDigitGauge).AnalogOutputInfo.Unit.Name);
			
								lblTemp7.Text = iResource.GetString("AnalogOutputAccuracy");
								// The percent sign is appended after GetValidValue, so it is
								// present whatever that call returns.
								lblTemp7R.Text = GetValidValue((result.DUTInstrument as DIInstrumentDigitGauge).AnalogAccuracy) + "%";
							}
							break;
						// A switch uses all seven label pairs: range, set point, set-point range,
						// switch type, set-point error, channel type and deadband. All of these
						// except channel type carry the output unit.
						case InstrumentCategory.Switch:
							lblTemp1.Text = iResource.GetString("Range");
							lblTemp1R.Text = "(" + result.DUTInstrument.OutputInfo.Lrv.ToString() + "～" + result.DUTInstrument.OutputInfo.Urv.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp2.Text = iResource.GetString("SetPoint");
							// The set point is followed directly by the unit, so 2.5 with "MPa"
							// reads "2.5MPa".
							lblTemp2R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetPoint.ToString() + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp3.Text = iResource.GetString("SetPointRange");
							lblTemp3R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).SetpointLower.ToString() + "～" + (result.DUTInstrument as DIInstrumentSwitch).SetpointUpper.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp4.Text = iResource.GetString("SwitchType");
							// NO shows the normal-open text. Any other SwitchType value shows
							// normal-close.
							lblTemp4R.Text = ((result.DUTInstrument as DIInstrumentSwitch).SwitchType == SwitchType.NO) ? iResource.GetString("NormalOpen") : iResource.GetString("NormalClose");
							lblTemp5.Text = iResource.GetString("SetPointError");
							lblTemp5R.Text = (result.DUTInstrument as DIInstrumentSwitch).SetpointError.ToString() + result.DUTInstrument.OutputInfo.Unit.Name;
							lblTemp6.Text = iResource.GetString("SwitchChannelType");
							lblTemp6R.Text = GetSwitchCatgoryStr((result.DUTInstrument as DIInstrumentSwitch).SwitchCategory);
							lblTemp7.Text = iResource.GetString("Deadband");
							// The deadband is shown as a min-to-max range in the same "(a～b)unit"
							// form as the other ranges.
							lblTemp7R.Text = "(" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMin.ToString() + "～" + (result.DUTInstrument as DIInstrumentSwitch).DeadBandMax.ToString() + ")" + result.DUTInstrument.OutputInfo.Unit.Name;
							break;
						// Other categories leave the whole lblTempN block unchanged.
						default:
							break;
					}
			
					// The reference-standard captions are set for every result, even when no
					// standard values follow.
					lblReferName.Text = iResource.GetString("Name");
					lblReferRange.Text = iResource.GetString("Range");
					lblReferSN.Text = iResource.GetString("SN");
					lblReferTemp1.Text = iResource.GetString("CalData");
					lblReferTemp2.Text = iResource.GetString("DueData");
			
					// Only the first standard in the list is shown. A null or empty list leaves
					// the standard value labels with their previous text.
					if (result != null && result.Standards != null && result.Standards.Count > 0)
					{
						lblReferNameR.Text = GetValidValue(result.Standards[0].Name);
						lblReferRangeR.Text = GetValidValue(result.Standards[0].Range);
						lblReferSNR.Text = GetValidValue(result.Standards[0].Sn);
						lblReferTemp1R.Text = GetValidValue(result.Standards[0].CalDate);
						lblReferTemp2R.Text = GetValidValue(result.Standards[0].DueDate);
					}
			
					// The environment block needs both Task and TestInfo. Without them the four
					// environment labels are not written.
					if (result.Task != null && result.Task.TestInfo != null)
					{
						// The unit comes from TemperatureUnits.DicTemperature when it contains
						// TemperatureUnitId. Otherwise the DataUnit value set earlier in this
						// method is used. For example, 23 with a unit id found in the dictionary
						// gets that entry's text, while an unknown id gets DataUnit.
						lblTempteratureR.Text = result.Task.TestInfo.Temperature.ToString() + (TemperatureUnits.DicTemperature.Keys.Contains(result.Task.TestInfo.TemperatureUnitId) ? TemperatureUnits.DicTemperature[result.Task.TestInfo.TemperatureUnitId] : DataUnit) ;
						// Humidity is shown with a fixed "%RH" suffix, so 45 becomes "45%RH".
						lblhumididyR.Text = result.Task.TestInfo.Humidity.ToString() + "%RH";
						// The operator text is assigned as is, without passing through
						// GetValidValue.
						lblOperatorR.Text = result.Task.TestInfo.Operator;
						// The custom format string keeps literal spaces around the date hyphens
						// and after the hour colon, so the shown date and time contain those
						// spaces.
						lblExcuteDateR.Text = result.Task.TestInfo.ExecuteDateTime.ToString("yyyy - MM - dd HH: mm:ss");
					}
				}
}
}
