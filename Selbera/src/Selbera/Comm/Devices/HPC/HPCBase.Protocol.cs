using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's bool-returning query helpers (HPCBase.Reads/.TryQueries) and its binary register channel, written from
    /// their callers. Binary blocks travel as Base64 inside SCPI (reply formats: stubs/devices/README.md):
    ///   DIAGnostic:BINary:WRITe[:COMPatible] &lt;base64&gt;  reply "[&lt;tag&gt;]" naming the block written
    ///   DIAGnostic:BINary:READ? &lt;register&gt;              reply &lt;base64 bytes&gt;
    ///   DIAGnostic:BINary:READ? &lt;code&gt;,&lt;base64 request&gt; reply &lt;base64 bytes&gt;
    /// </summary>
    public partial class HPCBase
    {
        private const string BinaryWriteCommand = "DIAGnostic:BINary:WRITe ";
        private const string BinaryReadCommand = "DIAGnostic:BINary:READ? ";

        /// <summary>
        /// Whether the instrument is the electrical variant whose controller data (":READ?") carries the
        /// electrical reading (two OEM builds); set by the application that knows the build.
        /// </summary>
        public bool Is_YM_PL_ZNGQ_Electircal { get; set; }

        public bool Is_WH_PL_ZNGQ_Electircal { get; set; }

        #region bool query helpers

        /// <summary>
        /// Sends the commands and parses their replies; false when the device gave no usable reply.
        /// </summary>
        public bool ProtocolQuery<T>(string[] cmds, out T output, AnalyseReturnValueHandler<T> handler)
        {
            iResponse<T> response = OnExecute(handler, cmds);
            output = response.Result;
            return response.IsCorrect;
        }

        public bool QMeasureValue<T>(string cmd, out T output, AnalyseReturnValueHandler<T> handler)
        {
            return ProtocolQuery(new string[] { cmd }, out output, handler);
        }

        /// <summary>
        /// One query with its own time-out (ms) and number of tries.
        /// </summary>
        public bool TrySCPIRead<T>(string cmd, AnalyseReturnValueHandler<T> handler, out T output, int timeout, int tryCount)
        {
            iResponse<T> response = OnExecute(handler, new iPolicy(timeout, Policy.ReceiveIdleTimeOut, tryCount, Policy.Eof), cmd);
            output = response.Result;
            return response.IsCorrect;
        }

        public bool TrySCPIRead(string cmd, Func<string[], bool> handler)
        {
            return TrySCPIRead(cmd, handler, Policy.RequestTimeOut, Policy.TryCount);
        }

        public bool TrySCPIRead(string cmd, Func<string[], bool> handler, int timeout, int tryCount)
        {
            bool unused;
            return TrySCPIRead<bool>(cmd, (string[] returnValue, out bool result) =>
            {
                result = handler(returnValue);
                return result;
            }, out unused, timeout, tryCount);
        }

        /// <summary>
        /// A set command checked by the error query, tried up to tryCount times, interval ms apart.
        /// </summary>
        public bool TrySCPIWrite(string cmd, int interval, int tryCount)
        {
            for (int i = 0; i < Math.Max(tryCount, 1); i++)
            {
                if (i > 0)
                    Thread.Sleep(interval);
                if (OnExecuteCheckError(cmd).IsCorrect)
                    return true;
            }
            return false;
        }

        #endregion

        #region binary register channel

        /// <summary>
        /// Writes a binary frame; true when the device confirms it with the expected tag.
        /// </summary>
        public bool TryModifyBinaryData(byte[] frame, string replyTag)
        {
            iResponse<string> response = OnExecute(BinaryWriteCommand + Convert.ToBase64String(frame));
            return response.IsCorrect && response.Result.Contains(replyTag);
        }

        /// <summary>
        /// As TryModifyBinaryData; the compatible form goes to the older slave protocol ("WRITe:COMPatible").
        /// </summary>
        public bool TryModifyBinaryData(byte[] frame, string replyTag, bool isCompatible)
        {
            if (!isCompatible)
                return TryModifyBinaryData(frame, replyTag);
            iResponse<string> response = OnExecute(BinaryWriteCommand.TrimEnd() + ":COMPatible " + Convert.ToBase64String(frame));
            return response.IsCorrect && response.Result.Contains(replyTag);
        }

        public bool TryReadBinadryHoldingRegister(int register, Func<List<byte>, bool> handler, int timeout, int tryCount)
        {
            return ReadBinary(register.ToString(System.Globalization.CultureInfo.InvariantCulture), handler, timeout, tryCount);
        }

        public bool TryReadBinaryData(BinaryReadProtocolCode code, byte[] request, Func<List<byte>, bool> handler)
        {
            return ReadBinary(((int)code).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToBase64String(request), handler, Policy.RequestTimeOut, 1);
        }

        /// <summary>
        /// Reads the holding registers from address (high, low) of the module at deviceAddress with function.
        /// </summary>
        public bool TryQuery20ModuleInstrustName(byte deviceAddress, byte function, byte addressHigh, byte addressLow, Func<List<byte>, bool> handler)
        {
            byte[] request = { deviceAddress, function, addressHigh, addressLow };
            return ReadBinary(((int)BinaryReadProtocolCode.ModuleRegisters).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToBase64String(request), handler, Policy.RequestTimeOut, 1);
        }

        private bool ReadBinary(string argument, Func<List<byte>, bool> handler, int timeout, int tryCount)
        {
            List<byte> data;
            return TrySCPIRead<List<byte>>(BinaryReadCommand + argument, (string[] returnValue, out List<byte> result) =>
            {
                try
                {
                    result = Convert.FromBase64String(returnValue[0]).ToList();
                }
                catch (FormatException)
                {
                    result = null;
                    return false;
                }
                return handler(result);
            }, out data, timeout, tryCount);
        }

        #endregion
    }

    /// <summary>
    /// Register addresses of the HPC's binary write frames.
    /// </summary>
    public enum BinarySendProtocolCode
    {
        ADDR_UPPER_VACUUM_PRESSURE_ADDR = 0x28,
        ADDR_SENSOR_PRESSURE_UPPER_VALUE_ADDR = 0x48,
        ADDR_EST_MAX_POS_PRESSURE_ADDR = 0x50,
        ADDR_HTD_COL_UPPER_VALUE_ADDR = 0x70
    }

    /// <summary>
    /// Blocks read through the binary channel.
    /// </summary>
    public enum BinaryReadProtocolCode
    {
        GetDisplayFormat = 1,
        ModuleRegisters = 2
    }

    public static class ByteSequenceExtensions
    {
        /// <summary>
        /// The bytes from index start up to (not including) index end.
        /// </summary>
        public static byte[] ToArray(this IEnumerable<byte> data, int start, int end)
        {
            return data.Skip(start).Take(end - start).ToArray();
        }
    }
}
