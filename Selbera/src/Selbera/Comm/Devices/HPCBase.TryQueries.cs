/*
 * Handles the device's query and write exchanges in two wire styles: SCPI text exchanges through
 * TrySCPIRead and TrySCPIWrite, and binary frames through TryModifyBinaryData,
 * TryReadBinadryHoldingRegister and TryReadBinaryData. Several text readers take one field of a
 * comma-split reply, decode it from Base64, compare its CRC-CCITT sum with a decimal checksum
 * field, and only then deserialize it with protobuf-net; the list readers split records on ';' and
 * fields on ','. The binary writers store floats as raw IEEE 754 bits, low byte first, compute a
 * Modbus CRC over that payload and put a four-byte header in front. The matching readers rebuild
 * the floats in the same slot order and treat an all-zero block as a failed read. The
 * display-format methods convert between byte arrays, DIPSDispData lists and ",index,format"
 * strings, and TryModifyDiaplay runs a format query before it writes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ProtoBuf;


using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Commander;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.Step;
using Selbera.Comm.Devices.Script;
using Selbera.Comm.Devices.HPCTask;
using Selbera.Comm.Devices.Moduel;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase : SCPI_ECHO_BaseDevice,
        IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, 
        ISystemDateTimeModifiable, IBuzzerSettable, IPressureControllerDataReadable_AllData, ISupplyPressureMeasurementReadable,
        IVacuumPressureMeasurementReadable, IAtmosReadable, IPressureControlRangeModifiable, IPressureSetValueModifiable, IPressureControlModeModifiable,
        IMeasureValueReadable_Switch, IPressureStableStateReadable, IVentPressureModifiable, IMeasureItemChangable_mA, IMeasureItemChangable_V,
        IMeasureItemChangable_Switch, IMeasureValueReadable, I24VStateChangable
    {
        /// <summary>
        /// Sends QueryWorkingInstrument and parses the first reply line as comma fields: field 2
        /// holds a protobuf-serialized DIInstrument in Base64, and field 3 holds a decimal
        /// CRC-CCITT checksum of the decoded bytes. Fields 0 and 1 are not read. The method returns
        /// true with the instrument only when the parser accepts the reply; on any failure result
        /// is null.
        /// </summary>
        public bool TryGetWorkingInstrument(out DIInstrument result)
        {
            DIInstrument instrument;
            if (this.TrySCPIRead(CommandSet.QueryWorkingInstrument,
                (string[] returnValue, out DIInstrument value) =>
                {
                    // Splitting on ',' cannot cut into the Base64 field, because Base64 text uses
                    // only letters, digits, '+', '/' and '='.
                    string[] returnValueArry = returnValue[0].Split(',');
                    if (returnValueArry.Length > 1)
                    {
                        char[] charArray_param1 = returnValueArry[2].ToCharArray();
                        byte[] filebytea = Convert.FromBase64CharArray(charArray_param1, 0, charArray_param1.Length);

                        // The checksum field must be plain decimal text, because Convert.ToInt32
                        // throws on anything else instead of returning a failure value.
                        Int32 checkSumRight = Convert.ToInt32(returnValueArry[3]);

                        // The sum is taken over the decoded bytes, not the Base64 text. A payload
                        // that was changed in transit fails this comparison, and the parser
                        // returns false before it tries to deserialize.
                        var check = new CRCEntity(CRCCoding.CCITT);
                        if (check.SumCcitt(filebytea) == checkSumRight)
                        {
                            Stream filestream = new MemoryStream(filebytea);
                            // Deserialize reads the whole MemoryStream as one DIInstrument
                            // message, so the Base64 field must carry exactly one serialized
                            // object.
                            value = ProtoBuf.Serializer.Deserialize(typeof(DIInstrument), filestream) as DIInstrument;
                        }
                        else
                        {
                            value = null;
                            return false;
                        }                        
                    }
                    else
                    {
                        value = null;
                        return false;
                    }
                    return true;
                }, out instrument, 1000, 3))
            {
                // The parser's value reaches this point through TrySCPIRead's out argument, and it
                // is copied to result only when the read succeeds.
                result = instrument;
                return true;
            }
            else
            {
                result = null;
                return false;
            }
        }
        /// <summary>
        /// 获取当前工作的DI文件
        /// </summary>
        public bool TryGetWorkingInstrumentNew(out DIInstrument result)
        {
            DIInstrument instrument;
            // Only the command differs from TryGetWorkingInstrument. The field positions, the CRC
            // check and the null result on failure are identical, so a change to the reply layout
            // has to be made in both methods.
            if (this.TrySCPIRead(CommandSet.QueryWorkingInstrumentNew,
                (string[] returnValue, out DIInstrument value) =>
                {   
                    string[] returnValueArry = returnValue[0].Split(',');
                    if (returnValueArry.Length > 1)
                    {
                        char[] charArray_param1 = returnValueArry[2].ToCharArray();
                        byte[] filebytea = Convert.FromBase64CharArray(charArray_param1, 0, charArray_param1.Length);

                        Int32 checkSumRight = Convert.ToInt32(returnValueArry[3]);

                        var check = new CRCEntity(CRCCoding.CCITT);
                        if (check.SumCcitt(filebytea) == checkSumRight)
                        {
                            Stream filestream = new MemoryStream(filebytea);
                            value = ProtoBuf.Serializer.Deserialize(typeof(DIInstrument), filestream) as DIInstrument;
                        }
                        else
                        {
                            value = null;
                            return false;
                        }
                    }
                    else
                    {
                        value = null;
                        return false;
                    }
                    return true;
                }, out instrument, 1000, 3))
            {
                result = instrument;
                return true;
            }
            else
            {
                result = null;
                return false;
            }
        }
        /// <summary>
        /// Sends QueryInstrumentList and builds a DIInstrumentBriefInfo from each ';'-separated
        /// record of three comma fields. The third field is the numeric instrument category. On
        /// failure the caller gets an empty list, never null.
        /// </summary>
        public bool TryGetInstrumentList(out List<DIInstrumentBriefInfo> result)
        {
            List<DIInstrumentBriefInfo > resultLst;
            if (this.TrySCPIRead(CommandSet.QueryInstrumentList,
                (string[] returnValue, out List<DIInstrumentBriefInfo> value) =>
                {
                    // Trailing separators produce empty records, which are skipped below. For
                    // example, "A,B,1;C,D,2;" splits into "A,B,1", "C,D,2" and "", and yields two
                    // entries.
                    string[] returnValueArry = returnValue[0].Split(';');
                    value = new List<DIInstrumentBriefInfo>();

                    // A reply with no ';' at all is a single element and is rejected. So "A,B,1"
                    // alone fails, while "A,B,1;" succeeds with one entry.
                    if (returnValueArry.Length > 1)
                    {
                        foreach (var item in returnValueArry)
                        {
                            if (item.Length > 0)
                            {
                                var parm = item.Split(',');
                                // The category text is parsed as Int32, narrowed to UInt16 and
                                // then cast to InstrumentCategory. For example, "2" becomes the
                                // enum member whose value is 2.
                                var diInstItem = new DIInstrumentBriefInfo(parm[0], parm[1],(InstrumentCategory)(UInt16)Convert.ToInt32(parm[2]));
                                value.Add(diInstItem);
                            }
                        }
                        // A reply made only of separators, such as ";;", adds nothing and
                        // therefore counts as a failure.
                        if (value.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        value = new List<DIInstrumentBriefInfo>();
                        return false;
                    }
                }, out resultLst, 1000, 3))
            {
                result = resultLst;
                return true;
            }
            else
            {
                result = new List<DIInstrumentBriefInfo>();
                return false;
            }
        }
        /// <summary>
        /// Works like the instrument readers, but the Base64 payload sits in field 1 and the
        /// decimal CRC-CCITT checksum in field 2. The payload is a protobuf-serialized list of
        /// DITestResultInfoHeader. Failure gives an empty list rather than null.
        /// </summary>
        public bool TryGetTestResultHeaders(out List<DITestResultInfoHeader> result)
        {
            List<DITestResultInfoHeader> instrument;
            if (this.TrySCPIRead(CommandSet.QueryTestResultHeaders,
                (string[] returnValue, out List<DITestResultInfoHeader> value) =>
                {
                    string[] returnValueArry = returnValue[0].Split(',');
                    if (returnValueArry.Length > 1)
                    {
                        // The field index here is 1, one lower than in TryGetWorkingInstrument, so
                        // the two parsers cannot share positions.
                        char[] charArray_param1 = returnValueArry[1].ToCharArray();
                        byte[] filebytea = Convert.FromBase64CharArray(charArray_param1, 0, charArray_param1.Length);

                        Int32 checkSumRight = Convert.ToInt32(returnValueArry[2]);

                        var check = new CRCEntity(CRCCoding.CCITT);
                        if (check.SumCcitt(filebytea) == checkSumRight)
                        {
                            Stream filestream = new MemoryStream(filebytea);
                            // The whole stream is deserialized as one list, so every header
                            // arrives in a single message.
                            value = ProtoBuf.Serializer.Deserialize(typeof(List<DITestResultInfoHeader>), filestream) 
                                as List<DITestResultInfoHeader>;
                        }
                        else
                        {
                            value = new List<DITestResultInfoHeader>();
                            return false;
                        }
                    }
                    else
                    {
                        value = new List<DITestResultInfoHeader>();
                        return false;
                    }
                    return true;
                }, out instrument, 1000, 3))
            {
                result = instrument;
                return true;
            }
            else
            {
                result = new List<DITestResultInfoHeader>();
                return false;
            }
        }
        /// <summary>
        /// Puts the caller's index string into the QueryResultDetailsByIndex command. The reply is
        /// parsed like the instrument list: ';'-separated records, with the first two comma fields
        /// of each record becoming a DIResultBriefInfo. Any fields after the second are ignored.
        /// </summary>
        public bool TryGetResultDetailsByIndex(string index, out List<DIResultBriefInfo> result) {
            List<DIResultBriefInfo> results;
            if (this.TrySCPIRead(CommandSet.QueryResultDetailsByIndex(index),
                (string[] returnValue, out List<DIResultBriefInfo> value) =>
                {
                    string[] returnValueArry = returnValue[0].Split(';');
                    value = new List<DIResultBriefInfo>();

                    // As in TryGetInstrumentList, a reply with no ';' is rejected even when it
                    // holds one complete record.
                    if (returnValueArry.Length > 1)
                    {
                        foreach (var item in returnValueArry)
                        {
                            if (item.Length > 0)
                            {
                                var parm = item.Split(',');
                                var resultItem = new DIResultBriefInfo(parm[0], parm[1]);
                                value.Add(resultItem);
                            }
                        }
                        // Success needs at least one non-empty record. On failure the caller gets
                        // an empty list from the outer else branch.
                        if (value.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        value = new List<DIResultBriefInfo>();
                        return false;
                    }
                }, out results, 1000, 3))
            {
                result = results;
                return true;
            }
            else
            {
                result = new List<DIResultBriefInfo>();
                return false;
            }
        }
        /// <summary>
        /// Decodes a single DITestResultInfo from Base64 field 1 after checking it against the
        /// CRC-CCITT value in field 2. Unlike TryGetWorkingInstrument, failure returns a
        /// default-constructed DITestResultInfo instead of null.
        /// </summary>
        public bool TryGetTestResultInfo(out DITestResultInfo data)
        {
            DITestResultInfo instrument;
            if (this.TrySCPIRead(CommandSet.QueryTestResultInfo, (string[] returnValue, out DITestResultInfo result) =>
                {
                    string[] returnValueArry = returnValue[0].Split(',');
                    if (returnValueArry.Length > 1)
                    {
                        char[] charArray_param1 = returnValueArry[1].ToCharArray();
                        byte[] filebytea = Convert.FromBase64CharArray(charArray_param1, 0, charArray_param1.Length);

                        Int32 checkSumRight = Convert.ToInt32(returnValueArry[2]);

                        var check = new CRCEntity(CRCCoding.CCITT);
                        if (check.SumCcitt(filebytea) == checkSumRight)
                        {
                            Stream filestream = new MemoryStream(filebytea);
                            result = ProtoBuf.Serializer.Deserialize(typeof(DITestResultInfo), filestream)
                                as DITestResultInfo;
                        }
                        else
                        {
                            result = new DITestResultInfo();
                            return false;
                        }
                    }
                    else
                    {
                        result = new DITestResultInfo();
                        return false;
                    }
                    return true;
                }, out instrument, 1000, 3))
            {
                data = instrument;
                return true;
            }
            else
            {
                data = new DITestResultInfo();
                return false;
            }
        }

        /// <summary>
        /// Packs the eight floats into a 32-byte payload in parameter order, four bytes each, so
        /// hspl fills bytes 0–3 and lth fills bytes 28–31. It computes a Modbus CRC over that
        /// payload, prefixes the header 0x01, 0x60 with the CRC low byte then high byte, and sends
        /// the frame through TryModifyBinaryData under the tag "[GetHTDCRSP]".
        /// </summary>
        public bool TryModifyHTDC(float hspl, float lspl, float hsth, float lsth, float hpl, float lpl, float hth, float lth){
            
            byte[] uint8Array = {};
            uint8Array = new byte[4 * 8];
            // GetBytes followed by ToInt32 reinterprets the float's IEEE 754 bits as an integer
            // with no numeric conversion. For 1.0f, left becomes 0x3F800000.
            var left = BitConverter.ToInt32(BitConverter.GetBytes(hspl), 0);

            // Bytes are stored lowest first, whatever the host byte order, so 0x3F800000 is
            // written as 00 00 80 3F.
            uint8Array[0 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[0 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[0 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            // The 0xFF000000 literal is a uint, so this expression is evaluated as long. The top
            // byte therefore still comes out right when the float's bit pattern is a negative int,
            // for example 0xBF from -1.0f.
            uint8Array[0 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lspl), 0);

            uint8Array[1 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[1 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[1 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[1 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(hsth), 0);
            uint8Array[2 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[2 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[2 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[2 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lsth), 0);
            uint8Array[3 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[3 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[3 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[3 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(hpl), 0);
            uint8Array[4 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[4 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[4 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[4 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lpl), 0);
            uint8Array[5 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[5 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[5 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[5 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(hth), 0);
            uint8Array[6 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[6 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[6 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[6 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lth), 0);
            uint8Array[7 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[7 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[7 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[7 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);
            // The CRC covers only the 32 payload bytes. The header bytes in front of it are not
            // included.
            ushort crc = CRCEntity.CRCModBus(uint8Array, uint8Array.Length);

            // The CRC is stored low byte first, so a CRC of 0x1234 is placed as 0x34, 0x12 right
            // after 0x01, 0x60.
            byte[] uint8Array1 = { 0x01, 0x60,
                                  (byte)(crc & 0xFF), (byte)((crc & 0xFF00) >> 8)};

            // The header comes before the payload, giving 4 + 32 bytes before the ToArray
            // extension is applied with the address constant and 20.
            return TryModifyBinaryData(uint8Array1.Concat(uint8Array).ToArray((int)BinarySendProtocolCode.ADDR_HTD_COL_UPPER_VALUE_ADDR , 20), "[GetHTDCRSP]");
        }

        /// <summary>
        /// Reads holding-register block 0x70, requires exactly 32 bytes, and decodes eight floats
        /// in the same slot order that TryModifyHTDC packs them. It returns false, with every out
        /// value set to 0, when the read fails, when the length is wrong, or when all eight values
        /// are zero.
        /// </summary>
        public bool TryQueryHTDC(out float hspl, out float lspl, out float hsth, out float lsth, out float hpl, out float lpl, out float hth, out float lth)
        {
            {
                // These locals exist because a C# lambda cannot assign the method's out
                // parameters. The parser fills the locals, and the outs are set after the call.
                float readHspl = 0.0f;
                float readLspl = 0.0f;
                float readHsth = 0.0f;
                float readLsth = 0.0f;
                float readHpl = 0.0f;
                float readLpl = 0.0f;
                float readHth = 0.0f;
                float readLth = 0.0f;
                var tryReadRegister = TryReadBinadryHoldingRegister(0x70,
                (returnValue) =>
                {
                    if ((returnValue != null ) && (returnValue.Count == 4 * 8))
                    {
                        // Rebuilds the little-endian int. The shifted bytes never overlap, so +
                        // works like a bitwise OR. For example, bytes 00 00 80 3F give 0x3F800000,
                        // which ToSingle turns back into 1.0f.
                        var left = (int)(returnValue[0 * 4 + 0] + (returnValue[0 * 4 + 1] << 8) + (returnValue[0 * 4 + 2] << 16) + (returnValue[0 * 4 + 3] << 24));
                        float tempHspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[1 * 4 + 0] + (returnValue[1 * 4 + 1] << 8) + (returnValue[1 * 4 + 2] << 16) + (returnValue[1 * 4 + 3] << 24));
                        float tempLspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[2 * 4 + 0] + (returnValue[2 * 4 + 1] << 8) + (returnValue[2 * 4 + 2] << 16) + (returnValue[2 * 4 + 3] << 24));
                        float tempHsth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[3 * 4 + 0] + (returnValue[3 * 4 + 1] << 8) + (returnValue[3 * 4 + 2] << 16) + (returnValue[3 * 4 + 3] << 24));
                        float tempLsth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[4 * 4 + 0] + (returnValue[4 * 4 + 1] << 8) + (returnValue[4 * 4 + 2] << 16) + (returnValue[4 * 4 + 3] << 24));
                        float tempHpl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[5 * 4 + 0] + (returnValue[5 * 4 + 1] << 8) + (returnValue[5 * 4 + 2] << 16) + (returnValue[5 * 4 + 3] << 24));
                        float tempLpl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[6 * 4 + 0] + (returnValue[6 * 4 + 1] << 8) + (returnValue[6 * 4 + 2] << 16) + (returnValue[6 * 4 + 3] << 24));
                        float tempHth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[7 * 4 + 0] + (returnValue[7 * 4 + 1] << 8) + (returnValue[7 * 4 + 2] << 16) + (returnValue[7 * 4 + 3] << 24));
                        float tempLth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        // A block where every slot is zero is rejected, so a device that really
                        // holds all-zero settings reads as a failure. Because -0.0f == 0.0f,
                        // negative zeros count as zero here too.
                        if(tempHspl == 0.0f && tempLspl == 0.0f && tempHsth == 0.0f && tempLsth == 0.0f && tempHpl == 0.0f && tempLpl == 0.0f
                                 && tempHth == 0.0f && tempLth == 0.0f)
                        {
                            return false;
                        }
                        // The locals are written only after the zero check, so a rejected reply
                        // leaves them at 0.
                        readHspl = tempHspl;
                        readLspl = tempLspl;
                        readHsth = tempHsth;
                        readLsth = tempLsth;
                        readHpl = tempHpl;
                        readLpl = tempLpl;
                        readHth = tempHth;
                        readLth = tempLth;

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }, 1000, 3);

                // On failure the outs get zeros rather than any partly decoded values.
                if (!tryReadRegister)
                {
                    hspl = 0.0f;
                    lspl = 0.0f;
                    hsth = 0.0f;
                    lsth = 0.0f;
                    hpl = 0.0f;
                    lpl = 0.0f;
                    hth = 0.0f;
                    lth = 0.0f;
                }
                else
                {
                    hspl = readHspl;
                    lspl = readLspl;
                    hsth = readHsth;
                    lsth = readLsth;
                    hpl = readHpl;
                    lpl = readLpl;
                    hth = readHth;
                    lth = readLth;
                }
                return tryReadRegister;
            }
           
        }

        /// <summary>
        /// Uses the same packing as TryModifyHTDC, with the parameters in slots 0–7 in their
        /// declared order: the two source-pressure bounds first, the atmospheric-sensor bounds
        /// last.
        /// </summary>
        public bool TryModifyMCR(float sourcePressureMin, float sourcePressureMax,float highPressureSensorMin, float highPressureSensorMax,
            float lowPressureSensorMin, float lowPressureSensorMax, float atmosPressureSensorMin, float atmosPressureSensorMax)
        {

            byte[] uint8Array = { };
            uint8Array = new byte[4 * 8];
            // Same bit reinterpretation as in TryModifyHTDC: the float's IEEE 754 pattern is
            // stored unchanged, low byte first.
            var left = BitConverter.ToInt32(BitConverter.GetBytes(sourcePressureMin), 0);

            uint8Array[0 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[0 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[0 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[0 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(sourcePressureMax), 0);

            uint8Array[1 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[1 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[1 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[1 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(highPressureSensorMin), 0);
            uint8Array[2 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[2 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[2 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[2 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(highPressureSensorMax), 0);
            uint8Array[3 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[3 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[3 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[3 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lowPressureSensorMin), 0);
            uint8Array[4 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[4 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[4 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[4 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lowPressureSensorMax), 0);
            uint8Array[5 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[5 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[5 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[5 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(atmosPressureSensorMin), 0);
            uint8Array[6 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[6 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[6 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[6 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(atmosPressureSensorMax), 0);
            uint8Array[7 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[7 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[7 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[7 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);
            // The Modbus CRC is again taken over the 32 payload bytes only, and it is placed after
            // 0x01, 0x60, low byte first.
            ushort crc = CRCEntity.CRCModBus(uint8Array, uint8Array.Length);

            byte[] uint8Array1 = { 0x01, 0x60,
                                  (byte)(crc & 0xFF), (byte)((crc & 0xFF00) >> 8)};

            // The address constant, the 20 and the tag are the same as in TryModifyHTDC. The two
            // methods build byte-for-byte identical frame layouts and differ only in the names of
            // the values.
            return TryModifyBinaryData(uint8Array1.Concat(uint8Array).ToArray((int)BinarySendProtocolCode.ADDR_HTD_COL_UPPER_VALUE_ADDR, 20), "[GetHTDCRSP]");
        }

        /// <summary>
        /// Reads the same 0x70 block as TryQueryHTDC, with the same 32-byte length rule and the
        /// same all-zero rejection.
        /// </summary>
        public bool TryQueryMCR(out float sourcePressureMin, out float sourcePressureMax, out float highPressureSensorMin, out float highPressureSensorMax,
            out float lowPressureSensorMin, out float lowPressureSensorMax, out float atmosPressureSensorMin, out float atmosPressureSensorMax)
        {
            {
                float readSourcePressureMin = 0.0f;
                float readSourcePressureMax = 0.0f;
                float readHighPressureSensorMin = 0.0f;
                float readHighPressureSensorMax = 0.0f;
                float readLowPressureSensorMin = 0.0f;
                float readLowPressureSensorMax = 0.0f;
                float readAtmosPressureSensorMin = 0.0f;
                float readAtmosPressureSensorMax = 0.0f;
                var tryReadRegister = TryReadBinadryHoldingRegister(0x70,
                (returnValue) =>
                {
                    if ((returnValue != null && returnValue.Count == 4 * 8))
                    {
                        var left = (int)(returnValue[0 * 4 + 0] + (returnValue[0 * 4 + 1] << 8) + (returnValue[0 * 4 + 2] << 16) + (returnValue[0 * 4 + 3] << 24));
                        float tempTempHspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[1 * 4 + 0] + (returnValue[1 * 4 + 1] << 8) + (returnValue[1 * 4 + 2] << 16) + (returnValue[1 * 4 + 3] << 24));
                        float tempTempLspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[2 * 4 + 0] + (returnValue[2 * 4 + 1] << 8) + (returnValue[2 * 4 + 2] << 16) + (returnValue[2 * 4 + 3] << 24));
                        float tempTempHsth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[3 * 4 + 0] + (returnValue[3 * 4 + 1] << 8) + (returnValue[3 * 4 + 2] << 16) + (returnValue[3 * 4 + 3] << 24));
                        float tempTempLsth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[4 * 4 + 0] + (returnValue[4 * 4 + 1] << 8) + (returnValue[4 * 4 + 2] << 16) + (returnValue[4 * 4 + 3] << 24));
                        float tempTempHpl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[5 * 4 + 0] + (returnValue[5 * 4 + 1] << 8) + (returnValue[5 * 4 + 2] << 16) + (returnValue[5 * 4 + 3] << 24));
                        float tempTempLpl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[6 * 4 + 0] + (returnValue[6 * 4 + 1] << 8) + (returnValue[6 * 4 + 2] << 16) + (returnValue[6 * 4 + 3] << 24));
                        float tempTempHth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);


                        left = (int)(returnValue[7 * 4 + 0] + (returnValue[7 * 4 + 1] << 8) + (returnValue[7 * 4 + 2] << 16) + (returnValue[7 * 4 + 3] << 24));
                        float tempTempLth = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        if(tempTempHspl == 0.0f && tempTempLspl == 0.0f && tempTempHsth == 0.0f && tempTempLsth == 0.0f && tempTempHpl == 0.0f 
                            && tempTempLpl == 0.0f && tempTempHth == 0.0f && tempTempLth == 0.0f)
                        {
                            return false;
                        }
                        // Slot 0 maps to sourcePressureMin and slot 7 to atmosPressureSensorMax,
                        // in the same order TryModifyMCR packs them. The temp names inside the
                        // parser do not reflect this mapping.
                        readSourcePressureMin = tempTempHspl;
                        readSourcePressureMax = tempTempLspl;
                        readHighPressureSensorMin = tempTempHsth;
                        readHighPressureSensorMax = tempTempLsth;
                        readLowPressureSensorMin = tempTempHpl;
                        readLowPressureSensorMax = tempTempLpl;
                        readAtmosPressureSensorMin = tempTempHth;
                        readAtmosPressureSensorMax = tempTempLth;

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }, 1000, 3);

                if (!tryReadRegister)
                {
                    sourcePressureMin = 0.0f;
                    sourcePressureMax = 0.0f;
                    highPressureSensorMin = 0.0f;
                    highPressureSensorMax = 0.0f;
                    lowPressureSensorMin = 0.0f;
                    lowPressureSensorMax = 0.0f;
                    atmosPressureSensorMin = 0.0f;
                    atmosPressureSensorMax = 0.0f;
                }
                else
                {
                    sourcePressureMin = readSourcePressureMin;
                    sourcePressureMax = readSourcePressureMax;
                    highPressureSensorMin = readHighPressureSensorMin;
                    highPressureSensorMax = readHighPressureSensorMax;
                    lowPressureSensorMin = readLowPressureSensorMin;
                    lowPressureSensorMax = readLowPressureSensorMax;
                    atmosPressureSensorMin = readAtmosPressureSensorMin;
                    atmosPressureSensorMax = readAtmosPressureSensorMax;
                }
                return tryReadRegister;
            }
        }

        /// <summary>
        /// Packs two floats into an 8-byte payload: hspl in bytes 0–3 and lspl in bytes 4–7, each
        /// low byte first. The Modbus CRC over those 8 bytes goes into the 0x01, 0x60 header, and
        /// the frame is sent toward ADDR_UPPER_VACUUM_PRESSURE_ADDR with the tag "[HSP LSP
        /// RangeSRSP]".
        /// </summary>
        public bool TryModifyHspAndLspRange(float hspl, float lspl)
        {
            byte[] uint8Array = {};
            uint8Array = new byte[4 * 2];
            var left = BitConverter.ToInt32(BitConverter.GetBytes(hspl), 0);

            uint8Array[0 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[0 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[0 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[0 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lspl), 0);

            uint8Array[1 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[1 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[1 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[1 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);
            // The CRC covers only the 8 value bytes. Header plus payload is 12 bytes, the same
            // number passed to the ToArray extension below.
            ushort crc = CRCEntity.CRCModBus(uint8Array, uint8Array.Length);

            byte[] uint8Array1 = { 0x01, 0x60,
                                 
                                  (byte)(crc & 0xFF), (byte)((crc & 0xFF00) >> 8)};

            return TryModifyBinaryData(uint8Array1.Concat(uint8Array).ToArray((int)BinarySendProtocolCode.ADDR_UPPER_VACUUM_PRESSURE_ADDR, 12), "[HSP LSP RangeSRSP]");

        }

        public bool TryQueryHspAndLspRange(out float hspl, out float lspl)
        {
            {
                float readHspl = 0.0f;
                float readLspl = 0.0f;
                // Reads holding-register block 0x28 and requires exactly 8 bytes: two
                // little-endian floats in the order TryModifyHspAndLspRange writes them.
                var tryReadRegister = TryReadBinadryHoldingRegister(0x28,
                (returnValue) =>
                {
                    if (returnValue != null && returnValue.Count == 8) 
                    {
                        float tempHspl;
                        float tempLspl;
                            var left = (int)(returnValue[0] + (returnValue[1] << 8) + (returnValue[2] << 16) + (returnValue[3] << 24));
                            tempHspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                            left = (int)(returnValue[4] + (returnValue[5] << 8) + (returnValue[6] << 16) + (returnValue[7] << 24));
                            tempLspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);
                        #region
                        // If both values are 0.0f the read is rejected, so the outs stay 0 and the
                        // method returns false.
                        if (tempHspl == 0.0f && tempLspl == 0.0f)
                        {
                            return false;
                        }
                        #endregion
                        readHspl = tempHspl;
                        readLspl = tempLspl;
                            return true;
                    }
                    else
                    {
                        return false;
                    }
                }, 1000, 3);

                if (!tryReadRegister)
                {
                    hspl = 0.0f;
                    lspl = 0.0f;
                }
                else
                {
                    hspl = readHspl;
                    lspl = readLspl;
                }
                return tryReadRegister;
            }
        }

        /// <summary>
        /// Uses the same two-float layout as TryModifyHspAndLspRange, including the parameter names
        /// hspl and lspl. The frame goes toward ADDR_SENSOR_PRESSURE_UPPER_VALUE_ADDR with its own
        /// tag.
        /// </summary>
        public bool TryModifyHshAndLshRange(float hspl, float lspl)
        {
            byte[] uint8Array = { };
            uint8Array = new byte[4 * 2];
            var left = BitConverter.ToInt32(BitConverter.GetBytes(hspl), 0);

            uint8Array[0 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[0 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[0 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[0 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lspl), 0);

            uint8Array[1 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[1 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[1 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[1 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            // Modbus CRC over the 8 value bytes only; it is stored low byte first after 0x01,
            // 0x60.
            ushort crc = CRCEntity.CRCModBus(uint8Array, uint8Array.Length);

            byte[] uint8Array1 = { 0x01, 0x60,
                                 
                                  (byte)(crc & 0xFF), (byte)((crc & 0xFF00) >> 8)};

            return TryModifyBinaryData(uint8Array1.Concat(uint8Array).ToArray((int)BinarySendProtocolCode.ADDR_SENSOR_PRESSURE_UPPER_VALUE_ADDR , 12), "[HSP LSP Range]");

        }

        public bool TyrQueryHshAndLshRange(out float hspl, out float lspl)
        {
            {
                float readHspl = 0.0f;
                float readLspl = 0.0f;
                // Reads holding-register block 0x48. It uses the exact 8-byte length rule and the
                // both-zero rejection of TryQueryHspAndLspRange.
                var tryReadRegister = TryReadBinadryHoldingRegister(0x48,
                (returnValue) =>
                {
                    if (returnValue != null && returnValue.Count == 8) 
                    {
                        float tempHspl;
                        float tempLspl;
                        var left = (int)(returnValue[0] + (returnValue[1] << 8) + (returnValue[2] << 16) + (returnValue[3] << 24));
                        tempHspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);

                        left = (int)(returnValue[4] + (returnValue[5] << 8) + (returnValue[6] << 16) + (returnValue[7] << 24));
                        tempLspl = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);
                        #region
                        if (tempHspl == 0.0f && tempLspl == 0.0f)
                        {
                            return false;
                        }
                        #endregion
                        readHspl = tempHspl;
                        readLspl = tempLspl;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }, 1000, 3);

                if (!tryReadRegister)
                {
                    hspl = 0.0f;
                    lspl = 0.0f;
                }
                else
                {
                    hspl = readHspl;
                    lspl = readLspl;
                }
                return tryReadRegister;
            }
        }

        /// <summary>
        /// Packs highTestPressureLimit into bytes 0–3 and lowTestPressureLimit into bytes 4–7. The
        /// frame uses the same CRC and header scheme as the other binary writers and is sent toward
        /// ADDR_EST_MAX_POS_PRESSURE_ADDR.
        /// </summary>
        public bool TryModifyUserPressureLimit(float highTestPressureLimit, float lowTestPressureLimit)
        {
            byte[] uint8Array = { };
            uint8Array = new byte[4 * 2];
            var left = BitConverter.ToInt32(BitConverter.GetBytes(highTestPressureLimit), 0);

            uint8Array[0 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[0 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[0 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[0 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            left = BitConverter.ToInt32(BitConverter.GetBytes(lowTestPressureLimit), 0);

            uint8Array[1 * 4 + 0] = (byte)(left & 0xFF);
            uint8Array[1 * 4 + 1] = (byte)((left & 0xFF00) >> 8);
            uint8Array[1 * 4 + 2] = (byte)((left & 0xFF0000) >> 16);
            uint8Array[1 * 4 + 3] = (byte)((left & 0xFF000000) >> 24);

            ushort crc = CRCEntity.CRCModBus(uint8Array, uint8Array.Length);

            byte[] uint8Array1 = { 0x01, 0x60,
                                 
                                  (byte)(crc & 0xFF), (byte)((crc & 0xFF00) >> 8)};

            return TryModifyBinaryData(uint8Array1.Concat(uint8Array).ToArray((int)BinarySendProtocolCode.ADDR_EST_MAX_POS_PRESSURE_ADDR , 12), "[Max Pos Neg Pressure SRSP]");

        }

        public bool TryQueryUserPressureLimit(out float highTestPressureLimit, out float lowTestPressureLimit)
        {
            {
                float readHighTestPressureLimit = 0.0f;
                float readLowTestPressureLimit = 0.0f;
                // Reads holding-register block 0x50. Only null is checked: the first eight bytes
                // are decoded, and any bytes past the eighth are ignored.
                var tryReadRegister = TryReadBinadryHoldingRegister(0x50,
                (returnValue) =>
                {
                    if (returnValue != null)
                    {
                        float tempHighTestPressureLimit;
                        float tempLowTestPressureLimit;

                        var left = (int)(returnValue[0] + (returnValue[1] << 8) + (returnValue[2] << 16) + (returnValue[3] << 24));
                        tempHighTestPressureLimit = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);
                        left = (int)(returnValue[4] + (returnValue[5] << 8) + (returnValue[6] << 16) + (returnValue[7] << 24));
                        tempLowTestPressureLimit = BitConverter.ToSingle(BitConverter.GetBytes(left), 0);
                        #region
                        // As in the other binary readers, a pair of zeros is treated as a failed
                        // read, and both outs come back as 0.
                        if (tempHighTestPressureLimit == 0.0f && tempLowTestPressureLimit == 0.0f)
                        {
                            return false;
                        }
                        #endregion
                        readHighTestPressureLimit = tempHighTestPressureLimit;
                        readLowTestPressureLimit = tempLowTestPressureLimit;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }, 1000, 3);

                if (!tryReadRegister)
                {
                    highTestPressureLimit = 0.0f;
                    lowTestPressureLimit = 0.0f;
                }
                else
                {
                    highTestPressureLimit = readHighTestPressureLimit;
                    lowTestPressureLimit = readLowTestPressureLimit;
                }
                return tryReadRegister;
            }
        }

        /// <summary>
        /// Rewrites the display formats of one instrument type from a byte array indexed by field.
        /// Each byte position becomes the DispIndex and the byte value becomes the DispFormat.
        /// </summary>
        public bool TryModifyDiaplay(ushort instruments, byte[] displayParam)
        {
            #region 新模板显示更改对于完全初始化模板还是未初始化的模板都进行正常处理 20160814
            List<DIPSDispData> dataList;
            // The format query runs first as a gate. If it fails or returns no entries, nothing is
            // written. The queried entries are not merged into the new list.
            if (this.TryQueryK5_DispFormatByInstrumentType(instruments, out dataList))
            {
                if (dataList.Count <= 0)
                {
                    return false;
                }
                List<DIPSDispData> newDataList = new List<DIPSDispData>();
                // The loop starts at the numeric value of MeasurePressureValue, so bytes before
                // that position are never sent. Each displayParam[i] becomes an entry with
                // DispIndex (DIFieldValueType)i and DispFormat
                // (SuitableDisplayOptions)displayParam[i].
                for (int i = (int)DIFieldValueType.MeasurePressureValue; i < displayParam.Length; i++)
                {
                    // Positions holding 段头压力选项 are left out of the list entirely, not written with
                    // that value.
                    if (displayParam[i] != (byte)DossierDisplayOptions.段头压力选项)//改为防止异常字段添加后误改 20160823
                    {
                        var itemData = new DIPSDispData()
                        {
                            DispIndex = (DIFieldValueType)i,
                            DispFormat = (SuitableDisplayOptions)displayParam[i],
                        };

                        newDataList.Add(itemData);
                    }
                }
                // The method's result is the write's result. A successful query followed by a
                // failed write returns false.
                return TryModifyK5_DispFormat(instruments, newDataList);
            }
            return false;

            #endregion 
        }
        /// <summary>
        /// 获取分辨率设置值
        /// </summary>
        public bool TryQueryDiaplay(ushort instruments, out byte[] displayParam)
        {
            // Uses the same query as TryModifyDiaplay. An empty result, including the "NA" reply,
            // makes this method fail with an empty array.
            List<DIPSDispData> dataList;
            if (this.TryQueryK5_DispFormatByInstrumentType(instruments, out dataList))
            {
                if (dataList.Count <= 0)
                {
                    // Every failure path returns a zero-length array rather than null, so callers
                    // can read Length safely.
                    displayParam = new byte[0];
                    return false;
                }

                #region 检测获取到的数据是否正确 20160823
                //确认元素个数正确
                if (dataList.Count != (int)DIFieldValueType.MAX_Count - 1)
                {
                    displayParam = new byte[0];
                    return false;
                }
                //确认值不为默认值初始化值
                if (dataList[0].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[1].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[2].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[3].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[4].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[5].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[6].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[20].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[21].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[22].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[23].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[24].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[25].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[26].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[37].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[38].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[39].DispFormat == SuitableDisplayOptions.UNDEF
                    || dataList[40].DispFormat == SuitableDisplayOptions.UNDEF)
                {
                    // If any of the listed positions is still UNDEF, the whole read is rejected.
                    // Positions between these groups, such as 7–19, are not checked.
                    displayParam = new byte[0];
                    return false;
                }
                #endregion
                // Each entry's DispFormat is copied as a byte in reply order. DispIndex is not
                // used, so position in the array depends on the order of the device's reply.
                var newList = new byte[dataList.Count];
                for (int i = 0; i < dataList.Count; i++)
                {
                    var item = dataList[i];
                    newList[i] = (byte)item.DispFormat;
                }
                // The ToArray extension gets MeasurePressureValue as its first argument, the same
                // start index TryModifyDiaplay uses when it reads displayParam.
                displayParam = newList.ToArray((int)DIFieldValueType.MeasurePressureValue,newList.Length);
                return true;
            }
            displayParam = new byte[0];
            return false;

        }

        /// <summary>
        /// Builds ",index,format" pairs for each entry. Enum values join as their numeric codes.
        /// An empty list sends an empty format.
        /// </summary>
        public bool TryModifyK5_DispFormat(ushort f16_index, List<DIPSDispData> listDIPSDispData)
        {
            var format = string.Empty;

            foreach (var item in listDIPSDispData)
            {
                // Each entry adds its own leading comma. For example, entries (5, 2) and (6, 3)
                // build ",5,2,6,3".
                format += "," + (byte)item.DispIndex + "," + (byte)item.DispFormat;
            }

            // The format string, including its leading comma, is embedded by
            // CommandSet.ModifyK5_DispFormat, and the call passes 30 and 3 to TrySCPIWrite.
            if (TrySCPIWrite(CommandSet.ModifyK5_DispFormat(f16_index, format),30,3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the format query for one instrument type and parses the reply as alternating index
        /// and format numbers. This TrySCPIRead overload has no out argument, so the parser hands
        /// its list back through the captured resultData.
        /// </summary>
        public bool TryQueryK5_DispFormatByInstrumentType(ushort f16_index, out List<DIPSDispData> listDIPSDispData)
        {
            List<DIPSDispData> resultData = null;
            if (this.TrySCPIRead(CommandSet.QueryK5_DispFormatByInstrumentType(f16_index),
                (returnValue) =>
                {
                    // An "NA" reply counts as success with an empty list, so callers must check
                    // Count. TryModifyDiaplay and TryQueryDiaplay both do.
                    if (returnValue[0] == "NA")
                    {
                        resultData = new List<DIPSDispData>();
                        return true;
                    }
                    resultData = new List<DIPSDispData>();
                    string[] returnValueArry = returnValue[0].Split(',');
                    // i advances by two inside the body, one pair per entry. For example,
                    // "5,2,6,3" gives (5, 2) and (6, 3).
                    for (int i = 0; i < returnValueArry.Length; )
                    {
                        // Convert.ToByte throws on text that is not a number from 0 to 255, so
                        // each field has to fit in a byte.
                        var itemData = new DIPSDispData()
                        {
                            DispIndex = (DIFieldValueType)Convert.ToByte(returnValueArry[i + 0]),
                            DispFormat = (SuitableDisplayOptions)Convert.ToByte(returnValueArry[i + 1]),
                        };
                        resultData.Add(itemData);
                        i = i + 2;
                    }
                    return true;
                })) {
                listDIPSDispData = resultData;
                return true;
            }
            else {
                // On failure the caller gets an empty list rather than the null that resultData
                // started with.
                listDIPSDispData = new List<DIPSDispData>();
                return false;
            }
        }
        /********兼容修改-分辨率的情况，通过传入的值来确定是否兼容*******/
        public bool TryModifyDisplay(byte[] i8Array, bool isCompatible)
        {
            // The caller supplies the complete frame. isCompatible is passed straight to
            // TryModifyBinaryData along with the "[DisplayModeSRSP]" tag.
            if (TryModifyBinaryData(i8Array, "[DisplayModeSRSP]", isCompatible))
            {
                return true;
            }
            return false;
        }
        /********兼容修改-分辨率的情况，通过传入的值来确定是否兼容*******/
        public bool TryQueryDisplayByInstrumentType(ushort instruments, out List<DIPSDispData> listDIPSDispData, int i16Len, bool isCompatible)
        {
            /**************读取显示模式分辨率值********兼容从机协议*************/
            #region
            if (isCompatible)//兼容
            {
                var readI8Data = new byte[2];
                // Only the sixth byte depends on the caller: it is i16Len / 2. For example, i16Len
                // 14 gives 7; integer division drops the remainder when i16Len is odd.
                readI8Data = new byte[] { 0x01, 0x03, 0x00, 0x70, 0x00, (byte)(i16Len / 2), 0xC5, 0xF1 };   //TryReadBinaryData  0x70---0x89
                //rsp 0x01 0x23 ?地址 ?数据 最大37
                var compatibleData = new List<DIPSDispData>();
                var readResult = this.TryReadBinaryData(BinaryReadProtocolCode.GetDisplayFormat, readI8Data,
                   (returnValue) =>
                  {
                      var resultData = new List<DIPSDispData>();
                      // The reply must be exactly i16Len + 18 bytes, so i16Len 14 expects 32
                      // bytes. Whatever the length, only the first 20 bytes are decoded, as ten
                      // (index, format) byte pairs.
                      if (returnValue.Count == i16Len + 18)  //返回数据8+24=32
                      {
                          for (int i = 0; i < 10; i++)
                          {
                              var itemData = new DIPSDispData()
                              {
                                  DispIndex = (DIFieldValueType)returnValue[2 * i],
                                  DispFormat = (SuitableDisplayOptions)returnValue[2 * i + 1],
                              };
                              resultData.Add(itemData);
                          }
                      }
                      else
                      {
                          resultData = new List<DIPSDispData>();
                          return false;
                      }
                      // compatibleData is replaced only when the parser accepts the reply.
                      // Otherwise the caller gets the empty list created before the read.
                      compatibleData = resultData;
                      return true;
                  });
                listDIPSDispData = compatibleData;
                return readResult;
            }
            else//串口
            {
                List<DIPSDispData> resultData = null;
                // The non-compatible branch sends a SCPI query for the given instrument type. It
                // uses the same "NA" and pairs conventions as
                // TryQueryK5_DispFormatByInstrumentType.
                if (this.TrySCPIRead(CommandSet.QueryDisplayByInstrumentType(instruments),
                    (returnValue) =>
                    {
                        if (returnValue[0] == "NA")
                        {
                            resultData = new List<DIPSDispData>();
                            return true;
                        }
                        resultData = new List<DIPSDispData>();
                        string[] returnValueArry = returnValue[0].Split(',');
                        for (int i = 0; i < returnValueArry.Length; i=i+2)
                        {
                            // This branch fills DifPos and DisplaySelect rather than DispIndex and
                            // DispFormat. Each field is parsed as Int32 and then narrowed to uint
                            // or byte.
                            var itemData = new DIPSDispData()
                            {
                                DifPos = (uint)Convert.ToInt32(returnValueArry[i]),
                                DisplaySelect = (byte)Convert.ToInt32(returnValueArry[i+1]),
                            };
                            resultData.Add(itemData);
                        }
                        return true;
                    }))
                {
                    listDIPSDispData = resultData;
                    return true;
                }
                else
                {
                    listDIPSDispData = new List<DIPSDispData>();
                    return false;
                }
            }
            #endregion
        }

        public bool TryQueryK5_DispFormatNewByInstrumentType(ushort f16_index, out List<DIPSDispData> listDIPSDispData)
        {
            byte addressHigh = 0;
            byte addressLow = 0;

            // Only the instrument types 0x60, 0x61 and 0x63 have an address pair. Any other value
            // fails at once with an empty list.
            switch (f16_index)
            {
                case 0x60:
                    addressHigh = 0x00;
                    addressLow = 0x70;
                    break;
                case 0x61:
                    addressHigh = 0x08;
                    addressLow = 0x70;
                    break;
                case 0x63:
                    addressHigh = 0x10;
                    addressLow = 0x70;
                    break;
                default:
                    listDIPSDispData = new List<DIPSDispData>();
                    return false;
            }

            // The out list is assigned before the call because C# requires an out parameter to be
            // set on every path. The parser returns true without reading the reply, so the list
            // stays empty and the method's result is whatever TryQuery20ModuleInstrustName
            // returns.
            listDIPSDispData = new List<DIPSDispData>();
            return TryQuery20ModuleInstrustName(0x01, 0x03, addressHigh, addressLow, (returnValue) =>
                {
                    return true;
                });
        }

        /// <summary>
        /// Builds the same ",index,format" string as TryModifyK5_DispFormat, but sends it with
        /// ModifyK5_DispFormatCompatibility and passes 100 instead of 30 to TrySCPIWrite.
        /// </summary>
        public bool TryModifyK5_DispFormatCompatibility(ushort f16_index, List<DIPSDispData> listDIPSDispData)
        {
            var format = string.Empty;

            foreach (var item in listDIPSDispData)
            {
                format += "," + (byte)item.DispIndex + "," + (byte)item.DispFormat;
            }

            if (TrySCPIWrite(CommandSet.ModifyK5_DispFormatCompatibility(f16_index, format), 100, 3))
            {
                return true;
            }
            return false;
        }
    }
}
