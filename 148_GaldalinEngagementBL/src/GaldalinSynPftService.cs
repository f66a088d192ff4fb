/*
 * Builds and reads fixed-size binary blocks for a service reached on Port. A header carries the
 * command at offset 0, a buffer size at offset 4 and an optional UTF-8 path from offset 8, and a
 * footer's first four bytes hold the result code.
 */
using System;
using System.Text;

namespace Galdalin.Engagement.BL
{
    internal static class GaldalinSynPftService
    {
        public const int Port = 6735;
        public const int CommandHeaderLength = 268;
        public const int CommandFooterLength = 2060;

        public const int ResultSuccess = 100;

        public static byte[] CreateCommandHeader(int command, int proxyCommandBufferSize = 0, string path = "")
        {
            var commandHeader = new byte[CommandHeaderLength];
            // BitConverter writes each int as four bytes in the machine's byte order.
            BitConverter.GetBytes(command).CopyTo(commandHeader, 0);
            BitConverter.GetBytes(proxyCommandBufferSize).CopyTo(commandHeader, 4);
            if (!string.IsNullOrEmpty(path))
            {
                // Only 260 bytes (268 minus 8) are left for the path, and a longer UTF-8 encoding
                // makes CopyTo throw.
                Encoding.UTF8.GetBytes(path).CopyTo(commandHeader, 8);
            }

            return commandHeader;
        }

        public static int GetCommandFooterResult(byte[] commandFooter)
        {
            // A footer of any length other than 2060 bytes is rejected with ArgumentException.
            if (commandFooter == null || commandFooter.Length != CommandFooterLength)
            {
                throw new ArgumentException(nameof(commandFooter));
            }

            return BitConverter.ToInt32(commandFooter, 0);
        }
    }
}
