using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Concrete instances of this object is used to return the correct
    /// instances of either <see cref="Sha512Hasher"/>
    /// </summary>
    public interface IHasherFactory
    {
        /// <summary>
        /// Returns the <see cref="Sha512Hasher"/>
        /// </summary>
        IHasher Get(HasherKeys key);

        /// <summary>
        /// Returns a hasher for a the algorithm in the given <see cref="PasswordData"/>.
        /// </summary>
        IHasher Get(PasswordData passwordData);
    }
}
