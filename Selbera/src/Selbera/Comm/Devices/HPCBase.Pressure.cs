/*
 * Builds text commands for an HPC pressure controller and passes them to the base device's
 * OnExecute, OnExecuteCheckError and Inner* helpers, which return iResponse objects. Commands
 * address the three pressure modules by index: 1 for IPM, 2 for EPM A and 3 for EPM B. Commands
 * without an index act on the controller as a whole or on the module currently in use. Setters
 * check enum and lookup input locally and return Fault4000 with an empty result list before
 * anything is sent. Some operations chain other methods here in a fixed order: the IPM unit is set
 * before a target or vent value is written, the IPM unit is read before a rate is converted,
 * module online checks run before quick reading is enabled, and maintenance mode is polled. The
 * all-data reader alone uses the shared ExecuteLock, RetryCount, RetryTimeSpan and Policy
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 
    /// 注意：
    /// 在HPC中存在3个压力测量模块：“IPM 1000” ”EPM 1 A” “EPM 1 B”
    /// 这三个模块的压力Unit是相互独立的！！！
    /// 读取控压时，需要进行读取控压Unit/设置控压Unit的操作，以确保获取的压力值单位的一致性！！！
    /// </summary>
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
        #region PressureType

        /// <summary>
        /// 获取镜面仪的测量压力类型（表压/绝压）
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureType> GetPressureType_IPM()
        {
            // Index 1 selects the IPM module; the reply is turned into a PressureType by
            // HPCDataParser.GetPressureType.
            string message = "SENSe:PRESsure1:MODE?";
            return OnExecute(HPCDataParser.GetPressureType, message);
        }

        public iResponse<PressureType> GetPressureType_EPM_A()
        {
            // Same query as the IPM version, but for module 2 (EPM A), whose pressure type is held
            // separately.
            string message = "SENSe:PRESsure2:MODE?";
            return OnExecute(HPCDataParser.GetPressureType, message);
        }

        public iResponse<PressureType> GetPressureType_EPM_B()
        {
            // Module 3 (EPM B); the parser and return shape match the other two type queries.
            string message = "SENSe:PRESsure3:MODE?";
            return OnExecute(HPCDataParser.GetPressureType, message);
        }

        /// <summary>
        /// 设置镜面仪的测量压力类型（表压/绝压）
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureType_IPM(PressureType type)
        {
            // Only Absolute and Gauge map to a keyword. Any other enum value returns Fault4000
            // with an empty result list, and no command reaches the device.
            string sType = string.Empty;
            if (type == PressureType.Absolute)
                sType = "ABSolute";
            else if (type == PressureType.Gauge)
                sType = "GAUGe";
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // For example, Gauge produces "SENSe:PRESsure1:MODE GAUGe", which is checked for
            // errors by OnExecuteCheckError.
            string message = "SENSe:PRESsure1:MODE " + sType;
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 为后续IPM支持绝压功能预留接口
        /// </summary>
        public iResponse<bool> CheckSupportSwitchPressureType()
        {
            // The reply is parsed as a boolean by HPCDataParser.GetBool; nothing else here reads
            // this flag before calling the SetPressureType methods.
            string message = "DIAGnostic:PRESsure:MODE:ENABle?";
            return OnExecute(HPCDataParser.GetBool, message);
        }

        public iResponse SetPressureType_EPM_A(PressureType type)
        {
            // Same mapping as SetPressureType_IPM; an unmapped value returns Fault4000 before
            // sending.
            string sType = string.Empty;
            if (type == PressureType.Absolute)
                sType = "ABSolute";
            else if (type == PressureType.Gauge)
                sType = "GAUGe";
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Targets module 2 (EPM A), so the IPM and EPM B types are left unchanged.
            string message = "SENSe:PRESsure2:MODE " + sType;
            return OnExecuteCheckError(message);
        }

        public iResponse SetPressureType_EPM_B(PressureType type)
        {
            // Same keyword mapping again, applied to module 3.
            string sType = string.Empty;
            if (type == PressureType.Absolute)
                sType = "ABSolute";
            else if (type == PressureType.Gauge)
                sType = "GAUGe";
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Targets module 3 (EPM B).
            string message = "SENSe:PRESsure3:MODE " + sType;
            return OnExecuteCheckError(message);
        }

        #endregion PressureType

        #region GetDigit

        /// <summary>
        /// 获取设备显示位数（取值范围：6-8）
        /// </summary>
        /// <param name="model">模块类型 1-标准压力模块（IPM） 2-电调节压力模块（EPM）</param>
        /// <returns></returns>
        public iResponse<int> GetDisplayWidth(int model)
        {
            // The model number goes into the command unchecked. As used elsewhere in this class, 1
            // is IPM, 2 is EPM A and 3 is EPM B; for example, 2 gives "SENSe:PRESsure2:DIGit?".
            // The reply is parsed as an integer by InnerGetInt32.
            string message = String.Format("SENSe:PRESsure{0}:DIGit?", model);
            return InnerGetInt32(message);
        }

        /// <summary>
        /// 设置镜面仪的显示位数 （取值范围：大于等于4）
        /// </summary>
        /// <returns></returns>
        public iResponse SetDisplayWidth_IPM(int digit)
        {
            // The value is clamped into the keyword form the device takes: 3 becomes "MINimum", 9
            // becomes "MAXimum", and 4 through 7 are sent as the number itself, so 5 gives
            // "SENSe:PRESsure1:DIGit 5".
            string sDigit = string.Empty;
            if (digit < 4)
                sDigit = "MINimum";
            else if (digit > 7)
                sDigit = "MAXimum";
            else if (digit >= 4 && digit <= 7)
                sDigit = digit.ToString();
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Only the IPM module's digit count changes; each module has its own digit setting.
            string message = "SENSe:PRESsure1:DIGit " + sDigit;
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 设置镜面仪的显示位数 （取值范围：大于等于4）
        /// </summary>
        /// <returns></returns>
        public iResponse SetDisplayWidth_EPM_A(int digit)
        {
            // Same clamping as the IPM version: below 4 sends MINimum, above 7 sends MAXimum.
            string sDigit = string.Empty;
            if (digit < 4)
                sDigit = "MINimum";
            else if (digit > 7)
                sDigit = "MAXimum";
            else if (digit >= 4 && digit <= 7)
                sDigit = digit.ToString();
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Applies to module 2 (EPM A).
            string message = "SENSe:PRESsure2:DIGit " + sDigit;
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 设置镜面仪的显示位数 （取值范围：大于等于4）
        /// </summary>
        /// <returns></returns>
        public iResponse SetDisplayWidth_EPM_B(int digit)
        {
            // Same clamping rule as the other two display-width setters.
            string sDigit = string.Empty;
            if (digit < 4)
                sDigit = "MINimum";
            else if (digit > 7)
                sDigit = "MAXimum";
            else if (digit >= 4 && digit <= 7)
                sDigit = digit.ToString();
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Applies to module 3 (EPM B).
            string message = "SENSe:PRESsure3:DIGit " + sDigit;
            return OnExecuteCheckError(message);
        }

        #endregion GetDigit

        /// <summary>
        /// 获取设备控压范围（取决于量程范围）
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureControlRange()
        {
            // Both limits are read from the SOURce subsystem, and InnerGetPressureRange combines
            // the two replies into one PressureRange.
            string messageLower = "SOURce:PRESsure:LIMit:LOWer?";
            string messageUpper = "SOURce:PRESsure:LIMit:UPPer?";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        /// <summary>
        /// 设置设备控压下/上限
        /// 注意：
        /// 尽量将下/上限压力设置为0，避免控压异常
        /// 在设置控压上下限时，需要同时设置控压UNIT
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public iResponse SetPressureControlRange(PressureRange range)
        {
            #region SetPressureControlUnit
            // The unit is sent as a numeric code from UnitCodeDictionary, not as the quoted string
            // that SetPressureUnit_IPM uses. A unit missing from the dictionary returns Fault4000
            // before any command is sent.
            int unitId = -1;
            if (UnitIDConverter.UnitCodeDictionary.ContainsKey(range.Unit))
                unitId = UnitIDConverter.UnitCodeDictionary[range.Unit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // This UNIT command has no module index. It is placed first so the device reads the
            // limit values that follow in this unit.
            string messageSetUnit = "UNIT:PRESsure " + unitId.ToString();
            #endregion
            // The limit values are formatted by DataConverter.DoubleToICString and sent as given,
            // without conversion, so they must already be in range.Unit.
            string messageSetLower = "CALCulate:PRESsure:LIMit:LOWer " +
                DataConverter.DoubleToICString(range.LowerValue);
            string messageSetUpper = "CALCulate:PRESsure:LIMit:UPPer " +
                DataConverter.DoubleToICString(range.UpperValue);
            // The limits are written through the CALCulate subsystem, and this last command turns
            // limit checking on (STATe 1).
            string messageEnable = "CALCulate:PRESsure:LIMit:STATe 1";
            // All four commands go to OnExecuteCheckError in this order: unit, lower, upper,
            // enable. Moving the unit after the values would leave the values read in whatever
            // unit was active before.
            return OnExecuteCheckError(messageSetUnit, messageSetLower,
                messageSetUpper, messageEnable);
        }

        #region GetPressureRange

        /// <summary>
        /// 获取IPM压力设定范围的最大值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureUpper_IPM()
        {
            // Reads the upper end of module 1's range as a single Pressure through
            // HPCDataParser.GetPressure.
            string message = "SENSe:PRESsure1:RANGe:UPPer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取IPM压力设定范围的最小值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureLowerer_IPM()
        {
            // Lower end of module 1's range, parsed the same way as the upper end.
            string message = "SENSe:PRESsure1:RANGe:LOWer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取IPM压力设定范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureRange_IPM()
        {
            // Uses the same two queries as the single-value IPM methods, combined by
            // InnerGetPressureRange.
            string messageLower = "SENSe:PRESsure1:RANGe:LOWer?";
            string messageUpper = "SENSe:PRESsure1:RANGe:UPPer?";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        /// <summary>
        /// 获取EPM1A压力设定范围的最小值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureLowerer_EMP_A()
        {
            // Lower end of module 2 (EPM A).
            string message = "SENSe:PRESsure2:RANGe:LOWer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取EPM1A压力设定范围的最大值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureUpper_EMP_A()
        {
            // Upper end of module 2 (EPM A).
            string message = "SENSe:PRESsure2:RANGe:UPPer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取EPM1A压力设定范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureRange_EMP_A()
        {
            // Module 2's lower and upper queries combined into one range.
            string messageLower = "SENSe:PRESsure2:RANGe:LOWer?";
            string messageUpper = "SENSe:PRESsure2:RANGe:UPPer?";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        /// <summary>
        /// 获取EPM1B压力设定范围的最小值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureLowerer_EMP_B()
        {
            // Lower end of module 3 (EPM B).
            string message = "SENSe:PRESsure3:RANGe:LOWer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取EPM1B压力设定范围的最大值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureUpper_EMP_B()
        {
            // Upper end of module 3 (EPM B).
            string message = "SENSe:PRESsure3:RANGe:UPPer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取EPM1B压力设定范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureRange_EMP_B()
        {
            // Module 3's lower and upper queries combined into one range.
            string messageLower = "SENSe:PRESsure3:RANGe:LOWer?";
            string messageUpper = "SENSe:PRESsure3:RANGe:UPPer?";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        /// <summary>
        /// 获取当前采用的量程的最大值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetCurrentModulePressureUpper()
        {
            // With no module index, this asks for the range of whichever module the device
            // currently has in use.
            string message = "SENSe:PRESsure:RANGe:UPPer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取当前采用的量程的最小值
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetCurrentModulePressureLower()
        {
            // Lower end of the module currently in use; no index is sent.
            string message = "SENSe:PRESsure:RANGe:LOWer?";
            return OnExecute(HPCDataParser.GetPressure, message);
        }

        /// <summary>
        /// 获取当前采用量程所支持的量测范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetCurrentModulePressureRange()
        {
            // Same index-free pair as the two methods above, combined into one range.
            string messageLower = "SENSe:PRESsure:RANGe:LOWer?";
            string messageUpper = "SENSe:PRESsure:RANGe:UPPer?";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        #endregion GetPressureRange

        /// <summary>
        /// IPM模块压力清零
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureZero_IPM()
        {
            // A command with no query mark or argument, sent through OnExecuteCheckError; it
            // zeroes module 1 only.
            string message = "SENSe:PRESsure1:ZERO";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// EPM 1A模块压力清零
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureZero_EPM_A()
        {
            // Zeroes module 2 (EPM A) only.
            string message = "SENSe:PRESsure2:ZERO";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// EPM 1B模块压力清零
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureZero_EPM_B()
        {
            // Zeroes module 3 (EPM B) only.
            string message = "SENSe:PRESsure3:ZERO";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 设置镜面仪的自动调零状态
        /// </summary>
        /// <param name="state">1 自动调零 </param>
        /// <returns></returns>
        public iResponse SetAutoZeroState(OpenCloseState state)
        {
            // The state is sent as its integer enum value, so the OpenCloseState numbering must
            // match what the device expects.
            string message = "MEASure:SCALar:SWITch:REGular " + ((int)state).ToString();
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 获取镜面仪的自动调零状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetAutoZeroState()
        {
            // The reply is turned back into an OpenCloseState by the shared InnerGetOpenCloseState
            // helper.
            string message = "MEASure:SCALar:SWITch:REGular?";
            return InnerGetOpenCloseState(message);
        }

        /// <summary>
        /// 获取镜面仪的三个模块是否在线
        /// <para>1>TRUE上线 2>FALSE 离线</para>
        /// </summary>
        /// <returns></returns>
        public iResponse<OnOFFLineState> GetModuleConnectState(int i)
        {
            // The module index goes into the SENSe node, not the PRESsure node used elsewhere; for
            // example, i = 3 gives "SENSe3:ONLine?". The index is not checked.
            string message = string.Format("SENSe{0}:ONLine?", i.ToString());
            return OnExecute(HPCDataParser.GetOnOFFLineState, message);
        }

        /// <summary>
        /// 获取镜面仪的控压模块是是否在线
        /// </summary>
        /// <returns></returns>
        public iResponse IsOnLine_IPM()
        {
            // Turns the online query into a pass/fail iResponse. Online passes. Any other state
            // returns Fault3003 with the same raw content. A failed query passes its own error
            // code through unchanged.
            iResponse<OnOFFLineState> response = GetModuleConnectState(1);
            if (response.IsCorrect)
            {
                // The returned iResponse keeps response.Content, so callers can still inspect the
                // raw exchange on success.
                if (response.Result == OnOFFLineState.Online) return new iResponse(response.Content);
                else return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                // A communication or parse failure is not turned into Fault3003, so callers can
                // tell an offline module from a failed query.
                return new iResponse(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// Same pass/fail wrapper as IsOnLine_IPM, applied to module 2; SetQuickReadingPressureMode
        /// uses it to pick the sampling module.
        /// </summary>
        public iResponse IsOnLine_EPM_A()
        {
            // Index 2 is EPM A.
            iResponse<OnOFFLineState> response = GetModuleConnectState(2);
            if (response.IsCorrect)
            {
                if (response.Result == OnOFFLineState.Online) return new iResponse(response.Content);
                else return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// Same wrapper for module 3; it is the fallback in SetQuickReadingPressureMode when EPM A
        /// is not online.
        /// </summary>
        public iResponse IsOnLine_EPM_B()
        {
            // Index 3 is EPM B.
            iResponse<OnOFFLineState> response = GetModuleConnectState(3);
            if (response.IsCorrect)
            {
                if (response.Result == OnOFFLineState.Online) return new iResponse(response.Content);
                else return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// 获取镜面仪的压力单位
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse<Unit> GetPressureUnit_IPM()
        {
            // Each module keeps its own unit, so this reads only the IPM unit. SetPressureRate
            // relies on this value to convert rates.
            string message = "UNIT:PRESsure1?";
            return OnExecute(HPCDataParser.GetPressureUnit, message);
        }

        /// <summary>
        /// 获取镜面仪的压力单位
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse<Unit> GetPressureUnit_EPM_A()
        {
            // Reads module 2's unit, which may differ from the IPM unit.
            string message = "UNIT:PRESsure2?";
            return OnExecute(HPCDataParser.GetPressureUnit, message);
        }

        /// <summary>
        /// 获取镜面仪的压力单位
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse<Unit> GetPressureUnit__EPM_B()
        {
            // Reads module 3's unit.
            string message = "UNIT:PRESsure3?";
            return OnExecute(HPCDataParser.GetPressureUnit, message);
        }

        /// <summary>
        /// 设置镜面仪的压力单位（取值范围详见UnitIDConverter类的UnitStringDictionary属性）
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureUnit_IPM(Unit pressureUnit)
        {
            // The unit is sent as a quoted string from UnitStringDictionary. A unit missing from
            // the dictionary returns Fault4000 and leaves the device unit unchanged.
            string messageUnit = string.Empty;
            if (UnitIDConverter.UnitStringDictionary.ContainsKey(pressureUnit))
                messageUnit = UnitIDConverter.UnitStringDictionary[pressureUnit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // The text is wrapped in double quotes, giving a command of the form UNIT:PRESsure1
            // "<unit text>". SetTargetPressure and SetVentPressure(Pressure) call this method
            // first.
            string message = "UNIT:PRESsure1 \"" + messageUnit + "\"";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 设置镜面仪的压力极压单位（取值范围详见UnitIDConverter类的UnitStringDictionary属性）
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureUnit_EPM_A(Unit pressureUnit)
        {
            // Same dictionary lookup and Fault4000 path as the IPM unit setter.
            string messageUnit = string.Empty;
            if (UnitIDConverter.UnitStringDictionary.ContainsKey(pressureUnit))
                messageUnit = UnitIDConverter.UnitStringDictionary[pressureUnit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Changes only module 2's unit.
            string message = "UNIT:PRESsure2 \"" + messageUnit + "\"";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 设置镜面仪的压力极压单位（取值范围详见UnitIDConverter类的UnitStringDictionary属性）
        /// 设置/查询压力单位后需要延时一段时间！
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureUnit_EPM_B(Unit pressureUnit)
        {
            // Same lookup again, for module 3.
            string messageUnit = string.Empty;
            if (UnitIDConverter.UnitStringDictionary.ContainsKey(pressureUnit))
                messageUnit = UnitIDConverter.UnitStringDictionary[pressureUnit];
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Changes only module 3's unit.
            string message = "UNIT:PRESsure3 \"" + messageUnit + "\"";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 获取设备控压范围的目标压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetTargetPressure()
        {
            // The reply is parsed into a Pressure by InnerGetPressure, so the unit comes from the
            // device, not from the caller.
            string message = "SOURce:PRESsure?";
            return InnerGetPressure(message);
        }

        /// <summary>
        /// 设置设备控压压力
        /// 注意：
        /// 尽量将控压压力设置为0
        /// 在设置控压压力时，需要同时设置控压UNIT
        /// </summary>
        /// <returns></returns>
        public iResponse SetTargetPressure(Pressure pressure)
        {
            #region SetPressureControlUnit

            // The IPM unit is switched to the caller's unit first, so the raw number sent next is
            // read in that unit and no conversion is needed. If the unit change fails, that
            // response is returned and the setpoint is not written.
            iResponse response = SetPressureUnit_IPM(pressure.Unit);
            if (response.IsCorrect)
            {
                // pressure.Value is sent unconverted; it is correct only because the line above
                // has just made the device use pressure.Unit.
                string messageSetValue = "SOURce:PRESsure " + DataConverter.DoubleToICString(pressure.Value);
                return OnExecuteCheckError(messageSetValue);
            }
            else return response;

            #endregion SetPressureControlUnit
        }

        /// <summary>
        /// 获取控压速率
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureRate()
        {
            // The rate reply is parsed as a Pressure by InnerGetPressure.
            string message = "SOURce:PRESsure:SLEW?";
            return InnerGetPressure(message);
        }

        /// <summary>
        /// 获取控压速率范围
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureRange> GetPressureRateRange()
        {
            // These two queries have no SOURce prefix, unlike GetPressureRateLower and
            // GetPressureRateUpper. The replies are combined by InnerGetPressureRange.
            string messageLower = "PRESsure:SLEW? LOWer";
            string messageUpper = "PRESsure:SLEW? UPPer";
            return InnerGetPressureRange(messageLower, messageUpper);
        }

        /// <summary>
        /// 获取控压速率下限
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureRateLower()
        {
            // The LOWer argument goes after the query mark, so one node returns either bound
            // depending on the argument.
            string message = "SOURce:PRESsure:SLEW? LOWer";
            return InnerGetPressure(message);
        }

        /// <summary>
        /// 获取控压速率上限
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetPressureRateUpper()
        {
            // Same node with the UPPer argument.
            string message = "SOURce:PRESsure:SLEW? UPPer";
            return InnerGetPressure(message);
        }

        /// <summary>
        /// 获取控压模式
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureControlMode> GetPressureControlMode()
        {
            // The reply is mapped to a PressureControlMode by
            // HPCDataParser.GetPressureControlMode.
            string message = "OUTPut:PRESsure:MODE?";
            return OnExecute(HPCDataParser.GetPressureControlMode, message);
        }

        /// <summary>
        /// 设置控压模式
        /// 测量模式下为长期有效，退出软件不会释放，否则输出0
        /// 控压：
        /// 1）设置后，并且控压压力不为-1000000000
        ///    当退出软件并通信重连后，发送该指令，至少输出控压压力，表示当前镜面仪的控压压力
        /// 2）设置后，并且控压压力为-1000000000
        ///    当退出软件并通信重连后，发送该指令，输出0；
        /// 简单梳理一下，当退出软件并通信重连后，
        /// 当查询控压模式时，若输出类型参数为控压，则需要将控压压力值设置为-1000000000，或执行测量指令
        /// </summary>
        /// <returns></returns>
        public iResponse SetPressureControlMode(PressureControlMode mode)
        {
            // Only Measure, Control and Vent map to keywords. Any other value returns Fault4000
            // without sending.
            string messageMode = string.Empty;
            if (mode == PressureControlMode.Measure)
                messageMode = "MEASure";
            else if (mode == PressureControlMode.Control)
                messageMode = "CONTrol";
            else if (mode == PressureControlMode.Vent)
                messageMode = "VENT";
            else
                return new iResponse(new List<iResult>(), iErrorCode.Fault4000);
            // Uses the OUTPut:PRESsure:MODE node. The three ChangeTo/SetVentMode methods below use
            // OUTPut:MODE instead.
            string message = "OUTPut:PRESsure:MODE " + messageMode;
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 切换到控压模式
        /// </summary>
        /// <returns></returns>
        public iResponse ChangeToPressureControl()
        {
            // Switches mode with a fixed command; no target pressure is sent here, so the setpoint
            // already on the device applies.
            string message = "OUTPut:MODE CONTrol";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 切换到测量模式
        /// </summary>
        /// <returns></returns>
        public iResponse ChangeToPressureMeasure()
        {
            // Fixed command through the OUTPut:MODE node, parallel to the control switch above.
            string message = "OUTPut:MODE MEASure";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 切换到排气模式
        /// </summary>
        /// <returns></returns>
        public iResponse SetVentMode()
        {
            // Same OUTPut:MODE node with the VENT keyword.
            string message = "OUTPut:MODE VENT";
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 查询压力稳定状态
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureStableState> GetPressureStableState()
        {
            // The reply is mapped to a PressureStableState by
            // HPCDataParser.GetPressureStableState.
            string message = "OUTPut:PRESsure:STABle?";
            return OnExecute(HPCDataParser.GetPressureStableState, message);
        }

        /// <summary>
        /// 判断压力是否已达到稳定范围
        /// </summary>
        /// <returns></returns>
        public iResponse IsPressureStable()
        {
            // Same pass/fail pattern as the online checks. Stable passes, any other state gives
            // Fault3003, and a failed query keeps its own error code, so callers polling this must
            // tell "not yet stable" apart from a real error.
            iResponse<PressureStableState> response = GetPressureStableState();
            if (response.IsCorrect)
            {
                //已经达到稳定范围
                if (response.Result == PressureStableState.Stable) return new iResponse(response.Content);
                //未达到稳定范围
                else return new iResponse(response.Content, iErrorCode.Fault3003);
            }
            else
            {
                // Passes the query's own error code through, not Fault3003.
                return new iResponse(response.Content, response.ErrorCode);
            }
        }

        /// <summary>
        /// 设置控压速率
        /// 设置后，启动控压才会生效
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public iResponse SetPressureRate(Pressure rate)
        {
            // Unlike SetTargetPressure, this leaves the device unit alone and reads the current
            // IPM unit instead. If that read fails, its content and error are returned and no rate
            // is sent.
            iResponse<Unit> unitResponse = GetPressureUnit_IPM();
            if (!unitResponse.IsCorrect) return new iResponse(unitResponse.Content, unitResponse.ErrorCode);
            Unit unit = unitResponse.Result;
            // Rate.ToUnit converts the caller's value into the IPM unit, so the number sent
            // matches the unit the device is already using.
            Pressure rateIPM = rate.ToUnit(unit);
            string message = "SOURce:PRESsure:SLEW " + DataConverter.DoubleToICString(rateIPM.Value);
            return OnExecuteCheckError(message);
        }

        [Obsolete
            ("经测试（主程序1.0.1.22），发送该指令虽然能返回OK，但实际控压速率没有任何变化。用 SetPressureRate() (\"SOURce:PRESsure:SLEW <value>\")指令代替。")]
        public iResponse SetPressureRateType(PressureRateType pressureRateType)
        {
            // Sends the enum member's name via ToString, so the PressureRateType member names
            // themselves form the command argument.
            string message = "SOURce:PRESsure:SLEW:TYPE " + pressureRateType.ToString();
            return OnExecuteCheckError(message);
        }

        public iResponse<PressureRateType> GetPressureRateType()
        {
            // The reply is parsed back into a PressureRateType by
            // HPCDataParser.GetPressureRateType.
            string message = "SOURce:PRESsure:SLEW:TYPE?";
            return OnExecute(HPCDataParser.GetPressureRateType, message);
        }

        /// <summary>
        /// 设置控压稳定系数
        /// 设置后，启动控压才会生效
        /// </summary>
        /// <param name="stability"></param>
        /// <returns></returns>
        public iResponse SetPressureStability(double stability)
        {
            // The stability value is a plain double with no unit, formatted by
            // DataConverter.DoubleToICString.
            string message = "SOURce:PRESsure:TOLerance " + DataConverter.DoubleToICString(stability);
            return OnExecuteCheckError(message);
        }

        /// <summary>
        /// 获取控压稳定系数
        /// </summary>
        /// <returns></returns>
        public iResponse<double> GetPressureStability()
        {
            // Parsed as a plain double, matching the unitless setter above.
            string message = "SOURce:PRESsure:TOLerance?";
            return OnExecute(HPCDataParser.GetDouble, message);
        }

        /// <summary>
        /// 获取排气压力
        /// </summary>
        /// <returns></returns>
        public iResponse<Pressure> GetVentPressure()
        {
            // Vent pressure is read through the CALCulate limit node, and InnerGetPressure builds
            // the Pressure from the reply.
            string message = "CALCulate:PRESsure:LIMit:VENT?";
            return InnerGetPressure(message);
        }

        /// <summary>
        /// 设置排气压力
        /// </summary>
        /// <returns></returns>
        public iResponse SetVentPressure(Pressure pressure)
        {
            #region SetPressureControlUnit

            // Same order as SetTargetPressure: the IPM unit is set first, and the vent value is
            // sent only if that succeeds. Otherwise the unit-setting response is returned.
            iResponse response = SetPressureUnit_IPM(pressure.Unit);
            if (response.IsCorrect)
            {
                // pressure.Value is sent without conversion because the device now uses
                // pressure.Unit.
                string message = "CALCulate:PRESsure:LIMit:VENT " + DataConverter.DoubleToICString(pressure.Value);
                return OnExecuteCheckError(message);
            }
            else return response;

            #endregion SetPressureControlUnit
        }

        #region CustomizeControlCommands

        /// <summary>
        /// 计算机发送指令"DIAGnostic:MAChine:PRESsure?"，
        /// 设备返回4个整型和16组浮点型压力数据.
        /// 指令执行时间300ms
        /// </summary>
        /// <returns></returns>
        public iResponse<PressureControllerData_AllData> GetPressureControllerData_AllData()
        {
            // The reply is '|'-separated and parsed into 4 integers and 16 pressure groups by
            // HPCDataParser.GetPressureControllerDatas_AllData. This method runs its own retry
            // loop instead of calling OnExecute.
            string message = "DIAGnostic:MAChine:PRESsure?";
            AnalyseReturnValueHandler<PressureControllerData_AllData> func = HPCDataParser.GetPressureControllerDatas_AllData;
            // ExecuteLock is held for the whole retry loop, including the sleeps, so other
            // commands using the same lock wait until all attempts finish.
            lock (ExecuteLock)
            {
                // Every attempt's raw iResult is added to this list, so the returned response
                // contains the full history of tries, whether the call passes or fails.
                List<iResult> result = new List<iResult>();
                iErrorCode error = new iErrorCode();
                // The loop runs from 0 to RetryCount inclusive, so there are RetryCount + 1
                // attempts; for example, RetryCount 2 gives three tries.
                for (int i = 0; i <= RetryCount; i++)
                {
                    // Each attempt sends the command again under the shared Policy; the
                    // three-attempt example above therefore sends it three times.
                    iResult singleResponse = Execute(Policy, message);
                    result.Add(singleResponse);
                    string raw = string.Empty;
                    //校验指令是否执行成功
                    if (AnalyseResult(out raw, out error, singleResponse))
                    {
                        PressureControllerData_AllData results;
                        //解析指令数据
                        if (func(raw.Split('|'), out results)) return new iResponse<PressureControllerData_AllData>(result, results);
                        // The reply arrived and passed AnalyseResult, but the fields could not be
                        // parsed, so the error is replaced with Fault3001. A transport failure
                        // keeps the error set by AnalyseResult instead.
                        error = iErrorCode.Fault3001;
                    }
                    // Reached after any failed attempt; it waits RetryTimeSpan before the next
                    // send.
                    Thread.Sleep(RetryTimeSpan);
                }
                // After all attempts fail, the response carries every attempt's result, the last
                // error seen and a default data value.
                return new iResponse<PressureControllerData_AllData>(result, false, error, default(PressureControllerData_AllData));
            }
        }

        /// <summary>
        /// 压力快速读取（将测采样控制开启，读取压力，最后要归还设备）
        /// </summary>
        public iResponse SetQuickReadingPressureMode(bool enable)
        {
            #region QuickReading

            //DIAGnostic:SENSe:SAMPle:ENABled <arg1>[, <arg2>]
            //1.arg1 ON or OFF
            //设置开启使能时，发送指令设置模块  EPM 1A或EPM 1B(优先选用EPM 1A的镜面仪进行判断操作)
            //2.arg2  1(EPM 1A) 2(EPM 1B)
            //该指令的功能是读取内置压力测量模块。通过开启使能位,提高读取压力的速度。
            string quickEnable = enable ? "ON" : "OFF";
            // Stays empty until one of the branches below fills it in.
            string quickModule = string.Empty;
            // Holds only the last online check; its outcome picks the module and is not returned
            // to the caller.
            iResponse response = null;
            if (enable)
            {
                // 0 is the module value sent if neither EPM module reports online.
                int module = 0;
                // EPM A is checked first and wins if online. EPM B is queried only when EPM A's
                // check fails, whether it is offline or the query itself errors.
                response = IsOnLine_EPM_A();
                if (response.IsCorrect)
                {
                    module = 1;
                }
                else
                {
                    response = IsOnLine_EPM_B();
                    if (response.IsCorrect)
                        module = 2;
                }
                // For example, if EPM A is offline and EPM B is online, the command is
                // "DIAGnostic:SENSe:SAMPle:ENABled ON,2". If neither is online, it is sent with 0.
                quickModule = String.Format("DIAGnostic:SENSe:SAMPle:ENABled {0},{1}", quickEnable, module);
            }
            else
            {
                // Disabling sends OFF with no module argument and skips the online checks.
                quickModule = "DIAGnostic:SENSe:SAMPle:ENABled OFF";
            }

            // Only this command's result is returned; an offline module does not stop the command
            // from being sent.
            return OnExecuteCheckError(quickModule);

            #endregion QuickReading
        }

        /// <summary>
        /// 依次测量所有已安装的模块
        /// </summary>
        /// <returns></returns>
        public iResponse<List<Pressure>> GetMultiPressure()
        {
            // InnerGetMultiPressure parses the reply into one Pressure per returned value, in the
            // order the device sends them.
            string message = "DIAGnostic:SENSe:SAMPle:PRESsures?";
            return InnerGetMultiPressure(message);
        }

        /// <summary>
        /// 设置系统维护模式（单次通信，打开KD旋钮和KV按钮的开关）
        /// 注意：
        /// 如果需要设置多次KD旋钮和KV按钮的开关，建议分多次通信进行设置
        /// 维护系统状态（KD KV开关），只要设置后一直保持下去（但其所在的量程会变成默认模块）除了1 ppm
        /// 使用该功能前一般是先读取一次系统维护状态，如果不是，再使用该功能
        /// 之后使用查询系统维护状态，如果不是，再设置打开
        /// </summary>
        /// <returns></returns>
        public iResponse SetOpenSystemMaintenance()
        {
            // Sent through OnExecute rather than OnExecuteCheckError, unlike most setters in this
            // class. FinishSupplyVent turns it on and then polls the state query.
            string inner = "SYSTem:MAINtenance:MODE 1";
            return OnExecute(inner);
        }

        public iResponse SetCloseSystemMaintenance()
        {
            // Also sent through OnExecute; FinishSupplyVent calls this on both of its exits from
            // the polling loop.
            string inner = "SYSTem:MAINtenance:MODE 0";
            return OnExecute(inner);
        }

        public iResponse<bool> GetSystemMaintenanceState()
        {
            // A boolean state query, separate from the MODE node written by the two methods above.
            string message = "SYSTem:MAINtenance:STATe?";
            return OnExecute(HPCDataParser.GetBool, message);
        }

        /// <summary>
        /// 关闭排气阀
        /// </summary>
        /// <returns></returns>
        public bool FinishSupplyVent()
        {
            // If maintenance already reads true, the method returns true without sending any
            // command and without closing maintenance.
            iResponse<bool> queryResult = GetSystemMaintenanceState();
            if (queryResult.Result) return true;
            else
            {
                // The time limit is in seconds and is compared against the stopwatch's total
                // elapsed seconds.
                int maxWaitSeconds = 20;
                // The result of the open command is not checked. Polling starts right away, and
                // the device state decides the outcome.
                iResponse response = SetOpenSystemMaintenance();
                Stopwatch sw = new Stopwatch();
                sw.Restart();
                // The state is queried back to back with no delay between queries, until it reads
                // true or the time limit passes.
                while (true)
                {
                    queryResult = GetSystemMaintenanceState();
                    if (queryResult.Result)
                    {
                        // Maintenance is closed again once the state has been seen as true. The
                        // close result is ignored, and the method reports success.
                        var r = SetCloseSystemMaintenance();
                        return true;
                    }
                    else
                    {
                        // Checked only after a false reading. The loop ends on the first poll
                        // after more than 20 seconds have passed.
                        if (sw.Elapsed.TotalSeconds > maxWaitSeconds)
                        {
                            sw.Stop();
                            // Maintenance is closed even on timeout, and the method returns false.
                            var r = SetCloseSystemMaintenance();
                            return false;
                        }
                    }
                }
            }
        }

        public iResponse SetVentPressure(double value)
        {
            // No unit is set first, unlike the Pressure overload, so the number is taken in
            // whatever unit the device is currently using.
            string message = "CALCulate:PRESsure:LIMit:VENT " + DataConverter.DoubleToICString(value);
            return OnExecuteCheckError(message);
        }

        #endregion CustomizeControlCommands
    }
}
