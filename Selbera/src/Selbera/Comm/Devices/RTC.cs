/*
 * Drives an RTC device over whichever transport its constructor picks: it reads electrical
 * diagnostics from binary CPPI replies, reads all channels through one text query, and checks the
 * device's identity. Most getters build a CPPI command and pass it, with a decoding callback, to
 * ElectricalTransmissionInstruction. The callback Base64-decodes the first reply string into a
 * CDatagram and reads a fixed offset of its Block. Setters that need a particular iPolicy instead
 * wrap the command bytes as Base64 in a DIAGnostic:ElECtricity:COMMand text line for
 * OnExecuteCheckError. GetAllChannelData parses a semicolon-separated text reply into
 * AllElectricityData, and the USB vendor and product IDs are static, so every instance shares
 * them.
 */
using System;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

using Selbera.IO;
using Selbera.IO.USB;

using Selbera.Domain;
using Selbera.Domain.DataProcessing;

using Selbera.Comm.Core;
using Selbera.Comm.Common;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Devices.ATCU.Data;
using Selbera.Comm.Data.HeatSource;
using Selbera.Comm.Data.FIU;
using Selbera.Comm.Data.ATCU;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.PCB.Data;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Device class layered on ATCUBase. Every constructor only forwards its transport arguments to
    /// the matching base constructor, so this class adds commands and parsing but no connection
    /// logic of its own.
    /// </summary>
    [Serializable]
    public class RTC : ATCUBase
    {
        #region 工厂模式
        public RTC(IPAddress ipAddress, int port, bool isConnectionOriented) : base(ipAddress, port, isConnectionOriented) { }
        public RTC(IPAddress ipAddress, int port) : base(ipAddress, port) { }
        public RTC(String serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity) : base(serialPortName, baudrate, databits, stopBits, parity) { }
        public RTC(String serialPortName) : base(serialPortName) { }
        /// <summary>
        /// Opens by USB vendor ID, product ID and location as given; the static VID and PID below
        /// are not used by this constructor, only by GetAllOnlineUSBDevices.
        /// </summary>
        public RTC(ushort vid, ushort pid, string location) : base(vid, pid, location) { }
        public RTC(CommSettings settings) : base(settings) { }
        public RTC(ICommClient commInstance) : base(commInstance) { }
        #endregion

        #region 成员变量
        /// <summary>
        /// Default USB identifiers held as statics: changing them through VID or PID affects every
        /// RTC instance and every later device search in the process.
        /// </summary>
        private static int _vid = 0x2E19;
        private static int _pid = 0x036E;
        public static int VID
        {
            get { return _vid; }
            set { _vid = value; }
        }

        public static int PID
        {
            get { return _pid; }
            set { _pid = value; }
        }

        /// <summary>
        /// Lists attached USB devices that match the current static VID and PID. The list starts
        /// empty and USBDevice.Find fills it by reference, so an empty list means no device was
        /// added.
        /// </summary>
        public static List<DeviceProperties> GetAllOnlineUSBDevices()
        {
            List<DeviceProperties> deviceList = new List<DeviceProperties>();
            USBDevice.Find(_vid, _pid, ref deviceList);
            return deviceList;
        }

        #endregion

        #region 电气指令接口
        /// <summary>
        /// Reads three 32-bit comparison resistance values with command 0x023E. The reply block
        /// must hold at least 12 bytes, taken as 4-byte words at offsets 0, 4 and 8; a shorter
        /// block yields {0,0,0} and the decode is reported as failed.
        /// </summary>
        public iResponse<uint[]> CPPI_GetEleComparisonResistanceData()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x023E, new byte[] { });
            AnalyseReturnValueHandler<uint[]> callback =
                delegate(string[] returnValue, out uint[] result)
                {
                    CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                    if (dg.Block.Length >= 12)
                    {
                        result = new uint[3];
                        result[0] = DataConverter.ToUInt32(dg.Block,0,false);
                        result[1] = DataConverter.ToUInt32(dg.Block, 4, false);
                        result[2] = DataConverter.ToUInt32(dg.Block, 8, false);
                        return true;
                    }
                    else
                    {
                        result = new uint[] {0,0,0};
                        return false;
                    }
                };

            return this.ElectricalTransmissionInstruction<uint[]>(cmd, callback);
        }

        /// <summary>
        /// Writes the three resistance values with command 0x023D, in the same order
        /// CPPI_GetEleComparisonResistanceData reads them back. values needs at least three
        /// elements: fewer throws IndexOutOfRangeException, and extra elements are ignored.
        /// </summary>
        public iResponse CPPI_SetEleComparisonResistanceData(uint[] values)
        {
            List<byte> dataList = new List<byte>();
            // BitConverter.GetBytes returns host byte order, and each 4-byte group passes through
            // ByteReverse before joining. The result is a 12-byte payload holding values[0],
            // values[1] and values[2] in that order.
            dataList.AddRange(DataConverter.ByteReverse(BitConverter.GetBytes(values[0]),0,4));
            dataList.AddRange(DataConverter.ByteReverse(BitConverter.GetBytes(values[1]), 0, 4));
            dataList.AddRange(DataConverter.ByteReverse(BitConverter.GetBytes(values[2]), 0, 4));

            iCPPICommand cmd = new iCPPICommand(0x01, 0x023D, dataList.ToArray());
            return ElectricalTransmissionInstruction(cmd);
        }

        /// <summary>
        /// Sends command 0x023A with the single byte 0xFF, the same command CPPI_SetTestProjectCode
        /// sends with a code byte. The bytes travel Base64-encoded inside a quoted DIAGnostic text
        /// command, and only the error check decides success; no reply data is decoded.
        /// </summary>
        public iResponse CPPI_EndDiagnostic()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x023A, new byte[] { 0xFF });
            string str = String.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(cmd.Data));
            return this.OnExecuteCheckError(new string[] { str });
        }

        /// <summary>
        /// The paired wrappers only choose the sign; both signs come from the same 0x022B reply
        /// layout.
        /// </summary>
        public iResponse<double> CPPI_Get5VPositive()
        {
            return CPPI_Get5Voltage(VoltagePlusMinus.Positive);
        }
        public iResponse<double> CPPI_Get5VNegative()
        {
            return CPPI_Get5Voltage(VoltagePlusMinus.Negative);
        }
        /// <summary>
        /// Command 0x022B with payload 00 02 returns the status block that most getters below
        /// decode. Each getter sends its own request, so reading several values costs one round
        /// trip each, and the values may come from different replies.
        /// </summary>
        public iResponse<double> CPPI_Get5Voltage(VoltagePlusMinus value)
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // Positive 5 V is the float at offset 73 and negative 5 V at 77. Across all
                    // getters, the floats after the status word sit every 4 bytes from offset 49
                    // to 81.
                    if (value == VoltagePlusMinus.Positive)
                        result = DataConverter.ToSingle(dg.Block, 73, false);
                    else
                        result = DataConverter.ToSingle(dg.Block, 77, false);

                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }

        public iResponse<double> CPPI_Get2_5VNegative()
        {
            return CPPI_Get2_5Voltage(VoltagePlusMinus.Negative);
        }
        public iResponse<double> CPPI_Get2_5VPositive()
        {
            return CPPI_Get2_5Voltage(VoltagePlusMinus.Positive);
        }
        public iResponse<double> CPPI_Get2_5Voltage(VoltagePlusMinus value)
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // The 2.5 V readings sit just before the 5 V pair: positive at offset 65,
                    // negative at 69.
                    if (value == VoltagePlusMinus.Positive)
                        result = DataConverter.ToSingle(dg.Block, 65, false);
                    else
                        result = DataConverter.ToSingle(dg.Block, 69, false);

                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }

        /// <summary>
        /// Switches the 24 V supply with command 0x0392, sending payload 0x00 for Close and 0x01
        /// for any other OpenCloseState value. It calls the OnExecuteCheckError overload that takes
        /// iPolicy(3000,400,3), not the plain overload used by CPPI_EndDiagnostic.
        /// </summary>
        public iResponse CPPI_Set24VOpenCloseState(OpenCloseState value)
        {
            iCPPICommand cmd;
            if (value == OpenCloseState.Close)
                cmd = new iCPPICommand(0x01, 0x0392, new byte[] { 0x00 });
            else
                cmd = new iCPPICommand(0x01, 0x0392, new byte[] { 0x01 });

            string str = String.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(cmd.Data));
            return this.OnExecuteCheckError(new iPolicy(3000,400,3),new string[] { str });
        }
        public iResponse<double> CPPI_Get24Voltage()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // The 24 V reading is the float at offset 49, the first value after the 4-byte
                    // status word that starts at offset 45.
                    result = DataConverter.ToSingle(dg.Block, 49, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_Get24VChAValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // Channel A's 24 V value is at offset 57; channel B's follows at 61 in
                    // CPPI_Get24VChBValue.
                    result = DataConverter.ToSingle(dg.Block, 57, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_Get24VChBValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    result = DataConverter.ToSingle(dg.Block, 61, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_Get6Voltage()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // Offset 81 holds the last float of the 0x022B layout read by any getter here.
                    result = DataConverter.ToSingle(dg.Block, 81, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        /// <summary>
        /// These wrappers only fix the status-bit index for each part; CPPI_GetEleCtricityState
        /// reports true when the indexed bit is clear.
        /// </summary>
        public iResponse<bool> CPPI_GetAD7190State()
        {
            return CPPI_GetEleCtricityState(18);
        }
        public iResponse<bool> CPPI_GetAD7193State()
        {
            return CPPI_GetEleCtricityState(25);
        }
        public iResponse<bool> CPPI_GetMEMORY_ERRState()
        {
            return CPPI_GetEleCtricityState(22);
        }
        public iResponse<bool> CPPI_GetAD5700State()
        {
            return CPPI_GetEleCtricityState(26);
        }
        /// <summary>
        /// Decodes one bit of the 4-byte status word at Block offset 45. The response result is
        /// true when the bit is 0 and false when it is 1; the handler itself returns false only
        /// when the block is shorter than 45 bytes. Example: index 18 maps to ba[13], so the result
        /// is true when bit 13 (mask 0x2000) of the word as BitArray sees it is 0.
        /// </summary>
        public iResponse<bool> CPPI_GetEleCtricityState(int index)
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<bool> callback = delegate(string[] returnValue, out bool result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length >= 45)
                {
                    byte[] statusBytes = DataConverter.ByteReverse(dg.Block, 45, 4);
                    BitArray ba = new BitArray(statusBytes);
                    char[] state = new char[ba.Length];
                    // BitArray numbers bits from the least significant bit of statusBytes[0]; filling
                    // state back to front puts the most significant bit of the reversed four bytes
                    // at state[0], so index counts from the top bit. Valid indexes are 0 to 31;
                    // anything else throws inside the callback.
                    for (int i = 0; i < ba.Length; i++)
                    {
                        if (ba[ba.Length - i - 1])
                            state[i] = '1';
                        else
                            state[i] = '0';
                    }

                    if (state[index] == '0')
                        result = true;
                    else
                        result = false;

                    return true;
                }
                result = false;
                return false;
            };

            return this.ElectricalTransmissionInstruction<bool>(cmd, callback);
        }
        public iResponse<double> CPPI_GetEleCtricityTemperature()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));

                if (dg.Block.Length > 45)
                {
                    // The electrical-board temperature is the float at offset 53.
                    result = DataConverter.ToSingle(dg.Block, 53, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        /// <summary>
        /// Unlike the 0x022B getters, this sends command 0x01F7 with a 9-byte payload through
        /// ControlTransmissionInstruction. It needs at least 59 bytes in the reply before it reads
        /// the float at offset 27.
        /// </summary>
        public iResponse<double> CPPI_GetEnvironmentTemperature()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x01F7, new byte[] { 0x00, 0x00, 0x00, 0x27, 0x0F, 0x00, 0x00, 0x27, 0x0F });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));

                if (dg.Block.Length >= 59)
                {
                    result = DataConverter.ToSingle(dg.Block, 27, false);
                    return true;
                }
                result = 0;

                return false;
            };

            return this.ControlTransmissionInstruction<double>(cmd, callback);
        }
        /// <summary>
        /// Index 6 tests the second-lowest bit (value 0x02) of status byte 0.
        /// </summary>
        public iResponse<bool> CPPI_GetResistanceState()
        {
            return CPPI_GetStateCode(6);
        }
        /// <summary>
        /// Reads one bit of Block[0] as text: the byte is written in binary and left-padded to
        /// eight characters, so Index 0 is the top bit and 7 the lowest. Example: Block[0] = 0x02
        /// gives "00000010", so Index 6 yields true. Here a 1 bit means true, the opposite of
        /// CPPI_GetEleCtricityState, and an Index outside 0 to 7 throws inside the callback.
        /// </summary>
        public iResponse<bool> CPPI_GetStateCode(int Index)
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<bool> callback = delegate(string[] returnValue, out bool result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));

                if (dg.Block.Length > 0)
                {
                    string state = Convert.ToString(dg.Block[0], 2).PadLeft(8, '0');
                    char[] button = state.ToCharArray();
                    if (button[Index] == '0')
                        result = false;
                    else
                        result = true;

                    return true;
                }
                result = false;
                return false;
            };

            return this.ElectricalTransmissionInstruction<bool>(cmd, callback);
        }
        public iResponse<double> CPPI_GetRefResistanceOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));

                if (dg.Block.Length >= 45)
                {
                    // The raw reference resistance value is at offset 37, the last of the floats
                    // at 5, 13, 21, 29 and 37 that come before the status word.
                    result = DataConverter.ToSingle(dg.Block, 37, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        /// <summary>
        /// Tests status bit 15 of the word decoded by CPPI_GetEleCtricityState.
        /// </summary>
        public iResponse<bool> CPPI_GetDS2431State()
        {
            return CPPI_GetEleCtricityState(15);
        }
        /// <summary>
        /// Converts the enum to int and keeps only its low byte as the single payload of command
        /// 0x023A, unless compiled with overflow checking. A code of 0x1FF, for example, would send
        /// 0xFF, the same byte CPPI_EndDiagnostic sends. The command is sent through
        /// OnExecuteCheckError with iPolicy(5000,800,4).
        /// </summary>
        public iResponse CPPI_SetTestProjectCode(TestProjectCode code)
        {
            int iCode = Convert.ToInt32(code);

            iCPPICommand cmd = new iCPPICommand(0x01, 0x023A, new byte[] { (Byte)(iCode) });//key value
            string str = String.Format("DIAGnostic:ElECtricity:COMMand \"{0}\"", Convert.ToBase64String(cmd.Data));
            return this.OnExecuteCheckError(new iPolicy(5000,800,4),new string[] { str });
        }

        public iResponse<double> CPPI_GetChAOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // The raw value for channel A is at offset 5; channel B's is at 13 in
                    // CPPI_GetChBOriginalValue.
                    result = DataConverter.ToSingle(dg.Block, 5, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_GetChBOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    result = DataConverter.ToSingle(dg.Block, 13, false);

                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_GetChAColdOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    // The cold value for channel A is at offset 21; channel B's is at 29 in
                    // CPPI_GetChBColdOriginalValue.
                    result = DataConverter.ToSingle(dg.Block, 21, false);

                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }
        public iResponse<double> CPPI_GetChBColdOriginalValue()
        {
            iCPPICommand cmd = new iCPPICommand(0x01, 0x022B, new byte[] { 0x00, 0x02 });

            AnalyseReturnValueHandler<double> callback = delegate(string[] returnValue, out double result)
            {
                CDatagram dg = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (dg.Block.Length > 45)
                {
                    result = DataConverter.ToSingle(dg.Block, 29, false);
                    return true;
                }
                result = 0;
                return false;
            };

            return this.ElectricalTransmissionInstruction<double>(cmd, callback);
        }

        #endregion

        #region 通过改进指令返回的所有参数
        /// <summary>
        /// A single text query whose one reply carries every channel plus the supply readings,
        /// parsed by AnalyAllChangelData, instead of one CPPI request per value.
        /// </summary>
        public iResponse<AllElectricityData> GetAllChannelData()
        {
            string cmd = "MEASure:SCALar:AELectricity?";
            AnalyseReturnValueHandler<AllElectricityData> callback = 
                new AnalyseReturnValueHandler<AllElectricityData>(AnalyAllChangelData);
            return OnExecute<AllElectricityData>(callback, new string[] { cmd });
        }
        /// <summary>
        /// Delegates to ValidAllChangelDataString, whose out parameter overwrites the object
        /// created here. When parsing fails, the caller therefore gets a null result along with
        /// false.
        /// </summary>
        bool AnalyAllChangelData(string[] returnValue, out AllElectricityData result)
        {
            result = new AllElectricityData();
            bool bResult = false;
            if (this.ValidAllChangelDataString(returnValue[0],out result))
            {
                bResult = true;
            }
            return bResult;
        }

        //value:CH1,0.0000000000e+000,V,0.0000e+000,A,0.0000,KPa;CH2,7.1409999347e-001,,,,6.6086998694e-002,,1.9536999612e-003,;ext,7.5940299034e-001,V,1.0079300143e-002,A,1.2573599815e-001,C;0e+000,2.4900e+001,2.4600e+001,2.5300e+001,2.5100e+001,2.4800e+001,2.4600e+001,2.5400e+001,-2.5200e+001,-2.6700e+001
        private bool ValidAllChangelDataString(string str,out AllElectricityData result)
        {
            // The result stays null for a null or empty string or for fewer than four ';' blocks;
            // any blocks after the fourth are ignored.
            result = null;
            if (!string.IsNullOrEmpty(str))
            {
                string[] blockStr = str.Split(new char[] { ';' });
                if (blockStr.Length >= 4)
                {
                    result = new AllElectricityData();
                    result.CH1 = new ChannelData();
                    result.CH2 = new ChannelData();
                    result.EXT = new ChannelData();
                    // Blocks 0, 1 and 2 fill CH1, CH2 and EXT in list order, and blockIndex
                    // advances with the loop so each channel reads its own block.
                    List<ChannelData> chlist = new List<ChannelData>();
                    chlist.Add(result.CH1);
                    chlist.Add(result.CH2);
                    chlist.Add(result.EXT);
                    int blockIndex = 0;
                    double analyseTempValue = 0.0f;
                    foreach (ChannelData ch in chlist)
                    {
                        // Each channel block needs at least seven comma fields or the indexing
                        // below throws. Fields 0 and 2 are unit IDs for PV and SV, falling back to
                        // Unit.unknown; fields 1, 3, 4, 5 and 6 are numbers for PV, SV, TV, Extra1
                        // and Extra2.
                        string[] fields = blockStr[blockIndex].Split(new char[] { ',' });

                        Unit pvUnit;
                        if (!GetUnitByID(fields[0], out pvUnit))
                        {
                            pvUnit = Unit.unknown;
                        }
                        ch.PVUnit = pvUnit;
                        // A field that fails to parse leaves its property as the constructor set
                        // it rather than failing the whole parse, so empty fields such as the ",,"
                        // runs in the sample reply are simply skipped. analyseTempValue is shared
                        // but only read after a successful parse.
                        if (iAnalyzer.ICStringToDouble(fields[1], out analyseTempValue))
                        {
                            ch.PV = analyseTempValue;
                        }

                        if (!GetUnitByID(fields[2], out pvUnit))
                        {
                            pvUnit = Unit.unknown;
                        }
                        ch.SVUnit = pvUnit;
                        if (iAnalyzer.ICStringToDouble(fields[3], out analyseTempValue))
                        {
                            ch.SV = analyseTempValue;
                        }

                        if (iAnalyzer.ICStringToDouble(fields[4], out analyseTempValue))
                        {
                            ch.TV = analyseTempValue;
                        }

                        if (iAnalyzer.ICStringToDouble(fields[5], out analyseTempValue))
                        {
                            ch.Extra1 = analyseTempValue;
                        }

                        if (iAnalyzer.ICStringToDouble(fields[6], out analyseTempValue))
                        {
                            ch.Extra2 = analyseTempValue;
                        }
                        blockIndex++;
                    }

                    // The fourth block holds the error code as raw text in field 0, followed by
                    // nine numeric readings in fields 1 to 9, so it needs at least ten fields.
                    // Unparsable numbers are skipped one by one, as in the channel blocks.
                    string[] otherParams = blockStr[3].Split(new char[] { ',' });
                    result.ErrorCode = otherParams[0];
                    if (iAnalyzer.ICStringToDouble(otherParams[1], out analyseTempValue))
                    {
                        result.Volt24Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[2], out analyseTempValue))
                    {
                        result.ADTemperature = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[3], out analyseTempValue))
                    {
                        result.CH124Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[4], out analyseTempValue))
                    {
                        result.CH224Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[5], out analyseTempValue))
                    {
                        result.Positive2P5Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[6], out analyseTempValue))
                    {
                        result.Negative2P5Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[7], out analyseTempValue))
                    {
                        result.Positive5Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[8], out analyseTempValue))
                    {
                        result.Negative5Value = analyseTempValue;
                    }
                    if (iAnalyzer.ICStringToDouble(otherParams[9], out analyseTempValue))
                    {
                        result.Negative5P8Value = analyseTempValue;
                    }

                    return true;
                }
                return false;
            }
            return false;
        }

        #endregion

        #region 兼容
        /// <summary>
        /// Case-insensitive check that the version string contains RTC anywhere; for example,
        /// "rtc-ctrl" passes after ToUpper.
        /// </summary>
        private bool isRTC(String versionPrefix)
        {
            if (versionPrefix.ToUpper().Contains("RTC"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Confirms that the connected controller is an RTC by asking for the controller version.
        /// It returns true only when that request succeeds and the text contains RTC; a failed
        /// request counts as absent here rather than as an error.
        /// </summary>
        public override bool IsExist()
        {
            iResponse<String> ret = this.GetVersion_Controller();
            if (ret.IsCorrect)
            {
                if (isRTC(ret.Result))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        #endregion
    }
}
