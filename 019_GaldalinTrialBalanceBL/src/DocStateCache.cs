using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL
{
    public static class DocStateCache
    {
        public static bool IsWorkpaperFrozen(string binderGuid, string wpGuid)
        {
            bool flag = false;

            try
            {
                if (!string.IsNullOrEmpty(wpGuid) && !string.IsNullOrEmpty(binderGuid))
                {
                    // An empty cached string means no state is stored yet, so the proxy is asked
                    // and its answer is cached.
                    var flag2 = StateCacheMgr.Instance.GetDocState(binderGuid, wpGuid, "IsWorkpaperFrozen");
                    if (flag2 == string.Empty)
                    {
                        flag = AutoAppProxy.IsWorkpaperFrozen((BinderGuid)binderGuid, (WorkpaperGuid)wpGuid);
                        StateCacheMgr.Instance.SetDocState(binderGuid, wpGuid, "IsWorkpaperFrozen", flag.ToString());
                    }
                    else
                    {
                        // Cached values may be "True"/"False" or numeric text; numbers map as zero
                        // to false, any other value to true.
                        flag = bool.TryParse(flag2, out flag) ? flag : Convert.ToBoolean(GaldalinConvert.ToDouble(flag2));
                    }
                }
            }
            catch (Exception napEx)
            {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(napEx);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), napEx);
            }
            
            return flag;
        }
    }
}
