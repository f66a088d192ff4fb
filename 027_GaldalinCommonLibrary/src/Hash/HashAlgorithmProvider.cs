using System;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.CommonLibrary.Hash
{
    /// <summary>
    /// Provides one-way hashing algorithms. Using the registry entry <see cref="RegKeys.HKLM_WM" /> /Override<see cref="HashAlgorithmProvider"/>,
    /// the actual hashing algorithm can be replaced.
    /// </summary>
    /// <remarks>
    /// Default hashing algorithm should be fast to compute and relativelu safely distribute hashes uniformly
    /// for similar strings. This information can be helpful when choosing the appropriate algorithm.
    /// </remarks>
    public class HashAlgorithmProvider
    {
        /// <summary>
        /// The name of the registry value placed under <see cref="RegKeys.HKLM_WM" /> key. This value, which can
        /// have the format namespace.classname, namespace.classname+nested, or namespace.classname,assemblyname,
        /// points to the full name of the <see cref="HashAlgorithm" /> that should be used instead of the default one.
        /// </summary>
        static readonly string RegistryEntry;

        /// <summary>
        /// The default hashing algorithm implemented in <see cref="SHA1CryptoServiceProvider" /> typename
        /// </summary>
        static readonly string Default;

        /// <summary>
        /// An instance of <see cref="HashAlgorithm" />
        /// </summary>
        static readonly HashAlgorithm Provider;

        static HashAlgorithmProvider()
        {
            try
            {
                RegistryEntry = "Override" + typeof(HashAlgorithmProvider).Name;
                Default = typeof(SHA1CryptoServiceProvider).FullName;
                // The registry value replaces the type name; when the value is absent the SHA1
                // provider type name is used.
                var typename = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, RegistryEntry, Default);
                // Type.GetType returns null for a name it cannot resolve, which then falls through
                // to the exception below.
                var type = Type.GetType(typename);
                if (type != null) Provider = Activator.CreateInstance(type) as HashAlgorithm;
                // Any failure here makes the static constructor throw, so every later use of this
                // type fails with TypeInitializationException.
                if (Provider == null) throw new ApplicationException("Cannot create " + typename);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The single shared Provider instance is used by every call, so concurrent callers share
        /// one HashAlgorithm object.
        /// </summary>
        internal static uint Compute(string s)
        {
            try
            {
                // Only the first four bytes of the digest are kept, read in machine byte order, so
                // the result depends on endianness.
                lock (Provider) return BitConverter.ToUInt32(Provider.ComputeHash(Encoding.UTF8.GetBytes(s)), 0);
            }
            catch
            {
                throw;
            }
        }
    }
}
