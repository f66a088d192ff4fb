using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The C# compiler recognizes this attribute by its full name, so declaring it here makes
    /// UseOwnFolder run as a module initializer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ApplicationChecker.Tests
{
    internal static class TestRegistry
    {
        // Mono keeps HKLM in the folder MONO_REGISTRY_PATH names, read at the first registry call: this
        // assembly gets a folder of its own before any test runs.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseOwnFolder()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "appchecker-registry-" + Guid.NewGuid().ToString("N")));
        }
    }

    public class RegistryValuesTests
    {
        private const string Product = @"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30";
        private const string ReaderPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe";

        // Keys that are there without the values the checker reads.
        [Fact]
        public void KeysWithoutTheirValuesReadAsNotInstalledOrLocal()
        {
            // Keys are created empty and closed at once, so only the missing values are under
            // test.
            Registry.LocalMachine.CreateSubKey(ReaderPath).Close();
            Registry.LocalMachine.CreateSubKey(Product + @"\WM").Close();
            try
            {
                Assert.False(Plugins.IsAdobeReaderInstalled());
                Assert.False(Services.IsTerminalService());
                // StartsWith, since more text may follow "Not installed" here.
                Assert.StartsWith("Not installed", Versions.GetSqlVersion());
                Assert.Equal("Not installed", Versions.GetWmVersion());
                Assert.Equal("Not installed", Versions.GetTbVersion());

                // A Common key with no values still reads as not installed.
                Registry.LocalMachine.CreateSubKey(Product + @"\Common").Close();
                Assert.Equal("Not installed", Versions.GetWmVersion());
                Assert.Equal("Not installed", Versions.GetTbVersion());
            }
            finally
            {
                // DeleteSubKeyTree removes Product together with WM and Common. DeleteSubKey
                // removes only the last key of ReaderPath and leaves its parents.
                Registry.LocalMachine.DeleteSubKeyTree(Product);
                Registry.LocalMachine.DeleteSubKey(ReaderPath);
            }
        }

        [Fact]
        public void ReaderVersionIsReadTheSameInEveryCulture()
        {
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Adobe\Acrobat Reader\11.0").Close();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal separator, so "11.0" must not be passed through a
            // culture-dependent number parse.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("11.0", Versions.GetAdobeReaderVersion());
            }
            finally
            {
                // The culture is restored before cleanup so later tests on this thread run in
                // their own culture.
                Thread.CurrentThread.CurrentCulture = culture;
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\Adobe");
            }
        }
    }
}
