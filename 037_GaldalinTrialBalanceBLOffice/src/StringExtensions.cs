using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// The file-name test 037 calls as a string extension; declared nowhere in the tree as an extension, it stands in
    /// 117's GlobalFunctions.
    /// </summary>
    internal static class StringExtensions
    {
        internal static bool IsFensatiaXLA(this string fileName) => GlobalFunctions.IsFensatiaXLA(fileName);
    }
}
