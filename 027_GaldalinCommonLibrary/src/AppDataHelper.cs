/*
 * Builds a per-user directory path under the local application-data folder from the executing
 * assembly's file version info, as company name followed by product name. LocalProductDir passes
 * GetLocalProductDir and string.Empty to a LazyProperty. GetLocalProductDir throws if the assembly
 * location or the product name is null. The directory is only named here, not created.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.CommonLibrary
{
    public class AppDataHelper
    {
        private static readonly LazyProperty<string> LocalProductDirField = new LazyProperty<string>();

        public static string LocalProductDir => LocalProductDirField.Get(() => GetLocalProductDir(), string.Empty);

        [FunctionTrace]
        private static string GetLocalProductDir()
        {
            var directory = string.Empty;

            var executingAssembly = Assembly.GetExecutingAssembly();
            if (executingAssembly.Location == null)
            {
                throw new ApplicationException($"{nameof(Assembly)}.{nameof(Assembly.GetExecutingAssembly)}().{nameof(Assembly.Location)} is null");
            }

            // The version info is read from the assembly file on disk, and a null CompanyName
            // makes Path.Combine throw ArgumentNullException.
            var info = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
            directory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                info.CompanyName, GetSanitizedProductName(info)
            );

            return directory;
        }

        [FunctionTrace]
        private static string GetSanitizedProductName(FileVersionInfo info)
        {
            var productName = string.Empty;

            if (info.ProductName == null)
            {
                throw new ArgumentException("Product name not found");
            }

            // The product name is returned exactly as read, with no characters changed.
            productName = info.ProductName;

            return productName;
        }
    }
}
