/*
 * Holds a chosen workpaper index and name, and a settable ordered set of index-name pairs. That
 * set has the same type LoadWorkpaperIndexNamePairs returns.
 */
using System.Collections;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface IWPRefOpenModel
    {
        string WorkpaperIndex { get; set; }
        string WorkpaperName { get; set; }
        IOrderedEnumerable<DictionaryEntry> WorkpaperIndexNamePairs { get; set; }

        IOrderedEnumerable<DictionaryEntry> LoadWorkpaperIndexNamePairs();
    }
}
