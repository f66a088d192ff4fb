// The helpers TBLinkInsertPresenter calls as extension methods (Exception.Log, string.IsExcelOpenXml, ToInt32, ToDouble),
// declared nowhere in the tree under these forms: they do what the tree's own helpers of those names do (027's
// GaldalinTrace.WriteException, FileExtensionHelper.IsExcelOpenXml and GaldalinConvert).
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    internal static class TBLinkInsertPresenterExtensions
    {
        public static void Log(this Exception ex) => GaldalinTrace.WriteException(ex, 1);

        public static bool IsExcelOpenXml(this string fileName) => FileExtensionHelper.IsExcelOpenXml(fileName);

        public static int ToInt32(this object value) => GaldalinConvert.ToInt32(value);

        public static double ToDouble(this string value) => GaldalinConvert.ToDouble(value);
    }
}
