/*
 * Sends text commands to the tester to drive its electrical side: the measured quantity, the
 * current source, the 24V output, the pressure-switch outputs, electrical calibration data and
 * HART devices on the loop. Setters build one command string and pass it to OnExecuteCheckError.
 * Queries pair a command with a parser from Commands.SPC and hand both to OnExecute. The Is...
 * predicates wrap a state query and keep its raw results, turning a readable but different state
 * into Fault3003. GetMeasureValue and GetHartDevices run their own retry loops driven by
 * RetryCount and RetryTimeSpan. Unsupported enum inputs return Fault4000 and send nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using HartProcessItem = Selbera.Comm.Data.HPC.HartProcessItem;
using Selbera.Comm.Data.Devices;
using Selbera.Comm.Data.Resources;
using Selbera.Comm.Commander;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Data.HART;
using Selbera.Domain.Electricity;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain.Electricity.Specail;
using Selbera.Domain;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
	/// <summary>
	/// HPC测试仪基类
	/// </summary>
	[Serializable]
	public partial class HPCBase : SCPI_ECHO_BaseDevice,
		IResettable,
		IVersionStringReadable,
		ISerialNumberModifiable,
		IDevTypeModifiable,
		IKeyboardLockable,
		ISystemDateTimeModifiable,
		IBuzzerSettable,
		IPressureControllerDataReadable_AllData,
		ISupplyPressureMeasurementReadable,
		IVacuumPressureMeasurementReadable,
		IAtmosReadable,
		IPressureControlRangeModifiable,
		IPressureSetValueModifiable,
		IPressureControlModeModifiable,
		IMeasureValueReadable_Switch,
		IPressureStableStateReadable,
		IVentPressureModifiable,
		IMeasureItemChangable_mA,
		IMeasureItemChangable_V,
		IMeasureItemChangable_Switch,
		IMeasureValueReadable,
		I24VStateChangable
	{



		/// <summary>
		/// 设置空气基准
		/// </summary>
		/// <param name="state">0：关/1：开</param>
		/// <returns></returns>
		public iResponse SetAirStigma(OpenCloseState state)
		{
			// Convert.ToInt32 sends the enum's numeric value, so a state whose underlying value is
			// 1 produces "SENSe:PRESsure:REFerence:STATe 1".
			var commander0 = "SENSe:PRESsure:REFerence:STATe " + Convert.ToInt32(state);
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 电控电流源电压表切换到零点
		/// </summary>
		/// <returns></returns>
		public iResponse SwitchZero()
		{
			// The command takes no argument, so the response only reports whether the device
			// accepted it.
			var commander0 = @"DIAGnostic:ElECtricity:CLS:STACtions";
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 获取开关状态
		/// </summary>
		/// <returns></returns>
		public iResponse<OpenCloseState> GetMeasureValue_Switch()
		{
			var commander0 = @"MEASure:SCALar:SWITch:REGular?";
			// Parsing the reply into an OpenCloseState is left to InnerGetOpenCloseState, which
			// the PNP and NPN queries also use, so all three switch readers share one reply
			// format.
			return InnerGetOpenCloseState(commander0);
		}

		/// <summary>
		/// 开关是否开
		/// </summary>
		/// <returns></returns>
		public iResponse IsSwitchOpen()
		{
			// A failed read passes through with its own error code. A successful read showing
			// Close is turned into Fault3003, so IsCorrect means only that the switch was read as
			// Open. Content keeps the raw exchange in both cases.
			iResponse<OpenCloseState> response = GetMeasureValue_Switch();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Open) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 开关是否关
		/// </summary>
		/// <returns></returns>
		public iResponse IsSwitchClose()
		{
			// Mirrors IsSwitchOpen with Close as the success state; an Open reading becomes
			// Fault3003.
			iResponse<OpenCloseState> response = GetMeasureValue_Switch();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Close) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 获取压力开关PNP型输出状态状态
		/// </summary>
		/// <returns></returns>
		public iResponse<OpenCloseState> GetPNPSwitchState()
		{
			var commander0 = @"MEASure:SCALar:SWITch:PNP?";
			return InnerGetOpenCloseState(commander0);
		}

		/// <summary>
		/// 压力开关PNP型输出是否打开
		/// </summary>
		/// <returns></returns>
		public iResponse IsPNPSwitchOpen()
		{
			// Same pattern as IsSwitchOpen but reads the PNP output through GetPNPSwitchState.
			iResponse<OpenCloseState> response = GetPNPSwitchState();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Open) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 压力开关PNP型输出是否关闭
		/// </summary>
		/// <returns></returns>
		public iResponse IsPNPSwitchClose()
		{
			// Same as IsPNPSwitchOpen, with Close as the only state that yields a correct
			// response.
			iResponse<OpenCloseState> response = GetPNPSwitchState();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Close) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 获取压力开关NPN型输出状态
		/// </summary>
		/// <returns></returns>
		public iResponse<OpenCloseState> GetNPNSwitchState()
		{
			var commander0 = @"MEASure:SCALar:SWITch:NPN?";
			return InnerGetOpenCloseState(commander0);
		}

		/// <summary>
		/// 压力开关NPN型输出是否打开
		/// </summary>
		/// <returns></returns>
		public iResponse IsNPNSwitchOpen()
		{
			// Same pattern applied to the NPN output; a read error keeps its original code rather
			// than Fault3003.
			iResponse<OpenCloseState> response = GetNPNSwitchState();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Open) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 压力开关NPN型输出是否关闭
		/// </summary>
		/// <returns></returns>
		public iResponse IsNPNSwitchClose()
		{
			// Close is the success state here; an Open reading of the NPN output gives Fault3003.
			iResponse<OpenCloseState> response = GetNPNSwitchState();
			if (response.IsCorrect)
			{
				if (response.Result == OpenCloseState.Close) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 设置压力开关自动静作设定压力
		/// </summary>
		/// <param name="pressureRangeDown"></param>
		/// <param name="pressureRangeUp"></param>
		/// <returns></returns>
		public iResponse SetSwitchAutoCalibrationPressureRange(double pressureRangeDown, double pressureRangeUp)
		{
			//SWITch:PARameter <float>,<float>
			var commander0 = string.Format("{0}{1},{2}", "SWITch:PARameter ", pressureRangeDown, pressureRangeUp);
			// The two values are sent in the order given, with no reordering. For example (10, 50)
			// builds "SWITch:PARameter 10,50". The PressureRange overload is the one that sorts
			// its bounds.
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 设置压力开关自动静作设定压力
		/// </summary>
		/// <param name="pressureRange"></param>
		/// <returns></returns>
		public iResponse SetSwitchAutoCalibrationPressureRange(PressureRange pressureRange)
		{
			// NaN only initialises the locals; both are always overwritten by Min and Max before
			// use.
			Double kvPa_LOW = Double.NaN;
			Double kvPa_HIGH = Double.NaN;
			PressureRange inner_pressureRange = pressureRange;
			// Converts only when the unit differs, so the device always receives kPa values.
			if (pressureRange.Unit != PressureUnit.kPa)
			{
				inner_pressureRange = pressureRange.ToUnit(PressureUnit.kPa);
			}
			// Taking Min and Max keeps the lower bound first even for a reversed range. A range
			// with Lower 200 and Upper 100 kPa is sent as 100,200.
			Double[] nums = new double[] { inner_pressureRange.LowerValue, inner_pressureRange.UpperValue };
			kvPa_LOW = nums.Min();
			kvPa_HIGH = nums.Max();
			return SetSwitchAutoCalibrationPressureRange(kvPa_LOW, kvPa_HIGH);
		}

		/// <summary>
		/// 设置压力开关自动静作状态
		/// </summary>
		/// <param name="state">状态</param>
		/// <returns></returns>
		public iResponse SetSwitchAutoCalibrationState(PressureSwitchAutoCalibrationState state)
		{
			// This overload always uses PressureSwitchAutoCalibrationMode.Mode1.
			return SetSwitchAutoCalibrationState(state, PressureSwitchAutoCalibrationMode.Mode1);
		}

		/// <summary>
		/// 设置压力开关自动静作状态
		/// </summary>
		/// <param name="state">状态</param>
		/// <param name="mode">模式</param>
		/// <returns></returns>
		public iResponse SetSwitchAutoCalibrationState(PressureSwitchAutoCalibrationState state, PressureSwitchAutoCalibrationMode mode)
		{
			//SWITch:MODE <numeric>,<numeric>
			var commander0 = string.Format("{0}{1},{2}", "SWITch:MODE ", (int)state, (int)mode);
			// Both enums are sent as integers. For example, a state with value 1 and a mode with
			// value 0 give "SWITch:MODE 1,0".
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 设置电控电流测量模式：mA
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToMeasure_mA()
		{
			// These ChangeToMeasure_ wrappers only fix the MeasureItem passed to SetMeasureItem;
			// they add no checks of their own.
			return SetMeasureItem(MeasureItem.mA);
		}

		/// <summary>
		/// 设置电控电压测量模式：V
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToMeasure_V()
		{
			return SetMeasureItem(MeasureItem.V);
		}

		/// <summary>
		/// 设置电控开关状态测量模式：Switch
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToMeasure_Switch()
		{
			return SetMeasureItem(MeasureItem.Switch);
		}

		/// <summary>
		/// 设置电控开关状态测量模式：PNPSwitch
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToMeasure_PNPSwitch()
		{
			return SetMeasureItem(MeasureItem.PNPSwitch);
		}

		/// <summary>
		/// 设置电控开关状态测量模式：NPNSwitch
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToMeasure_NPNSwitch()
		{
			return SetMeasureItem(MeasureItem.NPNSwitch);
		}

		/// <summary>
		/// 设置电气（电控）测试项目。
		/// </summary>
		/// <param name="item">mA/V/Switch</param>
		/// <returns></returns>
		public iResponse SetMeasureItem(MeasureItem item)
		{
			// Each item maps to a quoted string argument, and the quotes become part of the
			// command. MeasureItem.V produces SENSe:ElECtricity:FUNCtion "VOLTage". Any other item
			// returns Fault4000 with an empty result list, and nothing is sent.
			var arg = string.Empty;
			if (item == MeasureItem.mA) arg = @"""CURRent""";
			else if (item == MeasureItem.V) arg = @"""VOLTage""";
			else if (item == MeasureItem.Switch) arg = @"""SWITch:REGular""";
			else if (item == MeasureItem.PNPSwitch) arg = @"""SWITch:PNP""";
			else if (item == MeasureItem.NPNSwitch) arg = @"""SWITch:NPN""";
			else return new iResponse(new List<iResult>(), iErrorCode.Fault4000);

			var commander0 = "SENSe:ElECtricity:FUNCtion " + arg;
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 关测量端（mA，V）
		/// </summary>
		/// <returns></returns>
		public bool CloseMeasureItem()
		{
			// The steps run in a fixed order: select mA, then V, then Open24V. The method stops at
			// the first failure and returns false. It returns true only when all three succeed.
			// Open24V counts as success without sending anything if the supply already reads On.
			iResponse response = SetMeasureItem(MeasureItem.mA);
			if (!response.IsCorrect) return false;
			else
			{
				response = SetMeasureItem(MeasureItem.V);
				if (!response.IsCorrect) return false;
				else
				{
					response = Open24V();
					if (!response.IsCorrect) return false;
					else return true;
				}
			}
		}

		/// <summary>
		/// 设置电气（电控）测试类型为：mA
		/// </summary>
		/// <returns></returns>
		public iResponse ChangeToSource_mA()
		{
			return SetSourceItem(SourceItem.mA);
		}

		/// <summary>
		/// 设置电气（电控）测试项目。
		/// </summary>
		/// <param name="item">mA</param>
		/// <returns></returns>
		public iResponse SetSourceItem(SourceItem item)
		{
			// Only SourceItem.mA is accepted. It goes through the same SENSe:ElECtricity:FUNCtion
			// command as SetMeasureItem, with "CURRent:SOURce" as its argument.
			var set = string.Empty;
			if (item == SourceItem.mA) set = @"""CURRent:SOURce""";
			else return new iResponse(new List<iResult>(), iErrorCode.Fault4000);

			var commander0 = @"SENSe:ElECtricity:FUNCtion " + set;
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 读取电气（电控）的测量结果值及量纲
		/// 如果想想读取值包括量纲，查询该方法。
		/// </summary>
		/// <returns></returns>
		public iResponse<ValueAndUnit> GetMeasureValue()
		{
			// GetOriginalMeasureValue sends the same query. The two methods differ only in the
			// parser, SPC.GetMeasureValue versus SPC.GetOriginalMeasureValue, and in this method
			// running its own retry loop.
			var commander0 = @"DIAGnostic:ElECtricityEx?";
			AnalyseReturnValueHandler<ValueAndUnit> pFun = (string[] response, out ValueAndUnit value) =>
			{
				return Commands.SPC.GetMeasureValue(response, out value);
			};
			// ExecuteLock is held across all attempts and sleeps, so other code that locks it
			// waits until the whole retry sequence ends.
			lock (this.ExecuteLock)
			{
				List<iResult> resultList = new List<iResult>();
				iErrorCode errorCode = new iErrorCode();
				string strResult = string.Empty;
				Int32 retryCount = 0;
				while (true)
				{
					// Every attempt uses this.Policy, and its raw result is added to resultList.
					// The returned response therefore carries the whole history, failed attempts
					// included.
					iResult result = Execute(this.Policy, commander0);
					resultList.Add(result);
					strResult = string.Empty;
					if (AnalyseResult(out strResult, out errorCode, result))
					{
						ValueAndUnit value;
						if (pFun(new string[] { strResult }, out value))
						{
							return new iResponse<ValueAndUnit>(resultList, value);
						}
						else
						{
							// A reply that passed AnalyseResult but could not be parsed is
							// recorded as Fault3001. Otherwise errorCode keeps whatever
							// AnalyseResult set.
							errorCode = iErrorCode.Fault3001;
						}
					}
					// With RetryCount = 2, retryCount reaches 1, 2 and 3 after successive
					// attempts. That is RetryCount + 1 = 3 attempts in total, with RetryTimeSpan
					// slept between attempts but not after the last one.
					retryCount++;
					if (retryCount > this.RetryCount)
					{
						break;
					}
					else
					{
						System.Threading.Thread.Sleep(this.RetryTimeSpan);
					}
				}
				// Only the error code from the last attempt is reported.
				return new iResponse<ValueAndUnit>(resultList, errorCode);
			}
		}

		/// <summary>
		/// 读取电气（电控）的原始测量值及量纲
		/// </summary>
		/// <returns></returns>
		public iResponse<ValueAndUnit> GetOriginalMeasureValue()
		{
			var commander0 = @"DIAGnostic:ElECtricityEx?";
			AnalyseReturnValueHandler<ValueAndUnit> pFun = (string[] response, out ValueAndUnit value) =>
			{
				return Commands.SPC.GetOriginalMeasureValue(response, out value);
			};
			// Unlike GetMeasureValue, this reader relies on the shared OnExecute helper for
			// sending and retrying.
			return this.OnExecute<ValueAndUnit>(pFun, commander0);
		}
		/// <summary>
		/// 读取电气（电控）的原始测量值
		/// </summary>
		/// <returns></returns>
		public iResponse<Current> GetOriginalMeasure_mA()
		{
			var commander0 = @"DIAGnostic:ElECtricityEx?";
			AnalyseReturnValueHandler<Current> pFun = (string[] response, out Current value) =>
			{
				// The parser picks the value out of the diagnostic reply as a Current.
				return Commands.SPC.GetOriginalMeasureValue_mA(response, out value);
			};
			return this.OnExecute<Current>(pFun, commander0);
		}

		/// <summary>
		/// 读取电气（电控）的原始测量值
		/// </summary>
		/// <returns></returns>
		public iResponse<Voltage> GetOriginalMeasure_V()
		{
			var commander0 = @"DIAGnostic:ElECtricityEx?";
			AnalyseReturnValueHandler<Voltage> pFun = (string[] response, out Voltage value) =>
			{
				// The same diagnostic query as GetOriginalMeasure_mA, parsed as a Voltage instead.
				return Commands.SPC.GetOriginalMeasureValue_V(response, out value);
			};
			return this.OnExecute<Voltage>(pFun, commander0);
		}

		/// <summary>
		/// Reads through the MEASure:SCALar current query rather than the diagnostic query, parsed
		/// by SPC.GetMeasureValue_CURRent.
		/// </summary>
		public iResponse<Current> GetCurrent()
		{
			var commander0 = @"MEASure:SCALar:CURRent?";
			AnalyseReturnValueHandler<Current> pFun = (string[] response, out Current value) =>
			{
				return Commands.SPC.GetMeasureValue_CURRent(response, out value);
			};
			return this.OnExecute<Current>(pFun, commander0);
		}
		/// <summary>
		/// The voltage counterpart of GetCurrent, using the MEASure:SCALar voltage query and its
		/// own parser.
		/// </summary>
		public iResponse<Voltage> GetVoltage()
		{
			var commander0 = @"MEASure:SCALar:VOLTage?";
			AnalyseReturnValueHandler<Voltage> pFun = (string[] response, out Voltage value) =>
			{
				return Commands.SPC.GetMeasureValue_VOLTage(response, out value);
			};
			return this.OnExecute<Voltage>(pFun, commander0);
		}

		/// <summary>
		/// 设置当前使用的测量项目的值与零点值的偏移量；0：电流测量；1：电压测量；2：开关测量
		/// 
		/// <para>具体用法如下：</para>
		/// <para>a.	调用“SENSe:ElECtricity:FUNCtion  <string>”命令，选择目前使用的测量项目为mA/V/Switch中的某项；</para>
		/// <para>b.	调用方法“SetPresentElectricity_Zero()”进行清零；</para>
		/// <para>c.	执行相应的测量命令。测量结果是使用时选择的测量项目的测量值最后减去本次清零值之后的结果。</para>
		/// <para>注意：连续调用此方法没有任何效果。</para>
		/// <para>示例：假定清零之前电流测量结果为10mA，则清零之后电流测量结果为0mA。</para>
		/// </summary>
		/// <returns></returns>
		public iResponse SetPresentElECtricityItemZero()
		{
			var commander0 = @"SENSe:ElECtricity:ZERO";
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 获取V档所用的量程。如果V档最后一次操作为切换到此电压档位，且失败；则返回“曾值”；
		/// </summary>
		/// <returns></returns>
		public iResponse<VoltageRange> GetMeasure_V_VoltageRange()
		{
			// The reply is parsed into a VoltageRange by SPC.GetMeasureValue_V_VoltageRange.
			var set = @"SENSe:VOLTage:DC:RANGe?";
			AnalyseReturnValueHandler<VoltageRange> pFun = (string[] response, out VoltageRange voltageRange) =>
				{
					return Commands.SPC.GetMeasureValue_V_VoltageRange(response, out voltageRange);
				};
			return this.OnExecute<VoltageRange>(pFun, set);
		}

		/// <summary>
		/// 获取当前电流档所用的量程。如果当前操作为切换到电流档，且失败；则返回“曾值”；
		/// </summary>
		/// <returns></returns>
		public iResponse<CurrentRange> GetMeasureCurrentRange()
		{
			var set = @"SENSe:CURRent:DC:RANGe?";
			// The out parameter named voltageRange holds a CurrentRange filled by
			// SPC.GetMeasureValue_I_CurrentRange.
			AnalyseReturnValueHandler<CurrentRange> pFun = (string[] response, out CurrentRange voltageRange) =>
			{
				return Commands.SPC.GetMeasureValue_I_CurrentRange(response, out voltageRange);
			};
			return this.OnExecute<CurrentRange>(pFun, set);
		}

		/// <summary>
		/// 设置24V状态。
		/// </summary>
		/// <param name="state">0：关，1：开；</param>
		/// <returns></returns>
		public iResponse Set24VState(Power24VState state)
		{
			var resultList = new List<iResult>();
			var commander = string.Empty;
			iResponse resultSelfCheck = null;
			// Reads the current state first. If the supply is already On, that check's response is
			// returned and no command is sent.
			if (state == Power24VState.On)
			{
				resultSelfCheck = Is24VOpen();
				if (resultSelfCheck.IsCorrect) return resultSelfCheck;
				commander = "1";
				// The check's results are collected here, but the returned response comes from
				// OnExecuteCheckError alone. Any non-correct check, whether Fault3003 or a read
				// error, still goes on to send the command.
				resultList.AddRange(resultSelfCheck.Content);
			}
			else if (state == Power24VState.Off)
			{
				// Mirrors the On branch: an already-Off supply returns the check's response, and
				// otherwise "0" is sent.
				resultSelfCheck = Is24VClose();
				if (resultSelfCheck.IsCorrect) return resultSelfCheck;
				commander = "0";
				resultList.AddRange(resultSelfCheck.Content);
			}
			else
			{
				// Values other than On and Off return Fault4000 without any exchange with the
				// device.
				return new iResponse(resultList, iErrorCode.Fault4000);
			}
			var commander0 = @"OUTPut:24V:STATe " + commander;
			return OnExecuteCheckError(new string[] { commander0 });
		}

		/// <summary>
		/// 打开 24V
		/// </summary>
		/// <returns></returns>
		public iResponse Open24V()
		{
			return Set24VState(Power24VState.On);
		}

		/// <summary>
		/// 关闭 24V
		/// </summary>
		/// <returns></returns>
		public iResponse Close24V()
		{
			return Set24VState(Power24VState.Off);
		}

		/// <summary>
		/// 24V当前状态。
		/// </summary>
		/// <returns></returns>
		public iResponse<Power24VState> Get24VState()
		{
			var commander0 = @"OUTPut:24V:STATe?";
			AnalyseReturnValueHandler<Power24VState> pFun = (string[] response, out Power24VState state) =>
			{
				return Commands.SPC.Get24VState(response, out state);
			};
			return this.OnExecute<Power24VState>(pFun, commander0);
		}

		/// <summary>
		/// 24V是否打开。
		/// </summary>
		/// <returns></returns>
		public iResponse Is24VOpen()
		{
			// A state read as Off becomes Fault3003, while a read error keeps its own code.
			// Set24VState relies on this to skip redundant commands.
			iResponse<Power24VState> response = Get24VState();
			if (response.IsCorrect)
			{
				if (response.Result == Power24VState.On) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		/// <summary>
		/// 24V是否关闭。
		/// </summary>
		/// <returns></returns>
		public iResponse Is24VClose()
		{
			// Off is the success state. Set24VState uses this to decide whether "OUTPut:24V:STATe
			// 0" needs sending.
			iResponse<Power24VState> response = Get24VState();
			if (response.IsCorrect)
			{
				if (response.Result == Power24VState.Off) return new iResponse(response.Content);
				else return new iResponse(response.Content, iErrorCode.Fault3003);
			}
			else
			{
				return new iResponse(response.Content, response.ErrorCode);
			}
		}

		public iResponse SetCurrentSourceModeAndValue(Current value, SourceMode sourceMode)
		{
			// value.Value is sent without any unit conversion, so callers pass milliamps.
			// SetCurrent and SetOriginalCurrent convert first. For example, 12 mA builds
			// "OUTPut:CURRent:SOURce 12,<mode as int>".
			var commander0 = string.Format("OUTPut:CURRent:SOURce {0},{1}", value.Value, (int)sourceMode);
			return OnExecuteCheckError(new string[] { commander0 });
		}

		public iResponse SetCurrent(Current current)
		{
			// Converts to mA and uses SourceMode.CalAfter. SetOriginalCurrent differs only in
			// using SourceMode.ORIGINAL.
			Current current_mA = current.ToUnit(CurrentUnit.mA);
			return SetCurrentSourceModeAndValue(current_mA, SourceMode.CalAfter);
		}

		public iResponse SetOriginalCurrent(Current current)
		{
			Current current_mA = current.ToUnit(CurrentUnit.mA);
			return SetCurrentSourceModeAndValue(current_mA, SourceMode.ORIGINAL);
		}

		public iResponse<Current> GetSourceCurrent()
		{
			// The reply is parsed into a Current by SPC.GetSourceCurrent.
			var commander0 = @"OUTPut:CURRent:SOURce?";
			AnalyseReturnValueHandler<Current> pFun = (string[] response, out Current value) =>
			{
				return Commands.SPC.GetSourceCurrent(response, out value);
			};
			return this.OnExecute<Current>(pFun, commander0);
		}

		/// <summary>
		/// 恢复电控的校准数据
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public iResponse ECal_ResumeCalData(CalItem item)
		{
			List<iResult> resultList = new List<iResult>();
			// The calibration item is sent as its numeric enum value.
			var commander0 = @"CALibration:ElECtricity:PRESet " + Convert.ToInt32(item);
			// The command goes through ExetuteNonQuery, and the response is built from that single
			// result with no explicit error code. The OnExecuteCheckError setters build theirs
			// differently.
			var result = this.ExetuteNonQuery(commander0);
			resultList.Add(result);
			return new iResponse(resultList);
		}

		public iResponse SetElectricityCalibrationData(DataType dataType, CalItem calItem, Unit unit, List<double> calPointsList, List<double> actuallyPointsList)
		{
			// Fields in order: dataType and calItem as integers, unit.Value, the count of
			// calPointsList, the quoted comma-joined calibration points and actual points, then
			// the local year, month and day. For calibration points {4, 20} and actual points
			// {4.01, 19.98}, this gives count 2 and "4,20","4.01,19.98". The count is taken from
			// calPointsList only.
			var commanderFormat = string.Format("CALibration:ElECtricity:DATA {0},{1},{2},{3},\"{4}\",\"{5}\",{6},{7},{8}",
				Convert.ToInt32(dataType),
				Convert.ToInt32(calItem),
				unit.Value,
				calPointsList.Count,
				string.Join(",", calPointsList.Select(i => i.ToString()).ToArray()),
				string.Join(",", actuallyPointsList.Select(i => i.ToString()).ToArray()),
				DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			return OnExecuteCheckError(new string[] { commanderFormat });
		}

		/// <summary>
		/// 查找HART设备
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public iResponse SearchHart(SearchState state)
		{
			List<iResult> resultList = new List<iResult>();
			// The search state is sent by its enum member name from ToString, not by its number as
			// in most setters here.
			var commander0 = "HART:SEARCH " + state.ToString();
			var result = this.ExetuteNonQuery(commander0);
			resultList.Add(result);
			return new iResponse(resultList);
		}
		/// <summary>
		/// 设置HART测试仪资源使用方式
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public iResponse SetHartSupplyMode(PowerSupplyMode mode)
		{
			var commander = string.Empty;
			// An explicit mapping gives HP, IEP and Common the codes 0, 1 and 2. Any other mode
			// returns Fault4000 unsent.
			if (mode == PowerSupplyMode.HP)
				commander = "0";
			else if (mode == PowerSupplyMode.IEP)
				commander = "1";
			else if (mode == PowerSupplyMode.Common)
				commander = "2";
			else
				return new iResponse(new List<iResult>(), iErrorCode.Fault4000);

			var commander0 = "HART:SUPPLYMODE " + commander;
			return OnExecuteCheckError(new string[] { commander0 });
		}

		public iResponse<PowerSupplyMode> GetHartSupplyMode()
		{
			var commander0 = @"HART:SUPPLYMODE?";
			AnalyseReturnValueHandler<PowerSupplyMode> pFun = (string[] response, out PowerSupplyMode state) =>
			{
				// SPC.GetHartSupplyMode turns the device's reply back into a PowerSupplyMode.
				return Commands.SPC.GetHartSupplyMode(response, out state);
			};
			return this.OnExecute<PowerSupplyMode>(pFun, commander0);
		}
		/// <summary>
		/// 获取HART在线设备列表
		/// </summary>
		public iResponse<List<int>> GetHartDevices()
		{
			var resultList = new List<iResult>();

			var errorCode = new iErrorCode();
			var strResults = new string[] { };
			var commander = "HART:DEVICES?";
			int retryCount = 0;
			while (true)
			{
				var result = Execute(commander);
				resultList.Add(result);
				// NUL, CR and LF are stripped before splitting on ';'. The first field is the
				// device count, and each following field is an "address,..." entry.
				strResults = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(new Char[] { ';' });
				if (strResults.Length < 1) errorCode = iErrorCode.Fault2001;
				Double count = Double.NaN;
				// A reply of "2;5,a;7,b" gives a count of 2 and the addresses [5, 7]. A count of 0
				// returns an empty list at once, without retrying.
				if (iAnalyzer.ICStringToDouble(strResults[0], out count))
				{
					// A reply with fewer entries than the count is a Fault2001 and leads to a
					// retry.
					if (count.Equals(0)) return new iResponse<List<int>>(resultList, new List<int>());
					else if (strResults.Length - 1 < count) errorCode = iErrorCode.Fault2001;
					else
					{
						List<int> temp_address = new List<int>();
						Boolean temp_flag = true;
						// Every entry after the count is parsed, even those beyond the count. One
						// entry with fewer than two comma parts (Fault2001) or a non-integer
						// address (Fault3001) fails the whole attempt.
						for (int i = 1; i < strResults.Length; i++)
						{
							var addressInfo = strResults[i].Split(new Char[] { ',' });
							if (addressInfo.Length < 2)
							{
								temp_flag = false;
								errorCode = iErrorCode.Fault2001;
							}
							else
							{
								int addres = -1;
								if (!int.TryParse(addressInfo[0], out addres))
								{
									temp_flag = false;
									errorCode = iErrorCode.Fault3001;
								}
								else temp_address.Add(addres);
							}
						}
						if (temp_flag)
							return new iResponse<List<int>>(resultList, temp_address);
					}
				}
				else errorCode = iErrorCode.Fault3001;
				// Retries follow the same counting as GetMeasureValue: RetryCount + 1 attempts,
				// with RetryTimeSpan between them. Unlike GetMeasureValue, this loop takes no
				// ExecuteLock.
				retryCount++;
				if (retryCount > this.RetryCount)
				{
					break;
				}
				else
				{
					System.Threading.Thread.Sleep(this.RetryTimeSpan);
				}
			}
			return new iResponse<List<int>>(resultList, errorCode);
		}
		/// <summary>
		/// 连接HART设备
		/// </summary>
		/// <param name="address">设备地址</param>
		/// <returns></returns>
		public iResponse ConnectHartDevice(int address)
		{
			List<iResult> resultList = new List<iResult>();
			var commander0 = "HART:CONnect " + address.ToString();
			// Like SearchHart, the response is built from the single non-query result with no
			// explicit error code.
			var result = this.ExetuteNonQuery(commander0);
			resultList.Add(result);
			return new iResponse(resultList);
		}
		/// <summary>
		/// 获取HART工程师活动版
		/// </summary>
		/// <returns></returns>
		public iResponse<string> GetHartDeviceInfo()
		{
			var commander = @"HART:ONLDEVice:INFO?";
			// Uses a dedicated iPolicy whose Eof comes from the current Policy and whose other
			// arguments are fixed. The reply is returned as a raw string without parsing.
			return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commander);
		}
		/// <summary>
		/// 获取HART传感器取样活动版
		/// </summary>
		/// <returns></returns>
		public iResponse<string> GetHartDeviceSensorInfo()
		{
			var commander = @"HART:ONLDEVice:SENSor?";
			return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commander);
		}
		/// <summary>
		/// 获取HART电流回路活动版
		/// </summary>
		/// <returns></returns>
		public iResponse<string> GetHartDeviceOutputInfo()
		{
			var commander = @"HART:ONLDEVice:OUTput?";
			return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commander);
		}
		/// <summary>
		/// 获取HART所有活动版
		/// </summary>
		/// <returns></returns>
		public iResponse<string> GetHartDeviceAllInfo()
		{
			var commanderInfo = @"HART:ONLDEVice:INFO?";
			var commanderSensor = @"HART:ONLDEVice:SENSor?";
			var commanderOutput = @"HART:ONLDEVice:OUTput?";
			// All three queries go in one OnExecute call under the same dedicated policy as the
			// single-board readers.
			return OnExecute(new iPolicy(4000, 50, 1, Policy.Eof), commanderInfo, commanderSensor, commanderOutput);
		}
		/// <summary>
		/// 获取HART工程师活动版 处理变量
		/// </summary>
		/// <returns></returns>
		public iResponse<HartProcessItem> GetHartDeviceProcess()
		{
			var commander = @"HART:ONLDEVice:PROCess?";

			AnalyseReturnValueHandler<HartProcessItem> pFun = (string[] response, out HartProcessItem value) =>
			{
				return Commands.SPC.GetHartProcess(response, out value);
			};
			// The same dedicated policy as the info readers; the reply is parsed into a
			// HartProcessItem by SPC.GetHartProcess.
			return this.OnExecute<HartProcessItem>(pFun, new iPolicy(4000, 50, 1, Policy.Eof), commander);
		}
		/// <summary>
		/// 设置HART工程师活动版 处理变量
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public iResponse SetHartDeviceProcess(HartProcessItem item)
		{
			// UnKnown is rejected with Fault4000 before anything is sent. Percent is written as
			// the "%" symbol, and every other item is sent by its enum name.
			if (item == HartProcessItem.UnKnown) return new iResponse<HartProcessItem>(new List<iResult>(), iErrorCode.Fault4000);
			else
			{
				var args = "";
				//注意,由于设备测试出来的电流与HART平台测试出来的电流电流单位不一致，其中HART为mA，设备为%。
				//所以如果是电流测试，就必须将单位mA转化为%
				if (item == HartProcessItem.Percent) args = @"%";
				else args = item.ToString();
				var commander = "HART:ONLDEVice:PROCess " + args;
				return OnExecuteCheckError(new iPolicy(4000, 50, 1, Policy.Eof), commander);
			}
		}
	}
}
