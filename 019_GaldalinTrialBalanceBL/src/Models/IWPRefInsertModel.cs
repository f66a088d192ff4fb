/*
 * Holds a workpaper index, an int column uid and an account number. It also gives read-only
 * index-name pairs as an ordered sequence of DictionaryEntry.
 */
using System.Collections;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface IWPRefInsertModel
    {
        string WorkpaperIndex { get; set; }
        int ColumnUid { get; set; }
        string AccountNumber { get; set; }

        IOrderedEnumerable<DictionaryEntry> WorkpaperIndexNamePairs { get; }

    }
}
