namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Hasher interface, used to return a <see cref="Hash"/> from a <see cref="string"/>
    /// </summary>
    public interface IHasher
    {
        /// <summary>
        /// The bit length of the Hash type
        /// Example: SHA-256 has a text length 256 (32 bytes)
        /// </summary>
        int BitWidth { get; }

        /// <summary>
        /// Uses the given salt and the given text to return a <see cref="Hash"/>
        /// </summary>
        /// <param name="text">The sanitized text to hash against</param>
        /// <param name="salt">The salt to add to the text</param>
        Hash Hash(string text, Salt salt);
    }
}
