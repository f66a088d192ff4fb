/*
 * Maps a hasher key, or the algorithm recorded in stored password data, to a new SHA-512 or
 * SHA-256 hasher instance.
 */
using System;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    public class HasherFactory : IHasherFactory
    {
        public IHasher Get(HasherKeys key)
        {
            switch (key)
            {
                case HasherKeys.Sha512:
                    return new Sha512Hasher();

                case HasherKeys.Sha256:
                    return new Sha256Hasher();
            }

            // Any other key value falls through the switch and throws.
            throw new ArgumentOutOfRangeException("key");
        }

        public IHasher Get(PasswordData passwordData)
        {
            return Get(passwordData.Hash.Algorithm);
        }
    }
}
