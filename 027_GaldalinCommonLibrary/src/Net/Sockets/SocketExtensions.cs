/*
 * Switches TCP keep-alive on or off for a socket by packing three values into a 12-byte buffer and
 * passing it to the socket's keep-alive I/O control.
 */
using System.Net.Sockets;

namespace Galdalin.CommonLibrary.Net.Sockets
{
    public static class SocketExtensions
    {
        public static void SetKeepAlive(this Socket socket, ulong time, ulong interval)
        {
            if (socket == null)
            {
                return;
            }

            var optionBytes = new byte[12];
            var optionValues = new ulong[3];
            // If either value is zero, keep-alive is turned off; only two non-zero values turn it
            // on.
            optionValues[0] = time == 0 || interval == 0 ? 0UL : 1UL;
            optionValues[1] = time;
            optionValues[2] = interval;

            // Each value is written as four little-endian bytes, so only its low 32 bits are sent.
            for (var index = 0; index < optionValues.Length; index++)
            {
                optionBytes[index * 4 + 3] = (byte)((optionValues[index] >> 24) & 0xff);
                optionBytes[index * 4 + 2] = (byte)((optionValues[index] >> 16) & 0xff);
                optionBytes[index * 4 + 1] = (byte)((optionValues[index] >> 8) & 0xff);
                optionBytes[index * 4] = (byte)(optionValues[index] & 0xff);
            }

            socket.IOControl(IOControlCode.KeepAliveValues, optionBytes, null);
        }
    }
}
