/*
 * Reads logged records off a connected instrument and writes them to disk, with the same set of
 * routines repeated for each of three device types: ATCBase, PCB and ATCUBase. GetItemInfoList is
 * the starting point: it reads every record stored under the "CONTrolcurve" key and turns each one
 * from JSON into a TemControlDataLoggingInfo. Each record carries a DataFilePath and a
 * DataImagePath. FindAndSaveData and FindAndSaveImage first ask the device how long the item at
 * that path is, then fetch it in one request, Base64-decode it and write it to the given file.
 * TemporaryDir supplies a per-user scratch folder, and DeleteTemporaryResourceFolder removes it
 * with all its content.
 */
using Common;
using Selbera.Comm.Devices;
using PCB = Selbera.Comm.Devices.PCB.PCB;
using System.Windows.Interop;
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.ATCU;
using Newtonsoft.Json;
using System.IO;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The class has no fields; every method works only on the device object and record passed to
    /// it.
    /// </summary>
    public static class T01DataLoggingCore
    {
        #region ATC
        /// <summary>
        /// 读取数据长度
        /// </summary>
        public static int ReadDataLength(ATCBase atc, TemControlDataLoggingInfo Instance)
        {
            // Zero comes back both when the device reports an error and when the item is really
            // empty, so callers cannot tell the two apart; the save methods treat either case as
            // nothing to fetch.
            int Length = 0;
            var resultLength = atc.GetApplicationDataLength(Instance.DataFilePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        public static int ReadDataLength(PCB atc, TemControlDataLoggingInfo Instance)
        {
            // Same steps as the ATCBase overload, sent to a PCB device.
            int Length = 0;
            var resultLength = atc.GetApplicationDataLength(Instance.DataFilePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        /// <summary>
        /// 读取图片长度
        /// </summary>
        public static int ReadImageLength(ATCBase atc, TemControlDataLoggingInfo Instance)
        {
            // Identical to ReadDataLength except that it sizes the item at DataImagePath, the
            // picture that belongs to the record.
            int Length = 0;
            var resultLength = atc.GetApplicationDataLength(Instance.DataImagePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        public static int ReadImageLength(PCB atc, TemControlDataLoggingInfo Instance)
        {
            // Same steps as the ATCBase overload, sent to a PCB device.
            int Length = 0;
            var resultLength = atc.GetApplicationDataLength(Instance.DataImagePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        /// <summary>
        /// 找到数据
        /// </summary>
        public static bool FindAndSaveData(ATCBase atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // The length must be known first because the fetch below asks for bytes 0 to
                // length in one call; a zero length ends the method here with false, and no file
                // is created.
                var length = ReadDataLength(atc, Instance);
                if (length == 0) return false;

                // The payload comes back as Base64 text in SensorBase64, not as raw bytes.
                var resultBase64String = atc.GetApplicationDatas(Instance.DataFilePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    // Malformed Base64 throws FormatException, which the catch below logs and
                    // turns into false; at that point no file has been created yet.
                    var bData = Convert.FromBase64String(BaseString);
                    // File.Create overwrites any existing file at fileName; a missing directory or
                    // a locked file throws, and the catch logs it.
                    using (var stream = System.IO.File.Create(fileName))
                    {
                        stream.Write(bData, 0, bData.Length);
                        stream.Close();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Every failure ends in false after logging, so no exception leaves this method.
                LogWrapper.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// 找到数据
        /// </summary>
        public static bool FindAndSaveData(PCB atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // Same sequence as the ATCBase overload: get the size, fetch from offset 0,
                // decode, then write.
                var length = ReadDataLength(atc, Instance);
                if (length == 0) return false;

                var resultBase64String = atc.GetApplicationDatas(Instance.DataFilePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    var bData = Convert.FromBase64String(BaseString);
                    using (var stream = System.IO.File.Create(fileName))
                    {
                        stream.Write(bData, 0, bData.Length);
                        stream.Close();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// 找到图片
        /// </summary>
        public static bool FindAndSaveImage(ATCBase atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // The image goes through the same size-then-fetch sequence as the data file, but
                // it is read from DataImagePath.
                var length = ReadImageLength(atc, Instance);
                if (length == 0) return false;

                var resultBase64String = atc.GetApplicationDatas(Instance.DataImagePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    var bData = Convert.FromBase64String(BaseString);
                    // The decoded bytes are loaded as a System.Drawing image and saved again as
                    // PNG, so the file is PNG whatever format the device sent; bytes that are not
                    // a readable image throw ArgumentException, which is logged and gives false.
                    using (var stream = new System.IO.MemoryStream(bData))
                    {
                        System.Drawing.Image im = System.Drawing.Image.FromStream(stream);
                        // Save runs inside the using block because an Image created from a stream
                        // needs that stream to stay open while it is used.
                        im.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// 读取图片
        /// </summary>
        public static bool FindAndSaveImage(PCB atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // Same sequence as the ATCBase overload: get the size, fetch, decode, then
                // re-encode as PNG.
                var length = ReadImageLength(atc, Instance);
                if (length == 0) return false;

                var resultBase64String = atc.GetApplicationDatas(Instance.DataImagePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    var bData = Convert.FromBase64String(BaseString);
                    using (var stream = new System.IO.MemoryStream(bData))
                    {
                        System.Drawing.Image im = System.Drawing.Image.FromStream(stream);
                        im.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// 获取信息列表
        /// </summary>
        public static List<TemControlDataLoggingInfo> GetItemInfoList(ATCBase atc, out bool isOK)
        {
            int Length = 0;
            // isOK starts true and turns false on any failed device call, while the list still
            // collects every record that did arrive.
            isOK = true;

            List<TemControlDataLoggingInfo> listData = new List<TemControlDataLoggingInfo>();

            // The count says how many records are stored under this key; records are then fetched
            // by index, from 0 to count - 1.
            var resultLength = atc.GetApplicationDataCount("CONTrolcurve");
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            else
            {
                isOK = false;
            }

            // A failed count leaves Length at 0, so the loop is skipped and an empty list comes
            // back with isOK false.
            if (Length != 0)
            {
                for (int i = 0; i < Length; i++)
                {
                    var resultString = atc.GetApplicationData("CONTrolcurve", i);
                    if (resultString.IsCorrect)
                    {
                        var data = resultString.Result;
                        // Deserialization errors are not caught here; they reach the caller,
                        // unlike failures in the save methods.
                        var des = Newtonsoft.Json.JsonConvert.DeserializeObject<TemControlDataLoggingInfo>(data);
                        listData.Add(des);
                    }
                    else
                    {
                        // A failed record is skipped, so after it the list positions no longer
                        // match device indexes; if index 1 of 3 fails, the list holds records 0
                        // and 2 at positions 0 and 1.
                        isOK = false;
                    }
                }
            }
            return listData;
        }

        /// <summary>
        /// 获取信息列表
        /// </summary>
        public static List<TemControlDataLoggingInfo> GetItemInfoList(PCB atc, out bool isOK)
        {
            int Length = 0;
            // Same procedure as the ATCBase overload, including how isOK is set and how failed
            // records are skipped.
            isOK = true;

            List<TemControlDataLoggingInfo> listData = new List<TemControlDataLoggingInfo>();

            var resultLength = atc.GetApplicationDataCount("CONTrolcurve");
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            else
            {
                isOK = false;
            }

            if (Length != 0)
            {
                for (int i = 0; i < Length; i++)
                {
                    var resultString = atc.GetApplicationData("CONTrolcurve", i);
                    if (resultString.IsCorrect)
                    {
                        var data = resultString.Result;
                        var des = Newtonsoft.Json.JsonConvert.DeserializeObject<TemControlDataLoggingInfo>(data);
                        listData.Add(des);
                    }
                    else
                    {
                        isOK = false;
                    }
                }
            }
            return listData;
        }
        #endregion

        #region ATCU
        /// <summary>
        /// 获取信息列表
        /// </summary>
        public static List<TemControlDataLoggingInfo> GetItemInfoList(ATCUBase atc, out bool isOK)
        {
            int Length = 0;
            // Same procedure as the ATCBase overload, sent to an ATCU device.
            isOK = true;

            List<TemControlDataLoggingInfo> listData = new List<TemControlDataLoggingInfo>();

            var resultLength = atc.GetApplicationDataCount("CONTrolcurve");
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            else
            {
                isOK = false;
            }

            if (Length != 0)
            {
                for (int i = 0; i < Length; i++)
                {
                    var resultString = atc.GetApplicationData("CONTrolcurve", i);
                    if (resultString.IsCorrect)
                    {
                        var data = resultString.Result;
                        var des = Newtonsoft.Json.JsonConvert.DeserializeObject<TemControlDataLoggingInfo>(data);
                        listData.Add(des);
                    }
                    else
                    {
                        isOK = false;
                    }
                }
            }
            return listData;
        }

        /// <summary>
        /// 读取数据长度
        /// </summary>
        public static int ReadDataLength(ATCUBase atc, TemControlDataLoggingInfo Instance)
        {
            int Length = 0;
            // Zero means either a failed query or an empty item, as in the ATCBase overload.
            var resultLength = atc.GetApplicationDataLength(Instance.DataFilePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        /// <summary>
        /// 读取图片长度
        /// </summary>
        public static int ReadImageLength(ATCUBase atc, TemControlDataLoggingInfo Instance)
        {
            int Length = 0;
            var resultLength = atc.GetApplicationDataLength(Instance.DataImagePath);
            if (resultLength.IsCorrect)
            {
                Length = resultLength.Result;
            }
            return Length;
        }

        /// <summary>
        /// 找到数据
        /// </summary>
        public static bool FindAndSaveData(ATCUBase atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // Same size, fetch, decode and write sequence as the ATCBase overload; any failure
                // is logged and gives false.
                var length = ReadDataLength(atc, Instance);
                if (length == 0) return false;

                var resultBase64String = atc.GetApplicationDatas(Instance.DataFilePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    var bData = Convert.FromBase64String(BaseString);
                    using (var stream = System.IO.File.Create(fileName))
                    {
                        stream.Write(bData, 0, bData.Length);
                        stream.Close();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// 找到图片
        /// </summary>
        public static bool FindAndSaveImage(ATCUBase atc, TemControlDataLoggingInfo Instance, string fileName)
        {
            try
            {
                // Same sequence as the ATCBase image overload; the output is always PNG.
                var length = ReadImageLength(atc, Instance);
                if (length == 0) return false;

                var resultBase64String = atc.GetApplicationDatas(Instance.DataImagePath, 0, length);
                if (resultBase64String.IsCorrect)
                {
                    var data = resultBase64String.Result;
                    var BaseString = data.SensorBase64;

                    var bData = Convert.FromBase64String(BaseString);
                    using (var stream = new System.IO.MemoryStream(bData))
                    {
                        System.Drawing.Image im = System.Drawing.Image.FromStream(stream);
                        im.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWrapper.Exception(e);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 临时文件目录
        /// </summary>
        public static String TemporaryDir
        {
            get
            {
                // Each read builds the path under the user's roaming application data folder and
                // creates the folder if it is absent, so even reading this property changes the
                // disk.
                String tempFolder = string.Format("{0}\\Telveria\\Telveria TempFolder", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)); ;
                if (!System.IO.Directory.Exists(tempFolder))
                {
                    System.IO.Directory.CreateDirectory(tempFolder);
                }
                return tempFolder;
            }
        }

        /// <summary>
        /// 删除临时资源文件夹
        /// </summary>
        public static void DeleteTemporaryResourceFolder()
        {
            try
            {
                // Reading TemporaryDir creates the folder when it is missing, so this test passes
                // and the folder is then removed; the next read of TemporaryDir creates it again.
                if (System.IO.Directory.Exists(TemporaryDir))
                {
                    // The true argument also deletes all files and subfolders; if a file is still
                    // open elsewhere, Delete throws, and the exception is logged and swallowed.
                    System.IO.Directory.Delete(TemporaryDir, true);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }
    }
}
