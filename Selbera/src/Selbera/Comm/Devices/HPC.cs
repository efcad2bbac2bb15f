using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Data.Common;
using HartProcessItem = Selbera.Comm.Data.HPC.HartProcessItem;
using System.IO.Ports;
using Selbera.Comm.Core;
using System.Net;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain.Mechanics;
using Selbera.Domain;
using System.Runtime;
#if HP
using Selbera.Comm.Devices.HP;
using Selbera.Comm.HartProtocal;
#endif

namespace Selbera.Comm.Devices
{
    #region HPCBase
    public partial class HPCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable
        , ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable
        , ISystemDateTimeModifiable, IBuzzerSettable
        , IPressureControllerDataReadable_AllData, ISupplyPressureMeasurementReadable
        , IVacuumPressureMeasurementReadable, IAtmosReadable
        , IPressureControlRangeModifiable, IPressureSetValueModifiable, IPressureControlModeModifiable
        , IMeasureValueReadable_Switch, IPressureStableStateReadable
        , IVentPressureModifiable
        , IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch
        , IMeasureValueReadable, I24VStateChangable
    {
        #region Private method
        private bool ReadState(out OpenCloseState result)
        {
            return QMeasureValue<OpenCloseState>("MEM:SWITCH:STATE?", out result, (returnValue, out result) =>
            {
                if (returnValue[0].Equals("1") || returnValue[0].ToUpper().Equals("ON") || returnValue[0].ToUpper().Equals("RUNNING"))
                {
                    result = OpenCloseState.Open;
                    return true;
                }
                else if (returnValue[0].Equals("0") || returnValue[0].ToUpper().Equals("OFF") || returnValue[0].ToUpper().Equals("EXITED"))
                {
                    result = OpenCloseState.Close;
                    return true;
                }
                else
                {
                    result = OpenCloseState.UnKnow;
                    return false;
                }
            });
        }
        private bool ReadCheckStata(out CheckStata result)
        {
            return QMeasureValue<CheckStata>("MEM:SELFCHECK?", out result, (returnValue, out result) =>
            {
                result = CheckStata.UnKnown;
                if (returnValue[0].Equals("1"))
                {
                    result = CheckStata.OK;
                    return true;
                }
                else if (returnValue[0].Equals("0"))
                {
                    result = CheckStata.Fault;
                    return true;
                }
                else
                {
                    result = CheckStata.UnKnown;
                    return false;
                }
            });
        }
        private bool ReadSV(out List<string> result)
        {
            return QMeasureValue("SOUR:VOLTAGE?", out result, (returnValue, out result) =>
            {
                result = new List<string>();
                if (!String.IsNullOrWhiteSpace(returnValue[0]) && returnValue[0].Split(',').Length == 2)
                {
                    result = returnValue[0].Split(',').ToList();
                    return true;
                }
                return false;
            });
        }
        private bool ReadDeviceTypeEx(out P27DeviceType result)
        {
            return QMeasureValue("SYST:VERS?", out result, (returnValue, out result) =>
            {
                result = P27DeviceType.Unknow;
                if (string.IsNullOrEmpty(returnValue[0])) return false;
                var ver = returnValue[0].Split(',');
                if (ver.Length > 0)
                {
                    var suspects = ver[ver.Length - 1].Split('&');
                    if (suspects.Length > 1)
                    {
                        string sn = suspects[0].ToUpper();
                        if (sn.Contains(P27DeviceType.P27A.ToString()))
                        {
                            result = P27DeviceType.P27A;
                            return true;
                        }
                        else if (sn.Contains(P27DeviceType.P27B.ToString()))
                        {
                            result = P27DeviceType.P27B;
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            });
        }

        private bool ReadSerialNumberRoot(out string result)
        {
            return QMeasureValue("SYST:VERS?", out result, (returnValue, out result) =>
            {
                result = string.Empty;
                if (string.IsNullOrEmpty(returnValue[0])) return false;
                var sn = returnValue[0].Split(',');
                if (sn.Length > 2)
                {
                    result = sn[2];
                    return true;
                }
                return false;
            });
        }

        private bool ReadPressure(string command, Unit unit, out Pressure result)
        {
            return QMeasureValue(command, out result, (returnValue, out result) =>
            {
                string text = returnValue[0];
                double value = double.NaN;
                if (iAnalyzer.ICStringToDouble(text, out value))
                {
                    result = new Pressure(value, unit);
                    return true;
                }
                result = Pressure.Empty;
                return false;
            });
        }
        #endregion

        #region Read Hart Devices Data
        public bool ReadProcessData(HartProcessItem item, out ValueAndUnit result)
        {
            string command = ":HART:VAL? " + (byte)item;
            return QMeasureValue(command, out result, (returnValue, out result) =>
            {
                if (returnValue.Length > 0)
                {
                    double rawValue = double.NaN;
                    if (iAnalyzer.ICStringToDouble(returnValue[0], out rawValue))
                    {
                        if (item == HartProcessItem.AO || item == HartProcessItem.LoopCurrent)
                        {
                            result = new ValueAndUnit(rawValue, "mA");
                            return true;
                        }
                        else if (item == HartProcessItem.Percent)
                        {
                            result = new ValueAndUnit(rawValue, "%");
                            return true;
                        }
                        else if (returnValue.Length > 1)
                        {
                            result = new ValueAndUnit(rawValue, returnValue[1]);
                            return true;
                        }
                    }
                }
                result = ValueAndUnit.Empty;
                return false;
            });
        }
        #endregion

        #region Non-Parametric Methodss
        public bool ReadPressureControllerData(out PressureControllerData_AllData result)
        {
            bool isReadElectic = this.Is_YM_PL_ZNGQ_Electircal || this.Is_WH_PL_ZNGQ_Electircal;
            return QMeasureValue(":READ?", out result, (returnValue, out result) =>
            {
                bool ok = true;
                result = PressureControllerData_AllData.Empty; Unit targetPressureUnit = PressureUnit.kPa;
                var returnValues = returnValue[0].Split(':');
                if (!ok || returnValues.Length < 8) return false;

                double currentPressureValue = double.NaN;
                if (!iAnalyzer.ICStringToDouble(returnValues[0], out currentPressureValue)) ok = false;
                else result.CurrentPressure = new Pressure(currentPressureValue, PressureUnit.kPa);

                if (isReadElectic)
                {
                    if (returnValues[2] == "SW")
                    {
                        result.ElectricalUnit = returnValues[2];
                        result.ElectricalValue = double.NaN;
                        var electricalItmes = returnValues[1].Split(',');
                        if (electricalItmes.Length < 5) { result.SwitchValue = new SwitchValue(); ok = false; }
                        else
                        {
                            if (electricalItmes[0].Equals("0")) result.SwitchValue.CurrentStatus = OpenCloseState.Close;
                            else if (electricalItmes[0].Equals("1")) result.SwitchValue.CurrentStatus = OpenCloseState.Open;
                            else ok = false;

                            double firstActionValue = double.NaN;
                            if (electricalItmes[1] == "---" || electricalItmes[2] == "---")
                            {//ON OFF
                                result.SwitchValue.FitstActionValue = SwitchActionValue.Empty;
                            }
                            else if (!iAnalyzer.ICStringToDouble(electricalItmes[2], out firstActionValue))
                            {
                                result.SwitchValue.FitstActionValue = SwitchActionValue.Empty;
                                ok = false;
                            }
                            else
                            {//ON OFF  Value 
                                if (electricalItmes[1].Equals("0")) result.SwitchValue.FitstActionValue = new SwitchActionValue(OpenCloseState.Close, new Pressure(firstActionValue, PressureUnit.kPa));
                                else if (electricalItmes[1].Equals("1")) result.SwitchValue.FitstActionValue = new SwitchActionValue(OpenCloseState.Open, new Pressure(firstActionValue, PressureUnit.kPa));
                                else ok = false;
                            }

                            double secondActionValue = double.NaN;
                            if (electricalItmes[3] == "---" || electricalItmes[4] == "---")
                            {//OFF ON
                                result.SwitchValue.SecondActionValue = SwitchActionValue.Empty;
                            }
                            else if (!iAnalyzer.ICStringToDouble(electricalItmes[4], out secondActionValue))
                            {
                                result.SwitchValue.SecondActionValue = SwitchActionValue.Empty;
                                ok = false;
                            }
                            else
                            {//OFF ON Value
                                if (electricalItmes[3].Equals("0")) result.SwitchValue.SecondActionValue = new SwitchActionValue(OpenCloseState.Close, new Pressure(secondActionValue, PressureUnit.kPa));
                                else if (electricalItmes[3].Equals("1")) result.SwitchValue.SecondActionValue = new SwitchActionValue(OpenCloseState.Open, new Pressure(secondActionValue, PressureUnit.kPa));
                                else ok = false;
                            }
                        }
                    }
                    else
                    {
                        result.ElectricalUnit = returnValues[2];
                        double electricalValue = double.NaN;
                        if (!iAnalyzer.ICStringToDouble(returnValues[1], out electricalValue))
                        {
                            ok = false;
                        }
                        else
                        {
                            result.ElectricalValue = electricalValue;
                        }
                    }
                }

                double targetPressureValue = double.NaN;
                if (!iAnalyzer.ICStringToDouble(returnValues[3], out targetPressureValue)) ok = false;
                else result.TargetPressure = new Pressure(targetPressureValue, targetPressureUnit);

                if (returnValues[4] == "0") result.StableState = PressureStableState.UnStabled;
                else if (returnValues[4] == "1") result.StableState = PressureStableState.Stabled;
                else result.StableState = PressureStableState.UnKnown;

                if (returnValues[5] == "0") result.ControlMode = PressureControlMode.PV;
                else if (returnValues[5] == "1") result.ControlMode = PressureControlMode.PC;
                else if (returnValues[5] == "2") result.ControlMode = PressureControlMode.J27;
                else result.ControlMode = PressureControlMode.Unknow;

                if (iAnalyzer.GetIntValue(returnValues[6], -1) > 0) result.IsError = true;
                if (ok) return true;
                else return false;
            });
        }
        #endregion

    }
    #endregion

    [Serializable]

    public class HPC : HPCBase
    {
        public HPC(IPAddress ipAddress, int port, bool isConnectionOriented) : base(ipAddress, port, isConnectionOriented) { }
        public HPC(IPAddress ipAddress, int port) : base(ipAddress, port) { }
        public HPC(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity) : base(serialPortName, baudrate, databits, stopBits, parity) { }
        public HPC(string serialPortName) : base(serialPortName) { }
        public HPC(ushort vid, ushort pid, string location) : base(vid, pid, location) { }
        public HPC(CommSettings settings) : base(settings) { }
        public HPC(ICommClient commInstance) : base(commInstance) { }
    }
}
