using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Returns the <see cref="Salt"/> that is to be used with for creation of the <see cref="Hash.HashValue"/>
    /// </summary>
    public interface ISaltGenerator
    {
        /// <summary>
        /// Depending on the current WM version Salt will be different
        /// but the Official Spec (Section 2.8) outlines the salt requirements.
        /// </summary>
        /// <returns>A Salt based on the current rules</returns>
        Salt GetSalt(int hashBitWidth, CreatePasswordContext createPasswordContext);
    }
}
