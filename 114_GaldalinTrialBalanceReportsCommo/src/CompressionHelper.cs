/*
 * GZip-compresses and decompresses data, either between two files or between two open streams. The
 * file-path instance methods open the source, create the target and pass both streams to the
 * static stream overloads. Those overloads run the GZip copy inside a FunctionTimer scope, flush
 * the target and trace the byte counts. Each layer traces a failure and rethrows it, so an error
 * on the file path is traced by both the stream overload and the file method.
 */
using System;
using System.IO;
using System.IO.Compression;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// This class is used to Compress and Decompress files and streams
    /// </summary>
    public class CompressionHelper
    {
    
        /// <summary>
        /// This function is used to Compress a file
        /// The function receives the file to be compressed and the file to write the compressed data to
        /// </summary>
        /// <param name="fileToCompress">File to be compressed</param>
        /// <param name="fileToTarget">returns compressed File</param>
        public void Compress(string fileToCompress, string fileToTarget)
        {
            try
            {
                using (FileStream originalFileStream = File.Open(fileToCompress, FileMode.Open))
                {
                    // The target is created only after the source opened successfully, so a
                    // missing source leaves any existing target file untouched; File.Create
                    // truncates a target that already exists.
                    using (FileStream compressedFileStream = File.Create(fileToTarget))
                    { 
                        Compress(originalFileStream, compressedFileStream);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Error in compressing Custom XML");
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                // A bare throw keeps the original stack trace for the caller after tracing.
                throw;
            }
        }

        public static void Compress(Stream streamToCompress, Stream streamToTarget)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    // leaveOpen is true, so disposing the GZipStream writes the gzip footer but
                    // leaves the target open for the Flush and the Position read below; the caller
                    // owns and disposes both streams.
                    using (var compressionStream = new GZipStream(streamToTarget, CompressionMode.Compress, true))
                    {
                        streamToCompress.CopyTo(compressionStream);
                    }
                    // Flush must follow the GZipStream disposal, since the compressed tail is only
                    // written to the target at that point.
                    streamToTarget.Flush();

                    // The positions equal the byte counts only when both streams started at zero;
                    // for example, a 10,000-byte input that compresses to 1,200 bytes logs "10,000
                    // bytes --> 1,200 bytes".
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(string.Format(
                        "CompressionHelper.Compress {0:N0} bytes --> {1:N0} bytes", streamToCompress.Position, streamToTarget.Position));
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Error compressing from Stream into Stream with GZipStream.");
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }

        /// <summary>
        /// This function is used to decompress a file
        /// The function receives the file to be decompressed and does the uncompression
        /// </summary>
        /// <param name="fileToDecompress">File to be Decompressed</param>
        /// <param name="fileToTarget">returns Decompressed File</param>
        public void Decompress(string fileToDecompress, string fileToTarget)
        {
            try
            {
                using (FileStream compressedFileStram = File.Open(fileToDecompress, FileMode.Open))
                {
                    using (Stream streamToTarget = File.Create(fileToTarget))
                    {
                        // The target file is created before any data is read, so a corrupt source
                        // can leave a partially written target behind.
                        Decompress(compressedFileStram, streamToTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Error in De-Compressing Custom XML");
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static void Decompress(Stream streamToDecompress, Stream streamToTarget)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    // With leaveOpen set to true, the compressed source stays open after
                    // decompression and is closed only by its owner.
                    using (var uncompressionStream = new GZipStream(streamToDecompress, CompressionMode.Decompress, true))
                    {
                        uncompressionStream.CopyTo(streamToTarget);
                    }
                    streamToTarget.Flush();

                    // The target position gives the decompressed size when the target started at
                    // zero.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine(string.Format(
                        "CompressionHelper.Decompress {0:N0} bytes --> {1:N0} bytes", streamToDecompress.Position, streamToTarget.Position));
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Error decompressing from Stream into Stream with GZipStream.");
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
