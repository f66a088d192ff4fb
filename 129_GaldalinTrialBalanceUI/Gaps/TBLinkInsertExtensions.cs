// The helpers 129's TB link insert presenter calls as extension methods (Exception.Log, string.IsExcelOpenXml,
// string.ToInt32, decimal.ToInt32, string.ToDouble), declared nowhere in the tree under these forms: they do what the
// tree's own helpers of those names do (027's GaldalinTrace.WriteException, FileExtensionHelper.IsExcelOpenXml,
// GaldalinConvert.ToInt32) or what the names say (the number the text holds, 0 where it holds none, as 035's ToDouble).
using System;
using System.Globalization;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI
{
    internal static class TBLinkInsertExtensions
    {
        public static void Log(this Exception ex) => GaldalinTrace.WriteException(ex);

        public static bool IsExcelOpenXml(this string fileName) => FileExtensionHelper.IsExcelOpenXml(fileName);

        public static int ToInt32(this string text) => GaldalinConvert.ToInt32(text);

        public static int ToInt32(this decimal value) => GaldalinConvert.ToInt32(value);

        public static double ToDouble(this string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : 0;
        }
    }
}
