using System;

namespace Selbera.Comm.Commander
{
    /// <summary>
    /// How one exchange waits for its reply: RequestTimeOut (ms) for the first byte after sending,
    /// ReceiveIdleTimeOut (ms) of silence that ends a reply without end-of-frame, TryCount sends,
    /// and Eof, the characters that end a reply frame.
    /// </summary>
    public class iPolicy
    {
        public iPolicy()
            : this(1000, 100, 1)
        {
        }

        public iPolicy(int requestTimeOut, int receiveIdleTimeOut, int tryCount)
            : this(requestTimeOut, receiveIdleTimeOut, tryCount, null)
        {
        }

        public iPolicy(int requestTimeOut, int receiveIdleTimeOut, int tryCount, char[] eof)
        {
            RequestTimeOut = requestTimeOut;
            ReceiveIdleTimeOut = receiveIdleTimeOut;
            TryCount = tryCount;
            Eof = eof;
        }

        public int RequestTimeOut { get; set; }
        public int ReceiveIdleTimeOut { get; set; }
        public int TryCount { get; set; }
        public char[] Eof { get; set; }
    }
}
