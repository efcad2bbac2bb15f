/*
 * Serial-port driver for a pressure instrument that exchanges colon-separated text commands,
 * prefixed "255:R:" for reads and "255:W:" for writes. Update queries model, serial number,
 * version and range, taking the value from the fourth colon field of each reply. A property is
 * left unchanged when its reply lacks the expected tag or has too few fields. GetLoggingFile
 * parses a stored log as four header lines followed by records of three lines each. The logging
 * methods convert zero-based file indexes to the instrument's one-based numbering, and the write
 * commands report success only when the reply contains "OK".
 */
using System;
using System.IO.Ports;

using Selbera.Domain.BusinessObject.UnitPressure;
using Selbera.Domain.DataProcessing;

using torlaRia.Main.Instrument.iPGCLogging;
using torlaRia.Properties;

namespace torlaRia.Main.Instrument
{
    public class iPGC : iInstrument
    {
        #region Public Properties

        /// <summary>
        /// Driver which is used to communicate with the instrument
        /// </summary>
        public override Type InstrumentType
        {
            get { return typeof(pgcInstrument); }
        }

        /// <summary>
        /// Image which represent the instrument
        /// </summary>
        public override System.Drawing.Image Image
        {
            get { return torlaRia.Properties.Resources.iPCalibrator; }
        }

        /// <summary>
        /// Lower range value from the ORAN reply; set together with URV only when both numbers
        /// parse.
        /// </summary>
        public double LRV
        {
            get;
            set;
        }

        public double URV
        {
            get;
            set;
        }

        /// <summary>
        /// Index into PRESUnit.Items of the unit named in the range reply; unchanged when no name
        /// or alias matches.
        /// </summary>
        public int UnitIndex
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a object with the given communication information
        /// </summary>
        public iPGC(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            // Marked available at construction without any exchange with the device.
            this.IsAvailable = true;
        }

        #endregion

        #region Implement parents' members

        public override bool Update()
        {
            string strOModel = this.SendCommand("255:R:OTYPE", "\0", 3);
            if (strOModel.Contains("F:OTYPE"))
            {
                string[] sInfos = strOModel.Split(':');
	
                if (sInfos != null && sInfos.Length > 3)
                {
                    this.Model = sInfos[3];
		
                    // A non-empty Model entry in the Profile file under the startup folder, in the
                    // section named after this class, overrides the model the instrument reported.
                    string mName = this.GetType().Name;
                    string model = iProfile.GetValue
                        (mName
                        , "Model"
                        , System.Windows.Forms.Application.StartupPath + "\\Profile");

                    if (model != string.Empty)
                        this.Model = model;
                }
            }

            string strCodeNo = this.SendCommand("255:R:OCODE", "\0", 3);
            if (strCodeNo.Contains("F:OCODE"))
            {
                string[] sInfos = strCodeNo.Split(':');

                if (sInfos != null && sInfos.Length > 3)
                {
                    this.SerialNumber = sInfos[3];
                }
            }

            string strOVer = this.SendCommand("255:R:OVER", "\0", 3);
            if (strOVer.Contains("F:OVER"))
            {
                string[] sInfos = strOVer.Split(':');

                if (sInfos != null && sInfos.Length > 3)
                {
                    // The version text is uppercased and a fixed marker is removed before it is
                    // stored.
                    this.Version.Text = sInfos[3].ToUpper().Replace("CONST273",string.Empty);
                }
            }

            string strORang = this.SendCommand("255:R:ORAN", "\0", 3);
            if (strORang.Contains("F:ORAN"))
            {
                string[] sInfos = strORang.Split(':');

                // Needs at least six fields: lower value at index 3, upper at 4 and unit at 5. A
                // reply where only one number parses changes neither LRV nor URV.
                if (sInfos.Length >= 6)
                {
                    double dLrv = double.NaN;
                    double dUrv = double.NaN;

                    if(DataConverter.ICStringToDouble(sInfos[3].Trim(), out dLrv)
                        && DataConverter.ICStringToDouble(sInfos[4].Trim(), out dUrv))
                        {
                        this.LRV = dLrv;
                        this.URV = dUrv;

                        for (int i = 0; i < PRESUnit.Items.Length; i++)
                        {
                            // Matches by name or alias only, ignoring case, unlike Tapc which also
                            // accepts the official spelling; the first match wins.
                            if (sInfos[5].ToUpper().Equals(PRESUnit.Items[i].Name.ToUpper()) ||
                                sInfos[5].ToUpper().Equals(PRESUnit.Items[i].Alias.ToUpper()))
                                {
                                this.UnitIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
            // Returns true whether or not any query succeeded.
            return true;
        }

        #endregion

        #region PGC Action

        /// <summary>
        /// A fixed count that is not read from the instrument.
        /// </summary>
        public int GetLoggingFileCount()
        {
            // 2012/10/15更新：分析演算法的文件從MTL010提升到MTL030
            return 30;
        }

        public iPGCFile GetLoggingFile(int fileIndex)
        {
            iPGCFile file = new iPGCFile();

            // fileIndex 0 requests file 1 from the instrument.
            string strRDO = this.SendCommand(string.Format("255:R:FRDO:{0}", fileIndex + 1), "\0", 5);

            //為符合.NET標準，移除減號
            strRDO = strRDO.Replace("-", string.Empty).TrimStart('\r', '\n').TrimEnd('\r', '\n');
            // Once hyphens are removed and outer line breaks are trimmed, the remaining LF
            // characters are dropped so the reply splits into lines on CR alone.
            strRDO = strRDO.Replace("\n", string.Empty);
            string[] sInfos = strRDO.Split('\r');

            if (sInfos.Length >= 4)
            {
                string[] sName = sInfos[0].Split(':');
                if (sName != null && sName.Length > 1)
                {
                    //資料前面有剩';'，移除掉
                    file.Name = sName[1].Replace(";", "");
                }

                string[] sNumber = sInfos[1].Split(':');
                if (sNumber != null && sNumber.Length > 1)
                {
                    file.Number = sNumber[1];
                }

                string[] sScale = sInfos[2].Split(':');
                if (sScale != null && sScale.Length > 1)
                {
                    file.Scale = sScale[1];
                }

                string[] sCount = sInfos[3].Split(':');
                if (sCount != null && sCount.Length > 1)
                {
                    // If the count does not parse, TryParse writes 0 into file.Count.
                    Int32.TryParse(sCount[1].Trim(), out file.Count);
                }

                // The remaining lines are grouped in threes, one group per record, and any partial
                // group at the end is ignored. For example, 11 lines give (11 - 4) / 3 = 2
                // records, and the last line is dropped.
                int iDatas = (sInfos.Length - 4) / 3;

                if (iDatas > 0)
                {
                    for (int i = 0; i < iDatas; i++)
                    {
                        iPGCData tPGCData = iPGCData.CreateInstance
                            (sInfos[4 + 3 * i]
                            , sInfos[4 + 3 * i + 1]
                            , sInfos[4 + 3 * i + 2]);
                        // A group for which CreateInstance returns null is skipped, so Items may
                        // hold fewer entries than iDatas.
                        if (tPGCData != null)
                        {
                            file.Items.Add(tPGCData);
                        }
                    }
                }
            }

            return file;
        }

        public bool DeleteLoggingFile(int fileIndex)
        {
            // Uses the same one-based numbering as GetLoggingFile; success means "OK" appears
            // anywhere in the reply.
            string result = this.SendCommand(string.Format("255:W:FDELO:{0}", fileIndex + 1), "\0", 3);

            if (result.Contains("OK"))
                return true;
            else
                return false;
        }

        public bool FormatLoggingFile()
        {
            // Success is judged only by "OK" appearing anywhere in the reply.
            string result = this.SendCommand("255:W:FDELA", "\0", 10);

            if (result.Contains("OK"))
                return true;
            else
                return false;
        }

        public bool CloseSpeaker()
        {
            // Writes 0 to OBEEP and returns true only when the reply contains "OK".
            string result = this.SendCommand("255:W:OBEEP:0", "\0", 3);

            if (result.Contains("OK"))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
