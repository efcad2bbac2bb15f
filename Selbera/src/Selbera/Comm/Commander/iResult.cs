using System;
using Selbera.Comm.Core;

namespace Selbera.Comm.Commander
{
    /// <summary>
    /// What one exchange brought back: the received bytes (none when nothing came) with the command and
    /// policy they answer.
    /// </summary>
    public class iResult
    {
        private readonly ICommClient _client;

        public iResult()
        {
        }

        public iResult(ICommClient client, iCommand command, iPolicy policy)
            : this(client, command, policy, null)
        {
        }

        public iResult(ICommClient client, iPolicy policy, byte[] data)
            : this(client, null, policy, data)
        {
        }

        public iResult(ICommClient client, iCommand command, iPolicy policy, byte[] data)
        {
            _client = client;
            Command = command;
            Policy = policy;
            Data = data;
        }

        public iCommand Command { get; private set; }
        public iPolicy Policy { get; private set; }
        public byte[] Data { get; set; }

        public bool IsCorrect
        {
            get { return Data != null && Data.Length > 0; }
        }

        public byte[] GetResultBytes()
        {
            return Data;
        }

        /// <summary>
        /// The reply as text in the transport's encoding, without the end-of-frame characters around it.
        /// </summary>
        public string GetResultString()
        {
            if (Data == null)
                return string.Empty;
            System.Text.Encoding encoding = _client != null && _client.Settings != null && _client.Settings.Encoding != null
                ? _client.Settings.Encoding : System.Text.Encoding.ASCII;
            string text = encoding.GetString(Data);
            if (Policy != null && Policy.Eof != null && Policy.Eof.Length > 0)
                text = text.Trim(Policy.Eof);
            return text;
        }
    }
}
