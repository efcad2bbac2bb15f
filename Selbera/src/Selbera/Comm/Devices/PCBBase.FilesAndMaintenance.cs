/*
 * Builds text commands for a controller board, sends them through the execution helpers of this
 * partial class and its base, and turns the reply strings into typed results. Setters mostly go
 * through OnExecuteCheckError, and queries go through InnerGetString or an OnExecute overload with
 * an inline handler. Each handler receives the reply split into strings, fills its out value, and
 * returns whether the parse succeeded. Pass-through methods Base64-encode raw command bytes into a
 * quoted SCPI argument. The iCPPIV3Command overloads of OnExecute hold base.ExecuteLock for the
 * whole retry loop and use AnalyseResult to check each framed reply against the bytes that were
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Commander.Commands;
using Selbera.Comm.Data.Base;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.Constants;
using Selbera.Comm.Data.ExceptionType;
using Selbera.Comm.Devices.BaseOperation;
using Selbera.Comm.Devices.Enums;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Utility.Tools;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;
using Selbera.Comm.Commander.CPPI;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable,
        ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        #region  文件操作

        /// <summary>
        ///     查询某个目录是否存在
        ///     MMEMory:EXIS:Dire? "磁盘全路径目录"
        ///     该指令返回bool值，如果查询的磁盘目录存在，则返货true，反之返回否false
        /// </summary>
        /// <remarks>True(1)	目录存在;False(0) 目录不存在或已被删除</remarks>
        /// <param name="directoryName">磁盘全路径目录</param>
        /// <returns>True(1)	目录存在;False(0) 目录不存在或已被删除</returns>
        public iResponse<bool> QueryDirectoryExists(string directoryName)
        {
            // The directory path goes inside double quotes. A path containing a double quote would
            // end the argument early, because nothing is escaped.
            string scpi = string.Format("MMEMory:EXISt:DIREctory? \"{0}\"", directoryName);
            // The handler's return value tells OnExecute whether parsing worked, and result
            // carries the parsed value. Every failing branch first leaves result as false, so a
            // caller reading Result after a failure sees false.
            return OnExecute<bool>(
                (strings, out result) =>
                {
                    result = false;
                    try
                    {
                        if (strings.Length > 0)
                        {
                            var val = strings[0].Trim();
                            bool o;
                            // bool.TryParse accepts only the words true or false, in any letter
                            // case and with surrounding white space. A reply of 1 or 0 makes the
                            // handler return false, even though the remarks describe the values as
                            // 1 and 0.
                            if (bool.TryParse(val, out o))
                            {
                                result = o;
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    catch
                    {
                        result = false;
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        ///     发送文件数据进行下发，目前设备以对FlashDisk/ADDklibrary/%s目录下文件进行数据写入
        ///     MMEMory:DATA “文件名称”， “字符串数据”,字符集
        /// </summary>
        /// <param name="filename">文件名称，不支持中文</param>
        /// <param name="data">写入的数据</param>
        /// <param name="seat">seat编码</param>
        /// <returns></returns>
        public iResponse<string> WriteDataToFile(string filename, string data, string seat)
        {
            // filename and data are quoted, but seat is inserted bare as the third field. For
            // example, ("a.txt", "xyz", "2") produces MMEMory:DATA "a.txt","xyz",2.
            string scpi = string.Format("MMEMory:DATA \"{0}\",\"{1}\",{2}", filename, data, seat);
            // The device's reply is returned as a string. Its meaning for a write command depends
            // on the device.
            return InnerGetString(scpi);
        }

        /// <summary>
        ///    获取指定文件名文件中的文件内容。调用SMO文件读取逻辑上传设备后获取该文件内容。
        ///    MMEMory:DATA? "文件名称"  
        /// </summary>
        /// <param name="fileName">文件名称，不支持中文</param>
        /// <returns></returns>
        public iResponse<string> GetFileData(string fileName)
        {
            // A quoted file name is queried, and the raw reply string is returned unchanged.
            string scpi = string.Format("MMEMory:DATA? \"{0}\"", fileName);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     解压文件
        ///     MMEMory:UNPA “待解压的含路径文件名称"，”解压到指定的路径“，”文件密码“
        ///     解压"UpgradePackage.7z"到指定的路径时，需要在最开始添加/HostApp/。
        ///     因为目前解压操作在另外一个目录下
        /// </summary>
        /// <param name="filename">需要解压的文件名称</param>
        /// <param name="path">需要解压到的路径</param>
        /// <param name="password">附带密码</param>
        /// <param name="filesize">大文件的大小，最小为1</param>
        /// <returns></returns>
        public iResponse UnzipfileSpecifiedDirectory(string filename, string path, string password, int filesize)
        {
            // All three arguments are quoted. The password travels in clear text inside the
            // command string.
            string scpi = string.Format("MMEMory:UNPAck \"{0}\",\"{1}\",\"{2}\"", filename, path, password);
            // The timeout grows linearly with filesize at 15 seconds per unit, counted in
            // milliseconds. For example, filesize 4 gives 4*15*1000 = 60000. A filesize of 0 would
            // give a zero first argument, which is why the parameter notes a minimum of 1.
            var defTimeOut = filesize*15*1000;
            // The computed timeout is the first iPolicy argument. The remaining two are the
            // literals 200 and 3.
            return OnExecuteCheckError(new iPolicy(defTimeOut, 200, 3), scpi);
        }
        /// <summary>
        /// 删除指定的文件
        ///    MMEMory:DELete “文件名称”
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <returns></returns>
        public iResponse<string> Delfile(string fileName)
        {
            // The reply is returned as a string, and no success flag is derived from its content
            // here.
            string scpi = string.Format("MMEMory:DELete \"{0}\"", fileName);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     写入特定的数据到特定的配置文件中
        ///     MMEMory:VALue “文件名称”，“段名称”，“键名称”，value
        /// </summary>
        /// <param name="fileName"> “文件名称”</param>
        /// <param name="data">参数示例“Section1”，“Key1”，“Value1”</param>
        /// <returns></returns>
        public iResponse WriteDataInConfiguration(string fileName, string data)
        {
            // fileName and data are inserted without added quotes. The caller must supply the
            // quoted section, key and value list itself, as the parameter example shows.
            var scpi = string.Format("MMEMory:VALue {0},{1}", fileName, data);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     读取位于特定位置特定的配置文件中的特定的数据
        ///     MMEMory:VALue?  “文件路径 文件名”，“段名称”，“键名称”
        /// </summary>
        /// <param name="fileName"> “文件路径 文件名”</param>
        /// <param name="key"> “段名称”，“键名称”</param>
        /// <returns></returns>
        public iResponse<string> GetDataInConfiguration(string fileName, string key)
        {
            // Both the file path and the key string are quoted here. A key made of section and key
            // name must therefore be formatted by the caller inside that single quoted field.
            string scpi = string.Format("MMEMory:VALue?  \"{0}\",\"{1}\"", fileName, key);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     写数据到文件
        ///     MMEMory:FILE “文件名称”，“数据”, “CRC”
        ///     //MMEMory:FILE "/home/seat/2.356"，3130,2929
        /// </summary>
        /// <param name="fileName">“文件名称”,盘符也要带上!</param>
        /// <param name="data">写入的数据</param>
        /// <param name="crc">“CRC”</param>
        /// <returns></returns>
        public iResponse WriteFile(string fileName, string data, string crc)
        {
            // None of the three fields is quoted. A comma inside fileName, data or crc would add
            // extra fields to the command.
            string scpi = string.Format("MMEMory:FILE {0},{1},{2}", fileName, data, crc);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     计算文件的校验码用于文件传输完成后的校验
        /// </summary>
        /// <remarks>MMEMory:CHECk? “文件路径 文件名”，”校验字符串“</remarks>
        /// <param name="fileName">“文件路径 文件名”.盘符也要带上!</param>
        /// <param name="checkOut">验证字符串</param>
        /// <returns></returns>
        public iResponse CalculationFileCheckCode(string fileName, string checkOut)
        {
            // This is a query, but it goes through OnExecuteCheckError. Only success or failure
            // comes back, and no checksum value is parsed for the caller.
            string scpi = string.Format("MMEMory:CHECk? {0},{1}", fileName, checkOut);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     读取在U盘下的文件内容
        ///     MMEMory:DATA? "\Hard Disk\文件名称"
        /// </summary>
        /// <param name="fileName">文件名称，不支持中文,需要全路径</param>
        /// <returns></returns>
        public iResponse<string> ReadDatatoUSB(string fileName)
        {
            // The name is placed under the fixed \Hard Disk\ prefix. For example, "log.txt" sends
            // MMEMory:DATA? "\Hard Disk\log.txt".
            string scpi = string.Format("MMEMory:DATA? \"\\Hard Disk\\{0}\"", fileName);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     在U盘下的文件数据写入
        ///     MMEMory:DATA “路径文件名称”， “字符串数据” , 追加和不追加(APPend，TRUNcate)
        /// </summary>
        /// <param name="fileName">文件名称，不支持中文</param>
        /// <param name="fileData">写入的数据</param>
        /// <param name="type">是追加还是不追加(APPend，TRUNcate)</param>
        /// <returns></returns>
        public iResponse AddDatatoUSB(string fileName, string fileData, FileWriteType type)
        {
            string scpi;
            // Only FileWriteType.APPend appends. Every other value of type falls to the TRUNcate
            // branch and overwrites the file.
            if (type == FileWriteType.APPend)
                scpi = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",APPend", fileName, fileData);
            else
                scpi = string.Format("MMEMory:DATA  \"\\Hard Disk\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     读取在"存储卡"下下的文件内容
        ///     MMEMory:DATA? "\Storage_Card\文件名称"
        /// </summary>
        /// <param name="fileName">文件名称，不支持中文,需要全路径</param>
        /// <returns></returns>
        public iResponse<string> DataReadtoStorageCard(string fileName)
        {
            // This mirrors ReadDatatoUSB, with the \Storage_Card\ prefix in place of \Hard Disk\.
            string scpi = string.Format("MMEMory:DATA? \"\\Storage_Card\\{0}\"", fileName);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     在"存储卡"下下的文件数据写入
        ///     MMEMory:DATA “路径文件名称”， “字符串数据” , 追加和不追加(APPend，TRUNcate)
        /// </summary>
        /// <param name="fileName">文件名称，不支持中文</param>
        /// <param name="fileData">写入的数据</param>
        /// <param name="type">是追加还是不追加(APPend，TRUNcate)</param>
        /// <returns></returns>
        public iResponse DataAddtoStorageCard(string fileName, string fileData, FileWriteType type)
        {
            string scpi;
            // As in AddDatatoUSB, any type other than APPend sends TRUNcate.
            if (type == FileWriteType.APPend)
                scpi = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",APPend", fileName, fileData);
            else
                scpi = string.Format("MMEMory:DATA  \"\\Storage_Card\\{0}\",\"{1}\",TRUNcate", fileName, fileData);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     检查“存储卡”是否存在
        ///     MMEMory:EXIS:Dire? "\Storage_Card"
        /// </summary>
        /// <returns></returns>
        public iResponse<bool> StorageCardState()
        {
            // The fixed directory \Storage_Card is checked with the same existence query that
            // QueryDirectoryExists builds.
            const string scpi = "MMEMory:EXISt:DIREctory? \"\\Storage_Card\"";
            return OnExecute<bool>(
                (strings, out result) =>
                {
                    result = false;
                    try
                    {
                        if (strings.Length > 0)
                        {
                            var val = strings[0].Trim();
                            bool o;
                            // Parsing matches QueryDirectoryExists. Only true or false text
                            // succeeds, and anything else yields a failed parse with result false.
                            if (bool.TryParse(val, out o))
                            {
                                result = o;
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    catch
                    {
                        result = false;
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        ///     检查"U盘"是否存在。
        ///     MMEMory:EXIS:Dire? "\Hard Disk"
        /// </summary>
        /// <returns>透传返回命令结果</returns>
        public iResponse<bool> USBdriveState()
        {
            // The fixed \Hard Disk directory is checked the same way as the storage card.
            const string scpi = "MMEMory:EXISt:DIREctory? \"\\Hard Disk\"";
            return OnExecute<bool>(
                (strings, out result) =>
                {
                    result = false;
                    try
                    {
                        if (strings.Length > 0)
                        {
                            var val = strings[0].Trim();
                            bool o;
                            // The same true/false-only parse applies, so a numeric reply counts as
                            // a parse failure.
                            if (bool.TryParse(val, out o))
                            {
                                result = o;
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    catch
                    {
                        result = false;
                        return false;
                    }
                }, scpi);
        }

        #endregion

        #region 有关主机/SN/Tag信息修改(设备类型和SN写配置文件,DeviceType.json 写保护)
        /// <summary>
        ///     获取仪表的编号 DIAGnostic:IDN?
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetSerialNumber()
        {
            const string scpi = "DIAGnostic:IDN?";
            return OnExecute<string>(
                (strings, out result) =>
                {
                    result = string.Empty;
                    try
                    {
                        // Only the first reply string is used, trimmed of surrounding white space.
                        if (strings.Length > 0)
                        {
                            var val = strings[0].Trim();
                            result = val;
                            return true;
                        }
                        // An empty reply still counts as success and leaves result as
                        // string.Empty. Callers cannot tell an empty serial number from a missing
                        // one by the success flag alone.
                        return true;
                    }
                    catch
                    {
                        result = string.Empty;
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        ///     设置序列号
        /// </summary>
        /// <param name="SN">序列号</param>
        /// <returns></returns>
        public iResponse SetSerialNumber(string SN)
        {
            // The serial number is concatenated after a space, without quotes. A value containing
            // spaces or commas reaches the device as written.
            string scpi = "DIAGnostic:IDN " + SN;
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     查询设备型号信息(设备类型和SN写配置文件) DIAGnostic:MODel?
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetDevType()
        {
            // The model string is returned as the device sends it, without trimming.
            const string scpi = "DIAGnostic:MODel?";
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     设置仪表型号(设备类型和SN写配置文件)
        ///     DIAGnostic:MODel
        /// </summary>
        /// <param name="devType">设备类型</param>
        /// <returns></returns>
        public iResponse SetDevType(string devType)
        {
            // The model name is appended bare, in the same way as SetSerialNumber.
            string scpi = "DIAGnostic:MODel " + devType;
            return OnExecuteCheckError(scpi);
        }
        #endregion

      #region 有关静态数据读取

        /// <summary>
        ///     返回出厂时分配给主机的Tag标签值
        ///     DIAGnostic:TAG?
        /// </summary>
        /// <returns>Tag的值</returns>
        public iResponse<string> GetHostTagValues()
        {
            // The tag is read with the same string path as the other DIAGnostic text queries.
            const string scpi = "DIAGnostic:TAG?";
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     修改主机的Tag值
        ///     DIAGnostic:TAG
        /// </summary>
        /// <returns></returns>
        public iResponse SetHostTagValues(string tag)
        {
            // The tag value is inserted without quotes.
            string scpi = string.Format("DIAGnostic:TAG {0}", tag);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     返回通讯主机名称
        ///     DIAGnostic:NAME?
        /// </summary>
        /// <returns>主机名称</returns>
        public iResponse<string> GetHostName()
        {
            // The host name is returned as the raw reply string.
            const string scpi = "DIAGnostic:NAME?";
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     查询名称在初次连接的时候进行修改
        ///     DIAGnostic:NAME?
        /// </summary>
        /// <returns></returns>
        public iResponse<string> SetHostName(string name)
        {
            // This is a set command, but it is sent through InnerGetString, so the caller receives
            // whatever string the device replies with rather than an error-checked iResponse.
            string scpi = string.Format("DIAGnostic:NAME {0}", name);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     返回主机与终端通讯的唯一 GUID, 不可更改
        ///     DIAGnostic:GUID?  
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetHostGuid()
        {
            // The GUID is returned as text. It is not parsed into a Guid here.
            const string scpi = "DIAGnostic:GUID?"; ;
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     设置出厂时厂商分配给主机的 GUID， 不可更改
        ///     DIAGnostic:GUID
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public iResponse SetHostGuid(Guid guid)
        {
            // Guid.ToString() with no format gives the 36-character hyphenated form without
            // braces, so that form is what the device receives.
            string scpi = string.Format("DIAGnostic:GUID {0}", guid.ToString());
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///     返回一些关于主机的信息属性的值
        ///     DIAGnostic:HOST?
        /// </summary>
        /// <param name="keyName">内容包括BarCode，Model，ModelEx，OwnerId，Name；</param>
        /// <returns>查询得到的值</returns>
        public iResponse<string> GetHostCustomField(string keyName)
        {
            // keyName goes in unquoted, and the value for that key is returned as text.
            string scpi = string.Format("DIAGnostic:HOST? {0}", keyName);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     对终端主机上的一些客户化项目进行修改
        ///     DIAGnostic:HOST
        /// </summary>
        /// <param name="keyName">内容包括BarCode，Model，ModelEx，OwnerId，Name；</param>
        /// <param name="value">需要客户修改的值</param>
        /// <returns></returns>
        public iResponse SetHostCustomField(string keyName, string value)
        {
            // keyName and value are joined by a comma without quotes. A value containing a comma
            // would therefore reach the device as an extra field.
            string scpi = string.Format("DIAGnostic:HOST {0},{1}", keyName, value);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 温度范围
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public iResponse SetTemperatureRange(TemperatureRange range)
        {
            //Scpi(5):(lower),(upper),(TemeprtureUnitID)
            string scpi = string.Format("DIAGnostic:RANGe {0},{1},{2}",
                DataConverter.DoubleToICString(range.Lower.Value),
                DataConverter.DoubleToICString(range.Upper.Value),
                GetUnitID(range.Unit));
            // The reply to the set command is not inspected. Success is decided afterwards by
            // reading the range back.
            var res = OnExecute(scpi);

            // The readback lets the method confirm that the device actually holds the requested
            // range, instead of trusting the set command's reply.
            var rangeRes = GetTemperatureRange();
            // The readback result is compared with the requested range using TemperatureRange's ==
            // operator. A match returns a success response built from the readback's Content.
            if (rangeRes != null && rangeRes.Result == range)
            {
                return new iResponse(rangeRes.Content);
            }
            // When the readback differs from the request, the response carries the readback's
            // Content and Fault3002.
            return new iResponse(rangeRes.Content, false, iErrorCode.Fault3002);
        }

        /// <summary>
        /// 查询控制器支持的温度范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetTemperatureRange()
        {
            const string scpi = "DIAGnostic:RANGe?";
            return OnExecute<TemperatureRange>(
                (strings, out result) =>
                {
                    result = new TemperatureRange();
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // The first reply string must hold exactly three comma-separated fields:
                        // lower, upper and a numeric unit id. For example, "10.5,80,1" gives lower
                        // 10.5 and upper 80, with the unit looked up from 1 by GetUnitById.
                        var ss = strings[0].Split(new[] { ',' });
                        // Two fields or four or more are rejected before any conversion, and
                        // result stays a fresh TemperatureRange.
                        if (ss.Length != 3)
                        {
                            return false;
                        }
                        result.LowerValue = DataConverter.ValueToDouble(ss[0]);
                        result.UpperValue = DataConverter.ValueToDouble(ss[1]);
                        // int.Parse throws on a non-integer third field. The catch then replaces
                        // result with a fresh TemperatureRange and reports failure.
                        result.Unit = GetUnitById(int.Parse(ss[2]));
                        return true;
                    }
                    catch
                    {
                        result = new TemperatureRange();
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        /// 查询工装温度控制范围
        /// </summary>
        /// <returns></returns>
        public iResponse<TemperatureRange> GetTemTransferRange()
        {
            const string scpi = "DIAGnostic:CONTroller:RANGe:TRANsfer?";
            return OnExecute<TemperatureRange>(
                (strings, out result) =>
                {
                    result = new TemperatureRange();
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // The same three-field layout as GetTemperatureRange is required, except
                        // that the third field is a unit name.
                        var ss = strings[0].Split(new[] { ',' });
                        if (ss.Length != 3)
                        {
                            return false;
                        }
                        result.LowerValue = DataConverter.ValueToDouble(ss[0]);
                        result.UpperValue = DataConverter.ValueToDouble(ss[1]);
                        // The unit is read by its name, unlike GetTemperatureRange, which maps a
                        // numeric id.
                        result.Unit = Selbera.Domain.Unit.Parse(ss[2]);
                        return true;
                    }
                    catch
                    {
                        result = new TemperatureRange();
                        return false;
                    }
                }, scpi);
        }
        /// <summary>
        /// 设置工装温度控制范围
        /// </summary>
        /// <param name="range">温度范围</param>
        /// <returns></returns>
        public iResponse SetTemTransferRange(TemperatureRange range)
        {
            // The unit is sent as range.Unit.Value. The transfer-range query reads the unit back
            // by name through Unit.Parse.
            string scpi = string.Format("DIAGnostic:CONTroller:RANGe:TRANsfer {0},{1},{2}",
                DataConverter.DoubleToICString(range.LowerValue),
                DataConverter.DoubleToICString(range.UpperValue), range.Unit.Value);
            // The reply goes through OnExecute rather than OnExecuteCheckError, as in
            // SetTemperatureRange's send step.
            return OnExecute(scpi);
        }

        /// <summary>
        ///     获取主机配置文件中的配置信息
        ///     DIAGnostic:PROFile?
        /// </summary>
        /// <param name="fileName">需要读取的主机上的文件</param>
        /// <param name="section">段标签</param>
        /// <param name="key">某段标签下的某个键值</param>
        /// <returns></returns>
        public iResponse<string> GetConfigurationFile(string fileName, string section, string key)
        {
            // fileName, section and key are sent unquoted and comma-separated, unlike the quoted
            // MMEMory:VALue? form. A comma inside any of them would shift the fields.
            string scpi = string.Format("DIAGnostic:PROFile? {0},{1},{2}", fileName, section, key);
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     客户化配置文件
        ///     DIAGnostic:PROFile
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="section">段标签</param>
        /// <param name="key">某段标签下的某个键值</param>
        /// <param name="value">需要写入的配置值</param>
        /// <returns></returns>
        public iResponse SetConfigurationFile(string fileName, string section, string key, string value)
        {
            // All four fields are unquoted. The value is the last field, so any commas inside it
            // become extra trailing fields.
            string scpi = string.Format("DIAGnostic:PROFile {0},{1},{2},{3}",
                fileName, section, key, value);
            return OnExecuteCheckError(scpi);
        }
        #endregion

        #region 有关版本方法

        /// <summary>
        ///     返回的公司名称，产品型号以及产品版本以及加密方式，具体参考厂商的分配的信息，用于一些注册验证方式
        ///     DIAGnostic:VERSion?
        /// </summary>
        /// <returns>固定返回类型为“公司名称，产品型号，产品版本号，加密方式”</returns>
        public iResponse<string> GetVersion()
        {
            // The reply is returned as one raw string. The summary describes it as a comma-joined
            // list of name, model, version and scheme.
            const string scpi = "DIAGnostic:VERSion?";
            return InnerGetString(scpi);
        }

        /// <summary>
        ///     查询主机上的所有文件的版本号
        ///     DIAGnostic:VERSion? ALL
        /// </summary>
        /// <returns>主机上的所有文件的版本号</returns>
        public iResponse<iVersion> GetHostSoftwareVersionNumberAll()
        {
            // The ALL argument asks for every file's version. InnerGetiVersion converts the reply
            // into an iVersion.
            const string scpi = "DIAGnostic:VERSion? ALL";
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        ///     根据文件名称查询主机的某个文件的版本号
        ///     DIAGnostic:VERSion? "文件名称"
        /// </summary>
        /// <param name="fileName">需要查询的版本号的文件名称，可带有绝对路径</param>
        /// <returns>某个文件的版本号</returns>
        public iResponse<iVersion> GetHostSoftwareVersionNumberByName(string fileName)
        {
            // fileName is sent unquoted after the query. A path containing spaces reaches the
            // device as written.
            string scpi = string.Format("DIAGnostic:VERSion? {0}", fileName);
            return InnerGetiVersion(scpi);
        }

        /// <summary>
        /// 查询主机的固件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetHostSoftwareVersionNumber()
        {
            // This sends the same DIAGnostic:VERSion? query as GetVersion. The reply is converted
            // through InnerGetiVersion instead of being returned as text.
            const string scpi = "DIAGnostic:VERSion?";
            return InnerGetiVersion(scpi);
        }
      
        #endregion

        #region 设备特殊功能方法

        /// <summary>
        ///     查询主机对特殊功能状态 DIAGnostic:FEATures:ENABle?
        /// </summary>
        /// <param name="FUCtype">类型</param>
        /// <returns></returns>
        public iResponse<List<bool>> GetFunctionState(FunctionType FUCtype)
        {
            // The enum's integer value selects the feature. For example, a FunctionType member
            // with value 3 sends "DIAGnostic:FEATures:ENABle? 3".
            var scpi = "DIAGnostic:FEATures:ENABle? " + (int)FUCtype;
            return OnExecute<List<bool>>(
                (strings, out result) =>
                {
                    result = new List<bool>();
                    try
                    {
                        if (strings.Length == 0)
                            return false;
                        // The first reply string is split on commas, and each field becomes one
                        // list entry in order.
                        var ss = strings[0].Split(new[] { ',' });
                        for (int i = 0; i < ss.Length; i++)
                        {
                            // Only the exact, case-sensitive text True counts as true. "true", "1"
                            // or " True" with a leading space all become false, so the list length
                            // always equals the number of fields. For example, "True,False,True"
                            // yields [true, false, true].
                            if (ss[i] == "True")
                            {
                                result.Add(true);
                            }
                            else
                            {
                                result.Add(false);
                            }
                        }
                        return true;
                    }
                    catch
                    {
                        result = new List<bool>();
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        ///     设置仪表设备电池功能 DIAGnostic:FEATures:ENABle
        /// </summary>
        /// <param name="FUCtype">类型</param>
        /// <param name="isOpen">开/关</param>
        /// <returns></returns>
        public iResponse SetFunctionState(FunctionType FUCtype, bool isOpen)
        {
            // The on/off state is sent as 1 or 0, not as True or False text.
            string boolString = isOpen ? "1" : "0";
            var scpi = string.Format("DIAGnostic:FEATures:ENABle {0},{1}", (int)FUCtype, boolString);
            return OnExecuteCheckError(scpi);
        }
        /// <summary>
        ///     清除动作值
        ///     Electricity:CLS:STACtions(n)
        /// </summary>
        /// <returns></returns>
        public iResponse ClearActionValues(int channel)
        {
            // The channel number is appended directly to STACtions without a separator. For
            // example, channel 2 sends "DIAGnostic:ElECtricity:CLS:STACtions2".
            string scpi = string.Format("DIAGnostic:ElECtricity:CLS:STACtions{0}", channel);
            return OnExecuteCheckError(scpi);
        }
        #endregion

        /// <summary>
        ///     返回控制器温度
        ///     DIAGnostic:CONTroller:ROOMtemp?
        /// </summary>
        /// <returns></returns>
        public virtual iResponse<Temperature> GetControllerRoomTemp()
        {
            // The reply is expected to be a single number with no unit field.
            const string scpi = "DIAGnostic:CONTroller:ROOMtemp?";
            return OnExecute<Temperature>(
                (strings, out result) =>
                {
                    result = Temperature.NaN;
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // The value is always tagged with Temperature.DefaultUnit, whatever unit
                        // the device uses internally.
                        result = new Temperature(DataConverter.ValueToDouble(strings[0]),
                                                     Temperature.DefaultUnit);
                        return true;
                    }
                    catch
                    {
                        // On any conversion exception the result is Temperature.NaN, so callers
                        // can test for NaN as well as checking the success flag.
                        result = Temperature.NaN;
                        return false;
                    }
                }, scpi);
        }

        //////////////////////////////固件// key 方式/////////////
        /// <summary>
        /// 软件升级 key 方式, 主机上不存在Fota Server,制作特殊私有逻辑控制升级
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public iResponse SoftwareUpgrade(string fileName)
        {
            var code = new List<iResult>();
            // The single ExetuteNonQuery result is wrapped in a one-element list, because the
            // iResponse constructor takes a list of results.
            var result = ExetuteNonQuery(string.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"", fileName));
            code.Add(result);
            return new iResponse(code);
        }

        public iResponse SoftwareUpgrade(string fileName, string args)
        {
            var code = new List<iResult>();
            // The second quoted argument is a fixed semicolon-separated list of key=value
            // settings, with args appended after the final semicolon. For example, args "A=1"
            // makes the string end in "IsToolingUpdate=true;A=1".
            string scpi = string.Format("DIAGnostic:SYSTem:UPDAte \"{0}\"," +
                "\"LocalAppFilePath=\\FlashDisk\\GTC\\boot_b\\ATC.exe;RootPath=\\FlashDisk\\GTC;IndependentUpdate=True;ThemeOption=Dark;ShowResult=False;NeedComfirm=False;IsToolingUpdate=true;{1}\"", fileName, args);

            // This call is built like the single-argument overload. Any outcome is recorded in the
            // returned response rather than checked here.
            var result = ExetuteNonQuery(scpi);
            code.Add(result);
            return new iResponse(code);
        }

        public iResponse<bool> GetIsToolingUpdate()
        {
            // The same UPDAte keyword is queried with a question mark, and the reply is read as a
            // boolean by InnerGetBoolean.
            return InnerGetBoolean("DIAGnostic:SYSTem:UPDAte?");
        }

        /// <summary>
        /// 获取Usb路径，只获取控制器主机的USB设备路径，不是终端设备
        /// </summary>
        /// <returns></returns>
        public iResponse<List<string>> GetUSB_Location()
        {
            string scpi = "DIAGnostic:SYSTem:VPID?";

            // The handler receives every reply string, not just the first, because the positions
            // are taken from the array directly.
            return OnExecute<List<string>>((string[] rets, out List<string> outMessage) =>
                {
                    outMessage = new List<string>();
                    try
                    {
                        // Only a reply with five or more strings fills the list, and then only
                        // with the first four. A reply of exactly four strings leaves the list
                        // empty.
                        if (rets.Length > 4)
                        {
                            outMessage.Add(rets[0]);
                            outMessage.Add(rets[1]);
                            outMessage.Add(rets[2]);
                            outMessage.Add(rets[3]);
                        }

                        // A short reply still returns true with an empty list, so success does not
                        // guarantee any entries.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        /// 获取有效的USBUsb路径
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetEquipmentVPID()
        {
            // This sends the same VPID query as GetUSB_Location but returns the raw reply as one
            // string.
            string scpi = "DIAGnostic:SYSTem:VPID?";
            return InnerGetString(scpi);
        }

        /// <summary>
        /// 设置微软USB的路径
        /// </summary>
        /// <returns></returns>
        public iResponse SetEquipmentMicrosoftVPID()
        {
            // The VPID keyword argument is sent unquoted.
            string scpi = "DIAGnostic:SYSTem:VPID MICRosoft";

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 设置厂商USB的路径
        /// </summary>
        /// <returns></returns>
        public iResponse SetEquipmentTelveriaVPID()
        {
            // This sends the other VPID keyword argument, in the same form as
            // SetEquipmentMicrosoftVPID.
            string scpi = "DIAGnostic:SYSTem:VPID TelveRia";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 恢复出厂
        /// </summary>
        /// <param name="type"></param>
        /// <param name="password"></param>
        /// <param name="isReboot">是否重启</param>
        /// <returns></returns>
        public iResponse ResetFactory(TypeOfUse type, string password, bool isReboot = true)
        {
            string scpi;

            // Only TypeOfUse.User selects the User restore. Manufactor and every other enum value
            // send Manufactor.
            if (type == TypeOfUse.Manufactor)
            {
                scpi = string.Format("DIAGnostic:SYSTem:RESTore Manufactor,{0}", password);
            }
            else if (type == TypeOfUse.User)
            {
                scpi = string.Format("DIAGnostic:SYSTem:RESTore User,{0}", password);
            }
            else
            {
                scpi = string.Format("DIAGnostic:SYSTem:RESTore Manufactor,{0}", password);
            }

            // When isReboot is false, the command is rebuilt with a trailing ",1". For example,
            // (User, "abc", false) sends "DIAGnostic:SYSTem:RESTore User,abc,1", and the default
            // isReboot = true sends no third field.
            if (!isReboot)
            {
                if (type == TypeOfUse.Manufactor)
                {
                    scpi = string.Format("DIAGnostic:SYSTem:RESTore Manufactor,{0},1", password);
                }
                else if (type == TypeOfUse.User)
                {
                    scpi = string.Format("DIAGnostic:SYSTem:RESTore User,{0},1", password);
                }
                else
                {
                    scpi = string.Format("DIAGnostic:SYSTem:RESTore Manufactor,{0},1", password);
                }
            }

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 重启指定的APP
        /// </summary>
        /// <param name="appName">APP文件名称</param>
        /// <returns></returns>
        public iResponse SetDeiviceTypeRestart(string appName)
        {
            // The app name is quoted and sent with the LNKRun keyword.
            string scpi = string.Format("DIAGnostic:SYSTem:LNKRun \"{0}\"", appName);

            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取当前logo
        /// </summary>
        /// <returns></returns>
        public iResponse<List<StartupLogosModel>> QueryCurrentLogo()
        {
            string scpi = "DIAGnostic:LOGO?";
            return OnExecute<List<StartupLogosModel>>(
                (strings, out result) =>
                {
                    result = new List<StartupLogosModel>();
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // Each reply string is checked, so a reply listing several bitmap names
                        // can yield several entries.
                        foreach (var items in strings)
                        {
                            // Double quotes are removed before comparison. The match is then exact
                            // and case-sensitive against the two known bitmap names, and any other
                            // name is skipped without failing the parse.
                            var temp = items.Replace("\"", "");
                            if (temp == "ConST.bmp")
                            {
                                result.Add(StartupLogosModel.ConST);
                            }
                            else if (temp == "Telveria.bmp")
                            {
                                result.Add(StartupLogosModel.Telveria);
                            }
                        }

                        // Success is returned even when no string matched, which gives an empty
                        // list.
                        return true;
                    }
                    catch
                    {
                        result = new List<StartupLogosModel>();
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        /// 设置开机启动logo
        /// </summary>
        /// <param name="logo"></param>
        /// <returns></returns>
        public iResponse SetOpenLogo(StartupLogosModel logo)
        {
            string lgName = string.Empty;

            // The enum is mapped to the same two bitmap names that QueryCurrentLogo recognizes.
            // Any other value leaves the name empty, and an empty quoted name is sent.
            if (logo == StartupLogosModel.ConST)
            {
                lgName = "ConST.bmp";
            }
            else if (logo == StartupLogosModel.Telveria)
            {
                lgName = "Telveria.bmp";
            }

            string scpi = string.Format("DIAGnostic:LOGO \"{0}\"", lgName);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 删除指定logo
        /// </summary>
        /// <param name="logosModel"></param>
        /// <returns></returns>
        public iResponse DelLogo(StartupLogosModel logosModel)
        {
            // This uses the same enum-to-file-name mapping as SetOpenLogo, but with the
            // LOGO:DELete keyword.
            string lgName = string.Empty;

            if (logosModel == StartupLogosModel.ConST)
            {
                lgName = "ConST.bmp";
            }
            else if (logosModel == StartupLogosModel.Telveria)
            {
                lgName = "Telveria.bmp";
            }

            string scpi = string.Format("DIAGnostic:LOGO:DELete \"{0}\"", lgName);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 设置固定开机图片
        /// </summary>
        /// <param name="logoName"></param>
        /// <returns></returns>
        public iResponse SetBootLogo(string logoName)
        {
            // This uses the same LOGO command as SetOpenLogo, but with any caller-supplied file
            // name instead of the two mapped ones.
            string scpi = string.Format("DIAGnostic:LOGO \"{0}\"", logoName);
            return OnExecuteCheckError(scpi);
        }

        #region 扩展ocpmm 需要
        /// <summary>
        /// 获取4自定义字符串
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersionNumber()
        {
            // The command text is sent exactly as written, and the reply is returned as a string.
            var scpi = "#(1:255):R:OVER";
            return InnerGetString(scpi);
        }
       
        public iResponse SetSemiAutomaticControlState(string TargetTemperature, string DiffTemperature, string SlewRate)
        {
            // All three values are strings inserted verbatim. The caller is responsible for number
            // formatting and for the field order target, difference, slew rate.
            string scpi = string.Format("SENSe:CONTrol:STATus:SEMiAuto {0},{1},{2}",
                TargetTemperature, DiffTemperature, SlewRate);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 设置手动模式控制
        /// </summary>
        /// <param name="lowlevel">Temperature下温度范围</param>
        /// <param name="highlevle">Temperature上温度范围</param>
        /// <param name="fanduty">风扇强度</param>
        /// <param name="airvalue">活塞目标值</param>
        /// <returns></returns>
        public iResponse SetManualTemperatureControl(string lowlevel, string highlevle, string fanduty, string airvalue)
        {
            // The four strings are passed straight through in the order lower, upper, fan, air.
            // This method does not use the DoubleToICString formatting of the double-based
            // overload.
            string scpi = string.Format("SENSe:CONTrol:STATus:MANual {0},{1},{2},{3}",
                lowlevel, highlevle, fanduty, airvalue);
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///  高低温控制器控制指令
        ///  imanual_mode_enable 1：手动模式，置0，手动模式关闭 
        ///  idata			表示加热器需要输出的功率值 
        ///  ifan			表示风扇需要控制的占空比
        /// </summary>
        /// <param name="lowerTem"></param>
        /// <param name="upperTem"></param>
        /// <param name="fanOutputValue"> 风扇输出比例</param>
        /// <param name="fanOpenValue">风扇电压开通 </param>
        /// <returns></returns>
        public iResponse SetControllerManualControl(double lowerTem, double upperTem, double fanOutputValue, double fanOpenValue)
        {
            // The doubles are formatted with DataConverter.DoubleToICString, as in the set-range
            // methods.
            string scpi = string.Format("SENSe:CONTrol:STATus:MANual {0},{1},{2},{3}",
                                        DataConverter.DoubleToICString(lowerTem),
                                        DataConverter.DoubleToICString(upperTem),
                                        DataConverter.DoubleToICString(fanOutputValue),
                                        DataConverter.DoubleToICString(fanOpenValue));
            // Errors are checked through the same path as the other setters.
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 高低温控制器：半自动控制模式开关
        /// </summary>
        /// <param name="switchState"></param>
        /// <returns></returns>
        public iResponse SetOpenSemiAutomaticControlState(OpenCloseState switchState)
        {
            string openStr = "0";
            if (switchState == OpenCloseState.Open)
            {
                openStr = "1";
            }
            // The state digit is sent as the argument after a space, giving SEMiauto 0 or SEMiauto 1.
            string scpi = string.Format("SENSe:CONTrol:SEMiauto {0}", openStr);
            return OnExecuteCheckError(scpi);
        }

        public virtual iResponse SetControllerLowerPower(double value)
        {
            // This sends a MANual command with only the first position set. The other three
            // positions are always sent as 0, so each call also zeros the upper, fan output and
            // fan-open values on the device.
            return SetControllerManualControl(value, 0, 0, 0);
        }
        public virtual iResponse SetControllerUpperPower(double value)
        {
            // Only the second position carries value. The first, third and fourth are sent as
            // zero.
            return SetControllerManualControl(0.0, value, 0.0, 0.0);
        }
        public virtual iResponse SetControllerFanOutputValue(double value)
        {
            // The value goes into the third position with zeros elsewhere. For example, 0.3 sends
            // lower 0, upper 0, fan 0.3 and fan-open 0.
            return SetControllerManualControl(0.0, 0.0, value, 0.0);
        }
        public virtual iResponse SetControllerFanOpenValue(double value)
        {
            // Only the fourth position carries value, and the lower, upper and fan output
            // positions are zeroed.
            return SetControllerManualControl(0.0, 0.0, 0.0, value);
        }

        /// <summary>
        /// 设置风扇PWM
        /// </summary>
        /// <param name="percent"></param>
        /// <returns></returns>
        public iResponse SetFanPWM(double percent)
        {
            // The percent is formatted with DoubleToICString and sent through OnExecute, not
            // OnExecuteCheckError.
            string scpi = string.Format("DIAGnostic:CONTroller:PWM {0}", DataConverter.DoubleToICString(percent));
            return OnExecute(scpi);
        }

        /// <summary>
        /// 控制风扇速度
        /// </summary>
        /// <param name="speed"></param>
        /// <returns></returns>
        public virtual iResponse SetControllerFanSpeed(FanSpeed speed)
        {
            // FullSpeed maps to 1.0 and HalfSpeed to 0.5 in the fan output position. Every other
            // FanSpeed value sends 0.0, and all three cases zero the lower, upper and fan-open
            // positions.
            if (speed == FanSpeed.FullSpeed)
            {
                return SetControllerManualControl(0.0, 0.0, 1.0, 0.0);
            }
            else if (speed == FanSpeed.HalfSpeed)
            {
                return SetControllerManualControl(0.0, 0.0, 0.5, 0.0);
            }
            else
            {
                return SetControllerManualControl(0.0, 0.0, 0.0, 0.0);
            }
        }

        /// <summary>
        /// 高低温控制器专用，测量当前实际值
        /// </summary>
        /// <returns></returns>
        public iResponse<MEASureData> GetPvValues()
        {
            var scpi = "MEASure:PV?";

            return OnExecute<MEASureData>(
                (strings, out result) =>
                {
                    result = new MEASureData();
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // The first reply string must split into at least five comma fields: lwst,
                        // upst, temppr, airpr and mc, in that order.
                        var ss = strings[0].Split(new[] { ',' });
                        if (ss.Length < 5)
                            return false;
                        result.lwst = DataConverter.ValueToDouble(ss[0]);
                        result.upst = DataConverter.ValueToDouble(ss[1]);
                        result.temppr = DataConverter.ValueToDouble(ss[2]);
                        result.airpr = DataConverter.ValueToDouble(ss[3]);
                        result.mc = DataConverter.ValueToDouble(ss[4]);
                        // A sixth field, if present, is the pressure unit, and any further fields
                        // are ignored. With exactly five fields the unit defaults to Bar.
                        if(ss.Length > 5)
                        {
                            result.PCPressureUnit = ss[5].Trim();
                        }
                        else
                        {
                            result.PCPressureUnit = "Bar";//默认Bar单位
                        }
                        // The unit check is a case-sensitive substring test. For example,
                        // "20,80,1.5,2.5,0,MPa" stores airpr as 2.5 / 10.0 = 0.25, while a unit of
                        // "mpa" would leave 2.5 unchanged.
                        if (result.PCPressureUnit.Contains("MPa"))
                        {
                            result.airpr = result.airpr / 10.0;//兼容mpa
                        }                       
                        return true;
                    }
                    catch
                    {
                        result = new MEASureData();
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        /// 高低温控制器专用，测量设置目标值(消抖未被压缩)
        /// </summary>
        /// <returns></returns>
        public iResponse<MEASureData> GetOriginalValues()
        {
            // This queries SV instead of PV. Field layout, unit default and MPa scaling are the
            // same as in GetPvValues.
            var scpi = "MEASure:SV?";

            return OnExecute<MEASureData>(
                (strings, out result) =>
                {
                    result = new MEASureData();
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        var ss = strings[0].Split(new[] { ',' });
                        if (ss.Length < 5)
                            return false;
                        result.lwst = DataConverter.ValueToDouble(ss[0]);
                        result.upst = DataConverter.ValueToDouble(ss[1]);
                        result.temppr = DataConverter.ValueToDouble(ss[2]);
                        result.airpr = DataConverter.ValueToDouble(ss[3]);
                        result.mc = DataConverter.ValueToDouble(ss[4]);

                        if (ss.Length > 5)
                        {
                            result.PCPressureUnit = ss[5].Trim();
                        }
                        else
                        {
                            result.PCPressureUnit = "Bar";//默认Bar单位
                        }
                        // The same case-sensitive MPa test divides airpr by 10.0.
                        if (result.PCPressureUnit.Contains("MPa"))
                        {
                            result.airpr = result.airpr / 10.0;//兼容mpa
                        }
                        return true;
                    }
                    catch
                    {
                        result = new MEASureData();
                        return false;
                    }
                }, scpi);
        }
        #endregion
        #region 温控器透传专用
        /// <summary>
        /// 透传3000ms,5秒超时,处理一点粘包
        /// </summary>
        /// <param name="command"></param>
        /// <param name="analyseHandler"></param>
        /// <returns></returns>
        public iResponse<T> ControlTransmissionInstruction<T>(iCPPICommand command, AnalyseReturnValueHandler<T> analyseHandler)
        {
            // The raw command bytes are Base64-encoded so that binary data fits inside a quoted
            // text argument. For example, bytes 01 02 03 become "AQID".
            var scpi = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));

            // The reply is parsed by the caller's handler under the fixed policy arguments 3000,
            // 600 and 5.
            return OnExecute(analyseHandler, new iPolicy(3000, 600, 5), scpi);
        }
        /// <summary>
        /// This matches the generic controller overload but targets the ElECtricity pass-through
        /// keyword.
        /// </summary>
        public iResponse<T> ElectricalTransmissionInstruction<T>(iCPPICommand command, AnalyseReturnValueHandler<T> analyseHandler)
        {
            var scpi = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(command.Data));

            return OnExecute(analyseHandler, new iPolicy(3000, 600, 5), scpi);
        }

        /// <summary>
        /// 透传电路测试专用,重写Control，文件采集耗时长,规避超时
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public iResponse ControlTransmissionInstruction(iCPPICommand command)
        {
            // This is the non-generic form: the same encoding and policy, with only error checking
            // and no parsed value.
            var scpi = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
            return OnExecuteCheckError(new iPolicy(3000, 600, 5), scpi);
        }
        public iResponse ElectricalTransmissionInstruction(iCPPICommand command)
        {
            // This is the electricity counterpart of the non-generic controller pass-through.
            var scpi = string.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(command.Data));

            return OnExecuteCheckError(new iPolicy(3000, 600, 5), scpi);
        }
        /// <summary>
        /// 翻译v3命令3000ms,5秒超时,处理一点粘包
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public iResponse ControlTransmissionInstruction(iCPPIV3Command command)
        {
            // An iCPPIV3Command's Data is encoded the same way as iCPPICommand's. Only the
            // parameter type differs.
            var scpi = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
            return OnExecuteCheckError(new iPolicy(3000, 600, 5), scpi);
        }

        /// <summary>
        /// 温控器透传专用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="command"></param>
        /// <param name="analyseHandler"></param>
        /// <returns></returns>
        public iResponse<T> ControlTransmissionInstruction<T>(iCPPIV3Command command, AnalyseReturnValueHandler<T> analyseHandler)
        {
            // This is the generic V3 form, which sends through the SCPI string path instead of the
            // byte-level OnExecute(iCPPIV3Command) below.
            var scpi = string.Format("DIAGnostic:CONTroller:COMMand \"{0}\"", Convert.ToBase64String(command.Data));
            return OnExecute<T>(analyseHandler, new iPolicy(3000, 600, 5), scpi);
        }
        #endregion
        #region  温控器透传 CPPIV3
        /// <summary>
        /// 执行过程分析应答结果,
        /// 默认不同时发送多条命令（如需此方式请用多线程模式）
        /// 不支持多命令串行执行
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public iResponse OnExecute(iCPPIV3Command command)
        {
            // base.ExecuteLock is held for every attempt and every sleep, so other callers sharing
            // that lock wait until the whole retry sequence ends.
            lock (base.ExecuteLock)
            {
                //批量执行命令队列
                var resultsList = new List<iResult>();
                iErrorCode lastErrorCode = new iErrorCode();
                int retryTime = 0;
                // The loop makes at most RetryCount + 1 attempts. For example, RetryCount 2 means
                // up to three Execute calls with two RetryTimeSpan sleeps between them.
                while (true)
                {
                    var result = this.Execute(command);
                    resultsList.Add(result);
                    byte[] values;
                    // The extracted bytes are discarded here. Only a valid reply frame is needed
                    // for this non-generic overload to succeed.
                    if (AnalyseResult(out values, out lastErrorCode, result))
                    {
                        //读数据需要返回值
                        return new iResponse(resultsList);

                    }
                    // The counter rises after a failed attempt and is compared with RetryCount
                    // before sleeping, so no sleep follows the last attempt.
                    retryTime++;
                    if (retryTime > this.RetryCount)
                        break;
                    Thread.Sleep(this.RetryTimeSpan);
                }
                // Every attempt's iResult is kept in resultsList. The error code comes from the
                // last failed AnalyseResult call.
                return new iResponse(resultsList, lastErrorCode);
            }
        }
        /// <summary>
        /// 执行带返回值的命令时，设置延时和重复次数曾定策略，并进行准确应答
        /// </summary>
        /// <typeparam name="T">命令返回值类型</typeparam>
        /// <param name="command">命令</param>
        /// <param name="analyseReturnValue">返回值转换委托</param>
        /// <returns>返回一个iResponse纪录每次发送的命令应答结果，以及解析后的返回值
        /// </returns>
        public iResponse<T> OnExecute<T>(iCPPIV3Command command, AnalyseReturnValueHandler<T> analyseReturnValue)
        {
            // This overload has the same locking and retry structure as the non-generic one, with
            // an added parsing step on success.
            lock (base.ExecuteLock)
            {
                //批量执行命令队列
                var resultsList = new List<iResult>();
                iErrorCode lastErrorCode = new iErrorCode();
                int retryTime = 0;
                while (true)
                {
                    var result = this.Execute(command);
                    resultsList.Add(result);
                    byte[] values;
                    // A structurally valid frame is still not enough: the handler must also accept
                    // the payload, or the attempt counts as failed.
                    if (AnalyseResult(out values, out lastErrorCode, result))
                    {
                        T returnValue;
                        // The payload bytes are decoded with the connection's configured Encoding
                        // into a single string and passed to the handler as a one-element array.
                        if (analyseReturnValue(new[] { this.CommInstance.Settings.Encoding.GetString(values) }, out returnValue))
                        {
                            return new iResponse<T>(resultsList, returnValue);
                        }
                        // A payload the handler rejects sets Fault3002 and triggers a retry, just
                        // like a frame error.
                        lastErrorCode = iErrorCode.Fault3002;
                    }
                    retryTime++;
                    if (retryTime > this.RetryCount)
                        break;
                    Thread.Sleep(this.RetryTimeSpan);
                }
                return new iResponse<T>(resultsList, lastErrorCode);
            }
        }
        #endregion
        /// <summary>
        /// This validates a reply frame against the command in result and extracts the payload
        /// bytes. It returns true with an empty payload when the reply carries only a status byte.
        /// Every path that fails sets errCode.
        /// </summary>
        private bool AnalyseResult(out byte[] returnValue, out iErrorCode errCode, iResult result)
        {
            returnValue = new byte[] { };
            errCode = new iErrorCode();
            try
            {
                var isV3 = true;
                // The first reply byte must equal the first command byte.
                if (result.Data[0] == result.Command.Data[0])
                {
                    // The reply's second byte plus one must equal the command's second byte. For
                    // example, a command byte of 0x11 requires a reply byte of 0x10.
                    if (result.Data[1] + 1 == result.Command.Data[1])
                    {
                        // isV3 is set to true, so the three-byte command-code comparison starts at
                        // index 8.
                        var send_cmdIndex = isV3 ? 8 : 6;


                        // Bytes 8, 9 and 10 of the reply must match those of the command exactly.
                        if (
                            result.Data[send_cmdIndex] == result.Command.Data[send_cmdIndex] &&
                            result.Data[send_cmdIndex + 1] == result.Command.Data[send_cmdIndex + 1] &&
                            result.Data[send_cmdIndex + 2] == result.Command.Data[send_cmdIndex + 2])
                        {
                            // BitConverter.ToUInt16 reads indexes 11 and 12 in machine byte order.
                            // On a little-endian host, bytes 05 00 give valueLength 5.
                            int valueLength = BitConverter.ToUInt16(result.Data, send_cmdIndex + (isV3 ? 3 : 3));
                            if (valueLength > 0)
                            {
                                // Byte 14 is a status byte. Any nonzero value rejects the frame
                                // with Fault3002 before any payload is taken.
                                if (result.Data[send_cmdIndex + 6] != 0)
                                {
                                    errCode = iErrorCode.Fault3002;
                                    return false;
                                }
                                if (valueLength > 1)
                                {
                                    // The payload is the valueLength - 1 bytes starting at index
                                    // 15. For example, valueLength 5 returns bytes 15 to 18. If
                                    // the frame is shorter, Take returns fewer bytes rather than
                                    // throwing.
                                    returnValue = result.Data.Skip(send_cmdIndex + 7).Take(valueLength - 1).ToArray();
                                    return true;
                                }
                                return true;//返回发送命令无返回值
                            }
                        }
                    }
                }
                // This is reached on any mismatch in the first bytes or command code, or when
                // valueLength is 0. Each of these reports Fault2002.
                errCode = iErrorCode.Fault2002;//程序预测的异常,比如数据接受错误
                return false;
            }
            catch
            {
                // A reply too short to index, or a null Data or Command, throws. The throw lands
                // here as Fault2005 with an empty payload.
                errCode = iErrorCode.Fault2005;//未知异常
                return false;
            }
        }
        #region 单表检定专用
        /// <summary>
        /// 进入强制运行模式
        /// </summary>
        /// <returns></returns>
        public iResponse EntryForwardForm()
        {
            // Entering and leaving forced mode send the same keyword with argument 1 or 0.
            string scpi = "DIAGnostic:FORWardform 1";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        ///  退出强制运行模式
        /// </summary>
        /// <returns></returns>
        public iResponse QuitForwardForm()
        {
            string scpi = "DIAGnostic:FORWardform 0";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 获取待检强制状态
        /// </summary>
        /// <returns></returns>
        public iResponse<OpenCloseState> GetForwardFormState()
        {
            // The state is read back with the FORWardform query.
            string scpi = "DIAGnostic:FORWardform?";
            return OnExecute<OpenCloseState>(
                (strings, out result) =>
                {
                    result = OpenCloseState.Close;
                    try
                    {
                        if (strings.Length < 1)
                            return false;
                        // Only the exact, untrimmed string "1" means Open. "0", " 1" or any other
                        // text gives Close.
                        if (strings[0] == "1")
                        {
                            result = OpenCloseState.Open;
                        }
                        else
                        {
                            result = OpenCloseState.Close;
                        }
                        return true;
                    }
                    catch
                    {
                        result = OpenCloseState.Close;
                        return false;
                    }
                }, scpi);
        }

        /// <summary>
        /// 设置强制状态值
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public iResponse SetForwardFormValue(Temperature t)
        {
            // The value is formatted with DoubleToICString, and the unit is sent as its ToString()
            // text after a comma.
            string scpi = string.Format("DIAGnostic:FORWardform:VALue {0},{1}", DataConverter.DoubleToICString(t.Value), t.Unit.ToString());
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 锁定强制状态
        /// </summary>
        /// <returns></returns>
        public iResponse LockForwardForm()
        {
            // The lock and unlock methods send the LOCKforward keyword with 1 or 0.
            string scpi = "DIAGnostic:LOCKforward 1";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 解锁，解除强制模式的锁定
        /// </summary>
        /// <returns></returns>
        public iResponse UnLockFordwardForm()
        {
            string scpi = "DIAGnostic:LOCKforward 0";
            return OnExecuteCheckError(scpi);
        }

        /// <summary>
        /// 进入电路检测模式
        /// </summary>
        /// <param name="value">1开启，0关闭</param>
        /// <returns></returns>
        public iResponse SetElectricalState(string value)
        {
            // value goes in verbatim. The documented inputs are 1 to enable and 0 to disable.
            string scpi = string.Format("SENSe:ELECtricity:TEST {0}", value);
            return OnExecuteCheckError(scpi);
        }


        /// <summary>
        /// 获取控制器SN
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetControlSN()
        {
            string scpi = "DIAGnostic:CONTroller:IDN?";
            var ret = InnerGetString(scpi);
            if (ret.IsCorrect)
            {
                // Surrounding white space is trimmed only when the response is correct, and a
                // failed response is returned untouched.
                ret.Result = ret.Result.Trim();
            }
            return ret;
        }
        #endregion
    }
}
