/*
 * Implements the TorreZa CCW interface by forwarding most calls to Globals.ThisWorkbook, or to the
 * add-in menu for hiding, and returning its result unchanged. Each forwarding call runs inside a
 * FunctionTimer using block, so the timer is disposed whether the workbook call returns or throws.
 * One instance is created when the type is initialized and is handed out through Singleton, so
 * every caller shares the same proxy.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
   public class CCWProxy : Galdalin.TorreZa.CCW.ITorreZaCCW
   {
      /// <summary>
      /// (Singleton) This instance of CCWProxy.
      /// </summary>
      public static CCWProxy Singleton { get { return m_Singleton; } }
      /// <summary>
      /// Created during type initialization, so Singleton never returns null and no later call
      /// replaces the instance.
      /// </summary>
      private static CCWProxy m_Singleton = new CCWProxy();

      public bool HandleWordCommand( string strWordCommand ) { using ( new FunctionTimer() ) { return Globals.ThisWorkbook.HandleWordCommand( strWordCommand ); } }
      public bool HandleExcelCommand( string strExcelCommand ) { using ( new FunctionTimer() ) { return Globals.ThisWorkbook.HandleExcelCommand( strExcelCommand ); } }
      public void SignOff() { using ( new FunctionTimer() ) { Globals.ThisWorkbook.SignOff(); } }
      public void InsertWPReference( string strIndex, string strName ) { using ( new FunctionTimer() ) { Globals.ThisWorkbook.InsertWPReference( strIndex, strName ); } }
      public void OpenWPReference( Guid guidWorkpaper, bool bRelated, bool bRequired ) { using ( new FunctionTimer() ) { Globals.ThisWorkbook.OpenWPReference( guidWorkpaper, bRelated, bRequired ); } }

      [Obsolete( "RefreshWorkpaperReferences() never called via CCW" )]
      public void RefreshWorkpaperReferences() { using ( new FunctionTimer() ) { Globals.ThisWorkbook.RefreshWorkpaperReferences(); } }
      public void FormatDocumentToPrint() { using ( new FunctionTimer() ) { Globals.ThisWorkbook.FormatDocumentToPrint(); } }

      /// <summary>
      /// templateGuidDictionary arrives as Object and is cast with "as", so anything other than a
      /// Dictionary&lt;Guid, Guid&gt; reaches the workbook as null rather than throwing here.
      /// strErrors is passed by ref, so any text the workbook writes into it flows back to the
      /// caller.
      /// </summary>
      public void PrepareTemplate( int nKTApp, string strWorkpaperFilename, string strTemplateFilename, string strTitleName, int nTitleVersion, Guid guidNewCHM, Object templateGuidDictionary, DateTime dtReleaseDate, Guid guidTitleLicense, ref string strErrors, bool bClearParentTitleGuid, bool bClearParentTemplateGuid ) { using ( new FunctionTimer() ) { Globals.ThisWorkbook.PrepareTemplate( nKTApp, strWorkpaperFilename, strTemplateFilename, strTitleName, nTitleVersion, guidNewCHM, templateGuidDictionary as Dictionary<Guid, Guid>, dtReleaseDate, guidTitleLicense, ref strErrors, bClearParentTitleGuid, bClearParentTemplateGuid ); } }

      public string ExecuteXml( string strXml ) { using ( new FunctionTimer() ) { return Globals.ThisWorkbook.ExecuteXml( strXml ); } }

      public string HandleCustomCommand( string commandName ) { using ( new FunctionTimer() ) { return Globals.ThisWorkbook.HandleCustomCommand( commandName ); } }

      public void InsertTickMark( int index, string label )
      {

      }

      public void ShowTickMarkDefination()
      {

      }


      /// <summary>
      /// Reports the workbook's HasLicense flag directly, with no check of its own.
      /// </summary>
      public bool IsUserHasValidWorkPaperLicense()
      {
         using ( new FunctionTimer() )
         {
            return (Globals.ThisWorkbook.HasLicense);
         }
      }

     public bool IsSelectionValidTarget( int nTargetType, bool bDisplayMessageIfInvalid ) { using ( new FunctionTimer() ) { return Globals.ThisWorkbook.IsSelectionValidTarget( nTargetType, bDisplayMessageIfInvalid ); } }
     /// <summary>
     /// The flag goes straight to EnableDisableMenu, so its meaning, true to hide or to show, is
     /// whatever that method defines.
     /// </summary>
     public void HideFromAddInsTab(bool bHideUnhideOption) { using (new FunctionTimer()) { UserInterface.Menu.EnableDisableMenu(bHideUnhideOption); } }
     /// <summary>
     /// Always returns false, whatever the workbook holds; only the timer runs.
     /// </summary>
     public bool IsWorkPaperHasCustomization() { using (new FunctionTimer()) { return false; } }
   }
}
