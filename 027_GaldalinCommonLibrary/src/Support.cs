// Helpers named by 027's support notice classes, DBPasswordManager and the AWS downloader; declared nowhere in 027.
// Internal, so they do not clash with the classes of the same name in higher parts (117, 155, 062).
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Reflection;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Support
{
    internal static class ClipboardHelper
    {
        /// <summary>Puts the text on the clipboard (null or empty text leaves it cleared); failures are traced.</summary>
        public static void SetText(string strText)
        {
            try
            {
                Clipboard.Clear();
                if (!string.IsNullOrEmpty(strText))
                {
                    Clipboard.SetText(strText);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }

    internal class ExternalProcess
    {
        /// <summary>Starts the program with the arguments and does not wait for it.</summary>
        public void Run(string exeFilePath, string arguments)
        {
            Process.Start(new ProcessStartInfo(exeFilePath, arguments) { UseShellExecute = false });
        }
    }
}

namespace Galdalin.CommonLibrary
{
    /// <summary>Holds the handshake DBPasswordManager passes to the local password proxy (same as 062's StringObfuscator).</summary>
    internal class StringObfuscator
    {
        private readonly char[] _phandshake = "HANDSHAKE_PLACEHOLDER".ToCharArray();

        public string GetHandshake()
        {
            var handShake = new StringBuilder();
            foreach (var t in _phandshake)
            {
                handShake.Append(t);
            }
            return handShake.ToString();
        }
    }
}

namespace Galdalin.CommonLibrary.AWS
{
    /// <summary>The AWS SDK assemblies, loaded once from the program's folder; the downloader binds to them by reflection.</summary>
    internal static class AwsAssemblySingleton
    {
        private static readonly Lazy<Assembly> _core = new Lazy<Assembly>(() => AssemblyExtensions.LoadFromPath(AppDomain.CurrentDomain.BaseDirectory, "AWSSDK.Core.dll"));
        private static readonly Lazy<Assembly> _s3 = new Lazy<Assembly>(() => AssemblyExtensions.LoadFromPath(AppDomain.CurrentDomain.BaseDirectory, "AWSSDK.S3.dll"));

        public static Assembly AwsSdkCoreAssembly => _core.Value;
        public static Assembly AwsSdkS3Assembly => _s3.Value;
    }
}
