/*
 * Opens the main help topic, but first throws a divide-by-zero exception when a registry switch is
 * set.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class HelpCommand
   {
      private static int ForceDivideByZeroException()
      {
         // The divisor is an int variable holding zero, so the exception comes at run time and the
         // return is never reached; a constant zero divisor would not compile.
         int iNumerator = 0, iRetValue;
         iNumerator = 0;
         iRetValue = 3 / iNumerator;
         return iRetValue;
      }

      public static void Invoke(ICommandContext commandContext)
      {
         // A registry switch triggers a divide-by-zero exception
         // to test exception logging.
         if ( RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "HelpCommandException", false) )
            ForceDivideByZeroException();

         Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 0);
      }
   }
}
