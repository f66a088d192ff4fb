using MELRILIX.Galdalin.TPI.SDK.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Helper.AuditTracking
{
    public class AuditTrackingHelper
    {
        /// <summary>
        /// Writes the key file.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>The path of the written key file.</returns>
        public static string WriteKeyFile(string content, string filePath)
        {
            IntegratorInfo integratorInfo = new IntegratorInfo();
            integratorInfo.IntegratorKey = content;
            // The licence file name from the SDK constants is appended with a backslash. A
            // filePath that already ends in "\" therefore produces a doubled separator.
            filePath = filePath + "\\" + MELRILIX.Galdalin.TPI.SDK.Common.Constants.SDKLICFILENAME;
            KeyUtility.WriteKeyFile(filePath, integratorInfo);
            return filePath;
        }
    }
}
