using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// The file-name tests 037 calls as string extensions; declared nowhere in the tree as extensions, they stand in 027's
    /// FileExtensionHelper and 117's GlobalFunctions.
    /// </summary>
    internal static class StringExtensions
    {
        internal static bool IsExcelOpenXml(this string fileName) => FileExtensionHelper.IsExcelOpenXml(fileName);

        internal static bool IsFensatiaXLA(this string fileName) => GlobalFunctions.IsFensatiaXLA(fileName);
    }
}
