/*
 * Each constructor hands the transport to BaseDevice and then calls InitializeDefaults, so every
 * instance starts at Address 0x01, the default control byte and a 50 ms policy. OnExecute<T>
 * builds one frame and resends it up to RetryCount more times, all under ExecuteLock. A reply is
 * checked in a fixed order: transport, then frame CRC, then address and instruction, then the
 * caller's parser. Only after all these checks pass does the handler see the reply's block. The
 * non-generic OnExecute reuses this path with a parser that accepts any block unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// A board spoken to in CPPI binary frames (iCPPICommand / CDatagram) carrying Address and Control.
    /// A reply counts when its CRC holds, its address is the board's and it echoes the instruction; a
    /// failed call is repeated RetryCount times, RetryTimeSpan ms apart.
    /// </summary>
    public class CPPIBaseDevice : BaseDevice
    {
        public CPPIBaseDevice(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented)
        {
            InitializeDefaults();
        }

        public CPPIBaseDevice(IPAddress ipAddress, int port)
            : base(ipAddress, port)
        {
            InitializeDefaults();
        }

        public CPPIBaseDevice(string serialPortName, int baudrate, int databits, StopBits stopBits, Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity)
        {
            InitializeDefaults();
        }

        public CPPIBaseDevice(string serialPortName, DefaultDeviceCommSettings settings)
            : base(serialPortName, settings)
        {
            InitializeDefaults();
        }

        public CPPIBaseDevice(CommSettings settings)
            : base(settings)
        {
            InitializeDefaults();
        }

        public CPPIBaseDevice(ICommClient commInstance)
            : base(commInstance)
        {
            InitializeDefaults();
        }

        /// <summary>
        /// Runs after BaseDevice's constructor, so its iPolicy(1000, 50, 1) replaces the
        /// iPolicy(1000, 100, 1) set there; a constructor that skipped this would leave Address and
        /// Control at 0.
        /// </summary>
        private void InitializeDefaults()
        {
            Address = 0x01;
            Control = iCPPICommand.DefaultControl;
            Policy = new iPolicy(1000, 50, 1);
        }

        public byte Address { get; set; }
        public byte Control { get; set; }

        /// <summary>An instruction with its payload: none, the bytes one by one, or an array.</summary>
        public iResponse OnExecute(int instruction, params byte[] data)
        {
            // This handler accepts every block, so here only the transport, CRC, address and
            // instruction checks can fail; Fault3001 never comes out of this overload.
            iResponse<byte[]> response = OnExecute<byte[]>((byte[] block, out byte[] result) =>
            {
                result = block;
                return true;
            }, instruction, data);
            return new iResponse(response.Content, response.IsCorrect, response.ErrorCode);
        }

        public iResponse<T> OnExecute<T>(AnalyseReturnValueHandler_Byte<T> handler, int instruction, params byte[] data)
        {
            // The lock spans all attempts and the sleeps between them, so another caller waits for
            // the whole retry sequence, not one exchange.
            lock (ExecuteLock)
            {
                List<iResult> results = new List<iResult>();
                // If RetryCount is negative the loop never runs, and this Fault2001 is returned
                // with an empty result list.
                iErrorCode error = iErrorCode.Fault2001;
                iCPPICommand command = new iCPPICommand(Address, Control, instruction, data);
                // RetryCount 0 gives a single attempt; RetryCount 2 with RetryTimeSpan 100 gives
                // three attempts and up to 200 ms of pauses.
                for (int attempt = 0; attempt <= RetryCount; attempt++)
                {
                    if (attempt > 0)
                        Thread.Sleep(RetryTimeSpan);
                    iResult result = CommInstance.Execute(command, Policy);
                    // Every attempt's result is kept, failed or not, and goes into the response.
                    results.Add(result);
                    if (!result.IsCorrect)
                    {
                        error = iErrorCode.Fault2001;
                        continue;
                    }
                    CDatagram datagram = new CDatagram(result.Data);
                    if (!datagram.IsCorrect)
                    {
                        error = iErrorCode.Fault3004;
                        continue;
                    }
                    // A well-formed reply from another address, or for another instruction, is
                    // treated like a failure and the same frame is sent again.
                    if (datagram.Address != Address || datagram.Instruction != command.Instruction)
                    {
                        error = iErrorCode.Fault3002;
                        continue;
                    }
                    T value;
                    // A block the parser rejects also leads to a resend of the unchanged command.
                    if (handler(datagram.Block, out value))
                        return new iResponse<T>(results, value);
                    error = iErrorCode.Fault3001;
                }
                // Only the code of the last failed attempt is reported; earlier codes stay visible
                // only through the kept results.
                return new iResponse<T>(results, error);
            }
        }
    }
}
