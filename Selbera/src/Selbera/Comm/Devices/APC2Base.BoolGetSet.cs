/*
 * Adds the device's query and setting commands to the APC2Base partial class. Reading methods put
 * one command constant into a one-element array and pass it to _getConverter.Invoke with a lambda.
 * The lambda parses the first reply string into the out value, and the method returns Invoke's
 * boolean. Setting methods append an encoded argument to a command constant, pass it to
 * _setConverter.Invoke, discard its output and return its boolean. Replies are read as
 * comma-separated fields, as the first number-like token a regular expression finds, or as dates
 * after commas become slashes. Shared state includes the user pressure unit field _userUnit_P, the
 * ReverseDirection field and the CommandResponeCount counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.Devices;
using Selbera.Comm.SPI;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data;
using System.Text.RegularExpressions;
using Selbera.Domain.DataProcessing;
using Selbera.Comm.Protocal;
using Selbera.Domain.Electricity;
namespace Selbera.Comm.Devices
{
    public partial class APC2Base : SCPI_ECHO_BaseDevice
    { 

      /// <summary>
      /// Sends GET_VALVE and compares the whole first reply with "0" for Close and "1" for Open.
      /// Any other text leaves UnKnow, yet the lambda still reports success. A true return
      /// therefore only means the exchange happened; the state itself tells whether the reply was
      /// recognised.
      /// </summary>
      public bool GetValve(out OpenCloseState state)
        {
             state = OpenCloseState.UnKnow;
          return _getConverter.Invoke(new string[] { GET_VALVE }, out state, (returnValue, out result) =>
          {
                result = OpenCloseState.UnKnow;
                var receive = returnValue[0].Split(',');
              if (returnValue.Length >= 0)
              {
                  // The comparison uses the full reply string, not a comma field. A reply such as
                  // "1,0" therefore matches neither case and stays UnKnow.
                  if (returnValue[0] == "0")
                      result = OpenCloseState.Close;
                  else if (returnValue[0] == "1")
                      result = OpenCloseState.Open;
                  return true;
              }
              else
                  return false;
          }); 
        }

        /// <summary>
        /// 得到大气压力
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetAtmPressure(out double result)
        {
            result = 0;
            // GetValueFromStrings turns the first reply string into the pressure, using the
            // arguments 6 and 0.001. No unit conversion through OperationUnit happens here, unlike
            // GetLowCutValue. The value is returned as GetValueFromStrings and Invoke leave it.
            return _getConverter.Invoke(new string[] { GET_ATMPRESSURE }, out result, (returnValue, out pressure) =>
            {
                return GetValueFromStrings(returnValue[0], 6,0.001, out pressure);             
            });
        }

        /// <summary>
        /// Sends GET_LINELOSS and decides from the last comma-separated field of the first reply.
        /// For example, "A,1" gives Open and "A,0" gives Close. An empty or different last field
        /// leaves UnKnow, and the lambda still returns true.
        /// </summary>
        public bool GetLineStatus(out OpenCloseState state)
        {
            state = OpenCloseState.UnKnow;

            return _getConverter.Invoke(new string[] { GET_LINELOSS }, out state, (returnValue, out result) =>
            {
                result = OpenCloseState.UnKnow;
                // LastOrDefault takes the final element of the split. A reply without commas
                // therefore compares the whole string, so a bare "0" or "1" is recognised too.
                var receive = returnValue[0].Split(',');

                if (returnValue.Length >= 0)
                {
                    if (receive.LastOrDefault() == "0")
                        result = OpenCloseState.Close;
                    else if (receive.LastOrDefault() == "1")
                        result = OpenCloseState.Open;
                    else
                    {
                        result = OpenCloseState.UnKnow;
                    }
                    return true;
                }
                else
                    return false; 

            });
        }

     


        /// <summary>
        /// 获取当前payload VREF
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetReference(out double result)
        {
            result = 0;
            // Sends GET_VREF and keeps only the first number-like token in the reply. The pattern
            // is any minus signs, optional digits, any dots, then at least one digit. For "VREF
            // 2.500V" the token is "2.500", and for "-0.5" it is "-0.5". GetVref sends the same
            // command but reads comma field 6 instead, so the two readers expect differently
            // shaped replies.
            return _getConverter.Invoke(new string[] { GET_VREF }, out result, (returnValue, out vref) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // A fresh Regex is built on each call. A non-empty reply that holds no digit
                    // produces no match, so vref becomes 0 and the lambda returns false.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        // Success is reported as soon as a token matches. The boolean from
                        // DataConverter.ICStringToDouble is not part of that decision.
                        DataConverter.ICStringToDouble(mc[0].Value, out vref);
                        return true;
                    }
                    else
                    {
                        vref = 0;
                        return false;
                    }                                                                     
                }
                else
                {
                    vref = 0;
                    return false;
                }
            });
        }
        /// <summary>
        /// 读取4~20mA环路供电的当前状态
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetLoopPowerStatus(out double result)
        {
            result = 0;
            // Reads GET_LOOPPOWERSTATUS with the same first-number extraction as GetReference. The
            // state arrives as a double, so "1" gives 1.0, instead of as an OpenCloseState. Empty
            // or digit-free replies give 0 and false.
            return _getConverter.Invoke(new string[] { GET_LOOPPOWERSTATUS }, out result, (returnValue, out state) =>
            {
                if (returnValue[0].Length > 0)
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        DataConverter.ICStringToDouble(mc[0].Value, out state);
                        return true;
                    }
                    else
                    {
                        state = 0;
                        return false;
                    }
                }
                else
                {
                    state = 0;
                    return false;
                }
            });
            
        }

        /// <summary>
        /// Needs at least eight comma fields in the first reply and converts field 6, the seventh,
        /// through iAnalyzer.ICStringToDouble. For "a,b,c,d,e,f,3.3,h" the value is 3.3. Fewer
        /// fields or an unconvertible field leave 0 and return false.
        /// </summary>
        public bool GetVref(out double result)
        {
            result = 0;
            return _getConverter.Invoke(new string[] { GET_VREF }, out result, (returnValue, out value) =>
            {
                value = 0;
                var receive = returnValue[0].Split(',');
                if (receive.Length >= 8)
                {
                    double temp;
                    // Going through the temporary means value is written only when the conversion
                    // succeeds, so a failure still returns 0.
                    if (iAnalyzer.ICStringToDouble(receive[6], out temp))
                    {
                        value = temp;
                        return true;
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// 设置4~20mA环路供电状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetControlValve(OpenCloseState state)
        {
            // Appends "1" for Open or "0" for Close directly to SET_LOOPPOWERSTATUS, with no comma
            // between them; SetLineBreakStatus uses ",1" and ",0" instead. UnKnow returns false
            // before anything is sent.
            string set_string;
            if (state == OpenCloseState.Open)

                set_string = SET_LOOPPOWERSTATUS + "1";
            else if (state == OpenCloseState.Close)
                set_string = SET_LOOPPOWERSTATUS + "0";
            else
                return false;

            // The discard drops whatever output _setConverter.Invoke gives back; only its boolean
            // reaches the caller. All the setters below end the same way.
            return _setConverter.Invoke(new string[] { set_string}, out _);
        }

        /// <summary>
        /// 读取系统回路的当前状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool GetLineBreakStatus(out OpenCloseState state)
        {
            state = OpenCloseState.UnKnow;
            // Sends GET_LINESTATUS and, like GetValve, compares the entire first reply with "0"
            // and "1". Other text leaves UnKnow and still returns true; the comma split plays no
            // part in the decision.
            return _getConverter.Invoke(new string[] {GET_LINESTATUS}, out state, (returnValue, out result) =>
            {
                result = OpenCloseState.UnKnow;
                var receive = returnValue[0].Split(',');
                if (receive.Length >= 0)
                {
                    if (returnValue[0] == "0")
                        result = OpenCloseState.Close;
                    else if (returnValue[0] == "1")
                        result = OpenCloseState.Open;
                    return true;
                }
                else
                    return false;
            });

        }

        /// <summary>
        /// 设置系统回路状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetLineBreakStatus(OpenCloseState state)
        {
            // Builds SET_LINESTATUS followed by ",1" for Open or ",0" for Close, so the state
            // travels as its own comma field. Any other state is refused with false before
            // transmission.
            string set_string = SET_LINESTATUS;
            if (state == OpenCloseState.Open)
                set_string += ",1";
            else if (state == OpenCloseState.Close)
                set_string += ",0";
            else
                return false;
            return _setConverter.Invoke(new string[] { set_string }, out _);
        }

        /// <summary>
        /// 设置小信号切除值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetLowCutValue(double value)
        {
            // OperationUnit.GetValue formats the value with a space separator and the shared user
            // pressure unit _userUnit_P, and the text is appended to SET_LOWLIMIT. The
            // middle-variable and mA setters pass a comma separator instead, so each call keeps
            // its own separator.
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SET_LOWLIMIT, OperationUnit.GetValue(value, " ", _userUnit_P))}, out _);
        }

        /// <summary>
        /// 获取小信号切除值
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetLowCutValue(out double result)
        {
            result = 0;
            // Extracts the first number-like token of the reply with the same pattern as
            // GetReference. An empty or digit-free reply gives 0 and false.
            bool ret= _getConverter.Invoke(new string[] { GET_LOWLIMIT }, out result, (returnValue, out value) => {
                if (returnValue[0].Length > 0)
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        DataConverter.ICStringToDouble(mc[0].Value,out value);
                        return true;
                    }
                    else
                    {
                        value = 0;
                        return false;
                    }
                }
                else
                {
                    value = 0;
                    return false;
                }
            });
            // The conversion runs only after a successful read, so a failure leaves result at the
            // raw 0. The value goes through OperationUnit.ChangeUnit with _userUnit_P, the same
            // unit field SetLowCutValue formats with.
            if (ret)
                result = OperationUnit.ChangeUnit(_userUnit_P, result);
            return ret;
        }

        /// <summary>
        /// 获取产品型号
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool GetProductModel(out string model)
        {
            // A blank or whitespace-only reply returns false but still hands back the placeholder
            // "X" as the model. Otherwise the reply is returned as is, without the Trim that the
            // date and version getters apply.
            return _getConverter.Invoke(new string[] { GET_PRODUCTMODEL }, out model, (returnValue, out result) =>
            {
                result = "X";
                var info = returnValue[0];
                if (String.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                result = info;
                return true;
            }
            );
        }

        /// <summary>
        /// 获取压力传感器量程
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetSensor(out double result)
        {
            // The range is -1 both before the exchange and after a blank reply. A non-blank reply
            // is trimmed and read with double.Parse, which follows the current culture's number
            // format.
            result = -1;
            var ret = _getConverter.Invoke(new string[] { GET_SENSORRANGE }, out result, (returnValue, out value) =>
            {
                value = -1;
                var info = returnValue[0];
                if (String.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                value = double.Parse(info.Trim());
                return true;
            });
            return ret;
        }

        /// <summary>
        /// 获取生产日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool GetProductDate(out string date)
        {
            // Returns the trimmed reply as text without parsing it into a DateTime, so any date
            // format the device uses reaches the caller unchanged. Blank replies give "" and
            // false.
            return _getConverter.Invoke(new string[] { GET_PRODUCTDATE }, out date, (returnValue, out result) =>
            {
                result = "";
                var info = returnValue[0];
                if (String.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                result = info.Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 获取出厂校准日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool GetFactoryDate(out string date)
        {
            // Same handling as GetProductDate, but for GET_FACTORDATE: the trimmed text comes back
            // untouched, and a blank reply gives "" with false.
            return _getConverter.Invoke(new string[] { GET_FACTORDATE }, out date, (returnValue, out result) =>
            {
                result = "";
                var info = returnValue[0];
                if (String.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                result = info.Trim();
                return true;
            }
            );
        }

        /// <summary>
        /// 获取调用标记
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetCallFlag(out string flagData)
        {
            // Returns the whole trimmed GET_CALLFLAG reply, but only when it splits into at least
            // 30 comma fields. Each GetUse getter below sends the same command again and returns
            // one trimmed field of it, so reading several flags costs one exchange per flag.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                // With 29 commas the reply has 30 fields and passes; with 28 commas it has 29
                // fields, and the caller gets "" with false.
                if (content.Length < 30)
                {
                    return false;
                }
                result = info.Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MAX1132-0
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMAX1132(out string flagData)
        {
            // Returns field 10, the eleventh, of the GET_CALLFLAG reply as trimmed text and needs
            // at least 11 fields. The getters that follow share this shape, each one index higher
            // with a minimum one above its index. All return strings, so the caller interprets the
            // flag value.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 11)
                {
                    return false;
                }
                result = content[10].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MAX1132-1
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUse1132(out string flagData)
        {
            // Field 11 of the GET_CALLFLAG reply, trimmed; at least 12 fields are required,
            // otherwise "" and false.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 12)
                {
                    return false;
                }
                result = content[11].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MAX5717
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMAX17(out string flagData)
        {
            // Field 12 of the GET_CALLFLAG reply, trimmed; the reply must split into at least 13
            // comma fields.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 13)
                {
                    return false;
                }
                result = content[12].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DP-MXA
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDPMXA(out string flagData)
        {
            // Field 13 of the GET_CALLFLAG reply, trimmed; at least 14 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 14)
                {
                    return false;
                }
                result = content[13].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DP-MXG
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDPMXG(out string flagData)
        {
            // Field 14 of the GET_CALLFLAG reply, trimmed; at least 15 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 15)
                {
                    return false;
                }
                result = content[14].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DPX
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDP(out string flagData)
        {
            // Field 15 of the GET_CALLFLAG reply, trimmed; at least 16 fields are required, and a
            // blank reply fails first.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 16)
                {
                    return false;
                }
                result = content[15].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DPI
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDPI(out string flagData)
        {
            // Field 16 of the GET_CALLFLAG reply, trimmed; at least 17 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 17)
                {
                    return false;
                }
                result = content[16].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MCP2200
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMCP2200(out string flagData)
        {
            // Field 17 of the GET_CALLFLAG reply, trimmed; at least 18 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 18)
                {
                    return false;
                }
                result = content[17].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MCP9800
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMCP9800(out string flagData)
        {
            // Field 18 of the GET_CALLFLAG reply, trimmed; at least 19 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 19)
                {
                    return false;
                }
                result = content[18].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用NCP15WF104F03RC
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseNCP(out string flagData)
        {
            // Field 19 of the GET_CALLFLAG reply, trimmed; at least 20 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 20)
                {
                    return false;
                }
                result = content[19].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用数字IO
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDigitalIO(out string flagData)
        {
            // Field 20 of the GET_CALLFLAG reply, trimmed; at least 21 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 21)
                {
                    return false;
                }
                result = content[20].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用TPU
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseTPU(out string flagData)
        {
            // Field 21 of the GET_CALLFLAG reply, trimmed; at least 22 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 22)
                {
                    return false;
                }
                result = content[21].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用HSSC
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseHSSC(out string flagData)
        {
            // Field 22 of the GET_CALLFLAG reply, trimmed; at least 23 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 23)
                {
                    return false;
                }
                result = content[22].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DPX32
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDPX32(out string flagData)
        {
            // Field 23 of the GET_CALLFLAG reply, trimmed; at least 24 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 24)
                {
                    return false;
                }
                result = content[23].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用DPX128
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseDPX128(out string flagData)
        {
            // Field 24 of the GET_CALLFLAG reply, trimmed; at least 25 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 25)
                {
                    return false;
                }
                result = content[24].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用RTSensor
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseRTSensor(out string flagData)
        {
            // Field 25 of the GET_CALLFLAG reply, trimmed; at least 26 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 26)
                {
                    return false;
                }
                result = content[25].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用AINPO8
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseAINPO8(out string flagData)
        {
            // Field 26 of the GET_CALLFLAG reply, trimmed; at least 27 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 27)
                {
                    return false;
                }
                result = content[26].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否调用MAX1802
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMAX1802(out string flagData)
        {
            // Field 27 of the GET_CALLFLAG reply, trimmed; at least 28 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 28)
                {
                    return false;
                }
                result = content[27].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用GPIO
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseGPIO(out string flagData)
        {
            // Field 28 of the GET_CALLFLAG reply, trimmed; at least 29 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 29)
                {
                    return false;
                }
                result = content[28].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用超压保护
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseOP(out string flagData)
        {
            // Field 29, the thirtieth and last field that GetCallFlag's minimum of 30 guarantees;
            // at least 30 fields are required.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 30)
                {
                    return false;
                }
                result = content[29].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用AIN001
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseAIN001(out string flagData)
        {
            // Field 30 needs 31 fields. A 30-field reply that GetCallFlag accepts is therefore
            // refused here with "" and false.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 31)
                {
                    return false;
                }
                result = content[30].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用网络芯片
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseNET(out string flagData)
        {
            // Field 31 of the GET_CALLFLAG reply, trimmed; at least 32 fields are required, two
            // more than GetCallFlag demands.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 32)
                {
                    return false;
                }
                result = content[31].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 是否使用MIN7660
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public bool GetUseMIN7660(out string flagData)
        {
            // Field 32, the highest index read; the reply must have at least 33 comma fields.
            return _getConverter.Invoke(new string[] { GET_CALLFLAG }, out flagData, (returnValue, out result) =>
            {
                result = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                string[] content = info.Split(',');
                if (content.Length == 0 || content.Length < 33)
                {
                    return false;
                }
                result = content[32].Trim();
                return true;
            }
            );
        }
        /// <summary>
        /// 读取电源类型
        /// </summary>
        /// <param name="powerType"></param>
        /// <returns></returns>
        public bool GetPowerType(out PowerType powerType)
        {
            // "1" maps to Adapter and "0" to Battery. Any other non-empty reply yields Unknow yet
            // returns true, while only an empty reply gives Unknow with false. Matching is exact,
            // so " 1" with a leading space is Unknow.
            return _getConverter.Invoke(new string[] { GET_POWERTYPE }, out powerType, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    switch (returnValue[0])
                    {
                        case "1": //交流（ADAPTER）:
                            result = PowerType.Adapter;
                            break;
                        case "0": //DC：
                            result = PowerType.Battery;
                            break;
                        default:
                            result = PowerType.Unknow;
                            break;

                    }
                    return true;
                }
                else
                {
                    result = PowerType.Unknow;
                    return false;

                }
            });
        }

        /// <summary>
        /// 读取电池电流
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        public bool GetBatteryCurrent(out double current)
        {
            // Uses the first number-like token of the reply. "-0.35A" yields -0.35, because the
            // pattern takes the minus sign, the digits and the dot before the trailing unit
            // letter.
            return _getConverter.Invoke(new string[] { GET_BATTERYCURRENT }, out current, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        DataConverter.ICStringToDouble(mc[0].Value, out result);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }
                }
                else
                {
                    result = 0;
                    return false;
                }
            });
        }

        /// <summary>
        /// 获取电池容量
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public bool GetBatteryCapacity(out double capacity)
        {
            // Same first-token extraction as the battery current. For "85%" the capacity is 85;
            // empty or digit-free replies give 0 and false.
            return _getConverter.Invoke(new string[] { GET_BATTERYCAPACITY }, out capacity, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        DataConverter.ICStringToDouble(mc[0].Value, out result);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
                else
                {
                    result = 0;
                    return false;
                }
            });
        }

        /// <summary>
        /// 读取当前DPM/D7K量程硬件最大安全压力值（Password为[PASSWORD]）
        /// </summary>
        /// <param name="presure"></param>
        /// <returns></returns>
        public bool GetHardwareSafetyPressureValue(out double presure)
        {
            double resValue;
            // The lambda reports success even when double.TryParse fails; in that case it leaves
            // 0. TryParse here follows the current culture, unlike the DataConverter conversions
            // used elsewhere.
            var ret = _getConverter.Invoke(new string[] { GET_HARDWARE_PRESSURE }, out resValue, (returnValue, out result) =>
            {
                result = 0;
                if (double.TryParse(returnValue[0], out double value))
                {
                    result = value;
                }
                return true;
            });
            // The conversion through OperationUnit.ChangeUnit with _userUnit_P runs whatever ret
            // is. A reply that fails to parse therefore reaches the caller as a converted 0
            // together with true.
            presure = OperationUnit.ChangeUnit(_userUnit_P, resValue);
            return ret;
        }

        /// <summary>
        /// 设置电池容量（Password为[PASSWORD]）
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public bool SetBatteryCapacity(double capacity)
        {
            // string.Format renders capacity with the current culture, so the decimal separator
            // follows the host's settings. For example, 80 becomes SET_BATTERYCAPACITY followed by
            // "80".
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SET_BATTERYCAPACITY, capacity) }, out _);
        }

        /// <summary>
        /// 设置4~20mA 反向功能（Password为[PASSWORD]）
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public bool SetReverseFunction(Telveria.APC.ScriptEngine.Data.ReverseDirection dir)
        {
            // When the ReverseDirection field holds 0 or 1, as GetReverseFunction stores it, that
            // value replaces the dir argument with Erect or AntiAnti. Other field values let the
            // argument through. Erect is then sent as "0" and AntiAnti as "1", and any other
            // direction returns false unsent.
            if (ReverseDirection == 0)
                dir = Telveria.APC.ScriptEngine.Data.ReverseDirection.Erect;
            if (ReverseDirection == 1)
                dir = Telveria.APC.ScriptEngine.Data.ReverseDirection.AntiAnti;
            string set_string;
            if (dir == Telveria.APC.ScriptEngine.Data.ReverseDirection.Erect)
                set_string = SET_REVERSEFUNCTION + "0";
            else if (dir == Telveria.APC.ScriptEngine.Data.ReverseDirection.AntiAnti)
                set_string = SET_REVERSEFUNCTION + "1";
            else
                return false;

            return _setConverter.Invoke(new string[] { set_string }, out _);
        }

        /// <summary>
        /// 获取4~20mA反向功能
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public bool GetReverseFunction(out Telveria.APC.ScriptEngine.Data.ReverseDirection dir)
        {
            // "0" gives Erect and "1" gives AntiAnti; any other non-empty reply gives UnKnow with
            // true. An empty reply gives UnKnow with false and does not touch the ReverseDirection
            // field.
            return _getConverter.Invoke(new string[] { GET_REVERSEFUNCTION }, out dir, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    switch (returnValue[0])
                    {
                        case "0":
                            result = Telveria.APC.ScriptEngine.Data.ReverseDirection.Erect;
                            break;
                        case "1":
                            result = Telveria.APC.ScriptEngine.Data.ReverseDirection.AntiAnti;
                            break;
                        default:
                            result = Telveria.APC.ScriptEngine.Data.ReverseDirection.UnKnow;
                            break;

                    }
                    // Every non-empty reply stores the enum's integer value into ReverseDirection.
                    // SetReverseFunction checks that field for 0 or 1, so a read here changes what
                    // a later set sends.
                    ReverseDirection = (int)result; 
                    return true;
                }
                else
                {
                    result = Telveria.APC.ScriptEngine.Data.ReverseDirection.UnKnow;
                    return false;

                }
            });
        }

        /// <summary>
        /// 读取电池电压
        /// </summary>
        /// <param name="voltage"></param>
        /// <returns></returns>
        public bool GetBatteryVoltage(out double voltage)
        {
            // Same first-number extraction; "3.7V" yields 3.7. An empty reply or one with no
            // digits gives 0 and false.
            return _getConverter.Invoke(new string[] { GET_BATTERYVOLTAGE }, out voltage, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"-*\d*\.*\d+");
                    MatchCollection mc = regex.Matches(returnValue[0]);
                    if (mc.Count >= 1)
                    {
                        DataConverter.ICStringToDouble(mc[0].Value, out result);
                        return true;
                    }
                    else
                    {
                        result = 0;
                        return false;
                    }

                }
                else
                {
                    result = 0;
                    return false;
                }
            });
        }

        /// <summary>
        /// 读取电池备用时间
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool GetBatteryLastTime(out DateTime dateTime)
        {
            return _getConverter.Invoke(new string[] { GET_BATTERYLASTTIME }, out dateTime, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // Commas become slashes so DateTime.TryParse, which uses the current culture,
                    // can read comma-separated year, month and day fields.
                    string receive = returnValue[0].Replace(",", "/");

                    // A "?" reply maps to DateTime.MaxValue and a non-empty unparseable reply to
                    // MinValue, and both report success. Only an empty reply returns false.
                    if (receive == "?")
                        result = DateTime.MaxValue;
                    else
                    {
                        if (!DateTime.TryParse(receive, out result))
                        {
                            result = DateTime.MinValue;
                        }                       
                    }
                    return true;
                }
                else
                {
                    result = DateTime.MinValue;
                    return false;
                }
            });

        }

        /// <summary>
        /// 获取背光状态
        /// </summary>
        /// <returns>背光状态（1为开，0为关）</returns>
        public bool GetBackLightStatus(out bool bState)
        {
            return _getConverter.Invoke(new string[] { GET_BACKLIGHT }, out bState, (returnValue, out state) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // Only an exact "1" gives true. "0" and every other non-empty text give false
                    // with success, so a false state does not separate off from unrecognised.
                    state = returnValue[0].Equals("1");
                    return true;              

                }
                else
                {
                    state = false;
                    return false;
                }
            });            
        }

        /// <summary>
        /// 设置背光状态
        /// </summary>
        /// <param name="mode">背光模式（Forever，ON，OFF）</param>
        /// <returns>设置状态（true为成功，false为失败）</returns>
        public bool SetBackLightMode(BackLightMode mode)
        {
            // Appends the integer value of the BackLightMode member, so renumbering that enum
            // changes the command text the device receives.
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SET_BACKLIGHTMODE, (int)mode) }, out _);
        }

        /// <summary>
        /// 获取冻结数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetFreeze(out double result)
        {
            result = 0;
            return _getConverter.Invoke(new string[] { GET_FREEZE }, out result, (returnValue, out value) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // The whole reply is converted, with no regex step. An empty reply also
                    // returns true with 0, so success does not mean a value was present.
                    DataConverter.ICStringToDouble(returnValue[0], out value);
                    return true;
                }
                else
                {
                    value = 0;
                    return true;
                }

            });

        }


        /// <summary>
        /// 获取Hart通道数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetHartValue(out List<double> result)
        {
            return _getConverter.Invoke(new string[] { GET_HARTVALUE }, out result, (returnValue, out value) =>
            {
                // The out list starts empty so callers never see null from this lambda.
                value = new List<double>();
                if (returnValue[0].Length < 0)
                {
                    return false;
                }
                else
                {
                    var vec = returnValue[0].Split(',');
                    List<double> ld = new List<double>();
                    // With several comma fields, fields 0 to 2 are parsed with double.Parse in
                    // order; "1.5,2,3" gives the list 1.5, 2, 3 and true.
                    if (vec.Length > 1)
                    {
                        string d1 = vec[0];
                        string d2 = vec[1];
                        string d3 = vec[2];
                        ld.Add(double.Parse(d1));
                        ld.Add(double.Parse(d2));
                        ld.Add(double.Parse(d3));
                        value = ld;
                        return true;
                    }
                    else
                    {
                        string d1 = vec[0];
                        string d2 = vec[1];
                        string d3 = vec[2];
                        ld.Add(double.Parse(d1));
                        ld.Add(double.Parse(d2));
                        ld.Add(double.Parse(d3));
                        value = ld;
                        return false;
                    }
                }
            });
        }

        /// <summary>
        /// 获取HART通道被测量类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetHartMeasurementType(out PowerType type)
        {
            // "1" gives Adapter, while "0" and any other non-empty reply both give Battery with
            // true. Only an empty reply yields Unknow and false.
            return _getConverter.Invoke(new string[] { GET_HARTTYPE }, out type, (returnValue, out result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    switch (returnValue[0])
                    {
                        case "1":
                            result = PowerType.Adapter;
                            break;
                        case "0":
                            result = PowerType.Battery;
                            break;
                        default:
                            result = PowerType.Battery;
                            break;

                    }
                    return true;
                }
                else
                {
                    result = PowerType.Unknow;
                    return false;

                }
            });
        }

        /// <summary>
        /// 设置HART通道被测量类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetHartMeasurementType(PowerType type)
        {
            // This overload writes rather than reads: Adapter sends SET_HARTTYPE plus "1" and
            // Battery plus "0", matching the reader's mapping. Unknow returns false without
            // sending.
            string set_string;
            if (type == PowerType.Adapter)
                set_string = SET_HARTTYPE + "1";
            else if (type == PowerType.Battery)
                set_string = SET_HARTTYPE + "0";
            else
                return false;
            return _setConverter.Invoke(new string[] { set_string}, out _);
        }

        /// <summary>
        /// Chooses the reset mode from the connection parameters. SPI parameters of type ConnInSPI
        /// send UpperCase, and any other non-null parameters send NonCase. With no connection
        /// parameters nothing is sent and false is returned.
        /// </summary>
        public bool GetCommandReset()
        {
            if (_connectionParams!=null)
            {
                if (_connectionParams is SPI.InterfaceParams.ConnInSPI)
                {
                    return SetCommandReset(CommandReset.UpperCase);                   
                }
                else
                {
                    return SetCommandReset(CommandReset.NonCase);                   
                }
            }

            return false;
           
        }

        /// <summary>
        /// UpperCase is written as "0" and NonCase as "1" after SET_SCPI_COMMANDRESET. Any other
        /// CommandReset value is refused with false.
        /// </summary>
        public bool SetCommandReset(CommandReset comdReset)
        {
            string set_string;
            if (comdReset == CommandReset.UpperCase)
                set_string = SET_SCPI_COMMANDRESET + "0";
            else if (comdReset == CommandReset.NonCase)
                set_string = SET_SCPI_COMMANDRESET + "1";
            else
                return false;

            return _setConverter.Invoke(new string[] { set_string }, out _);
        }

        /// <summary>
        /// 获取HART协议查询类型
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool GetHartProcessItem(out HartProcessItem item)
        {

            // Matches the whole reply exactly and case-sensitively against the tokens
            // SetHartProcessType writes, so the two lists must change together. Unrecognised text
            // gives UnKnown and false.
            return _getConverter.Invoke(new string[] { GET_HARTPROCESS }, out item, (returnValue, out result) =>
            {
                // The flag returned at the end comes from the matched case, so a reply that hits
                // no case fails even though result is assigned.
                bool recognized;
                switch (returnValue[0])
                {
                    case "PV":
                        result = HartProcessItem.PV;
                        recognized = true;
                        break;
                    case "AO":
                        result = HartProcessItem.AO;
                        recognized = true;
                        break;
                    case "%":
                        result = HartProcessItem.Percent;
                        recognized = true;
                        break;
                    case "SV":
                        result = HartProcessItem.SV;
                        recognized = true;
                        break;
                    case "TV":
                        result = HartProcessItem.TV;
                        recognized = true;
                        break;
                    case "FV":
                        result = HartProcessItem.FV;
                        recognized = true;
                        break;
                    case "LoopCurrent":
                        result = HartProcessItem.LoopCurrent;
                        recognized = true;
                        break;
                    default:
                        result = HartProcessItem.UnKnown;
                        recognized = false;

                        break;

                }
                return recognized;
            });
        }

        /// <summary>
        /// 设置HART协议查询类型
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool SetHartProcessType(HartProcessItem item)
        {
            // Percent travels as the "%" symbol and LoopCurrent as the full word, the same
            // spellings GetHartProcessItem accepts. UnKnown is refused with false.
            string set_string;
            if (item == HartProcessItem.PV)
                set_string = SET_HARTPROCESS + "PV";
            else if (item == HartProcessItem.AO)
                set_string = SET_HARTPROCESS + "AO";
            else if (item == HartProcessItem.Percent)
                set_string = SET_HARTPROCESS + "%";
            else if (item == HartProcessItem.SV)
                set_string = SET_HARTPROCESS + "SV";
            else if (item == HartProcessItem.TV)
                set_string = SET_HARTPROCESS + "TV";
            else if (item == HartProcessItem.FV)
                set_string = SET_HARTPROCESS + "FV";
            else if (item == HartProcessItem.LoopCurrent)
                set_string = SET_HARTPROCESS + "LoopCurrent";
            else
                return false;
            return _setConverter.Invoke(new string[] { set_string}, out _);
        }

        /// <summary>
        /// 获取Hart通道查询值
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetHartValueOfProcess(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_HARTVALUEOFPROCESS }, out result, (returnValue, out va) =>
            {
                
                // Expects "value,unit" in the first reply, for example "12.5,mA", which becomes
                // ValueAndUnit(12.5, "mA"). Fields after the second are ignored. A missing unit or
                // unparseable number gives ValueAndUnit.Empty and false.
                if (returnValue.Length != 0)
                {
                    var items = returnValue[0].Split(',');
                    if (items.Length > 1)
                    {
                        double temp = double.NaN;
                        if (iAnalyzer.ICStringToDouble(items[0],out temp))
                        {
                            va = new ValueAndUnit(temp, items[1]);
                            return true;

                        }
                    }
                }
                va = ValueAndUnit.Empty;
                return false;
            });
        }

        /// <summary>
        /// 获取Hart通道输出电流数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetHartLoopCurrentValue(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_HARTLOOPCURRENTVALUE }, out result, (returnValue, out fa) =>
            {
                if (returnValue.Length != 0)
                {
                    double temp = double.NaN;
                    var items = returnValue[0].Split(',');
                    // Both conditions must hold: at least two comma fields and a number in field 0
                    // that iAnalyzer can convert. Otherwise the result falls through to
                    // ValueAndUnit.Empty.
                    if (items.Length > 1 && iAnalyzer.ICStringToDouble(items[0], out temp))
                    {
                        fa = new ValueAndUnit(temp, items[1]);
                        return true;
                    }
                }
                fa = ValueAndUnit.Empty;
                return false;
            });
        }


        /// <summary>
        /// 获取电气测量功能配置信息
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetMeasureMassage(out List<PAMassage> result)
        {
            return _getConverter.Invoke(new string[] { GET_MEASUREMASSAGE }, out result, (returnValue, out list) =>
            {
                list = new List<PAMassage>();
                // Entry 0 of the semicolon split is skipped. Each later entry must have at least
                // four comma fields: address, manufacturer, GUID and ID. For "h;1,m,g,d" one
                // PAMassage with address "1" is built, and a reply without semicolons gives an
                // empty list with true.
                string[] vec = returnValue[0].Split(';');
                for (int i = 1; i < vec.Length; i++)
                {
                    string s = vec[i];
                    PAMassage pa = new PAMassage();
                    // Each field access splits the entry again, so an entry is split four times.
                    pa.Address = s.Split(',')[0];
                    pa.EquipmentManufacturer = s.Split(',')[1];
                    pa.DeviceGuid = s.Split(',')[2];
                    pa.DeviceID = s.Split(',')[3];
                    list.Add(pa);
                }
                return true;
            });
        }

        public bool GetValue(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_VALUE }, out result, (returnValue, out va) =>
            {
                // Splits on a semicolon, not the comma the other value-and-unit getters use.
                // "3.2;V" gives 3.2 with unit "V", while "3.2,V" fails.
                var items = returnValue[0].Split(';');
                if (items.Length > 1)
                {
                    double temp = double.NaN;
                    if (iAnalyzer.ICStringToDouble(items[0], out temp))
                    {
                        va = new ValueAndUnit(temp, items[1]);
                        return true;
                    }
                    
                }
                va = ValueAndUnit.Empty;
                return false;
            });
        }


        /// <summary>
        /// 获取传感器校准数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetSensorCalibrationData(out IntakeSensorCalibrationData result)
        {
            return _getConverter.Invoke(new string[] { GET_SENSORCALIBRATIONDATA }, out result, (returnValue, out data) =>
            {
                // Parsing happens in the IntakeSensorCalibrationData constructor. Its result flag
                // becomes the return value, and the object is handed back even when that flag is
                // false.
                data = new IntakeSensorCalibrationData(returnValue[0]);
                return data.result;
            });
        }

        /// <summary>
        /// 获取压力模块-阀体加压-压力参考源模块校准数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetYYCalibrationData(out YYSensorCalibrationData result)
        {
            return _getConverter.Invoke(new string[] { GET_YYCALIBRATIONDATA }, out result, (returnValue, out data) =>
            {
                // Same delegation as GetSensorCalibrationData: the YYSensorCalibrationData
                // constructor parses the raw reply and its result flag decides success.
                data = new YYSensorCalibrationData(returnValue[0]);
                return data.result;
            });
        }

        /// <summary>
        /// 获取校准日期
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetCalibrationDate(out DateTime result)
        {
            return _getConverter.Invoke(new string[] { GET_CALIBRATIONDATE }, out result, (returnValue, out date) =>
            {
                // Commas become slashes before DateTime.TryParse, which follows the current
                // culture. On failure TryParse leaves DateTime.MinValue in date.
                var receive = returnValue[0].Replace(",", "/");
                date = DateTime.MinValue;
                if (DateTime.TryParse(receive, out date))
                    return true;
                else
                    return false;
            });
        }


        /// <summary>
        /// 设置校准日期
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool SetCalibrationDate(DateTime dateTime)
        {
            // Writes year, month and day separated by slashes using the integer properties. A
            // single-digit month or day goes out as one digit without zero padding.
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}/{2}/{3}", SET_CALIBRATIONDATE, dateTime.Year, dateTime.Month, dateTime.Day) }, out _);
        }

        /// <summary>
        /// 获取选择的量程值
        /// </summary>
        /// <param name="result"></param> 
        /// <returns></returns>
        public bool GetRangeSelectValue(out double result)
        {
            result = 0;
            return _getConverter.Invoke(new string[] { GET_SELECTRANGE }, out result, (returnValue, out value) =>
            {
                // Trims the first reply string in place inside the array received from Invoke,
                // then passes it to GetValueFromStrings with the arguments 1 and 1.
                returnValue[0] = returnValue[0].Trim();
                return GetValueFromStrings(returnValue[0], 1, 1, out value);
            });
        }

        /// <summary>
        /// 设置选择的量程
        /// </summary>
        /// <param name="step">值为1，前高量程；值为-1，前低量程</param>
        /// <returns></returns>
        public bool SetRangeSelect(Domain.Mechanics.PressureUnit punit,double step)
        {
            // Only SET_SELECTRANGE and step make up the command, with step formatted by
            // string.Format. A step of 1 sends "1" and -1 sends "-1".
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SET_SELECTRANGE, step) }, out _);
        }

        /// <summary>
        /// 获取先高先低单位
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetRangeSelectUnit(out PressureUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_SELECTRANGEUNIT }, out result, (returnValue, out value) =>
            {
                var unit = returnValue[0];
                // The raw reply goes to PressureUnit.TryParse with no trimming, so surrounding
                // spaces may stop a match.
                if (Domain.Mechanics.PressureUnit.TryParse(unit, out value))
                {
                    return true;
                }
                else
                {
                    // On a failed parse the shared CommandResponeCount counter is decremented and
                    // the unit text is logged before returning false. GetHartUnit does the same.
                    CommandResponeCount--;
                    Logging.Error("pressure unit[{0}] could not parse!", unit);
                    return false;
                }
            });
        }

        /// <summary>
        /// 获取电气测量当前测量项
        /// </summary>
        /// <returns></returns>
        public bool GetMeasureMode(out ElectricMeasureItem state)
        {
            return _getConverter.Invoke(new string[] { GET_ELECTRICMEASUREMODE }, out state, (returnValue, out item) =>
            {
                item = ElectricMeasureItem.Unknow;
                // Only the first comma field is examined. Codes "0" to "15" map, in the order
                // listed, onto the ElectricMeasureItem values, so "7,..." gives Item_measMAL. An
                // unlisted code leaves Unknow but the lambda still returns true.
                var vec = returnValue[0].Split(',');
                if (returnValue.Length >= 0)
                {
                    switch (vec[0])
                    {
                        case "0":
                            item = ElectricMeasureItem.Item_measV5;
                            break;
                        case "1":
                            item = ElectricMeasureItem.Item_measV12;
                            break;
                        case "2":
                            item = ElectricMeasureItem.Item_measV30;
                            break;
                        case "3":
                            item = ElectricMeasureItem.Item_measMV;
                            break;
                        case "4":
                            item = ElectricMeasureItem.Item_measSW;
                            break;
                        case "5":
                            item = ElectricMeasureItem.Item_measSWN;
                            break;
                        case "6":
                            item = ElectricMeasureItem.Item_measSWP;
                            break;
                        case "7":
                            item = ElectricMeasureItem.Item_measMAL;
                            break;
                        case "8":
                            item = ElectricMeasureItem.Item_measMAH;
                            break;
                        case "9":
                            item = ElectricMeasureItem.Item_measMALP;
                            break;
                        case "10":
                            item = ElectricMeasureItem.Item_measMAHP;
                            break;
                        case "11":
                            item = ElectricMeasureItem.Item_measProfiBus;
                            break;
                        case "12":
                            item = ElectricMeasureItem.Item_measHart_InPInR;
                            break;
                        case "13":
                            item = ElectricMeasureItem.Item_measHart_InPOutR;
                            break;
                        case "14":
                            item = ElectricMeasureItem.Item_measHart_OutPInR;
                            break;
                        case "15":
                            item = ElectricMeasureItem.Item_measHart_OutPOutR;
                            break;
                    }
                    return true;

                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取电气测量测量项当前值
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool GetElectricMeasureItem(out ElectricMeasureItemInfo item)
        {
            return _getConverter.Invoke(new string[] { GET_ELECTRICMEASUREITEM }, out item, (returnValue, out state) =>
            {
                // Field layout: 0 is the item code, 1 the measured value, 2 the original value and
                // 3 an integer unit code. For "8,4.0,4.01,1" this gives Item_measMAH with
                // MeasureValue 4.0, OriginalValue 4.01 and the unit from CurrentUnit.Parse(1).
                state = new ElectricMeasureItemInfo();
                double value = double.NaN, orignal = double.NaN;
                var vec = returnValue[0].Split(',');
                if (returnValue.Length >= 0)
                {
                    switch (vec[0])
                    {
                        case "0":
                            state.MeasureItem = ElectricMeasureItem.Item_measV5;
                            // Values are assigned only when double.TryParse succeeds, so a bad
                            // field leaves the property as the new ElectricMeasureItemInfo set it.
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            // Codes 0 to 3 take their unit from VoltageUnit and codes 7 to 10 from
                            // CurrentUnit. Here int.Parse throws on a non-integer unit field
                            // instead of returning false.
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "1":
                            state.MeasureItem = ElectricMeasureItem.Item_measV12;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "2":
                            state.MeasureItem = ElectricMeasureItem.Item_measV30;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "3":
                            state.MeasureItem = ElectricMeasureItem.Item_measMV;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "4":
                            // Codes 4 to 6 read only the measured value; the original value and
                            // unit stay at their defaults.
                            state.MeasureItem = ElectricMeasureItem.Item_measSW;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            break;
                        case "5":
                            state.MeasureItem = ElectricMeasureItem.Item_measSWN;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            break;
                        case "6":
                            state.MeasureItem = ElectricMeasureItem.Item_measSWP;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            break;
                        case "7":
                            state.MeasureItem = ElectricMeasureItem.Item_measMAL;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = CurrentUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "8":
                            state.MeasureItem = ElectricMeasureItem.Item_measMAH;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = CurrentUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "9":
                            state.MeasureItem = ElectricMeasureItem.Item_measMALP;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = CurrentUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "10":
                            state.MeasureItem = ElectricMeasureItem.Item_measMAHP;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.MeasureValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = CurrentUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "11":
                            // Codes 11 to 15 set only the item; no value, original value or unit
                            // is read from the reply.
                            state.MeasureItem = ElectricMeasureItem.Item_measProfiBus;
                            break;

                        case "12":
                            state.MeasureItem = ElectricMeasureItem.Item_measHart_InPInR;
                            break;

                        case "13":
                            state.MeasureItem = ElectricMeasureItem.Item_measHart_InPOutR;
                            break;

                        case "14":
                            state.MeasureItem = ElectricMeasureItem.Item_measHart_OutPInR;
                            break;

                        case "15":
                            state.MeasureItem = ElectricMeasureItem.Item_measHart_OutPOutR;
                            break;
                    }
                    return true;

                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取电气源功能配置信息
        /// </summary>
        /// <returns></returns>
        public bool GetSourceMode(out ElectricSourceItem state)
        {
            return _getConverter.Invoke(new string[] { GET_ELECTRICSOURCEMODE }, out state, (returnValue, out item) =>
            {
                item = ElectricSourceItem.Unknow;
                // Codes "0" to "5" in the first comma field map, in the order listed, onto the
                // ElectricSourceItem values. Any other code leaves Unknow while still returning
                // true.
                var vec = returnValue[0].Split(',');
                if (returnValue.Length >= 0)
                {
                    switch (vec[0])
                    {
                        case "0":
                            item = ElectricSourceItem.VoltageSource;
                            break;
                        case "1":
                            item = ElectricSourceItem.PowerSupply;
                            break;
                        case "2":
                            item = ElectricSourceItem.LowRangeCurrentSourceInPower;
                            break;
                        case "3":
                            item = ElectricSourceItem.HighRangeCurrentSourceInPower;
                            break;
                        case "4":
                            item = ElectricSourceItem.LowRangeCurrentSourceOutPower;
                            break;
                        case "5":
                            item = ElectricSourceItem.HighRangeCurrentSourceOutPower;
                            break;
                    }
                    return true;

                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取电气源功能项当前值
        /// </summary>
        /// <returns></returns>
        public bool GetElectricSourceItemInfo(out ElectricSourceItemInfo item)
        {
            return _getConverter.Invoke(new string[] { GET_ELECTRICSOURCEITEM }, out item, (returnValue, out state) =>
            {
                state = new ElectricSourceItemInfo();
                // Uses the same four-field layout as the measure reader, and every code from 0 to
                // 5 reads value, original value and unit. For "0,5,5.001,0" the result is
                // VoltageSource with SourceValue 5, OriginalValue 5.001 and the unit from
                // VoltageUnit.Parse(0).
                double value = double.NaN, orignal = double.NaN;
                var vec = returnValue[0].Split(',');
                if (returnValue.Length >= 0)
                {
                    switch (vec[0])
                    {
                        case "0":
                            state.SourceItem = ElectricSourceItem.VoltageSource;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            // int.Parse throws on a non-integer unit field rather than failing the
                            // lambda, so field 3 must be present and numeric.
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "1":
                            state.SourceItem = ElectricSourceItem.PowerSupply;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "2":
                            state.SourceItem = ElectricSourceItem.LowRangeCurrentSourceInPower;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "3":
                            state.SourceItem = ElectricSourceItem.HighRangeCurrentSourceInPower;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "4":
                            state.SourceItem = ElectricSourceItem.LowRangeCurrentSourceOutPower;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                        case "5":
                            state.SourceItem = ElectricSourceItem.HighRangeCurrentSourceOutPower;
                            if (double.TryParse(vec[1], out value))
                            {
                                state.SourceValue = value;
                            }
                            if (double.TryParse(vec[2], out orignal))
                            {
                                state.OriginalValue = orignal;
                            }
                            state.Unit = VoltageUnit.Parse(int.Parse(vec[3]));
                            break;
                    }
                    return true;

                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取TCU0-TCUn序号及序列号
        /// </summary>
        /// <returns></returns>
        public bool GetSerialNumber(out string[] result)
        {
            return _getConverter.Invoke(new string[] { GET_SERIALNUMBER }, out result, (returnValue, out content) =>
            {
                // The raw comma fields come back untrimmed and unpaired, with success in every
                // case. "0,A1,1,B2" yields four strings for the caller to group.
                content = returnValue[0].Split(',');
                return true;
            });
        }

        public bool GetCalibrationValue(out List<double> list_value)
        {
            return _getConverter.Invoke(new string[] { GET_CALPARAM}, out list_value, (returnValue, out CalValue) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // More than three fields parse the first four with double.Parse and return
                    // true; "1,2,3,4,5" gives 1, 2, 3, 4. Two or three fields still fill the list
                    // with the first two values but return false. An empty reply gives null and
                    // false.
                    var content = returnValue[0].Split(',');
                    List<double> ld = new List<double>();
                    if (content.Length > 3)
                    {
                        string d1 = content[0];
                        string d2 = content[1];
                        string d3 = content[2];
                        string d4 = content[3];
                        ld.Add(double.Parse(d1));
                        ld.Add(double.Parse(d2));
                        ld.Add(double.Parse(d3));
                        ld.Add(double.Parse(d4));
                        CalValue = ld;
                        return true;
                    }
                    else
                    {
                        string d1 = content[0];
                        string d2 = content[1];
                        ld.Add(double.Parse(d1));
                        ld.Add(double.Parse(d2));
                        CalValue = ld;
                        return false;
                    }
                }
                else
                {
                    CalValue = null;
                    return false;
                }
            });
        }

        public bool RecoverFactorySetting()
        {
            return false;
        }

        /// <summary>
        /// 设置电气测量中间量01默认值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SaveMiddleVariableDefault(double value)
        {
            //{SCPI_FUNC_EMEASURE_MZ}xx.xx
            var unit = OperationUnit.GetValue(value, ",", _userUnit_P);
            // The value is formatted with a comma separator and _userUnit_P through
            // OperationUnit.GetValue, then appended to SCPI_FUNC_EMEASURE_MZ.
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SCPI_FUNC_EMEASURE_MZ, unit) }, out _);
        }

        /// <summary>
        /// 设置电气测量中间量01当前值
        /// </summary>
        public bool UpdateMiddleVariable(double value)
        {
            //{SCPI_FUNC_EMEASURE_UMZ}xx.xx
            var unit = OperationUnit.GetValue(value, ",", _userUnit_P);
            // Same formatting as SaveMiddleVariableDefault, but the command is
            // SCPI_FUNC_EMEASURE_UMZ, which the summary above describes as the current value.
            return _setConverter.Invoke(new string[] { string.Format("{0}{1}", SCPI_FUNC_EMEASURE_UMZ, unit) }, out _);
        }

        /// <summary>
        /// 获取电气测量中间量01默认值
        /// </summary>
        public bool GetMiddleVariableDefaultValue(out double result)
        {
            result = 0;
            return _getConverter.Invoke(new string[] { SCPI_FUNC_EMEASURE_GMZ }, out result, (returnValue, out value) =>
            {
                value = 0;
                var vec = returnValue[0].Split(',');
                // At least two comma fields are required but only field 0 is parsed; "12.5,kPa"
                // yields 12.5. On failure double.TryParse leaves 0 in value.
                if (vec.Length > 1)
                {
                    if (double.TryParse(vec[0], out value))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            });
        }
        /// <summary>
        /// 用户端压力和传感器压力
        /// </summary> 
        public bool GetUserandSensorPressureValue(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_USERANDSENSORPRESSUREVALUE }, out result, (returnValue, out mark) =>
            {
                mark = ValueAndUnit.Empty;
                var vec = returnValue[0].Split(',');
                // Expects "value,unit" and converts field 0 through iAnalyzer.ICStringToDouble.
                // Extra fields are dropped, and anything less gives ValueAndUnit.Empty and false.
                if (returnValue.Length != 0)
                {
                    if (vec.Length > 1)
                    {
                        double temp = double.NaN;
                        if (iAnalyzer.ICStringToDouble(vec[0], out temp))
                        {
                            mark = new ValueAndUnit(temp, vec[1]);
                            return true;
                        }
                    }
                }
                return false;
            });
        }
        /// <summary>
        /// 进气口加压
        /// </summary> 
        public bool GetIntakePressurization(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_INTAKEPRESSURIZATION }, out result, (returnValue, out mark) =>
            {
                mark = ValueAndUnit.Empty;
                // Same "value,unit" handling as GetUserandSensorPressureValue, for
                // GET_INTAKEPRESSURIZATION.
                var vec = returnValue[0].Split(',');
                if (returnValue.Length != 0)
                {
                    if (vec.Length > 1)
                    {
                        double temp = double.NaN;
                        if (iAnalyzer.ICStringToDouble(vec[0], out temp))
                        {
                            mark = new ValueAndUnit(temp, vec[1]);
                            return true;
                        }
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// 获取设备时间
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetDateTime(out DateTime result)
        {
            return _getConverter.Invoke(new string[] { GET_DATETIME }, out result, (returnValue, out date) =>
            {
                // Same comma-to-slash conversion and culture-dependent DateTime.TryParse as
                // GetCalibrationDate. A failure returns false with DateTime.MinValue.
                var receive = returnValue[0].Replace(",", "/");
                date = DateTime.MinValue;
                if (DateTime.TryParse(receive, out date))
                    return true;
                else
                    return false;
            });
        }

        public bool GetSelfTestPressureValue(out ValueAndUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_SELFTESTPRESSUREVALUE }, out result, (returnValue, out mark) =>
            {
                mark = ValueAndUnit.Empty;
                // Unlike the other "value,unit" readers, an empty reply is rejected before
                // splitting. The number is converted through DataConverter rather than iAnalyzer.
                if (returnValue[0].Length > 0)
                {
                    var vec = returnValue[0].Split(',');
                    if (vec.Length > 1)
                    {
                        double temp = double.NaN;
                        if (DataConverter.ICStringToDouble(vec[0], out temp))
                        {
                            mark = new ValueAndUnit(temp, vec[1]);
                            return true;
                        }
                    }
                }
                return false;
            });
        }

        /// <summary> 
        /// 【冻结标志位设为1——（当回读功能主界面出现状态发生变化时）设为0】    
        /// </summary>
        public bool GetFrozenSign(out int value)
        {
            return _getConverter.Invoke(new string[] { GET_SPIFROZENSIGN }, out value, (returnValue, out result) =>
            {
                result = 0;
                if (returnValue[0].Length > 0)
                {
                    // The whole reply must be an integer for Int32.TryParse, so "1" gives 1 and
                    // "1,0" fails with 0.
                    if (Int32.TryParse(returnValue[0], out result))
                    {
                        return true;
                    }
                }
                return false;
            });
        }
        /// <summary>
        /// 获取串口接收到的串口指令
        /// </summary>
        public bool GetSerialPortCommand(out string[] content)
        {
            return _getConverter.Invoke(new string[] { GET_SERIALPORTCONTENT }, out content, (returnValue, out result) =>
            {
                // Raw comma fields, untrimmed, with success in every case.
                result = returnValue[0].Split(',');
                return true;
            });
        }

        /// <summary>
        /// 设置HART单位
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool SetHartUnit(PressureUnit unit)
        {
            // Sends the text PressureUnit.ToString produces, falling back to "psi" when that text
            // is null or empty, so the device receives the unit's string form.
            var setUnit = unit.ToString();
            if (setUnit == null || setUnit == "")
                setUnit = "psi";
            return _setConverter.Invoke(new string[] { SET_HARTUNIT + setUnit }, out _);
        }

        /// <summary>
        /// 获取HART单位
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetHartUnit(out PressureUnit result)
        {
            return _getConverter.Invoke(new string[] { GET_HARTUNIT }, out result, (returnValue, out value) =>
            {
                // Same parsing as GetRangeSelectUnit: the reply goes to PressureUnit.TryParse, and
                // a failure decrements CommandResponeCount and logs the text.
                var unit = returnValue[0];
                if (Domain.Mechanics.PressureUnit.TryParse(unit, out value))
                {
                    return true;
                }
                else
                {
                    CommandResponeCount--;
                    Logging.Error("pressure unit[{0}] could not parse!", unit);
                    return false;
                }
            });
        }

        /// <summary>
        /// 设置mA相对值校准最大值（Password为[PASSWORD]
        /// </summary>
        /// <param name="value">校准最大值</param>
        /// <param name="unit">单位</param>
        /// <returns></returns>
        public bool SetPairingMAlock(double value, PressureUnit unit)
        {
            // The unit name comes from ToString with the same "psi" fallback as SetHartUnit.
            // OperationUnit.GetValue joins value and unit with a comma before the text is appended
            // to SET_PAIRINGMALOCKMAX.
            var unit1 = unit.ToString();
            if (unit1 == null || unit1 == "")
                unit1 = "psi";

            //这里需要转成kPa再传进来填充到命令中
            return _setConverter.Invoke(new string[] { SET_PAIRINGMALOCKMAX + OperationUnit.GetValue(value, ",", unit1) }, out _);
        }

        /// <summary>
        /// 获取mA相对值校准最大值
        /// </summary>
        public bool GetPairingMAlock(out ValueAndUnit value)
        {
            return _getConverter.Invoke(new string[] { GET_PAIRINGMALOCKMAX }, out value, (returnValue, out result) =>
            {
                // Reads "value,unit" through DataConverter; fewer than two fields or a bad number
                // give ValueAndUnit.Empty and false.
                if (returnValue.Length != 0)
                {
                    var vec = returnValue[0].Split(',');
                    if (vec.Length > 1)
                    {
                        double temp = double.NaN;
                        if (DataConverter.ICStringToDouble(vec[0], out temp))
                        {
                            result = new ValueAndUnit(temp, vec[1]);
                            return true;
                        }
                    }
                }
                result = ValueAndUnit.Empty;
                return false;
            });
        }
        /// <summary>
        /// 设置mA大信号切除值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public bool SetBigLowCutof(double value, PressureUnit unit)
        {
            var unit1 = unit.ToString();
            if (unit1 == null || unit1 == "")
                unit1 = "psi";

            // Same formatting as SetPairingMAlock, a comma-joined value and unit name with "psi"
            // as fallback, appended to SET_BIGLOWCUTOF.
            return _setConverter.Invoke(new string[] { SET_BIGLOWCUTOF + OperationUnit.GetValue(value, ",", unit1) }, out _);
        }

        /// <summary>
        /// 获取mA大信号切除值
        /// </summary>
        public bool GetBigLowCutof(out ValueAndUnit value)
        {
            return _getConverter.Invoke(new string[] { GET_BIGLOWCUTOF }, out value, (returnValue, out result) =>
            {
                if (returnValue.Length != 0)
                {
                    // Same "value,unit" reading as GetPairingMAlock, for GET_BIGLOWCUTOF.
                    var vec = returnValue[0].Split(',');
                    if (vec.Length > 1)
                    {
                        double temp = double.NaN;
                        if (DataConverter.ICStringToDouble(vec[0], out temp))
                        {
                            result = new ValueAndUnit(temp, vec[1]);
                            return true;
                        }
                    }
                }
                result = ValueAndUnit.Empty;
                return false;
            });
        }

        /// <summary>
        /// 获取错误队列
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetErrorInformation(out string result)
        {
            return _getConverter.Invoke(new string[] { GET_ERROREQUEUE }, out result, (returnValue, out state) =>
            {
                // The error queue reply is handed back unparsed, and the lambda returns true
                // whatever it contains.
                state = returnValue[0].ToString();
                return true;
            });
        }

        /// <summary>
        /// 获取设备时间 获取电气测量自动重启最大时长
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetAMRTimeSpan(out DateTime result)
        {
            return _getConverter.Invoke(new string[] { GET_AMRTIMESPAN }, out result, (returnValue, out date) =>
            {
                // Parses the reply as a DateTime after commas become slashes, using the same
                // culture-dependent TryParse as the other date readers.
                var receive = returnValue[0].Replace(",", "/");
                date = DateTime.MinValue;
                if (DateTime.TryParse(receive, out date))
                    return true;
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取状态位（按位倒序组成二进制数）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetBitStatus(out int value)
        {
            return _getConverter.Invoke(new string[] { GET_BITSTATUS }, out value, (returnValue, out result) =>
            {
                result = 0;
                string binary = string.Empty;
                // Takes the 14 characters starting at index 2 and strips commas, leaving up to
                // seven bit digits. The reply must be at least 16 characters long for Substring to
                // succeed. For a window "1,0,1,1,0,0,0," the bits are "1011000".
                string bits = returnValue[0].Substring(2, 14).Replace(",", "");
                char[] chars = new char[bits.Length];
                for (int i = 0; i < bits.Length; i++)
                {
                    chars[i] = Convert.ToChar(bits.Substring(i, 1));
                }
                // Reverses the digits so the first reported bit becomes the least significant.
                // "1011000" becomes "0001101", which Convert.ToInt32 with base 2 turns into 13.
                for (int i = bits.Length - 1; i >= 0; i--)
                {
                    binary += chars[i].ToString();
                }
                result = Convert.ToInt32(binary, 2);
                return true;
            });
        }

        /// <summary>
        /// 获取开机Logo列表
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetStartupLogos(out List<StartupLogosModel> result)
        {
            return _getConverter.Invoke(new string[] { GET_STARTUPLOGOS }, out result, (returnValue, out logos) =>
            {
                var items = returnValue[0].Split(',');
                logos = new List<StartupLogosModel>();
                // Needs more than one comma field. Each field containing one of the two recognised
                // logo names adds the matching StartupLogosModel, so "a,b" with no recognised name
                // returns false with an empty list.
                if (items.Length > 1)
                {
                    foreach (string item in items)
                    {
                        if (item.Contains("Telveria"))
                            logos.Add(StartupLogosModel.Telveria);
                        else if (item.Contains("ConST"))
                            logos.Add(StartupLogosModel.ConST);
                    }
                    if (logos.Count != 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取电阻供电模式
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetResistancePowerSupplyMode(out ResistancePowerSupplyMode result)
        {
            return _getConverter.Invoke(new string[] { GET_RESISTANCEPOWERSUPPLYMODE }, out result, (returnValue, out mode) =>
            {
                // Accepts the numeric code or its mnemonic: "0" or "IPIR", "1" or "EPER", "2" or
                // "EPIR", "3" or "IPER". Only IPIR and EPER return true. EPIR and IPER set the
                // mode but return false, and anything else gives Unknow and false.
                if (returnValue[0].Equals("0") || returnValue[0].Equals("IPIR"))
                {
                    mode = ResistancePowerSupplyMode.IPIR;
                    return true;
                }
                else if (returnValue[0].Equals("1") || returnValue[0].Equals("EPER"))
                {
                    mode = ResistancePowerSupplyMode.EPER;
                    return true;
                }
                else if (returnValue[0].Equals("2") || returnValue[0].Equals("EPIR"))
                {
                    mode = ResistancePowerSupplyMode.EPIR;
                    return false;
                }
                else if (returnValue[0].Equals("3") || returnValue[0].Equals("IPER"))
                {
                    mode = ResistancePowerSupplyMode.IPER;
                    return false;
                }
                else
                {
                    mode = ResistancePowerSupplyMode.Unknow;
                    return false;
                }
            });
        }

        /// <summary>
        /// 获取模块版本
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetModuleVersion(out string result)
        {
            return _getConverter.Invoke(new string[] { GET_MODULEVERSION }, out result, (returnValue, out version) =>
            {
                version = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }

                // Splits the trimmed reply on colons and needs more than three parts. The last
                // part is the version, so "a:b:c:1.2" yields "1.2", while "a:b:1.2" fails.
                string[] content = info.Trim().Split(':');
                if (content.Count() > 3)
                {
                    version = content.LastOrDefault();
                    return true;
                }
                else
                    return false;
            });
        }

        /// <summary>
        /// 获取自整定数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetSelfTuningData(out SelfTuningData result)
        {
            return _getConverter.Invoke(new string[] { GET_SELFTUNINGDATA }, out result, (returnValue, out data) =>
            {
                // The SelfTuningData constructor parses the raw reply; its result flag becomes the
                // return value, and the object is returned either way.
                data = new SelfTuningData(returnValue[0]);
                return data.result;
            });
        }

        /// <summary>
        /// 获取两点校准数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetTwoPointCalibrationData(out CalibrationDataStruct result)
        {
            return _getConverter.Invoke(new string[] { GET_TWOPOINTCALIBRATIONDATA }, out result, (returnValue, out data) =>
            {
                data = default(CalibrationDataStruct);
                // A reply containing "No Calibration Data" fails at once. Otherwise exactly seven
                // comma fields are required.
                if (returnValue != null && returnValue.Length >= 1 && !returnValue[0].Contains("No Calibration Data"))
                {
                    string[] content = returnValue[0].Split(',');
                    if (content.Length == 7)
                    {
                        data.PointCount = 2;
                        // Fields alternate between standard and point: 0 and 2 are the standards
                        // and 1 and 3 the measured points. For "0,0.01,100,99.98,y,m,d",
                        // ListStands is 0 and 100 and ListPoints is 0.01 and 99.98. Fields 4 to 6
                        // are converted to year, month and day with Convert.ToUInt16.
                        data.ListStands = new List<double>() { DataConverter.ICStringToDouble(content[0]), DataConverter.ICStringToDouble(content[2]) };
                        data.ListPoints = new List<double>() { DataConverter.ICStringToDouble(content[1]), DataConverter.ICStringToDouble(content[3]) };
                        data.Year = Convert.ToUInt16(content[4]);
                        data.Month = Convert.ToUInt16(content[5]);
                        data.Day = Convert.ToUInt16(content[6]);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// 获取零点偏移校准数据
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetOffsetCalibrationData(out CalibrationDataStruct result)
        {
            return _getConverter.Invoke(new string[] { GET_OFFSETCALIBRATIONDATA }, out result, (returnValue, out data) =>
            {
                data = default(CalibrationDataStruct);
                // Rejects empty replies and the "No Calibration Data" marker. More than three
                // fields are then read as offset, year, month and day in that order, and any
                // fields after these four are ignored.
                if (!string.IsNullOrEmpty(returnValue[0]) && !returnValue[0].Contains("No Calibration Data"))
                {
                    string[] content = returnValue[0].Split(',');
                    if (content.Length > 3)
                    {
                        data.Offset = DataConverter.ICStringToDouble(content[0]);
                        data.Year = DataConverter.ICStringToInt32(content[1]);
                        data.Month = DataConverter.ICStringToInt32(content[2]);
                        data.Day = DataConverter.ICStringToInt32(content[3]);
                        return true;
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// 获取参考压力（kPa）
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetReferencePressure(out Pressure result)
        {
            return _getConverter.Invoke(new string[] { GET_REFERENCEPRESSURE }, out result, (returnValue, out pressure) =>
            {
                double value = double.NaN;
                // The reply must be non-empty and convertible through DataConverter. The number is
                // always labelled kPa, with no OperationUnit conversion to the user unit, and a
                // failure returns Pressure.Empty.
                if (returnValue[0].Length > 0 && DataConverter.ICStringToDouble(returnValue[0], out value))
                {
                    pressure = new Pressure(value, PressureUnit.kPa);
                    return true;
                }
                else
                {
                    pressure = Pressure.Empty;
                    return false;
                }
            });
        }

        /// <summary>
        /// 获取硬件版本
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetHardwareVersion(out string result)
        {
            return _getConverter.Invoke(new string[] { GET_HARDWAREVERSION }, out result, (returnValue, out version) =>
            {
                // A blank reply returns "" with false; otherwise the reply is trimmed and returned
                // whole, with no colon splitting as GetModuleVersion does.
                version = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                version = info.Trim();
                return true;
            });
        }

        /// <summary>
        /// 获取固件版本
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetFirmwareVersion(out string result)
        {
            return _getConverter.Invoke(new string[] { GET_FIRMWAREVERSION }, out result, (returnValue, out version) =>
            {
                // Same trimmed-text handling as GetHardwareVersion, for GET_FIRMWAREVERSION.
                version = "";
                string info = returnValue[0];
                if (string.IsNullOrWhiteSpace(info))
                {
                    return false;
                }
                version = info.Trim();
                return true;
            });
        }
    }
}
