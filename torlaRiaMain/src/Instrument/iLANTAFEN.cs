/*
 * Wraps a LANTAFEN device, reached over USB or a socket, for the instrument list. It reads the
 * model, serial number and version, lists application and DAQ files, deletes records, and copies a
 * DAQ file to disk. Both constructors copy the global timeout and retry values into the device's
 * Policy, so every later request runs under them. Queries call the device synchronously and turn
 * failures into false or an empty list. SaveDAQFile calls AppendDAQFile once per chunk, and each
 * call appends the decoded bytes of a correct reply to the target file, so the chunks land in the
 * order they were requested.
 */
using System;
using System.Collections.Generic;

using Selbera.Comm.Devices;
using Selbera.Comm.Data.LANTAFEN;
using Selbera.Comm.Core;
using Selbera.Comm.Commander;
using Selbera.Comm.Utilities;
using System.Net;
using System.Drawing;
using torlaRia.Properties;
using torlaRia.Main.Instrument.iInstrumentApp;
using torlaRia.Main.Base;
using System.IO;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.ATCU.Task.Serialization.SearchCandition;
using Selbera.Comm.Devices.ATCU.Task.Serialization.DIInstruments;
using ATCU.Documenting.Serialization.DITasks;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Wraps a LANTAFEN device. Besides identity and file queries, it downloads DAQ files in chunks
    /// appended to a local file.
    /// </summary>
    public class iLANTAFEN : iInstrument, INetwork
    {
        #region iLANTAFEN
        /// <summary>
        /// Lock object held only by DeleteDQARecord; SaveDAQFile locks on the instance itself, so a
        /// delete and a save do not wait for each other.
        /// </summary>
        Object balanceLock = new Object();
        /// <summary>
        /// Connection used by every device call here; each constructor sets it before
        /// SetConfiguration reads its Policy.
        /// </summary>
        private Selbera.Comm.Devices.LANTAFENBase _DeviceInstance;
        public Selbera.Comm.Devices.LANTAFENBase DeviceInstance
        {
            get { return _DeviceInstance; }
            set { _DeviceInstance = value; }
        }
        /// <summary>
        /// Tells the instrument list which application type opens this device.
        /// </summary>
        public override Type InstrumentType
        {
            get
            {
                return typeof(iInstrumentApp.lantafenInstrument);
            }
        }

        public override Image Image
        {
            get
            {
                return Resources.iLANTAFEN;
            }
        }
        /// <summary>
        /// This and the next three properties read GlobalParameters on each access; a changed value
        /// reaches the device only when SetConfiguration copies it into Policy again.
        /// </summary>
        public int TryCount
        {
            get
            {
                return GlobalParameters.GetTryCount();
            }
        }
        public int RequestDelauMs
        {
            get
            {
                return GlobalParameters.GetRequestDelauMs();
            }
        }
        public int ReceiveDelayMs
        {
            get
            {
                return GlobalParameters.GetReceiveDelayMs();
            }
        }
        public int ResponseDelayMs
        {
            get
            {
                return GlobalParameters.GetResponseDelayMs();
            }
        }

        /// <summary>
        /// USB path: the caller supplies an already created device object, and vid/pid go to the
        /// base class.
        /// </summary>
        public iLANTAFEN(int vid, int pid, Selbera.Comm.Devices.LANTAFENBase usbDevice)
            : base(vid, pid)
        {
            DeviceInstance = usbDevice;
            SetConfiguration();

            IsAvailable = true;
        }
        /// <summary>
        /// Network path: IPAddress.Parse and int.Parse throw on a malformed IP or port before any
        /// device object exists, and ResponseDelayMs becomes the socket connect timeout in
        /// milliseconds.
        /// </summary>
        public iLANTAFEN(NetworkCommunicationSeting setting)
        {
            SocketCommSettings settings = new SocketCommSettings(IPAddress.Parse(setting.IP), int.Parse(setting.Port), true);
            settings.SocketConnectTimeout = new TimeSpan(0, 0, 0, 0, ResponseDelayMs);
            DeviceInstance = new Selbera.Comm.Devices.LANTAFENBase(settings);
            SetConfiguration();
            IsAvailable = true;
        }
        #endregion

        #region interface IInstrument

        /// <summary>
        /// Fills Model, SerialNumber and Version.Text from the device and reports whether the
        /// device gave anything usable.
        /// </summary>
        public override bool Update()
        {
            // Test mode skips the device entirely and puts one fixed string, chosen by the UI
            // culture, into all three fields.
            if (GlobalParameters.IsTestModel)
            {
                //test
                switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
                {
                    case "zh-CHS":
                        SerialNumber = Model = Version.Text = "ConST685";
                        break;
                    default:
                        SerialNumber = Model = Version.Text = "ADT286";
                        break;
                }
                return true;
            }
            else
            {
                try
                {
                    Model = DeviceInstance.GetDevType().Result;
                    SerialNumber = DeviceInstance.GetSerialNumber().Result;
                    // The version reply is split on spaces and used only when it has exactly two
                    // parts; for example "X 1.2\0" becomes "1.2" once NUL characters are removed
                    // and the text is trimmed.
                    string[] versions = DeviceInstance.GetVersion().Result.Split(new char[] { ' ' });
                    if (versions.Length == 2)
                        Version.Text = versions[1].Replace("\0", "").Trim();
                    // The connection is closed once the three queries are done, so the next caller
                    // must open it again.
                    DeviceInstance.Close();
                    // A non-empty serial number or a non-empty version is enough for success.
                    if (SerialNumber.Length > 0 || Version.Text.Length > 0)
                        return true;
                    else
                        return false;

                }
                catch
                {
                    // Any exception from the queries, including a null result being split, ends in
                    // false without logging.
                    return false;
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Closes the device connection before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        #endregion

        #region IInstrument Members

        /// <summary>
        /// Any exception from closing is swallowed, so this returns true on every path.
        /// </summary>
        public bool Close()
        {
            try
            {
                DeviceInstance.Close();
            }
            catch
            {
            }
            return true;
        }

        public bool Open()
        {
            return DeviceInstance.Open();
        }

        /// <summary>
        /// Pushes the global request timeout, receive idle timeout and retry count into the device
        /// Policy; both constructors call it after DeviceInstance is set.
        /// </summary>
        public void SetConfiguration()
        {
            DeviceInstance.Policy.RequestTimeOut = this.RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = this.ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = this.TryCount;
        }

        #endregion
        #endregion

        #region TAU动态链接库

        /// <summary>
        /// Asks for the file count first and fetches info only when the count is correct and
        /// non-zero; any failure yields an empty list.
        /// </summary>
        public List<FileResultItem> GetFileResultItems(ApplicationTypes type)
        {
            int fCount = 0;
            List<FileResultItem> files = new List<FileResultItem>();
            iResponse<int> countResponse = DeviceInstance.GetApplicationFilesCount(type);
            if (countResponse.IsCorrect)
            {
                fCount = countResponse.Result;
                if (fCount != 0)
                {
                    // This listing starts at index 1, while GetAllDAQItems starts at 0.
                    iResponse<List<FileResultItem>> getResponse = DeviceInstance.GetFilesInfo_ETF(1, fCount);
                    if (getResponse.IsCorrect)
                    {
                        files = getResponse.Result;
                        return files;
                    }
                }
            }
            return files;
        }
        /// <summary>
        /// 判断当前设备是否为iLANTAFEN
        /// </summary>
        /// <param name="typeName">当前设备类型名称</param>
        /// <returns></returns>
        public bool IsNetwork(string typeName="LANTAFEN")
        {
            try
            {
                // The device counts as this type when its version reply contains typeName;
                // String.Contains is ordinal and case-sensitive, and exceptions are logged and
                // give false.
                iResponse<string> response = DeviceInstance.GetVersion();
                if (response.IsCorrect && response.Result.Contains(typeName))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return false;
            }
        }
        #endregion

        #region DAQ编辑功能

        /// <summary>
        /// 获取DAQ文件列表
        /// </summary>
        /// <returns>DAQ文件列表</returns>
        public List<FileResultItem> GetAllDAQItems()
        {
            List<FileResultItem> files = new List<FileResultItem>();
            iResponse<int> countResponse = DeviceInstance.GetDAQFilesCount();
            if (countResponse.IsCorrect)
            {
                int fCount = countResponse.Result;
                // There is no zero check here, so a count of 0 still sends a request for the range
                // (0, 0).
                iResponse<List<FileResultItem>> getResponse = DeviceInstance.GetDAQFilesInfo(0, fCount);
                if (getResponse.IsCorrect)
                {
                    files = getResponse.Result;
                }
            }
            return files;
        }

        /// <summary>
        /// 保存DAQ文件
        /// </summary>
        /// <param name="tag">需要保存的DAQ条目</param>
        /// <param name="fileName">DAQ文件保存绝对路径</param>
        /// <returns>保存是否成功</returns>
        public bool SaveDAQFile(FileResultItem tag, string fileName)
        {
            // Downloads the file in 2048-byte chunks. For tag.Length 5000 the loop reads offsets 0
            // and 2048, after which startIndex is 4096; since 5000 < 6144 the loop stops, and the
            // tail request reads the 904 bytes at offset 4096. A file shorter than 2048 bytes
            // skips the loop and is read in one tail request.
            lock (this)
            {
                iResponse response = null;   //保存时每次的响应对象
                int startIndex = 0;          //单次读取文件的起始位置
                int length = (int)tag.Length;//DAQ文件大小

                int requestLength = 2048;    //单次读取2048个数据
                // Each chunk gets the first attempt plus up to 10 retries, so at most 11 requests.
                int tryCount = 10;           /*如果读取的结果校验不正确，需要再次读取，读取的次数<tryCount，>= tryCount认为读取失败*/

                // Full chunks continue while a whole 2048-byte block still fits inside the file
                // length.
                while (length >= startIndex + requestLength)
                {
                    tryCount = 10;
                    //查询指令，在SCПI手册中查找的，查询DAALOG文件时，只使用usb接口。
                    string cmd = string.Format("PATTern:DAQ:DATA?  {0},{1},{2}", "\"" + tag.FileFullName + "\"", startIndex, requestLength);
                    iResponse result = AppendDAQFile(cmd, fileName, 2048, true);
                    //如果当前结果不正确，并且读取次数小于tryCount，那么继续读取
                    while (!result.IsCorrect && tryCount > 0)
                    {
                        tryCount--;
                        // The last failed reply is kept so its content can be logged.
                        response = result;//为了log日志中得到最后的失败原因
                        result = AppendDAQFile(cmd, fileName, 2048, true);
                    }

                    // The offset advances only after the chunk was read; a chunk that fails every
                    // retry ends the save as failed.
                    if (!result.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(result.GetContent(true, true)));
                        return false;
                    }
                    startIndex += requestLength;
                }
                // The loop exits only when this condition holds, so the tail request runs after
                // every loop that completes.
                if (length < startIndex + requestLength)
                {
                    tryCount = 10;
                    //查询指令，在SCПI手册中查找的，查询DAALOG文件时，只使用usb接口。
                    string cmd = string.Format("PATTern:DAQ:DATA?  {0},{1},{2}", "\"" + tag.FileFullName + "\"", startIndex, length - startIndex);
                    // isVerify is false because the tail chunk is shorter than 2048 bytes and
                    // would fail the length check.
                    iResponse result = AppendDAQFile(cmd, fileName, 2048, false);
                    //如果当前结果不正确，并且读取次数小于tryCount，那么继续读取
                    while (!result.IsCorrect && tryCount > 0)
                    {
                        tryCount--;
                        response = result;//为了log日志中得到最后的失败原因
                        result = AppendDAQFile(cmd, fileName, 2048, false);
                    }
                    // The tail's final reply decides the return value of the whole save.
                    response = result;
                }
                if (response == null)
                    response = new iResponse(null, true, new iErrorCode());
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                   
                }
                // True only when the last chunk was read and appended.
                return response.IsCorrect;

            }
        }
        /// <summary>
        /// 删除DAQ和Result文件中的记录
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool DeleteDQARecord(List<string> items)
        {
            // Sends the delete for all given record names in one device call and logs the reply
            // content when it fails.
            lock (balanceLock)
            {
                iResponse response = DeviceInstance.DeleteDQARecord(items);
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent(true, true)));
                }
                return response.IsCorrect;
            }
        }


        /// <summary>
        /// 读出DAQ文件中2048个字符写入到saveFilePath中(二进制字符)
        /// </summary>
        /// <param name="cmd">指令 PATTern:DAQ:DATA? "D:\SaveRecord\Daqlogs\DAQ_0000000115.00" ,0,2048</param>
        /// <param name="saveFilePath">保存的绝对路径</param>
        /// <param name="count">读取的长度：2048</param>
        /// <param name="isVerify">校验文件长度等于2048为true，最后一次为false</param>
        /// <returns></returns>
        public iResponse AppendDAQFile(string cmd, string saveFilePath, int count, bool isVerify = false)
        {
            // Sends cmd and handles the reply in the delegate. The first returned string must
            // split on commas into exactly two parts; the first part is Base64 file data. A
            // rejected reply writes nothing to the file, so a retry does not duplicate bytes.
            iResponse response = DeviceInstance.OnExecute<iResponse>((delegate(string[] returnValue, out iResponse result)
            {
                if (returnValue.Length != 0)
                {
                    string contentArrys = returnValue[0];
                    #region 获取内容主体，值二进制数流
                    string[] contentArry = contentArrys.Split(',');
                    // Any other number of comma-separated parts falls through to the false return
                    // below.
                    if (contentArry.Length == 2) //string[0] 二进制文件，string[1] 原始文件长度
                    {
                        string contents = contentArry[0];
                        // Convert.FromBase64String throws FormatException on text that is not
                        // valid Base64.
                        byte[] allines = Convert.FromBase64String(contents);
                        // Full chunks must decode to exactly count bytes; a short or long block is
                        // refused so that the caller reads it again.
                        if (isVerify && allines.Length != count)
                        {
                            result = null;
                            return false; //verify for the mahjor conditions，if not equal to 2048 read again。
                        }

                        // FileMode.Append creates the file if it is missing and otherwise adds to
                        // the end, so any earlier contents at saveFilePath stay ahead of the new
                        // data.
                        Stream stream = new FileStream(saveFilePath, FileMode.Append);
                        stream.Write(allines, 0, allines.Length);
                        stream.Close();
                        result = new iResponse();
                        return true;
                    }
                    #endregion
                }
                // An empty reply, or one without exactly two parts, is reported as unusable.
                result = null;
                return false;
            }), cmd);

            return response;
        }
        #endregion

    }
}
