/*
 * Reports whether a binder's workpaper is frozen. It reads a per-document state cache first and,
 * on a miss, asks AutoAppProxy and caches the answer as text. Exceptions are traced and shown, and
 * whatever value was reached is returned.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL
{
    public static class DocStateCache
    {
        public static bool IsWorkpaperFrozen(string binderGuid, string wpGuid)
        {
            bool isFrozen = false;

            try
            {
                // A missing guid skips both cache and proxy, leaving false.
                if (!string.IsNullOrEmpty(wpGuid) && !string.IsNullOrEmpty(binderGuid))
                {
                    var cachedState = StateCacheMgr.Instance.GetDocState(binderGuid, wpGuid, "IsWorkpaperFrozen");
                    // An empty cached value counts as a miss.
                    if (cachedState == string.Empty)
                    {
                        isFrozen = AutoAppProxy.IsWorkpaperFrozen((BinderGuid)binderGuid, (WorkpaperGuid)wpGuid);
                        StateCacheMgr.Instance.SetDocState(binderGuid, wpGuid, "IsWorkpaperFrozen", isFrozen.ToString());
                    }
                    else
                    {
                        isFrozen = bool.TryParse(cachedState, out isFrozen) ? isFrozen : Convert.ToBoolean(GaldalinConvert.ToDouble(cachedState));
                    }
                }
            }
            catch (Exception napEx)
            {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(napEx);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), napEx);
            }
            
            return isFrozen;
        }
    }
}
