/*
 * Lists a binder's workpapers as index-name pairs ordered by index, narrowed by an optional index
 * and name. The constructor turns null inputs into empty strings and builds the list once. The
 * WorkpaperIndexNamePairs property rebuilds it only if it was set to null. An empty index or name
 * matches any workpaper, otherwise the match is case-insensitive and exact. Workpapers in trash or
 * conflict are always left out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using System.Linq;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.BL.Models
{    
    public class WPRefOpenModel : IWPRefOpenModel
    {
        private string BinderGuid {
            set;
            get;
        }

        public string WorkpaperIndex {
            set;
            get;
        }


        public string WorkpaperName {
            set;
            get;
        }

        private IOrderedEnumerable<DictionaryEntry> _workpaperIndexNamePairs;

        /// <summary>
        /// Rebuilt only when the stored value is null, for example after the setter is given null.
        /// </summary>
        public IOrderedEnumerable<DictionaryEntry> WorkpaperIndexNamePairs {
            get
            {
                if (_workpaperIndexNamePairs == null)
                {
                    _workpaperIndexNamePairs = LoadWorkpaperIndexNamePairs();
                }

                return _workpaperIndexNamePairs;
            }
            set { _workpaperIndexNamePairs = value; }
        }

        public WPRefOpenModel(string binderGuid, string referenceWpIndex, string referenceWpName)
        {

            // Null becomes empty so the filter treats a missing value as matching any workpaper.
            this.BinderGuid = String.IsNullOrEmpty(binderGuid)
                ? String.Empty
                : binderGuid;

            this.WorkpaperIndex = String.IsNullOrEmpty(referenceWpIndex)
                ? String.Empty
                : referenceWpIndex;

            this.WorkpaperName = String.IsNullOrEmpty(referenceWpName)
                ? String.Empty
                : referenceWpName;

            _workpaperIndexNamePairs = LoadWorkpaperIndexNamePairs();

        }

        public IOrderedEnumerable<DictionaryEntry> LoadWorkpaperIndexNamePairs()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(BinderGuid);

                // The LINQ query is deferred, so the filter reads WorkpaperIndex and WorkpaperName
                // when the result is enumerated, not when it is built. A missing binder gives an
                // empty ordered sequence, not null.
                return binder != null 
                    ? binder.Workpapers.Where(w => ShuldWorkpaperBeIncluded(w)).Select(w => new DictionaryEntry{Key = w.Index, Value = w.Name}).OrderBy(de => de.Key) 
                    : new List<DictionaryEntry>().OrderBy(de => de.Key);
            }
        }

        private bool ShuldWorkpaperBeIncluded(IWorkpaperEntity w)
        {
            // Example: index empty and name "Cash" includes every workpaper named "cash" in any
            // letter case, unless it is in trash or conflict.
            return (String.IsNullOrEmpty(WorkpaperIndex) || String.Compare(w.Index, WorkpaperIndex, StringComparison.OrdinalIgnoreCase) == 0) &&
                   (String.IsNullOrEmpty(WorkpaperName) || String.Compare(w.Name, WorkpaperName, StringComparison.OrdinalIgnoreCase) == 0) &&
                   !w.IsInTrashOrConflict;
        }
    }
}
