/*
 * Builds an insertion-ordered map from each Guid key of a WorkpaperGuidCollection to that
 * workpaper's name, querying one name per key within the given binder and adding entries in the
 * order the source's keys enumerate.
 */
using System;
using System.Collections.Specialized;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Helpers
{
    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.Subsystem;
    using PostSharp.Patterns.Diagnostics.Contexts;
    using PostSharp.Patterns.Diagnostics.RecordBuilders;

    public class WorkpaperNameCollection : OrderedDictionary
    {
        public WorkpaperNameCollection(){}

        public WorkpaperNameCollection(string binderGuid, WorkpaperGuidCollection workpaperGuidCollection)
        {
            foreach (Guid guid in workpaperGuidCollection.Keys)
            {
                // The stored value is turned into a string so it can be converted to a
                // WorkpaperGuid for the lookup.
                string workpaperGuidValue = workpaperGuidCollection[guid].ToString() as string;
                string name = WorkpaperEntityQueries.GetName((BinderGuid)binderGuid, (WorkpaperGuid)workpaperGuidValue);
                // The key is the source's Guid key, not the converted value.
                Add(guid, name);
            }
        }
    }
}
