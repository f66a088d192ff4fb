using System;
using System.IO;
using System.Security.Cryptography;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// Base64 formatting helper, for package I/O
    /// </summary>
    public static class Base64Helper
    {
        /// <summary>
        /// encodes a large stream (can be tens of megabytes) into another stream
        /// </summary>
        /// <param name="inputStream">Source stream of binary data</param>
        /// <param name="encodedOutputStream">Destination stream</param>
        public static void EncodeLargeStream(Stream inputStream, Stream encodedOutputStream)
        {
            using (new FunctionTimer())
            {
                try
                {
                    int bytesRead = 0;
                    int totalBytes = 0;
                    // The buffer is two bytes longer than the 4096-byte read block, so the write
                    // at index blockSize stays in bounds and never touches the bytes passed to
                    // Write.
                    byte[] buffer = new byte[0x1002];
                    // Output is built in an intermediate stream and copied only after the final
                    // Base64 block is flushed, so the destination receives nothing if encoding
                    // fails partway.
                    using (var intermediateStream = LargeStreamFactory.CreateStream())
                    using (var base64Stream = new CryptoStream(intermediateStream, new ToBase64Transform(), CryptoStreamMode.Write))
                    using (var stream = new BinaryReader(inputStream))
                    {
                        //	'From MSDN: A block size of 4096 is recommended when using the CryptoStream() constructor'
                        const int blockSize = 4096;
                        // Read may return fewer than 4096 bytes before the end; only bytesRead
                        // bytes are written, and a return of 0 ends the loop.
                        while ((bytesRead = stream.Read(buffer, 0, blockSize)) > 0)
                        {
                            buffer[blockSize] = 0;
                            base64Stream.Write(buffer, 0, bytesRead);
                            totalBytes += bytesRead;
                        }
                        // The transform holds up to two trailing bytes until this call pads the
                        // last group; without it the output is cut short. Example: 10 input bytes
                        // give 16 chars, the last group padded with "==".
                        base64Stream.FlushFinalBlock();
                        intermediateStream.Flush();
                        // Rewind before copying, since writing left the position at the end and
                        // CopyTo would copy nothing.
                        intermediateStream.Position = 0;
                        intermediateStream.CopyTo(encodedOutputStream);
                        encodedOutputStream.Flush();
                        // The char count is the length of the intermediate stream, about 4/3 of
                        // the byte count rounded up to a multiple of 4.
                        GaldalinTrace.WriteLine(string.Format("Base64Helper.EncodeLargeStream {0:N0} bytes --> {1:N0} chars", totalBytes,  intermediateStream.Length));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary> Encodes the given string containing a binary data to a string containing Base64 data </summary>
        /// <param name="inputBytes">binary data packed into a byte array (order of bytes must is preserved)</param>
        /// <returns> Returns a string containing Base64 data</returns>
        public static string Encode(byte[] inputBytes)
        {
            using (new FunctionTimer())
                try
                {
                    // Base64FormattingOptions.None emits one unbroken line with no line breaks.
                    string s = Convert.ToBase64String(inputBytes, Base64FormattingOptions.None);
                    GaldalinTrace.WriteLine(string.Format("Base64Helper.Encode {0:N0} bytes --> {1:N0} chars", inputBytes.Length, s.Length));
                    return s;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
        }

        /// <summary>
        /// decodes a base64 stream into the passed stream
        /// </summary>
        /// <param name="encodedInputStream"></param>
        /// <param name="decodedOutputWriter"></param>
        public static void DecodeStream(System.IO.Stream encodedInputStream, Stream decodedOutputWriter)
        {
            using (new FunctionTimer())
                try
                {
                    using (var stream = new System.IO.StreamReader(encodedInputStream))
                    {
                        int bytesRead = 0;
                        int totalIn = 0;
                        int totalOut = 0;
                        var buffer = new char[4096];
                        // Each chunk of up to 4096 chars is decoded on its own, so every chunk
                        // must hold whole 4-char groups. A chunk that splits a group, or input
                        // with line breaks or other whitespace that shifts the boundaries, can
                        // make FromBase64CharArray throw FormatException.
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            var bytes =  Convert.FromBase64CharArray(buffer, 0, bytesRead);
                            decodedOutputWriter.Write(bytes, 0, bytes.Length);
                            totalIn += bytesRead;
                            totalOut += bytes.Length;
                        }
                        decodedOutputWriter.Flush();
                        GaldalinTrace.WriteLine(string.Format("Base64Helper.DecodeStream {0:N0} chars --> {1:N0} bytes", totalIn, totalOut));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

        }

        /// <summary> Decodes the given Base64 encoded string into a binary data array </summary>
        /// <param name="encodedInputString">A string containing Base64 data</param>
        /// <returns>Returns byte array containing binary data</returns>
        public static byte[] Decode(string encodedInputString)
        {
            using (new FunctionTimer())
                try
                {
                    // Throws FormatException on malformed input and ArgumentNullException on null;
                    // both are traced and rethrown.
                    byte[] result = Convert.FromBase64String(encodedInputString);
                    GaldalinTrace.WriteLine(string.Format("Base64Helper.Decode {0:N0} chars --> {1:N0} bytes", encodedInputString.Length, result.Length));
                    return result;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
        }
    }
}
