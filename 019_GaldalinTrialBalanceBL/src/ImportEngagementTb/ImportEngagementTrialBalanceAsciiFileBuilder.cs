/*
 * Writes trial balance account differences to tab-separated text files in an import directory, one
 * file for the current period and one for the prior period. Each build method turns every
 * difference record into one line, writes the text through the injected file system wrapper, and
 * returns the full file path. It returns null when there is nothing to write, so callers must
 * check for null before using the path. The two methods share the field placeholder and file name
 * constants, but nothing else links them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using System.Globalization;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementTrialBalanceAsciiFileBuilder : IBuildImportEngagementTrialBalanceAsciiFile
    {
        
        /// <summary>
        /// Written in place of a destination value that is missing, so every line keeps the same
        /// number of tab-separated fields.
        /// </summary>
        public const string NullFieldValue = "NULL";
        
        /// <summary>
        /// The leading backslash lets the name be joined to the directory by plain string
        /// concatenation, for example "C:\Imp" + this gives "C:\Imp\TempXMLTBImportFile.txt". A
        /// directory that already ends in a backslash would give a doubled separator.
        /// </summary>
        public const string CurrentPeriodImportFileName = @"\TempXMLTBImportFile.txt";
        
        public const string PriorPeriodImportFileName = @"\TempXMLTBPriorPeriodImportFile.txt";
        
        private readonly Galdalin.TrialBalance.BL.Models.Integration.IWrapFileSystem _fileSystem;
        
        public ImportEngagementTrialBalanceAsciiFileBuilder(Galdalin.TrialBalance.BL.Models.Integration.IWrapFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Each line has seven tab-separated fields: source id, char no, description, balance, then
        /// destination id, description and char no. The char no comes before the description, which
        /// differs from the order the locals are declared in.
        /// </summary>
        public string BuildCurrentPeriodImportFile(string importDirectoryName, TrialBalanceBalancesDifferenceResults differenceResults)
        {
            var fileText = new StringBuilder();
            
            foreach (Galdalin.TrialBalance.Data.Requests.ImportEngagementTb.AccountBalanceDifferenceModel balanceDifference in differenceResults.CurrentPeriodDifferences)
            {
                var sourcAccountId = balanceDifference.SourceAccountId.ToString();
                var sourceAccountDescription = balanceDifference.SourceAccountDescription;
                var sourceAccountCharNo = balanceDifference.SourceAccountCharNo;
                // Invariant culture writes the balance with a period as the decimal separator, so
                // 1234.5 becomes "1234.5" whatever the user's locale.
                var sourceBalance = balanceDifference.SourceBalance.ToString(CultureInfo.InvariantCulture);
                var destinationAccountId = balanceDifference.DestinationAccountId.HasValue ? balanceDifference.DestinationAccountId.Value.ToString() : NullFieldValue;
                // A description that is null, empty or only whitespace becomes NULL, and so does
                // the char no on the next line. The source description and char no get no such
                // substitution.
                var destinationAccountDescription = string.IsNullOrWhiteSpace(balanceDifference.DestinationAccountDescription) ? NullFieldValue : balanceDifference.DestinationAccountDescription;
                var destinationAccountCharNo = string.IsNullOrWhiteSpace(balanceDifference.DestinationAccountCharNo) ? NullFieldValue : balanceDifference.DestinationAccountCharNo;
                // For French Canada, every comma in the balance text is turned into a period
                // (start 1, count -1, binary compare), so the decimal separator is a period.
                if (Localizer.IsFrenchCanada)
                {
                    sourceBalance = Microsoft.VisualBasic.Strings.Replace(sourceBalance, ",", ".", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);
                }
                fileText.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", 
                    sourcAccountId, 
                    sourceAccountCharNo, 
                    sourceAccountDescription, 
                    sourceBalance,
                    destinationAccountId, 
                    destinationAccountDescription, 
                    destinationAccountCharNo);
                fileText.AppendLine();
            }
            // An empty difference list leaves the builder empty, so no file is written and null is
            // returned.
            if (fileText.Length > 0)
            {
                var currentPeriodFile = importDirectoryName + CurrentPeriodImportFileName;
                using (TextWriter txt = _fileSystem.GetTextWriter(currentPeriodFile, true))
                {
                    txt.Write(fileText.ToString());
                    txt.Close();
                }
                fileText.Clear();
                return currentPeriodFile;
            }
            return null;
        }

        /// <summary>
        /// Returns null at once when there are no prior period differences. Each line has six
        /// fields: source id, char no, description, balance, destination id (or NULL), and the
        /// source column id. Unlike the current period file, it has no destination description or
        /// char no.
        /// </summary>
        public string BuildPriorPeriodImportFile(string importDirectoryName, TrialBalanceBalancesDifferenceResults differenceResults)
        {
            var fileText = new StringBuilder();
            
            if (!differenceResults.PriorPeriodDifferences.Any())
            {
                return null;
            }
            foreach (Galdalin.TrialBalance.Data.Requests.ImportEngagementTb.PriorPeriodAccountBalanceDifferenceModel balanceDifference in differenceResults.PriorPeriodDifferences)
            {
                var sourceBalance = balanceDifference.SourceBalance.ToString(CultureInfo.InvariantCulture);
                if (Localizer.IsFrenchCanada)
                {
                    // Plain string Replace swaps every comma for a period, the same result as the
                    // VB Replace call in the current period method.
                    sourceBalance = sourceBalance.Replace(",", ".");
                }
                var destinationAccountId = balanceDifference.DestinationAccountId.HasValue ? balanceDifference.DestinationAccountId.Value.ToString() : NullFieldValue;

                fileText.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", 
                    balanceDifference.SourceAccountId,
                    balanceDifference.SourceAccountCharNo, 
                    balanceDifference.SourceAccountDescription,
                    sourceBalance, 
                    destinationAccountId, 
                    balanceDifference.SourceColumnId);
                fileText.AppendLine();
            }
            if (fileText.Length > 0)
            {
                var priorPeriodFile = importDirectoryName + PriorPeriodImportFileName;
                using (TextWriter txt = _fileSystem.GetTextWriter(priorPeriodFile, true))
                {
                    txt.Write(fileText.ToString());
                    txt.Close();
                }
                fileText.Clear();
                return priorPeriodFile;
            }
            return null;
        }
    }
}
