/*
 * Toggles form protection on the context's Word document by handing it to
 * WordGlobalFunctions.ToggleFormProtection.
 */
using Galdalin.TrialBalance.BL.Office;


namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class FormProtectionCommandWord
    {
        public static void Toggle(ICommandContextWord commandContext)
        {
            WordGlobalFunctions.ToggleFormProtection(commandContext.Document);
        }
    }
}
