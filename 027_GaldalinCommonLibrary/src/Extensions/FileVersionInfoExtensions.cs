using System;
using System.Diagnostics;

namespace Galdalin.CommonLibrary.Extensions
{
    /// <summary>
    /// Provides handy methods to extend <see cref="FileVersionInfo" />
    /// </summary>
    public static class FileVersionInfoExtensions
    {
        /// <summary>
        /// Returns the sanitized <see cref="FileVersionInfo.ProductName" /> by removing architecture suffix (x86, x64, ...),
        /// if any.
        /// </summary>
        /// <param name="info">The target <see cref="FileVersionInfo" />.</param>
        /// <returns>A <see cref="FileVersionInfo.ProductName" /> without the architecture suffix.</returns>
        /// <exception cref="ArgumentException">In case product name cannot be found.</exception>
        public static string GetSanitizedProductName(this FileVersionInfo info)
        {
            string result;
            try
            {
                // A null product name throws, while an empty one passes through unchanged.
                if (info.ProductName == null) throw new ArgumentException("Product name not found");

                var productName = info.ProductName;
                // Text from the first "(" onward is dropped and the rest trimmed.
                var idx = productName.IndexOf("(", StringComparison.Ordinal);
                productName = idx != -1 ? productName.Substring(0, idx).Trim() : productName;
                // Then text from the first "-" onward is dropped, e.g. "Tool - x64 (beta)" becomes
                // "Tool".
                idx = productName.IndexOf("-", StringComparison.Ordinal);
                productName = idx != -1 ? productName.Substring(0, idx).Trim() : productName;
                result = productName;
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
