/*
 * Implements ITorreZaCCW by forwarding each call to Globals.ThisDocument, to its
 * StandAloneTickMarkHandler, or to the static Menu class. Every forwarded call sits inside a
 * FunctionTimer using block, so the timer is disposed when the call returns or throws. Results are
 * captured inside that block and returned after it, so the timer is disposed before the caller
 * gets the value. No method catches exceptions, so failures pass straight back to the caller. One
 * instance is created when the type is initialized and is exposed through Singleton.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.CCW;
using Galdalin.TorreZa.Word.UserInterface;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
  public class CCWProxy : ITorreZaCCW
  {
    #region Fields

    /// <summary>
    /// Built once during static initialization; Singleton returns this same object on every read.
    /// </summary>
    private static CCWProxy m_Singleton = new CCWProxy();
    #endregion

    public static CCWProxy Singleton
    {
      get { return m_Singleton; }
    }

    #region ITorreZaCCW Members

    public bool HandleWordCommand(string strWordCommand)
    {
      // The call always overwrites this false default. If the call throws, the exception leaves
      // after the timer is disposed, so the default is not returned.
      bool bOk = false;

      using (new FunctionTimer())
      {
        bOk = Globals.ThisDocument.HandleWordCommand(strWordCommand);
      }

      return bOk;
    }

    public bool HandleExcelCommand(string strExcelCommand)
    {
      bool bOk = false;

      using (new FunctionTimer())
      {
        bOk = Globals.ThisDocument.HandleExcelCommand(strExcelCommand);
      }

      return bOk;
    }

    public void SignOff()
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.SignOff();
      }
    }

    public void InsertWPReference(string strIndex, string strName)
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.InsertWPReference(strIndex, strName);
      }
    }

    public void OpenWPReference(Guid guidWorkpaper, bool bRelated, bool bRequired)
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.OpenWPReference(guidWorkpaper, bRelated, bRequired);
      }
    }

    [Obsolete("RefreshWorkpaperReferences() never called via CCW")]
    public void RefreshWorkpaperReferences()
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.RefreshWorkpaperReferences();
      }
    }

    public void FormatDocumentToPrint()
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.FormatDocumentToPrint();
      }
    }

    public void PrepareTemplate(int nKTApp, string strWorkpaperFilename, string strTemplateFilename, string strTitleName, int nTitleVersion, Guid guidNewCHM, object templateGuidDictionary, DateTime dtReleaseDate, Guid guidTitleLicense, ref string strErrors, bool bClearParentTitleGuid, bool bClearParentTemplateGuid)
    {
      using (new FunctionTimer())
      {
        // The dictionary arrives as object, and the 'as' cast passes null instead of throwing when
        // it is not a Dictionary<Guid, Guid>. strErrors is passed by ref, so whatever the document
        // method writes to it reaches the caller.
        Globals.ThisDocument.PrepareTemplate(nKTApp, strWorkpaperFilename, strTemplateFilename, strTitleName, nTitleVersion, guidNewCHM, templateGuidDictionary as Dictionary<Guid, Guid>, dtReleaseDate, guidTitleLicense, ref strErrors, bClearParentTitleGuid, bClearParentTemplateGuid);
      }
    }

    public string ExecuteXml(string strXml)
    {
      // The document's result replaces string.Empty unless ExecuteXml throws.
      string strResult = string.Empty;

      using (new FunctionTimer())
      {
        strResult = Globals.ThisDocument.ExecuteXml(strXml);
      }

      return strResult;
    }

    public string HandleCustomCommand(string commandName)
    {
      string strResult = string.Empty;

      using (new FunctionTimer())
      {
        strResult = Globals.ThisDocument.HandleCustomCommand(commandName);
      }

      return strResult;
    }

    public bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
    {
      bool bResult = false;

      using (new FunctionTimer())
      {
        bResult = Globals.ThisDocument.IsSelectionValidTarget(nTargetType, bDisplayMessageIfInvalid);
      }

      return bResult;
    }

    public void ShowTickMarkDefination()
    {
      using (new FunctionTimer())
      {
        // Tick-mark calls go to the document's StandAloneTickMarkHandler rather than to the
        // document itself.
        Globals.ThisDocument.StandAloneTickMarkHandler.ShowUI();
      }
    }

    public bool IsUserHasValidWorkPaperLicense()
    {
      bool bResult = false;

      using (new FunctionTimer())
      {
        // The license answer comes from reading the HasLicense property, not from a method call.
        bResult = Globals.ThisDocument.HasLicense;
      }

      return bResult;
    }

    public bool IsWorkPaperHasCustomization()
    {
      bool bResult = false;

      using (new FunctionTimer())
      {
        bResult = Globals.ThisDocument.IsWorkPaperHasCustomization();
      }

      return bResult;

    }

    public void HideFromAddInsTab(bool bHideUnhideOption)
    {
      using (new FunctionTimer())
      {
        // Goes to the static Menu class and does not touch the document.
        Menu.HideFromAddInsTab(bHideUnhideOption);
      }
    }

    public void InsertTickMark(int index, string label)
    {
      using (new FunctionTimer())
      {
        Globals.ThisDocument.StandAloneTickMarkHandler.InsertTickMarkRibbon(index, label);
      }
    }
    #endregion
  }
}
