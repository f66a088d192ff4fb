/*
 * Reads and writes a simple binary wire format on any Stream: fixed-size values (bool, Int32,
 * Int64, file-time DateTime) go as their BitConverter bytes, and strings and byte arrays go as an
 * Int32 byte count followed by that many bytes. Each read type has three forms. The out-parameter
 * form does the work through ReadBytes or ReadBlock and returns the byte count. The plain form
 * wraps it and throws if that count is zero. The timeout form sets ReadTimeout around the plain
 * form. Writers and readers must be paired by method, since WriteString sends raw UTF-16 chars
 * while WriteStringToCpp sends UTF-8. Counted copies between streams are handed to StreamCopier.
 */
#region using

using System;
using System.IO;
using PostSharp.Patterns.Diagnostics;

using Galdalin.CommonLibrary.Utility;

#endregion

namespace Galdalin.CommonLibrary.IO
{
	public static class StreamExtensions
	{

		/// <summary>
		/// 131072 bytes. It is the largest block ReadBlock reads into one exact-size array, and the
		/// default copy buffer size for CopyToMultiThreaded.
		/// </summary>
		private const int DefaultMultiThreadStreamCopyBufferSize = 128 * 1024;

		[Log]
		public static bool ReadBoolean(this Stream stream)
		{
			// The out form reads through ReadBytes, which throws when the stream ends before the
			// value is complete, so a short read surfaces as that exception.
			if (stream.ReadBoolean(out bool value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}

			return value;
		}

		[Log]
		public static int ReadInt32(this Stream stream)
		{
			if (stream.ReadInt32(out int value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}

			return value;
		}

		[Log]
		public static string ReadString(this Stream stream)
		{
			if (stream.ReadString(out string value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}

			return value;
		}

		[Log]
		public static byte[] ReadByteArray(this Stream stream)
		{
			if (stream.ReadByteArray(out byte[] value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}

			return value;
		}

		[Log]
		public static int ReadBytes(this Stream stream, ref byte[] bytes)
		{
			// Stream.Read may return fewer bytes than asked, so the loop advances the offset and
			// shrinks the remaining count until the buffer is full or a read returns 0; e.g. a
			// 4-byte buffer filled by reads of 3 and then 1 returns 4.
			var bytesReadTotal = 0;
			var bytesToRead = bytes.Length;

			int bytesRead;
			do
			{
				bytesRead = stream.Read(bytes, bytesReadTotal, bytesToRead);
				bytesReadTotal += bytesRead;
				bytesToRead -= bytesRead;
			} while (bytesToRead > 0 && bytesRead != 0);

			// A zero read with bytes still missing means the stream has ended; a zero-length
			// buffer returns 0 without throwing.
			if (bytesToRead != 0 && bytesRead == 0)
			{
				throw new Exception("Bytes read == 0, Connection gracefully closed by peer.");
			}

			return bytesReadTotal;
		}

		/// <summary>
		/// Reads exactly length bytes or throws. Larger lengths are read in 128 KiB chunks into a
		/// MemoryStream, so memory grows with the bytes actually received rather than being
		/// allocated from the declared length up front; e.g. 300000 bytes arrive as 131072, 131072
		/// and 37856.
		/// </summary>
		private static byte[] ReadBlock(Stream stream, int length, out int bytesRead)
		{
			if (length <= DefaultMultiThreadStreamCopyBufferSize)
			{
				var bytes = new byte[length];
				bytesRead = stream.ReadBytes(ref bytes);
				return bytes;
			}

			using (var buffer = new MemoryStream())
			{
				var chunk = new byte[DefaultMultiThreadStreamCopyBufferSize];
				bytesRead = 0;
				while (bytesRead < length)
				{
					// Math.Min keeps the last read from consuming bytes past the declared length,
					// which belong to the next value.
					var count = stream.Read(chunk, 0, Math.Min(chunk.Length, length - bytesRead));
					if (count == 0)
					{
						throw new Exception("Bytes read == 0, Connection gracefully closed by peer.");
					}

					buffer.Write(chunk, 0, count);
					bytesRead += count;
				}

				return buffer.ToArray();
			}
		}

		[Log]
		public static int ReadBoolean(this Stream stream, out bool value)
		{
			var bytes = new byte[1];
			var bytesRead = stream.ReadBytes(ref bytes);
			// BitConverter.ToBoolean yields true for any nonzero byte, not only 1.
			value = BitConverter.ToBoolean(bytes, 0);

			return bytesRead;
		}

		[Log]
		public static int ReadInt32(this Stream stream, out int value)
		{
			var bytes = new byte[4];
			var bytesRead = stream.ReadBytes(ref bytes);
			// Byte order is the machine's, matching WriteInt32, which uses BitConverter the same
			// way.
			value = BitConverter.ToInt32(bytes, 0);

			return bytesRead;
		}

		[Log]
		public static int ReadString(this Stream stream, out string value)
		{
			int bytesReadTotal;
			// The prefix is a byte count, not a char count; a zero or negative prefix yields
			// string.Empty and nothing more is read.
			var bytesRead = stream.ReadInt32(out int bytesToRead);
			bytesReadTotal = bytesRead;

			if (bytesToRead > 0)
			{
				var bytes = ReadBlock(stream, bytesToRead, out bytesRead);
				bytesReadTotal += bytesRead;
				value = bytes.FromBytes();
			}
			else
			{
				value = string.Empty;
			}

			return bytesReadTotal;
		}

		[Log]
		public static int ReadByteArray(this Stream stream, out byte[] value)
		{
			int bytesReadTotal;
			var bytesRead = stream.ReadInt32(out int bytesToRead);
			bytesReadTotal = bytesRead;

			if (bytesToRead > 0)
			{
				value = ReadBlock(stream, bytesToRead, out bytesRead);
				bytesReadTotal += bytesRead;
			}
			else
			{
				// A zero prefix reads back as null, so both a null and an empty array written by
				// WriteByteArray come back as null.
				value = null;
			}

			return bytesReadTotal;
		}

		[Log]
		public static bool ReadBoolean(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadBoolean();
			}

			// The timeout applies only to this read and is restored in finally, so later reads on
			// the same stream keep their old timeout even if this one throws; streams that cannot
			// time out ignore the argument.
			var oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadBoolean();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static int ReadInt32(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadInt32();
			}

			var oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadInt32();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static string ReadString(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadString();
			}

			var oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadString();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static byte[] ReadByteArray(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadByteArray();
			}

			var oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadByteArray();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static void WriteBoolean(this Stream stream, bool value)
		{
			var bytes = BitConverter.GetBytes(value);
			stream.Write(bytes, 0, bytes.Length);
		}

		[Log]
		public static void WriteInt32(this Stream stream, int value)
		{
			var bytes = BitConverter.GetBytes(value);
			stream.Write(bytes, 0, bytes.Length);
		}

		[Log]
		public static void WriteString(this Stream stream, string value)
		{
			// Null and empty both write a zero prefix, so a null string reads back as
			// string.Empty.
			if (string.IsNullOrEmpty(value))
			{
				stream.WriteInt32(0);
				return;
			}

			// Each char is copied as its two raw UTF-16 bytes in machine byte order, so "abc"
			// writes prefix 6 then 6 bytes.
			var bytes = new byte[value.Length * 2];
			Buffer.BlockCopy(value.ToCharArray(), 0, bytes, 0, bytes.Length);
			stream.WriteInt32(bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		[Log]
		public static void WriteStringToCpp(this Stream stream, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				stream.WriteInt32(0);
				return;
			}

			// This prefix counts UTF-8 bytes, which can exceed the char count; e.g. "é" writes
			// prefix 2. Only ReadStringFromCpp decodes this layout.
			var bytes = System.Text.Encoding.UTF8.GetBytes(value);
			stream.WriteInt32(bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		[Log]
		public static void WriteByteArray(this Stream stream, Byte[] value)
		{
			if (value == null)
			{
				stream.WriteInt32(0);
				return;
			}

			stream.WriteInt32(value.Length);
			stream.Write(value, 0, value.Length);
		}

		[Log]
		public static string ReadStringFromCpp(this Stream stream)
		{
			if (stream.ReadStringFromCpp(out string value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}

			return value;
		}

		[Log]
		public static string ReadStringFromCpp(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadStringFromCpp();
			}

			var oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadStringFromCpp();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static int ReadStringFromCpp(this Stream stream, out string value)
		{
			int bytesReadTotal;
			int bytesToRead;

			var bytesRead = stream.ReadInt32(out bytesToRead);
			bytesReadTotal = bytesRead;

			if (bytesToRead > 0)
			{
				var bytes = ReadBlock(stream, bytesToRead, out bytesRead);
				bytesReadTotal += bytesRead;
				// Decodes exactly the prefixed number of bytes as UTF-8.
				value = System.Text.Encoding.UTF8.GetString(bytes, 0, bytesToRead);
			}
			else
			{
				value = String.Empty;
			}

			return bytesReadTotal;
		}

		[Log]
		public static DateTime ReadFileTime(this Stream stream)
		{
			// The 8 bytes are a UTC file time as produced by WriteFileTime.
			return DateTime.FromFileTimeUtc(stream.ReadInt64());
		}

		[Log]
		public static DateTime ReadFileTime(this Stream stream, int timeout)
		{
			return DateTime.FromFileTimeUtc(stream.ReadInt64(timeout));
		}

		[Log]
		public static int ReadFileTime(this Stream stream, out DateTime value)
		{
			long longValue;
			var bytesRead = stream.ReadInt64(out longValue);
			value = DateTime.FromFileTimeUtc(longValue);
			return bytesRead;
		}

		[Log]
		public static void WriteFileTime(this Stream stream, DateTime dateTime)
		{
			// Converted to a UTC file-time Int64 and written as 8 BitConverter bytes, the layout
			// ReadInt64 expects.
			var bytes = BitConverter.GetBytes(dateTime.ToFileTimeUtc());
			stream.Write(bytes, 0, bytes.Length);
		}

		[Log]
		public static long ReadInt64(this Stream stream)
		{
			long value;
			if (stream.ReadInt64(out value) == 0)
			{
				throw new Exception("Bytes read == 0");
			}
			return value;
		}

		[Log]
		public static long ReadInt64(this Stream stream, int timeout)
		{
			if (!stream.CanTimeout)
			{
				return stream.ReadInt64();
			}
			int oldTimeout = stream.ReadTimeout;
			try
			{
				stream.ReadTimeout = timeout;
				return stream.ReadInt64();
			}
			finally
			{
				stream.ReadTimeout = oldTimeout;
			}
		}

		[Log]
		public static int ReadInt64(this Stream stream, out long value)
		{
			// Eight bytes, filled completely by ReadBytes or an exception is thrown.
			var bytes = new Byte[8];
			var bytesRead = stream.ReadBytes(ref bytes);
			value = BitConverter.ToInt64(bytes, 0);
			return bytesRead;
		}

		[Log]
		public static void WriteInt64(this Stream stream, long value)
		{
			var bytes = BitConverter.GetBytes(value);
			stream.Write(bytes, 0, bytes.Length);
		}

		//	Copy during supplied byte count to the destination stream using the default buffer size
		[Log]
		public static void CopyToMultiThreaded(this Stream stream, Stream destinationStream, long bytesToCopy)
		{
			stream.CopyToMultiThreaded(destinationStream, bytesToCopy, DefaultMultiThreadStreamCopyBufferSize, null);
		}

		//	Copy during supplied byte count to the destination stream
		[Log]
		public static void CopyToMultiThreaded(this Stream stream, Stream destinationStream, long bytesToCopy, int bufferSize)
		{
			stream.CopyToMultiThreaded(destinationStream, bytesToCopy, bufferSize, null);
		}

		//	Copy during supplied byte count to the destination stream using the default buffer size
		//		progress action is periodically called during copy
		[Log]
		public static void CopyToMultiThreaded(this Stream stream, Stream destinationStream, long bytesToCopy, System.Action<long> bytesTransferredProgress)
		{
			stream.CopyToMultiThreaded(destinationStream, bytesToCopy, DefaultMultiThreadStreamCopyBufferSize, bytesTransferredProgress);
		}

		//	Copy during supplied byte count to the destination stream
		//		progress action is periodically called during copy
		[Log]
		public static void CopyToMultiThreaded(this Stream stream, Stream destinationStream, long bytesToCopy, int bufferSize, System.Action<long> bytesTransferredProgress)
		{
			// The using disposes the copier even when Copy throws.
			using (var streamCopier = new StreamCopier(stream, destinationStream, bytesToCopy, bufferSize, bytesTransferredProgress))
			{
				streamCopier.Copy();
			}
		}


	}
}
