/*
 * Defines the command codes and the base class for service commands. A subclass reads its
 * arguments from ClientSocket in Execute and answers with SendSuccess or SendFailure. Both use one
 * wire format: a 1-byte boolean, followed on failure by a 4-byte error code and a length-prefixed
 * message.
 */
using System;

namespace PortalToEngagementService.ServiceCommands
{
    public enum ServiceCommandType
    {
        None = 0,
        CheckVersion = 1,

        WriteFile = 101,
        DeleteFile = 103,
        CreateTempDirectory = 105,

        DeleteDirectory = 106,
        
        UnZip = 151,

        RegisterEngagementApp = 201,
        CheckEngagementAppRegistration = 202,
        LaunchIWW = 203,
    }
    
    public abstract class ServiceCommand
    {
        /// <summary>
        /// Size of the per-command scratch buffer that subclasses use for fixed-size fields and as
        /// the chunk size for file content.
        /// </summary>
        protected const int BUFFER_SIZE = 1024;

        public SocketEx ClientSocket { get; protected set; }

        protected byte[] buffer = new byte[BUFFER_SIZE];

        protected ServiceCommand(SocketEx socket)
        {
            ClientSocket = socket;
        }

        public abstract void Execute();
                
        public void SendSuccess()
        {
            SendResult(true, 0, string.Empty, true);
        }

        public void SendSuccess(bool flush)
        {
            SendResult(true, 0, string.Empty, flush);
        }

        public void SendFailure(int errorCode, string error)
        {
            SendResult(false, errorCode, error, true);
        }

        public void SendFailure(int errorCode, string error, bool flush)
        {
            SendResult(false, errorCode, error, flush);
        }

        private void SendResult(bool success, int errorCode, string error, bool flush)
        {
            try
            {
                // The boolean byte is flushed only for a success; for a failure, byte, code and
                // message stay queued until the message flushes them together. For example,
                // SendFailure(2, "Incorrect password.") sends 0, then 2 in four bytes, then length
                // 19 and the 19 message bytes.
                this.ClientSocket.Send(BitConverter.GetBytes(success), 1, 60000, flush && success);

                if (!success)
                {
                    this.ClientSocket.Send(BitConverter.GetBytes(errorCode), 4, 60000, false);
                    this.ClientSocket.SendString(error, 60000, flush);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
