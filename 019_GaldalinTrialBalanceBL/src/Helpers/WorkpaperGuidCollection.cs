/*
 * Turns a WorkpaperGuidList into an ordered dictionary that keeps the list's order, storing each
 * workpaper guid's text as a value under a fresh random Guid key. Each static factory runs one
 * BinderEntityQueries lookup for a binder and wraps its result.
 */
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Helpers
{
    [LanteLio.RefactoringTask.DoAsDescribed("Refactor to WorkpaperGuidList")]
    public class WorkpaperGuidCollection : OrderedDictionary
    {
        public WorkpaperGuidCollection() : base() { }

        /// <summary>
        /// Sizes the dictionary to the list's count up front.
        /// </summary>
        public WorkpaperGuidCollection(WorkpaperGuidList list) : base(list.Count)
        {
            foreach (WorkpaperGuid guid in list)
            {
                string guidText = (string)(EntityGuid)guid;
                // Keys are new each time, so duplicate workpaper guids are both kept, and an entry
                // can only be found by workpaper guid by scanning values.
                this.Add(Guid.NewGuid(), guidText);                
            }
        }

        public static WorkpaperGuidCollection GetAllTBs(BinderGuid binderGuid)
        {
            return new WorkpaperGuidCollection(BinderEntityQueries.GetAllTBs(binderGuid));
        }

        public static WorkpaperGuidCollection GetConsolTBs(BinderGuid binderGuid)
        {
            return new WorkpaperGuidCollection(BinderEntityQueries.GetConsolTBs(binderGuid));
        }

        public static WorkpaperGuidCollection GetNonFundTBs(BinderGuid binderGuid)
        {
            return new WorkpaperGuidCollection(BinderEntityQueries.GetNonFundTBs(binderGuid));

        }

        public static WorkpaperGuidCollection GetWriteupTBs(BinderGuid binderGuid)
        {
            return new WorkpaperGuidCollection(BinderEntityQueries.GetWriteupTBs(binderGuid));
        }
    }
}
