/*
 * Builds the default reference text for a new writeup journal entry according to the journal
 * type's reference setting, which is read on every call. Repeat reuses the previous text,
 * Increment raises the number at its end, and Blank gives an empty string. Both Repeat and
 * Increment start at "1" when the previous text is null or whitespace.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalDefaultReferenceNumberBuilder : IBuildWriteupEntryReferenceDefault
    {
        private readonly BinderGuid _binderGuid;
        private readonly IErrorHandler _errorHandler;
        private readonly IWriteupJournalQueries _queries;
        /// <summary>
        /// The lazy prefix and the end anchor make refnum the last run of digits, with an optional
        /// dot or comma fraction, before any trailing whitespace.
        /// </summary>
        private readonly Regex _rightDecimal = new Regex(@"^.*?(?<refnum>\d+(?:[.,]\d+)?)\s*$");

        public WriteupJournalDefaultReferenceNumberBuilder(BinderGuid binderGuid, IWriteupJournalQueries queries,
            IErrorHandler errorHandler)
        {
            _binderGuid = binderGuid;
            _queries = queries;
            _errorHandler = errorHandler;
        }

        public string GetNewReferenceNumber(TrialBalanceGuid trialBalanceGuid, int journalTypeId,
            string mostRecentReferenceNumber)
        {
            var options = _queries.JournalTypeOptions(_binderGuid, trialBalanceGuid, journalTypeId);
            var referenceNumberText = mostRecentReferenceNumber;
            switch (options.ReferenceSetting)
            {
                case WriteupOptionsSettings.Reference.Repeat:
                    return RepeatReferenceNumberText(referenceNumberText);
                case WriteupOptionsSettings.Reference.Increment:
                    return IncrementReferenceNumberText(referenceNumberText);
                case WriteupOptionsSettings.Reference.Blank:
                    return string.Empty;
                default:
                    throw new Exception("unknown setting");
            }
        }

        /// <summary>
        /// Returns the JournalEntryCharNo of the entry with the highest Id, ignoring null entries,
        /// or null when there are none.
        /// </summary>
        private string GetPreviousReferenceNumberText(TrialBalanceGuid trialBalanceGuid, int journalTypeId)
        {
            var entries = _queries.GetWriteUpJournalEntries(_binderGuid, trialBalanceGuid, journalTypeId);
            if (entries == null) return null;
            entries = entries.Where(e => e != null).ToList();
            if (!entries.Any())
                return null;
            entries = entries.OrderBy(e => e.Id).ToList();
            var lastEntry = entries.LastOrDefault();
            if (lastEntry == null)
                return null;
            return lastEntry.JournalEntryCharNo;
        }

        private string RepeatReferenceNumberText(string previousReferenceNumberText)
        {
            var referenceNumberText = previousReferenceNumberText;
            if (string.IsNullOrWhiteSpace(referenceNumberText))
                return "1";
            return referenceNumberText;
        }

        private string IncrementReferenceNumberText(string previousReferenceNumberText)
        {
            if (string.IsNullOrWhiteSpace(previousReferenceNumberText))
                return "1";
            if (_rightDecimal.IsMatch(previousReferenceNumberText))
            {
                var refNumGroup = _rightDecimal.Match(previousReferenceNumberText).Groups["refnum"];
                var oldRefNumText = refNumGroup.Value;
                // Leading zeros are lost in the decimal parse and put back as a prefix: "INV-009"
                // gives "00", 9 becomes 10, and the result is "INV-0010".
                var currentRefNumLeftZeros = LeftZeros(oldRefNumText);
                decimal oldRefNumDecimal;
                // A failed parse leaves the text unchanged before the Left(10) step.
                if (decimal.TryParse(oldRefNumText, out oldRefNumDecimal))
                {
                    oldRefNumDecimal++;
                    // Invariant culture keeps a dot as the decimal separator in the new number.
                    var refNumText = oldRefNumDecimal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    refNumText = currentRefNumLeftZeros + refNumText;
                    // Replaces only the trailing occurrence of the number in the text: "7-7"
                    // becomes "7-8".
                    previousReferenceNumberText = previousReferenceNumberText
                        .Remove(refNumGroup.Index, refNumGroup.Length).Insert(refNumGroup.Index, refNumText);
                }
            }
            else
            {
                // Text with no trailing number, such as "Adj", becomes "Adj1".
                previousReferenceNumberText += "1";
            }

            // Every incremented result goes through Left(10) before it is returned; Repeat results
            // do not.
            return previousReferenceNumberText.Left(10);
        }

        /// <summary>
        /// Collects only the leading '0' characters: "007" gives "00", "70" gives an empty string,
        /// and "0" gives "0", so "0" increments to "01".
        /// </summary>
        private string LeftZeros(string numberText)
        {
            var zeros = string.Empty;
            foreach (var x in numberText)
                if ('0' == x)
                    zeros += "0";
                else
                    break;
            return zeros;
        }
    }
}
