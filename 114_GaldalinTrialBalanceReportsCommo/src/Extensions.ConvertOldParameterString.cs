// x.ConvertOldParameterString(), the extension form of CommonFunctions.ConvertOldParameterString that 034's
// ParameterHelper calls.
namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public static partial class Extensions
    {
        public static string ConvertOldParameterString(this string param)
        {
            return CommonFunctions.ConvertOldParameterString(param);
        }
    }
}
