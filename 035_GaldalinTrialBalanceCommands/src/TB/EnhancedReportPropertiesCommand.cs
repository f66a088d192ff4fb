/*
 * Calls a ShowUI method on the report object by reflection, passing the workpaper GUID string as
 * its only argument.
 */
using System.Reflection;

namespace Galdalin.TrialBalance.Commands.TB
{
   public static class EnhancedReportPropertiesCommand
   {
      public static void Invoke(string workpaperGuid, object fundReportObject)
      {
         var args = new object[]
            {
               workpaperGuid
            };

         fundReportObject.GetType().InvokeMember("ShowUI", BindingFlags.InvokeMethod, null, fundReportObject, args);
      }
   }
}
