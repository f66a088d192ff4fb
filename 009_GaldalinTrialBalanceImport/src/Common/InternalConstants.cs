/*
 * Internal constants for the import code: a text file column limit, a tax year floor, file-open
 * filters, a combo item caption and default data folders for each source.
 */
namespace Galdalin.TrialBalance.Import.Common
{
  internal static class InternalConstants
  {
    internal const int MaxColumnsInTextFile = 39;
    internal const int GaldalinTrialBalanceEarliestTaxYear = 2002;
    internal const int GaldalinTaxVendorTypeId2 = 2;

    /// <summary>
    /// Filters use the WinForms FileDialog format of description|pattern pairs, and the CSA filter
    /// holds two such pairs.
    /// </summary>
    internal const string FileFilterGaldalinTb = "ProSystem fx Trial Balance Export file (*.xml)|*.xml";
    internal const string FileFilterTextFile = "Text file (*.txt)| *.txt";
    internal const string FileFilterSyvofen = "SyvoFen file (*.ac)|*.ac";
    internal const string FileFilterCsa = "CSA files (*.WSW)|*.wsw|CSA files (*.WSZ)|*.wsz";
    internal const string FileFilterMdb = "mdb (*.mdb)|*.mdb";
    internal const string FileFilterAllFiles = "All Files (*.*)|*.*";

    internal const string RoundToNewAccountComboItemText = "Round to New Account";

    /// <summary>
    /// Fixed absolute paths used as default folders; SyvoFen also has a Program Files (x86)
    /// variant.
    /// </summary>
    internal const string CsaDataFolderDefault = @"C:\WINCSI\CSAData";
    internal const string SyvofenDataFolderDefault = @"C:\Program Files\SyvoFen\Data";
    internal const string SyvofenDataFolderDefaultX86 = @"C:\Program Files (x86)\SyvoFen\Data";
    internal const string GaldalinTbFolderDefault = @"C:\MELROVIK";
  }
}
