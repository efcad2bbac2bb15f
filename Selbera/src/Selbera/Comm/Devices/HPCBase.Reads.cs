using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Selbera.Comm.Interface;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;

using Selbera.IO;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase: SCPI_ECHO_BaseDevice,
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
        #region
        /// <summary>
        /// Reads the 24V supply flag from field 4 of the RA_SIG? 46 reply. 0 maps to Normal and 1
        /// to Abnormal. Any other value, or a reply with six or fewer fields, gives UnKnown and
        /// false.
        /// </summary>
        public bool ReadStatus24VPower(out Comm.Data.HPC.PowerState output)
        {
            // Both RA_SIG? 46 readers send their own query, so reading the 24V and the 5V flags
            // takes two round trips, and the two flags come from separate replies.
            string[] cmd = new string[] { "RA_SIG? 46" };
            output = Comm.Data.HPC.PowerState.UnKnown;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PowerState result) =>
              {

                  Int32 value = Int32.MinValue;
                  string[] valuesArry = returnValue[0].Split(',');
                  // At least six fields are required even though only index 4 is read, so a short
                  // reply is treated as invalid rather than misread.
                  if (valuesArry.Length > 5)
                  {
                      // Field 4 is the fifth value. Without a culture argument Int32.TryParse uses
                      // the current culture and allows surrounding white space, so " 1" reads as
                      // 1.
                      if (Int32.TryParse(valuesArry[4], out value))
                      {
                          // Example: a six-field reply with 0 in field 4 gives Normal, and one
                          // with 2 there gives UnKnown and false.
                          if (value == 0)
                          {
                              result = Comm.Data.HPC.PowerState.Normal;
                              return true;
                          }
                          else if (value == 1)
                          {
                              result = Comm.Data.HPC.PowerState.Abnormal;
                              return true;
                          }
                          else
                          {
                              result = Comm.Data.HPC.PowerState.UnKnown;
                              return false;
                          }
                      }
                  }
                  // Reached when the reply has fewer than six fields or field 4 is not an integer.
                  result = Comm.Data.HPC.PowerState.UnKnown;

                  return false;
              }
            );
        }

        /// <summary>
        /// Reads the second 5V supply flag from field 5 of the same RA_SIG? 46 reply, using the
        /// same 0 = Normal, 1 = Abnormal mapping.
        /// </summary>
        public bool ReadStatus5V_2Power(out Comm.Data.HPC.PowerState output)
        {
            string[] cmd = new string[] { "RA_SIG? 46" };
            output = Comm.Data.HPC.PowerState.UnKnown;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PowerState result) =>
              {
                  Int32 value = Int32.MinValue;
                  string[] valuesArry = returnValue[0].Split(',');
                  // The six-field minimum already covers index 5, the last field this reader uses.
                  if (valuesArry.Length > 5)
                  {
                      if (Int32.TryParse(valuesArry[5], out value))
                      {
                          if (value == 0)
                          {
                              result = Comm.Data.HPC.PowerState.Normal;
                              return true;
                          }
                          else if (value == 1)
                          {
                              result = Comm.Data.HPC.PowerState.Abnormal;
                              return true;
                          }
                          else
                          {
                              result = Comm.Data.HPC.PowerState.UnKnown;
                              return false;
                          }
                      }
                  }
                  // Reached when the reply has fewer than six fields or field 5 is not an integer.
                  result = Comm.Data.HPC.PowerState.UnKnown;

                  return false;
              }
            );
        }

        /// <summary>
        /// Reads atmospheric pressure as a plain number. On failure it returns -1 and false.
        /// Double.TryParse uses the invariant culture.
        /// </summary>
        public bool ReadAtm(out double output)
        {
            string[] cmd = new string[] { "ATM?" };
            output = -1;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out double result) =>
              {
                  Double value = -1;
                  string reply = returnValue[0];
                  // An empty reply skips the parse, and -1 is passed out with false.
                  if (reply.Length > 0)
                  {
                      // Float allows a sign, a decimal point, an exponent and surrounding white
                      // space. AllowThousands with the invariant culture takes ',' as a group
                      // separator, so "1,013.25" gives 1013.25.
                      if (Double.TryParse(reply, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value))
                      {
                          result = value;
                          return true;
                      }
                  }
                  // After a failed Double.TryParse, value is 0, so a non-numeric reply gives 0 and
                  // false. Only an empty reply passes out -1.
                  result = value;
                  return false;
              }
            );
        }

        /// <summary>
        /// Reads the measured value from ME? PV, parsed as a voltage in volts.
        /// </summary>
        public bool ReadMeasureValue(out Domain.Electricity.Voltage output)
        {
            // The overload is chosen by the out type: a Voltage sends ME? PV, while a Current
            // sends II?.
            string[] cmd = new string[] { "ME? PV" };
            output = Domain.Electricity.Voltage.Empty;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Domain.Electricity.Voltage result) =>
                {
                    Domain.Electricity.Voltage value = Domain.Electricity.Voltage.Empty;
                    string reply = returnValue[0];
                    // An empty reply fails before Voltage.TryParse is called, and Voltage.Empty is
                    // passed out.
                    if (reply.Length > 0)
                    {
                        if (Domain.Electricity.Voltage.TryParse(reply, Domain.Electricity.VoltageUnit.V, out value))
                        {
                            result = value;
                            return true;
                        }
                    }
                    result = value;
                    return false;
                }
            );
        }

        /// <summary>
        /// Reads II? as a current in milliamps.
        /// </summary>
        public bool ReadMeasureValue(out Domain.Electricity.Current output)
        {
            string[] cmd = new string[] { "II?" };
            output = Domain.Electricity.Current.Empty;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Domain.Electricity.Current result) =>
                {
                    Domain.Electricity.Current value = Domain.Electricity.Current.Empty;
                    string reply = returnValue[0];
                    // An empty reply fails before Current.TryParse is called, and Current.Empty is
                    // passed out.
                    if (reply.Length > 0)
                    {
                        if (Domain.Electricity.Current.TryParse(reply, Domain.Electricity.CurrentUnit.mA, out value))
                        {
                            result = value;
                            return true;
                        }
                    }
                    result = value;
                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the overall pressure stability flag from field 0 of the RA_CHK? reply. The reply
        /// must hold at least twelve fields, indexes 0 to 11. 0 means OK, 1 means Fault, and
        /// anything else gives UnKnown.
        /// </summary>
        public bool ReadPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            // Every RA_CHK? reader sends its own query, so reading all twelve flags takes twelve
            // round trips, and flags from different calls may come from different replies.
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    // The same twelve-field minimum is used by every RA_CHK? stability reader, so
                    // all of them fail together on a shorter reply.
                    if (valuesArry.Length > 11)
                    {
                        // Field 0 is also read by ReadHighRangeState, as a range state, and by
                        // ReadPressureChecking, as a number.
                        if (Int32.TryParse(valuesArry[0], out value))
                        {
                            // Here 0 is OK, the reverse of CheckAnalyse in the parsers, where "1"
                            // is OK.
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    // Reached when the reply has fewer than twelve fields or the field is not an
                    // integer.
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the high stability flag from field 1 of RA_CHK?.
        /// </summary>
        public bool ReadHighStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        // Field 1 is also read by ReadLowRangeState with the opposite mapping, so
                        // a 1 there is Fault here and Normal there.
                        if (Int32.TryParse(valuesArry[1], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the low stability flag from field 2 of RA_CHK?.
        /// </summary>
        public bool ReadLowStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        // Field 2 is also read by ReadVacRangeState, where 0 means Abnormal.
                        if (Int32.TryParse(valuesArry[2], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the jump stability flag from field 3 of RA_CHK?.
        /// </summary>
        public bool ReadJumpStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[3], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the final stability flag from field 4 of RA_CHK?.
        /// </summary>
        public bool ReadFinalStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[4], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 5 of RA_CHK? with the 0 = OK, 1 = Fault mapping.
        /// </summary>
        public bool ReadHoneywellPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        // Fields 5 to 11 are read only by the stability readers. The range-state
                        // readers stop at field 2.
                        if (Int32.TryParse(valuesArry[5], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 6 of RA_CHK?.
        /// </summary>
        public bool ReadPiezoPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[6], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 7 of RA_CHK?.
        /// </summary>
        public bool ReadCommonPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[7], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 8 of RA_CHK?.
        /// </summary>
        public bool ReadDRUCKPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[8], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 9 of RA_CHK?.
        /// </summary>
        public bool ReadDEPOSPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[9], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 10 of RA_CHK?.
        /// </summary>
        public bool ReadIPPPressureStableState(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[10], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 11 of RA_CHK?, the last field the twelve-field guard ensures exists.
        /// </summary>
        public bool ReadHoneywellDVCOutboundPPStable(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string[] valuesArry = returnValue[0].Split(',');
                    if (valuesArry.Length > 11)
                    {
                        if (Int32.TryParse(valuesArry[11], out value))
                        {
                            if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads the VOLE? flag. The polarity is the reverse of the RA_CHK? readers: 1 maps to OK
        /// and 0 maps to Fault.
        /// </summary>
        public bool ReadVoltageExceedThreshold(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "VOLE?" };
            output = Comm.Data.HPC.CheckStata.UnKnown;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
                {
                    int value = Int32.MinValue;
                    string reply = returnValue[0];
                    if (reply.Length > 0)
                    {
                        // The VOLE? reply is a single value and is read whole with no split.
                        // Surrounding white space is allowed.
                        if (Int32.TryParse(reply, out value))
                        {
                            if (value == 1)
                            {
                                result = Comm.Data.HPC.CheckStata.OK;
                                return true;
                            }
                            else if (value == 0)
                            {
                                result = Comm.Data.HPC.CheckStata.Fault;
                                return true;
                            }
                            else
                            {
                                result = Comm.Data.HPC.CheckStata.UnKnown;
                                return false;
                            }
                        }
                    }
                    result = Comm.Data.HPC.CheckStata.UnKnown;

                    return false;
                }
            );
        }

        /// <summary>
        /// Reads field 0 of RA_CHK? as a range state with inverted polarity: 0 is Abnormal and 1 is
        /// Normal. It needs only six fields, unlike the stability readers, which need twelve.
        /// </summary>
        public bool ReadHighRangeState(out Comm.Data.HPC.PowerState output)
        {
            // This uses the same RA_CHK? query as the stability readers, but here fields 0 to 2
            // are range states with 1 as Normal.
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.PowerState.UnKnown;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PowerState result) =>
              {
                  int value = Int32.MinValue;
                  string[] valuesArry = returnValue[0].Split(',');
                  // Example: a six-field reply "1,0,1,0,0,0" gives Normal here, while
                  // ReadPressureStableState fails on the same reply because it has fewer than
                  // twelve fields.
                  if (valuesArry.Length > 5)
                  {
                      if (Int32.TryParse(valuesArry[0], out value))
                      {
                          if (value == 0)
                          {
                              result = Comm.Data.HPC.PowerState.Abnormal;
                              return true;
                          }
                          else if (value == 1)
                          {
                              result = Comm.Data.HPC.PowerState.Normal;
                              return true;
                          }
                          else
                          {
                              result = Comm.Data.HPC.PowerState.UnKnown;
                              return false;
                          }
                      }
                  }
                  // Reached when the reply has fewer than six fields or field 0 is not an integer.
                  result = Comm.Data.HPC.PowerState.UnKnown;

                  return false;
              }
            );
        }

        /// <summary>
        /// Reads field 1 of RA_CHK? with the same inverted polarity: 0 is Abnormal, 1 is Normal.
        /// </summary>
        public bool ReadLowRangeState(out Comm.Data.HPC.PowerState output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.PowerState.UnKnown;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PowerState result) =>
              {
                  int value = Int32.MinValue;
                  string[] valuesArry = returnValue[0].Split(',');
                  // Field 1 here is the field that ReadHighStableState reads with 0 as OK. A 0
                  // there is Abnormal here and OK there.
                  if (valuesArry.Length > 5)
                  {
                      if (Int32.TryParse(valuesArry[1], out value))
                      {
                          if (value == 0)
                          {
                              result = Comm.Data.HPC.PowerState.Abnormal;
                              return true;
                          }
                          else if (value == 1)
                          {
                              result = Comm.Data.HPC.PowerState.Normal;
                              return true;
                          }
                          else
                          {
                              result = Comm.Data.HPC.PowerState.UnKnown;
                              return false;
                          }
                      }
                  }
                  result = Comm.Data.HPC.PowerState.UnKnown;

                  return false;
              }
            );
        }

        /// <summary>
        /// Reads field 2 of RA_CHK? with the same inverted polarity.
        /// </summary>
        public bool ReadVacRangeState(out Comm.Data.HPC.PowerState output)
        {
            string[] cmd = new string[] { "RA_CHK?" };
            output = Comm.Data.HPC.PowerState.UnKnown;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PowerState result) =>
              {
                  int value = Int32.MinValue;
                  string[] valuesArry = returnValue[0].Split(',');
                  // Field 2 likewise: ReadLowStableState reads it with the opposite mapping.
                  if (valuesArry.Length > 5)
                  {
                      if (Int32.TryParse(valuesArry[2], out value))
                      {
                          if (value == 0)
                          {
                              result = Comm.Data.HPC.PowerState.Abnormal;
                              return true;
                          }
                          else if (value == 1)
                          {
                              result = Comm.Data.HPC.PowerState.Normal;
                              return true;
                          }
                          else
                          {
                              result = Comm.Data.HPC.PowerState.UnKnown;
                              return false;
                          }
                      }
                  }
                  result = Comm.Data.HPC.PowerState.UnKnown;

                  return false;
              }
            );
        }

        /// <summary>
        /// Reads field 3 of the RA_VAL? reply as a voltage in volts. At least six fields are
        /// required.
        /// </summary>
        public bool ReadHighRangeValue(out Domain.Electricity.Voltage output)
        {
            // Each RA_VAL? reader sends its own query and reads one of fields 3 to 5. Fields 0 to
            // 2 are not read by any reader here.
            string[] cmd = new string[] { "RA_VAL?" };
            output = Domain.Electricity.Voltage.Empty;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Domain.Electricity.Voltage result) =>
              {
                  Domain.Electricity.Voltage value = Domain.Electricity.Voltage.Empty;
                  string[] valuesArry = returnValue[0].Split(',');
                  // Six fields are required even though this reader takes field 3, so a reply with
                  // four or five fields fails.
                  if (valuesArry.Length > 5)
                  {
                      if (Domain.Electricity.Voltage.TryParse(valuesArry[3], Domain.Electricity.VoltageUnit.V, out value))
                      {
                          result = value;
                          return true;
                      }
                  }
                  // On failure Voltage.Empty is passed out unless Voltage.TryParse has set another
                  // value.
                  result = value;
                  return false;
              }
            );
        }

        /// <summary>
        /// Reads field 4 of RA_VAL? as a voltage in volts.
        /// </summary>
        public bool ReadLowRangeValue(out Domain.Electricity.Voltage output)
        {
            string[] cmd = new string[] { "RA_VAL?" };
            output = Domain.Electricity.Voltage.Empty;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Domain.Electricity.Voltage result) =>
              {
                  Domain.Electricity.Voltage value = Domain.Electricity.Voltage.Empty;
                  string[] valuesArry = returnValue[0].Split(',');
                  if (valuesArry.Length > 5)
                  {
                      if (Domain.Electricity.Voltage.TryParse(valuesArry[4], Domain.Electricity.VoltageUnit.V, out value))
                      {
                          result = value;
                          return true;
                      }
                  }
                  result = value;
                  return false;
              }
            );
        }

        /// <summary>
        /// Reads field 5 of RA_VAL? as a voltage in volts.
        /// </summary>
        public bool ReadVacValue(out Domain.Electricity.Voltage output)
        {
            string[] cmd = new string[] { "RA_VAL?" };
            output = Domain.Electricity.Voltage.Empty;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Domain.Electricity.Voltage result) =>
              {
                  Domain.Electricity.Voltage value = Domain.Electricity.Voltage.Empty;
                  string[] valuesArry = returnValue[0].Split(',');
                  if (valuesArry.Length > 5)
                  {
                      if (Domain.Electricity.Voltage.TryParse(valuesArry[5], Domain.Electricity.VoltageUnit.V, out value))
                      {
                          result = value;
                          return true;
                      }
                  }
                  result = value;
                  return false;
              }
            );
        }

        /// <summary>
        /// Reads three source values from a comma separated reply, for example "1.5,2.0,3.25" gives
        /// [1.5, 2.0, 3.25]. The length guard is only greater than 1, so a two-field reply fails
        /// when index 2 is read.
        /// </summary>
        public bool ReadSource(out List<double> output)
        {
            string[] cmd = new string[] { "SO?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<double> result) =>
              {
                  result = new List<double>();
                  // A string length is never negative, so this branch is never taken, and an empty
                  // reply falls through to the split.
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<double> vlaue = new List<double>();
                      // With a single field the else branch still reads indexes 1 and 2 and
                      // throws. double.Parse uses the invariant culture, so "1.5" is read the same in
                      // every locale.
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          string third = valuesArry[2];
                          // A non-numeric field makes double.Parse throw FormatException rather
                          // than return false. Fields after the third are ignored.
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(third, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          string third = valuesArry[2];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(third, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Treats the reply as a pass only when, after the commas are removed, it is exactly
        /// "0000". For example "0,0,0,0" passes. Any other non-empty reply is a Fault but still
        /// returns true, because the query itself succeeded. Only an empty reply returns false.
        /// </summary>
        public bool ReadTest1CheckData(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_TEST1_CHKALL?" };
            output = Comm.Data.HPC.CheckStata.Fault;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
              {
                  if (returnValue[0].Length > 0)
                  {
                      // Every comma is dropped before the comparison, so "0,0,0,0" and "00,00"
                      // both pass. "0,0,0,0,0" fails because five zeros remain, and any space in
                      // the reply also makes it fail.
                      if (returnValue[0].Replace(",", "") == "0000")
                      {
                          result = Comm.Data.HPC.CheckStata.OK;
                          return true;
                      }
                      else
                      {
                          // The true return here reports a readable reply, not a passing test.
                          result = Comm.Data.HPC.CheckStata.Fault;
                          return true;
                      }
                  }
                  else
                  {
                      // Only an empty reply yields UnKnown.
                      result = Comm.Data.HPC.CheckStata.UnKnown;
                      return false;
                  }
              }
            );
        }

        /// <summary>
        /// Same rule as ReadTest1CheckData, applied to the second test's reply.
        /// </summary>
        public bool ReadTest2CheckData(out Comm.Data.HPC.CheckStata output)
        {
            string[] cmd = new string[] { "RA_TEST2_CHKALL?" };
            output = Comm.Data.HPC.CheckStata.Fault;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.CheckStata result) =>
              {
                  if (returnValue[0].Length > 0)
                  {
                      if (returnValue[0].Replace(",", "") == "0000")
                      {
                          result = Comm.Data.HPC.CheckStata.OK;
                          return true;
                      }
                      else
                      {
                          result = Comm.Data.HPC.CheckStata.Fault;
                          return true;
                      }
                  }
                  else
                  {
                      result = Comm.Data.HPC.CheckStata.UnKnown;
                      return false;
                  }
              }
            );
        }

        /// <summary>
        /// Reads the pressure control range as two numbers, for example "0,700" gives [0, 700]. Any
        /// fields after the second are ignored.
        /// </summary>
        public bool ReadPressureControlRanges(out List<double> output)
        {
            string[] cmd = new string[] { "RA_RNG?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<double> result) =>
              {
                  result = new List<double>();
                  // A string length is never below zero, so the parse below always runs.
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<double> vlaue = new List<double>();
                      // The values are kept in reply order, with no check that the first is the
                      // smaller.
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          // double.Parse throws FormatException on a non-numeric field rather than
                          // returning false.
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Reads the pressure limit range as two numbers from a comma separated reply. It has the
        /// same shape and parsing rules as ReadPressureControlRanges.
        /// </summary>
        public bool ReadPressureLimitRanges(out List<double> output)
        {
            // The limit range comes from RA_LMT?, a separate query from the control range's
            // RA_RNG?.
            string[] cmd = new string[] { "RA_LMT?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<double> result) =>
              {
                  result = new List<double>();
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<double> vlaue = new List<double>();
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Reads the two pressure jump checking values from the RA_JMP? reply.
        /// </summary>
        public bool ReadPressureJumpChecking(out List<double> output)
        {
            string[] cmd = new string[] { "RA_JMP?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<double> result) =>
              {
                  result = new List<double>();
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<double> vlaue = new List<double>();
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          // Example: "0.2,1.5" gives [0.2, 1.5], kept in reply order.
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Reads the first two fields of the RA_CHK? reply as doubles. The stable state readers
        /// below take the same reply as 0/1 flags.
        /// </summary>
        public bool ReadPressureChecking(out List<double> output)
        {
            // This is the same RA_CHK? reply the stability readers take as flags. Read as numbers,
            // "0,1,..." gives [0, 1].
            string[] cmd = new string[] { "RA_CHK?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<double> result) =>
              {
                  result = new List<double>();
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<double> vlaue = new List<double>();
                      // No twelve-field minimum applies here, so two fields are enough.
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(double.Parse(first, System.Globalization.CultureInfo.InvariantCulture));
                          vlaue.Add(double.Parse(second, System.Globalization.CultureInfo.InvariantCulture));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Reads two integers from PROGEX? 1. int.Parse throws on a non-integer field instead of
        /// returning false.
        /// </summary>
        public bool ReadPressureCalibrateChecking(out List<int> output)
        {
            string[] cmd = new string[] { "PROGEX? 1" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<int> result) =>
              {
                  result = new List<int>();
                  if (returnValue[0].Length < 0)
                  {
                      return false;
                  }
                  else
                  {
                      string[] valuesArry = returnValue[0].Split(',');
                      List<int> vlaue = new List<int>();
                      if (valuesArry.Length > 1)
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          // Unlike the double readers above, int.Parse gets no culture, so the
                          // current culture applies, and a decimal such as "1.0" throws.
                          vlaue.Add(int.Parse(first));
                          vlaue.Add(int.Parse(second));
                          result = vlaue;
                          return true;
                      }
                      else
                      {
                          string first = valuesArry[0];
                          string second = valuesArry[1];
                          vlaue.Add(int.Parse(first));
                          vlaue.Add(int.Parse(second));
                          result = vlaue;
                          return false;
                      }
                  }
              }
            );
        }

        /// <summary>
        /// Succeeds only when the ID? reply has exactly two comma separated fields. The list then
        /// holds them in reply order.
        /// </summary>
        public bool ReadSystemInfo(out List<string> output)
        {
            string[] cmd = new string[] { "ID?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out List<string> result) =>
              {
                  result = new List<string>();
                  // A whitespace-only reply fails before splitting. Fields are not trimmed, so "A,
                  // B" gives "A" and " B", while "A,B,C" fails because it has three fields.
                  if (!string.IsNullOrWhiteSpace(returnValue[0]) && returnValue[0].Split(',').Length == 2)
                  {
                      result = returnValue[0].Split(',').ToList<string>();
                      return true;
                  }
                  else
                      return false;
              }
            );
        }

        /// <summary>
        /// Only the exact uppercase text "TRUE" counts as on. Any other reply, including "FALSE",
        /// gives false for both the value and the return, so off cannot be told apart from a failed
        /// parse.
        /// </summary>
        public bool ReadBuzzer(out bool output)
        {
            string[] cmd = new string[] { "BZ?" };
            output = false;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out bool result) =>
                {
                    string reply = returnValue[0];
                    if (reply.Length > 0)
                    {
                        // The comparison is ordinal and case-sensitive with no trimming, so "true"
                        // or "TRUE " counts as off.
                        if (reply == "TRUE")
                        {
                            result = true;
                            return true;
                        }
                    }
                    result = false;
                    return false;
                }
            );
        }

        /// <summary>
        /// Same rule as ReadBuzzer: only "TRUE" is true, and any other reply returns false.
        /// </summary>
        public bool ReadKeyboardLock(out bool output)
        {
            string[] cmd = new string[] { "KLOCK?" };
            output = false;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out bool result) =>
                {
                    string reply = returnValue[0];
                    if (reply.Length > 0)
                    {
                        if (reply == "TRUE")
                        {
                            result = true;
                            return true;
                        }
                    }
                    result = false;
                    return false;
                }
            );
        }

        /// <summary>
        /// Same rule: an SP? reply other than "TRUE" reports false and also returns false.
        /// </summary>
        public bool ReadSys5VPower(out bool output)
        {
            string[] cmd = new string[] { "SP?" };
            output = false;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out bool result) =>
                {
                    string reply = returnValue[0];
                    if (reply.Length > 0)
                    {
                        if (reply == "TRUE")
                        {
                            result = true;
                            return true;
                        }
                    }
                    result = false;
                    return false;
                }
            );
        }

        /// <summary>
        /// Returns the TIM? reply text unparsed. Only an empty reply fails.
        /// </summary>
        public bool ReadSystemTime(out string output)
        {
            string[] cmd = new string[] { "TIM?" };
            output = string.Empty;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out string result) =>
              {
                  string reply = returnValue[0];
                  if (reply.Length > 0)
                  {
                      // The reply is passed on untrimmed, and callers parse it themselves.
                      result = reply;
                      return true;
                  }
                  result = string.Empty;
                  return false;
              }
            );

        }

        /// <summary>
        /// Returns the DAT? reply text unparsed. Only an empty reply fails.
        /// </summary>
        public bool ReadSystemDate(out string output)
        {
            // DAT? and TIM? are separate queries, so a date and a time read by the two methods
            // come from separate replies.
            string[] cmd = new string[] { "DAT?" };
            output = string.Empty;
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out string result) =>
                {
                    string reply = returnValue[0];
                    if (reply.Length > 0)
                    {
                        result = reply;
                        return true;
                    }
                    result = string.Empty;
                    return false;
                }
            );
        }

        /// <summary>
        /// Any non-empty reply succeeds. Text other than RUNNING or EXITED leaves the state Unknown
        /// but still returns true.
        /// </summary>
        public bool ReadPressureController(out Comm.Data.HPC.ProgramState output)
        {
            string[] cmd = new string[] { "PROG? 1" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.ProgramState result) =>
              {
                  result = Comm.Data.HPC.ProgramState.Unknown;
                  string reply = returnValue[0];
                  if (reply.Length > 0)
                  {
                      // Matching is exact and case-sensitive, so "running" leaves Unknown while
                      // still returning true.
                      if (reply == "RUNNING")
                          result = Comm.Data.HPC.ProgramState.Running;
                      else if (reply == "EXITED")
                          result = Comm.Data.HPC.ProgramState.Exited;
                      return true;
                  }
                  else
                      return false;
              }
            );
        }

        /// <summary>
        /// Only "1" (Open) and "0" (Close) are accepted, compared exactly, with no trimming.
        /// </summary>
        public bool ReadSetPressureStatus(out OpenCloseState output)
        {
            string[] cmd = new string[] { "SETEX? 1" };
            output = OpenCloseState.Unknow;
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out OpenCloseState result) =>
              {
                  // This is the same exact 1/0 rule as OpenCloseStateAnalyse in the parsers.
                  if (returnValue[0].Equals("1"))
                  {
                      result = OpenCloseState.Open;
                      return true;
                  }
                  else if (returnValue[0].Equals("0"))
                  {
                      result = OpenCloseState.Close;
                      return true;
                  }
                  else
                  {
                      result = OpenCloseState.Unknow;
                      return false;
                  }
              }
            );
        }

        /// <summary>
        /// Each comma separated entry is expected in the form name:security, with quotes stripped
        /// first. An entry without a colon throws when index 1 is read. Because entries split on
        /// commas and colons, a network name containing either of them is split wrongly.
        /// </summary>
        public bool ReadWIFI(out List<Comm.Data.HPC.WifiNameAndConnector> output)
        {
            string[] cmd = new string[] { "WIFI?" };
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out List<Comm.Data.HPC.WifiNameAndConnector> result) =>
                {
                    result = new List<Comm.Data.HPC.WifiNameAndConnector>();
                    // An empty reply fails with an empty list. A non-empty reply returns true even
                    // when no entry has a known security type.
                    if (!returnValue[0].Equals(""))
                    {
                        string[] valuesArry = returnValue[0].Split(',');
                        if (valuesArry.Length != 0)
                        {
                            foreach (var item in valuesArry)
                            {
                                Comm.Data.HPC.WifiNameAndConnector wifi = new Comm.Data.HPC.WifiNameAndConnector();
                                // Example: "\"net1\":WPA2,\"net2\":Open" gives net1 with WPA2 and
                                // net2 with OPEN.
                                string[] tempValue = item.Replace("\"", "").Split(':');
                                // Only quotes are removed, so any spaces around a name stay part
                                // of it.
                                wifi.WifiName = tempValue[0];
                                // The check for "Open" is a substring match, while WPA and WPA2
                                // must match exactly. Any other text maps to Unknow.
                                if (tempValue[1].Contains("Open"))
                                    wifi.WifiConnector = Comm.Data.HPC.WIFIConnector.OPEN;
                                else if (tempValue[1].Equals("WPA"))
                                    wifi.WifiConnector = Comm.Data.HPC.WIFIConnector.WPA;
                                else if (tempValue[1].Equals("WPA2"))
                                    wifi.WifiConnector = Comm.Data.HPC.WIFIConnector.WPA2;
                                else
                                    wifi.WifiConnector = Comm.Data.HPC.WIFIConnector.Unknow;
                                // Entries are kept in reply order, and repeated names are not
                                // merged.
                                result.Add(wifi);
                            }
                        }
                        return true;
                    }
                    else
                    {
                        result = new List<Comm.Data.HPC.WifiNameAndConnector>();
                        return false;
                    }
                }
            );
        }

        /// <summary>
        /// Only the exact text "Successfully" means On. Any other non-empty reply is Off and still
        /// returns true.
        /// </summary>
        public bool ReadOnOFFLineStatus(out OnOFFLineState output)
        {
            string[] cmd = new string[] { "RFNUM?" };
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out OnOFFLineState result) =>
                {
                    result = OnOFFLineState.Unknow;
                    // A whitespace-only reply is not empty here, so it becomes Off with true.
                    if (string.IsNullOrEmpty(returnValue[0]))
                        return false;
                    else
                    {
                        // The comparison is ordinal and case-sensitive, so "successfully" counts
                        // as Off.
                        if (returnValue[0].Equals("Successfully"))
                            result = OnOFFLineState.On;
                        else
                            result = OnOFFLineState.Off;
                        return true;
                    }
                }
            );
        }

        /// <summary>
        /// On success the parsed address replaces the preset None.
        /// </summary>
        public bool ReadIP(out System.Net.IPAddress output)
        {
            string[] cmd = new string[] { "IP?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out System.Net.IPAddress result) =>
              {
                  // On failure IPAddress.TryParse sets result to null, so a false return comes
                  // with null rather than None.
                  result = System.Net.IPAddress.None;
                  // IPv4 and IPv6 text are both accepted, as are short IPv4 forms, so "1" gives
                  // 0.0.0.1.
                  if (System.Net.IPAddress.TryParse(returnValue[0], out result))
                      return true;
                  else
                      return false;
              }
            );
        }

        /// <summary>
        /// The raw reply is the serial number. A blank or whitespace-only reply returns false but
        /// is still passed out.
        /// </summary>
        public bool ReadSN(out string output)
        {
            string[] cmd = new string[] { "SN?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out string result) =>
              {
                  // The reply is passed on untrimmed, so any surrounding spaces become part of the
                  // serial number.
                  result = returnValue[0];
                  return !string.IsNullOrWhiteSpace(result);
              }
            );
        }

        /// <summary>
        /// Every reply returns true. "0" and unrecognised text both map to Unknown, so failure is
        /// never reported.
        /// </summary>
        public bool ReadUSBType(out Comm.Data.HPC.USBType output)
        {
            string[] cmd = new string[] { "USBTYPE?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.USBType result) =>
              {
                  string reply = returnValue[0].ToUpper();

                  if (reply.Equals("0"))
                  {
                      result = Comm.Data.HPC.USBType.Unknown;
                      return true;
                  }
                  else if (reply.Equals("1"))
                  {
                      result = Comm.Data.HPC.USBType.Host;
                      return true;
                  }
                  else if (reply.Equals("2"))
                  {
                      result = Comm.Data.HPC.USBType.Slave;
                      return true;
                  }
                  else
                  {
                      result = Comm.Data.HPC.USBType.Unknown;
                      return true;
                  }
              }
            );
        }

        /// <summary>
        /// The device text TEST maps to PressureControlMode.ATM. The match ignores case because the
        /// reply is uppercased first.
        /// </summary>
        public bool ReadPressureControlMode(out PressureControlMode output)
        {
            string[] cmd = new string[] { "MODE? 1" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out PressureControlMode result) =>
              {
                  // ToUpper uses the current culture, but none of the four keywords contains an i,
                  // so culture-specific casing cannot change a match. There is no trimming, so
                  // "VENT " fails.
                  string modeStr = returnValue[0].ToUpper();

                  // Only the long keywords are accepted here. HPCDataParser.GetPressureControlMode
                  // also takes MEAS and CONT but has no TEST.
                  if (modeStr.Equals("CONTROL"))
                  {
                      result = PressureControlMode.Control;
                      return true;

                  }
                  else if (modeStr.Equals("MEASURE"))
                  {
                      result = PressureControlMode.Measure;
                      return true;

                  }
                  else if (modeStr.Equals("VENT"))
                  {
                      result = PressureControlMode.Vent;
                      return true;

                  }
                  else if (modeStr.Equals("TEST"))
                  {
                      result = PressureControlMode.ATM;
                      return true;

                  }
                  else
                  {
                      result = PressureControlMode.Unknow;
                      return false;
                  }
              }
            );
        }

        /// <summary>
        /// Only exact "0" and "1" are accepted. Other text gives Unknown and false.
        /// </summary>
        public bool IsPumpRunning(out Comm.Data.HPC.PumpState output)
        {
            string[] cmd = new string[] { "PUMP?" };
            return ProtocolQuery(cmd, out output,
              (string[] returnValue, out Comm.Data.HPC.PumpState result) =>
              {
                  string reply = returnValue[0];

                  // Exact comparison with no trimming, so " 1" gives Unknown and false.
                  if (reply.Equals("0"))
                  {
                      result = Comm.Data.HPC.PumpState.Stop;
                      return true;
                  }

                  else if (reply.Equals("1"))
                  {
                      result = Comm.Data.HPC.PumpState.Start;
                      return true;
                  }

                  else
                  {
                      result = Comm.Data.HPC.PumpState.Unknown;
                      return false;
                  }
              }
            );
        }

        /// <summary>
        /// Needs at least two comma separated entries. Entries are matched by substring, and it
        /// succeeds only if at least one known logo is found.
        /// </summary>
        public bool ReadStartupLogo(out List<Data.StartupLogosModel> output)
        {
            string[] cmd = new string[] { "BMP?" };
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out List<Data.StartupLogosModel> result) =>
                {
                    // A one-entry reply fails even when that entry names a known logo, because at
                    // least two entries are required.
                    string[] pictures = returnValue[0].Split(',');

                    result = new List<Data.StartupLogosModel>();
                    if (pictures.Length > 1)
                    {
                        foreach (string pic in pictures)
                        {
                            // The substring match is case-sensitive. An entry containing both
                            // names counts once, as the first name tested. Each matching entry
                            // adds one item, so a name repeated in the reply appears twice.
                            if (pic.Contains("Telveria"))
                                result.Add(Data.StartupLogosModel.TelveriaPictrue);
                            else if (pic.Contains("ConST"))
                                result.Add(Data.StartupLogosModel.ConSTPictrue);

                        }
                        // Entries that match neither name are skipped. False comes only when none
                        // matched.
                        if (result.Count != 0)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
            );
        }

        /// <summary>
        /// Reads the stored test task headers. The reply is comma separated: field 1 is a Base64
        /// protobuf payload and field 2 is a CCITT CRC16 of the decoded bytes. The headers are
        /// deserialized only when the checksum computed over the decoded bytes equals the sent
        /// value. Field 0 is never read.
        /// </summary>
        public bool ReadTaskInfo(out List<Selbera.Comm.Devices.HPCTask.DITaskHeader> output)
        {
            string[] cmd = new string[] { "TASKLIST?" };
            return ProtocolQuery(cmd, out output,
                (string[] returnValue, out List<HPCTask.DITaskHeader> result) =>
                {
                    string[] taskInfos = returnValue[0].Split(',');
                    // Only a length of at least 2 is checked here, yet field 2 is read below, so a
                    // two-field reply makes the index go out of range.
                    if (taskInfos.Length > 1)
                    {
                        // Text that is not valid Base64 makes Convert.FromBase64CharArray throw
                        // FormatException rather than return false.
                        char[] base64Char = taskInfos[1].ToCharArray();
                        // The CRC is computed over the decoded bytes, not the Base64 text, so both
                        // sides must agree on that for the check to pass.
                        byte[] proto = Convert.FromBase64CharArray(base64Char, 0, base64Char.Length);

                        // Convert.ToInt32 throws on a non-numeric checksum field rather than
                        // returning false.
                        int taskCheck = Convert.ToInt32(taskInfos[2]);
                        var crc = new Selbera.Comm.Commander.CRCEntity(Comm.Commander.CRCCoding.CCITA_CRC16);
                        // A mismatch yields an empty list and false, so the caller never sees a
                        // partially decoded task list.
                        if (crc.SumCcitt(proto) == taskCheck)
                        {
                            System.IO.Stream ms = new MemoryStream(proto);
                            // The protobuf payload must be a serialized List<DITaskHeader>. The as
                            // cast gives null if the payload decodes to another type.
                            result = ProtoBuf.Serializer.Deserialize(typeof(List<HPCTask.DITaskHeader>), ms) as List<HPCTask.DITaskHeader>;
                            // True is returned once the checksum matches, even if the as cast has
                            // left result null.
                            return true;
                        }
                        else
                        {
                            // An empty list is returned on failure, so callers can enumerate the
                            // output without a null check.
                            result = new List<HPCTask.DITaskHeader>();
                            return false;
                        }
                    }
                    else
                    {
                        result = new List<HPCTask.DITaskHeader>();
                        return false;
                    }
                }
           );
        }
        #endregion
    }
}
