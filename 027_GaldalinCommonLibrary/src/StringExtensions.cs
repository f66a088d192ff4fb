using System;

namespace Galdalin.CommonLibrary {
	/// <summary>
	/// C-like byte array <-> string utilities.
	/// </summary>
	public static class StringExtensions {
		// --------------------------------------------------------------------
		/// <summary>
		/// C-like String to byte[].
		/// </summary>
		/// <param name="value"> The string. </param>
		/// <returns>
		/// Return the byte array that represent the string.
		/// </returns>
		// --------------------------------------------------------------------
		public static byte[] ToBytes(this string value) {
			// Both null and "" return null, so a round trip of "" through FromBytes yields null,
			// not "".
			if (String.IsNullOrEmpty(value)) {
				return null;
			}

			// Each char is one UTF-16 code unit of two bytes. For example, "AB" gives 4 bytes.
			byte[] bytes = new byte[value.Length * 2];

			// BlockCopy copies the raw char memory in the machine's byte order, with no encoding
			// step and no terminator added.
			Buffer.BlockCopy(value.ToCharArray(), 0, bytes, 0, bytes.Length);

			return bytes;
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// C-like  byte[] to string.
		/// </summary>
		/// <param name="bytes"> The byte array. </param>
		/// <returns>
		/// Return the string presented by the byte array.
		/// </returns>
		// --------------------------------------------------------------------
		public static string FromBytes(this byte[] bytes) {
			// A null input returns null. An empty array gives "".
			if (bytes == null) {
				return null;
			}

			// Two bytes make one char, so 4 bytes give 2 chars.
			var chars = new char[bytes.Length / 2];

			Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);

			return new string(chars);
		}
	}
}
