/*
 * Creates a COM object from a ProgID through late binding and uses it to save trial balance
 * changes. Each save creates a fresh object and logs in before forwarding the data.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
    public static class SupportGFXDynalinkHelper
    {
        private static bool _warnedAboutCreation = false;

        public static object CreateObject()
        {
            try
            {
                return Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.Engagement.ComServer32.SupportGFXDynalink"));
            }
            catch (Exception err)
            {
                // Only the first failure shows the error box; later failures still rethrow, but
                // silently.
                if (!_warnedAboutCreation)
                {
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                    _warnedAboutCreation = true;
                }
                throw;
            }
        }

        public static void SaveGfxTrialBalanceChanges(string sCompData, string sLineNumber, string binderGuid, string wpGuid)
        {
            dynamic gfx = CreateObject();
            // The save is skipped if Login returns false. Arguments are passed in a different
            // order than this method's parameters.
            if (gfx != null && gfx.Login("{GFX_LOGIN_KEY_PLACEHOLDER}"))
            {
                gfx.SaveTrialBalanceChanges(binderGuid, wpGuid, sLineNumber, sCompData);
            }
        }
    }
}
