/*
 * Gathers index-name pairs for a binder's workpapers once, at construction, along with settable
 * values for the chosen workpaper index, column and account number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalanceReporting.BindingModels;

namespace Galdalin.TrialBalance.BL.Models
{
    public class WPRefInsertModel : IWPRefInsertModel
    {
        #region Properties
        readonly BinderGuid _binderGuid;
        public string WorkpaperIndex { get; set; }
        public int ColumnUid { get; set; }
        public string AccountNumber { get; set; }
        public IOrderedEnumerable<DictionaryEntry> WorkpaperIndexNamePairs { get; private set; }
        #endregion

        #region Construction

        public WPRefInsertModel(string binderGuid)
        {
            // A null or empty guid is stored as the empty string before the binder lookup.
            _binderGuid = string.IsNullOrEmpty(binderGuid) ? string.Empty : binderGuid;
            WorkpaperIndexNamePairs = GetWorkpapers();
        }

        #endregion

        #region Methods
        IOrderedEnumerable<DictionaryEntry> GetWorkpapers()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                // Workpapers in the trash or in conflict are left out and the rest are sorted by
                // index; when no binder is found, an empty ordered sequence is returned instead of
                // null.
                var results = binder != null ? binder.Workpapers.Where(w => !w.IsInTrashOrConflict).Select(w => new DictionaryEntry
                {
                    Key = w.Index,
                    Value = w.Name
                }).OrderBy(de => de.Key) : new List<DictionaryEntry>().OrderBy(de => de.Key);
                return results;
            }
        }
        #endregion
    }
}
