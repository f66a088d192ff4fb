/*
 * Checks a plain-text password against stored password data by hashing it again with the stored
 * salt and comparing the bytes. The factory picks the hasher from that stored data. A
 * case-insensitive variant lowercases the password and compares it against a separately stored
 * hash. When no such hash is stored, it falls back to the exact comparison.
 */
using System;
using System.Linq;
using Galdalin.Engagement.BL.Features.Hashing;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class PasswordMatcher : IPasswordMatcher
    {
        private readonly IHasherFactory _hasherFactory;
        public PasswordMatcher(IHasherFactory hasherFactory)
        {
            _hasherFactory = hasherFactory;
        }

        public virtual bool HashesMatch(string password, PasswordData passwordData)
        {
            if (passwordData == null)
            {
                throw new ArgumentNullException("passwordData");
            }

            var hasher = _hasherFactory.Get(passwordData);
            var hash = hasher.Hash(password, passwordData.Salt);

            return hash.Bytes.SequenceEqual(passwordData.Hash.Bytes);
        }

        public virtual bool CaseInsensitiveHashesMatch(string password, PasswordData passwordData)
        {
            if (passwordData == null)
            {
                throw new ArgumentNullException("passwordData");
            }

            if (passwordData.CaseInsensitiveHash == null)
            {
                return HashesMatch(password, passwordData);
            }

            // A null password stays null here and is passed to the hasher as is; for example,
            // "Secret" and "SECRET" both hash as "secret".
            var lowerPassword = password?.ToLowerInvariant();

            var hasher = _hasherFactory.Get(passwordData);
            var hash = hasher.Hash(lowerPassword, passwordData.Salt);

            return hash.Bytes.SequenceEqual(passwordData.CaseInsensitiveHash.Bytes);
        }
    }
}
