using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

using System;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class WPRefOpenCommand
   {
      /// <summary>
      /// The workpaper is opened outside the state manager run, after the lookup has finished and
      /// returned a GUID.
      /// </summary>
      public static void InvokeWithStateMgr(ICommandContext commandContext, string wpIndex, string wpName)
      {
         var workpaperGuidToOpen = string.Empty;

         TBStateMgr.Run(commandContext, TBProcess.WPInsert, () =>
                                                               {
                                                                  workpaperGuidToOpen = Invoke(commandContext, wpIndex, wpName);
                                                               }
                       );

         if ( !string.IsNullOrEmpty(workpaperGuidToOpen) )
         {
            // Throws before opening when the target is a trial balance and no TB license is
            // available.
            ValidateLicense(commandContext, workpaperGuidToOpen);
            AutoAppProxy.OpenWorkpaper(commandContext.BinderGuid, workpaperGuidToOpen);
         }
      }

      /// <summary>
      /// Returns a GUID only when exactly one workpaper matches; null index, no match, or a
      /// cancelled choice all return null.
      /// </summary>
      public static string Invoke(ICommandContext commandContext, string wpIndex, string wpName)
      {
         string workpaperGuidToOpen = null;

         // Stays 0 when wpIndex is null, so the method returns null without a message.
         var wpcount = 0; // Unknown & assume wpindex is empty

         if ( wpIndex != null )
         {
            wpIndex = wpIndex.Trim();

            //Get workpaper count for the given wp index and name
            wpcount = WPCollectionHelper.CountWorkpapersByWPIndexAndName(commandContext.BinderGuid, wpIndex, wpName, out workpaperGuidToOpen);

            //If there is only one workpaper then which will be the new Anchor workpaper(Tagget this workpaper will be opened)
            //Get the Workpaper GUID for the workpaper index
            //If there is more than 1 workpaper then Display a list of workpapers
            if ( wpcount <= 0 )
            {
               ErrorHandler.DisplayMessageBox(MessageId.WorkpaperIndex_WorkpaperNotFound, MsgBoxStyle.Exclamation);
            }
            else
            //If there is more than one workpaper show a different form
            //and ask user to select the workpaper
            if ( wpcount > 1 )
            {
               // After the user picks, the count is recomputed from the chosen index and name, so
               // the result is accepted only when it narrows to one.
               wpcount = DisplayFormAndAnalyzeFormResults(commandContext, wpIndex, wpName, ref workpaperGuidToOpen);
            }
         }

         return wpcount == 1 ? workpaperGuidToOpen : null;
      }

      private static void ValidateLicense(ICommandContext commandContext, string workpaperGuid)
      {
         var workpaper = commandContext.Binder.GetWorkpaper(workpaperGuid);

         if ( workpaper != null && workpaper.IsTrialBalance && !LicenseEntityQueries.HasTBLicense() )
            throw new ErrorMessageException(MessageId.LicenseSessionNotAvailable);
      }

      /// <summary>
      /// Returns 0 when the selection is not valid, which makes the caller return null.
      /// </summary>
      private static int DisplayFormAndAnalyzeFormResults(ICommandContext commandContext, string wpIndex, string wpName, ref string workpaperGuid)
      {
         var wpcount = 0;

         var bValidSelection = false;

         new WPRefOpenOrchestrator(commandContext).Run(ref wpIndex, ref wpName, out bValidSelection);

         if ( bValidSelection )
            wpcount = WPCollectionHelper.CountWorkpapersByWPIndexAndName(commandContext.BinderGuid, wpIndex, wpName, out workpaperGuid);

         return wpcount;
      }
   }
}
