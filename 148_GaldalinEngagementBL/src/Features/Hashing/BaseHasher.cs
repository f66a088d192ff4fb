using System;
using System.Collections.Generic;
using System.Text;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    public abstract class BaseHasher : IHasher
    {
        /// <summary>
        /// Gets the bit width of the hash.
        /// </summary>
        /// <value>
        /// The bit width of the hash.
        /// </value>
        public abstract int BitWidth { get; }

        /// <summary>
        /// Gets the name of the password encoding.
        /// </summary>
        /// <value>
        /// The name of the password encoding.
        /// </value>
        public virtual string PasswordEncoding
        {
            get { return Encoding.Unicode.EncodingName; }
        }

        /// <summary>
        /// Gets the salted text bytes.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="salt">The salt.</param>
        /// <exception cref="System.ArgumentNullException">salt</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">salt;salt bytes cannot be null or empty</exception>
        protected byte[] GetSaltedTextBytes(string text, Salt salt)
        {
            if (salt == null)
            {
                throw new ArgumentNullException("salt");
            }

            if (!salt.IsValid())
            {
                throw new ArgumentOutOfRangeException("salt", "salt bytes cannot be null or empty");
            }

            // A null text is hashed like an empty one, so the result is then the salt bytes alone.
            if (text == null)
            {
                text = string.Empty;
            }

            var result = new List<byte>();

            result.AddRange(salt.Bytes);

            // The salt goes first; changing the order changes every hash and stored hashes would
            // no longer match.
            if (!string.IsNullOrEmpty(text))
            {
                var bytes = Encoding.Unicode.GetBytes(text);
                result.AddRange(bytes);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Hashes the specified text.
        /// </summary>
        /// <param name="text">The text to hash.</param>
        /// <param name="salt">The salt value.</param>
        /// <returns>
        /// The hash.
        /// </returns>
        public abstract Hash Hash(string text, Salt salt);
    }
}
