/*
 * Turns a serializable object into GZip-compressed BinaryFormatter bytes and back. Decompress
 * undoes exactly what Compress does, so it reads only bytes that Compress produced. Both methods
 * log any exception through the trace helper and return null instead of throwing.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace Galdalin.KnowledgeCoach.Interface {
    /// <summary>
    /// Copmression/Decompression helper class.
    /// </summary>
    public class CompressionHelper {
        /// <summary>
        /// Compressed the given data
        /// </summary>
        public static byte[] Compress<T>(T data) {
            try {
                byte[] compressedData = null;

                using (MemoryStream ms = new MemoryStream()) {
                    // leaveOpen is true so the MemoryStream outlives the GZipStream, whose
                    // disposal writes the final compressed block and footer; that is why ToArray
                    // runs only after the inner using block ends.
                    using (GZipStream gZipStream = new GZipStream(ms, CompressionMode.Compress, true)) {
                        BinaryFormatter bfomatter = new BinaryFormatter();
                        bfomatter.Serialize(gZipStream, data);
                    }
                    compressedData = ms.ToArray();
                }

                return compressedData;
            } catch (Exception ex) {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Derived the data from the given data. Returns null on any exception if any.
        /// </summary>
        public static T Decompress<T>(byte[] compressedData) where T : class {
            try {
                T data = default(T);

                using (MemoryStream ms = new MemoryStream()) {
                    if (compressedData != null) {
                        ms.Write(compressedData, 0, compressedData.Length);
                        // Write leaves the position at the end; rewinding lets the GZipStream read
                        // from the first byte.
                        ms.Position = 0;
                        using (GZipStream gZipStream = new GZipStream(ms, CompressionMode.Decompress, true)) {
                            gZipStream.Flush();

                            BinaryFormatter bfomatter = new BinaryFormatter();
                            // The as cast gives null when the stored object is not a T, just as a
                            // null input array does.
                            data = bfomatter.Deserialize(gZipStream) as T;
                        }
                    }
                }

                return data;
            } catch (Exception ex) {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }
}
