using System;
using System.Diagnostics;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Core
{
    /// <summary>
    /// A request/reply exchange over one transport: the command's bytes go out, and the reply is gathered
    /// until the policy's end-of-frame, request time-out or receive-idle time-out.
    /// </summary>
    public interface IClient
    {
        iResult Execute(iCommand command);
        iResult Execute(iCommand command, iPolicy policy);
        void ExetuteNonQuery(iCommand command);
        iResult ExecuteScalar();
        iResult ExecuteScalar(iPolicy policy);
        CommSettings Settings { get; }
        void SetCommSettings(CommSettings settings);
    }

    /// <summary>
    /// The transport of a device: the exchanges of IClient plus the stream underneath them.
    /// </summary>
    public interface ICommClient : IClient, IDisposable
    {
        iPolicy Policy { get; set; }
        int Available { get; }
        bool IsOpen { get; }
        int ReadBufferSize { get; set; }
        int ReadTimeout { get; set; }
        int WriteBufferSize { get; set; }
        int WriteTimeout { get; set; }
        event DataReceivedEventHandler DataReceived;
        bool Connect();
        void Close();
        void ClearAllBuffer();
        void ClearInBuffer();
        void ClearOutBuffer();
        int Read(out byte[] data);
        int Read(out byte[] data, int count);
        void Write(byte[] data);
        void Write(byte[] data, int offset);
        void Write(byte[] data, int offset, int count);
    }

    /// <summary>
    /// Marks an instrument of the main program that is reached over the network.
    /// </summary>
    public interface INetwork
    {
    }
}
