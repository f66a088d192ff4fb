/*
 * Finds and loads the newest version of a named assembly from the .NET 4 global assembly cache by
 * scanning its folders on disk. Each architecture folder is searched separately: version subfolder
 * names are parsed into AssemblyName objects, filtered by optional culture and public key token,
 * and the highest version is kept. LoadLatestFromGac then compares the MSIL result with the result
 * from the folder matching the process bitness and loads the winner.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Galdalin.CommonLibrary.Reflection
{
    public static class AssemblyExtensions
    {
        public static Assembly LoadLatestFromGac(string name, CultureInfo cultureInfo = null, string publicKeyToken = null)
        {
            var latest64 = GetLatestAssemblyNameFromGac(ProcessorArchitecture.MSIL, name, cultureInfo, publicKeyToken);
            // Besides MSIL, only the folder matching the process bitness is searched, and the
            // other variable stays null.
            var latest32 = Environment.Is64BitProcess ? null : GetLatestAssemblyNameFromGac(ProcessorArchitecture.X86, name, cultureInfo, publicKeyToken);
            var latestAnyCpu = Environment.Is64BitProcess ? GetLatestAssemblyNameFromGac(ProcessorArchitecture.Amd64, name, cultureInfo, publicKeyToken) : null;

            var latest = Environment.Is64BitProcess
                ? (latest64 != null && (latestAnyCpu == null || !(latestAnyCpu.Version > latest64.Version)) ? latest64 : latestAnyCpu)
                : (latest64 != null && (latest32 == null || !(latest32.Version > latest64.Version)) ? latest64 : latest32);

            // Returns null when no folder held a match.
            return latest == null ? null : Assembly.Load(latest);
        }

        public static AssemblyName GetLatestAssemblyNameFromGac(ProcessorArchitecture processorArchitecture, string name, CultureInfo cultureInfo, string publicKeyToken)
        {
            AssemblyName assemblyName = null;
            var path = Path.Combine(GetGacPath(processorArchitecture), name);
            if (Directory.Exists(path))
            {
                // Subfolders whose names do not fit the expected pattern yield null and are
                // skipped below.
                var assemblyNames = from d in Directory.GetDirectories(path) select new DirectoryInfo(d) into di select GetAssemblyNameFromDirectory(name, di.Name);
                foreach (var an in assemblyNames)
                {
                    if (an == null) continue;
                    if (cultureInfo == null || an.CultureInfo.Equals(cultureInfo))
                    {
                        // The token is compared as lowercase hex with ordinal equality, so an
                        // uppercase token never matches.
                        if (publicKeyToken == null || (an.PublicKeyToken() == publicKeyToken))
                        {
                            if (assemblyName == null || an.Version > assemblyName.Version)
                            {
                                assemblyName = an;
                            }
                        }
                    }
                }
            }
            return assemblyName;
        }

        static string GetGacPath(ProcessorArchitecture processorArchitecture)
        {
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Microsoft.NET", "assembly");

            switch (processorArchitecture)
            {
                case ProcessorArchitecture.X86:
                    return Path.Combine(directory, "GAC_32");
                case ProcessorArchitecture.Amd64:
                    return Path.Combine(directory, "GAC_64");
                case ProcessorArchitecture.MSIL:
                    return Path.Combine(directory, "GAC_MSIL");
                case ProcessorArchitecture.None:
                default:
                    // Any architecture other than the three GAC folders throws.
                    throw new ArgumentOutOfRangeException(nameof(processorArchitecture), processorArchitecture, null);
            }
        }

        static AssemblyName GetAssemblyNameFromDirectory(string name, string directory)
        {
            var match = Regex.Match(directory, @"^v4.0_(?<version>\d{1,5}\.\d{1,5}\.\d{1,5}\.\d{1,5})_(?<culture>.{0,10})_(?<publicKeyToken>.{16})$");
            if (!match.Success) return null;

            var version = match.Groups["version"].Value;
            var culture = new CultureInfo(match.Groups["culture"].Value).Name;
            culture = string.IsNullOrEmpty(culture) ? "neutral" : culture;
            var publicKeyToken = match.Groups["publicKeyToken"].Value;

            return new AssemblyName($"{name}, Version={version}, Culture={culture}, PublicKeyToken={publicKeyToken}");
        }

        public static Assembly LoadFromPath(string path, string name)
        {
            // An empty path loads the name as given, whether it is relative or absolute.
            return Assembly.LoadFrom(string.IsNullOrEmpty(path) ? name : Path.Combine(path, name));
        }
    }
}
