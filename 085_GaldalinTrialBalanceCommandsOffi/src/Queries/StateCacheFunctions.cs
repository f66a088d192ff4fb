using System;
using System.Reflection;

using Excel = Microsoft.Office.Interop.Excel;

using PostSharp.Aspects;
using Galdalin.CommonLibrary;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Commands.Aspects;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    /// <summary> 
    /// Implements a State Cache for the Excel xlac_stateCache Ribbon customUI add-in 
    /// </summary>
	public static class StateCacheFunctions
	{
	    /// <summary>
	    /// Invoked from Ribbon via State Cache infrastructure to determine 
	    /// whether the current Trial Balance is frozen or not.
	    /// </summary>
	    /// <param name="commandContext"></param>
        /// <returns>true if current trial balance is frozen</returns>
	    public static bool IsWorkpaperFrozen(ICommandContext commandContext)
		{
			bool res;
			// A non-workpaper counts as not frozen, and Workpaper is read only when IsWorkpaper is
			// true.
			res = commandContext.IsWorkpaper && commandContext.Workpaper.IsFrozen;
			return res;
		}

	    /// <summary>
	    /// Resets the Cache used to figure out state of UI elements for the current Workpaper
	    /// and for the Binder it belongs to.
	    /// </summary>
	    /// <param name="wb">The current workbook</param>
	    /// <remarks>
	    /// Naming is kept the same as this function name in VBA plugin was "DiscardStateCache"
	    /// </remarks>
	    public static void DiscardStateCache(Excel._Workbook wb)
		{
            using (var timer = new FunctionTimer())
            {
			    // Any failure is traced and swallowed, so closing or switching workbooks is never
			    // stopped by a cache problem, though some entries may then remain cached.
			    try
                {
				    // The binder and workpaper guids together with the hard-coded strings below
				    // are the keys of the cached values that are discarded.

				    string binderGuidString = string.Empty;
				    string workpaperGuidString = string.Empty;

				    binderGuidString = ExcelGlobalFunctions.GetBinderGuid(wb);
				    workpaperGuidString = ExcelGlobalFunctions.GetWorkpaperGuid(wb);

				    // Each discard uses the same key string as the cached query it clears, so
				    // renaming a state query means renaming its key here too.
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsWorkpaperFrozen");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsWorkpaperLock");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsWorkpaperContainConflict");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsPublishedDocument");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsWorkpaperInTrash");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "IsCurrentEditor");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "GetWBType");
				    StateCacheMgr.Instance.DiscardDocState(binderGuidString, workpaperGuidString, "GetTrialBalanceGUIDFromLists");

				    // Binder-level states are keyed by binder guid alone and are shared by every
				    // workpaper in that binder.
				    StateCacheMgr.Instance.DiscardBinderState(binderGuidString, "IsRestrictedRightFreeze");
				    StateCacheMgr.Instance.DiscardBinderState(binderGuidString, "IsRestrictedRightUnFreeze");
				    StateCacheMgr.Instance.DiscardBinderState(binderGuidString, "IsBinderFinalized");
				    StateCacheMgr.Instance.DiscardBinderState(binderGuidString, "IsConsolidateTbInBinder");
				    StateCacheMgr.Instance.DiscardBinderState(binderGuidString, "IsWUTbInBinder");
				}
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the cached app setting for the key and loads it on a miss; only "TICKMARKPATH"
        /// has a source, and other keys give what the cache returned.
        /// </summary>
        public static string GetAppState(string key)
        {
            string res = StateCacheMgr.Instance.GetAppState(key);
            if (!string.IsNullOrEmpty(res))
                return res;

            switch (key)
            {
                case "TICKMARKPATH":

                    res = TBSettings.GetTickmarkPath();
                    break;
            }

            // Null or empty results are not cached, so the source is asked again on the next call.
            if (!string.IsNullOrEmpty(res))
            {
                StateCacheMgr.Instance.SetAppState(key, res);
            }

            return res;
        }
	}
}
