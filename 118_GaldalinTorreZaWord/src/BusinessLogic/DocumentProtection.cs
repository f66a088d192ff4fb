using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Common;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
  using Word = Microsoft.Office.Interop.Word;

  /// <summary>
  /// This only applies to the Microsoft Word part of the project.
  /// </summary>
  /// <remarks>Microsoft Word only</remarks>
  internal static class DocumentProtection
  {
    /// <summary>
    /// Cached result of DetermineProtectionEnabled; holds nothing meaningful until the flag below
    /// is true.
    /// </summary>
    private static bool m_bProtectionEnabled;
    /// <summary>
    /// Set once and never cleared, so the mode and registry setting are read at most once per
    /// add-in session, even if the workpaper mode changes later.
    /// </summary>
    private static bool m_bProtectionEnabledAlreadyDetermined;

    /// <summary>
    /// Protect the document with access to ranges with current-user editor types later 
    /// removed to allow specific TorreZa users access to editing those areas.
    /// </summary>
    /// <remarks>Microsoft Word only</remarks>
    public static void InitializeProtection()
    {
      using (new FunctionTimer())
      {
        if (ProtectionEnabled)
        {
          // Current-user ranges are removed before protecting, so the read-only protection starts
          // without them and they can be granted again later to specific users.
          if (DocumentProtectionMultipleEditors.IsUsed)
          {
            // Remove current-user ranges
            WordLibrary.RemoveEditableRangesFromDocument(Word.WdEditorType.wdEditorCurrent);
          }
          // Protection is applied only when enabled; otherwise the document is left as it is.
          WordProtection.SetProtection(Word.WdProtectionType.wdAllowOnlyReading);
        }
      }
    }

    /// <summary>
    /// Move through all sections and add editor to each header and footer.
    /// </summary>
    /// <remarks>Microsoft Word only</remarks>
    public static void AddEditorsToHeadersAndFooters()
    {
      using (new FunctionTimer())
      {
        try
        {
          // Each section has its own header and footer collections, so every section has to be
          // visited.
          foreach (Word.Section oSection in Globals.ThisDocument.Sections)
          {
            // First
            WordLibrary.AddEditorToRange(oSection.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range);
            // First-page and primary header and footer ranges are granted; even-page headers and
            // footers are not.
            WordLibrary.AddEditorToRange(oSection.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range);

            // Primary
            WordLibrary.AddEditorToRange(oSection.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range);
            WordLibrary.AddEditorToRange(oSection.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range);
          }
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          // The exception is logged and then rethrown, so the caller still sees the failure.
          throw;
        }
      }
    }

    /// <summary>
    /// Apply one editor to entire document that has proper permissions based on TorreZa role.
    /// </summary>
    /// <remarks>Microsoft Word only</remarks>
    public static void ApplyOneEditorToEntireDocument()
    {
      // Example of code found at http://msdn.microsoft.com/en-us/library/aa722242(office.11).aspx
      using (new FunctionTimer())
      {
        try
        {
          // Remove existing ranges (i.e. Everyone, Current)
          WordLibrary.RemoveEditableRangesFromDocument(Word.WdEditorType.wdEditorEveryone);
          // Both Everyone and Current ranges are cleared first, so repeated calls don't pile up
          // ranges and Simple mode ends up with no editable ranges.
          WordLibrary.RemoveEditableRangesFromDocument(Word.WdEditorType.wdEditorCurrent);

          // Simple mode gets no editors at all, which fits DetermineProtectionEnabled never
          // protecting anything but Permissive mode.
          if (Globals.ThisDocument.KTWorkpaperMode != WorkpaperMode.Simple)
          {
            // -----------------------------------------------------
            // Update range for headers and footers
            // -----------------------------------------------------

            // *** Grant access to entire document for current user everywhere ***
            AddEditorsToHeadersAndFooters();

            // -----------------------------------------------------
            // Update main body of the document
            // -----------------------------------------------------

            // Update ranges in main document region
            object oStart = Globals.ThisDocument.Content.Start;
            object oEnd = Globals.ThisDocument.Content.End;
            // Range takes its bounds by ref object, as COM interop requires, so the positions are
            // first boxed into objects.
            Word.Range oDocumentRange = Globals.ThisDocument.Range(ref oStart, ref oEnd);
            WordLibrary.AddEditorToRange(oDocumentRange);
          }
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          throw;
        }
      }
    }

    /// <summary>
    /// Does the specified workpaper cell represent a workpaper field that can be edited directly 
    /// with a mouse or keyboard click (a non-automatic cell)?</summary>
    /// <param name="wpCell">workpaper cell to determine editability of</param>
    /// <returns>true if the specified workpaper cell can be edited directly with mouse or keyboard 
    /// (the CellType is one of which that indicates directly editable or FormulaOverTable and 
    /// also has IsEnabled set to true)</returns> 
    /// <remarks>Microsoft Word only</remarks>
    public static bool IsEditableDirectly(WorkpaperCell wpCell)
    {
      try
      {
        bool bIsEditableDirectly = false;

        switch (wpCell.Type)
        {
          case CellType.FormulaOverTable:
            // A formula cell needs both the enabled flag and a valid license; a missing license
            // makes it read-only even if it is enabled.
            if (wpCell.IsEnabled && Globals.ThisDocument.HasLicense)
            {
              // Only allow formula to be directly editable if the license is valid.
              bIsEditableDirectly = true;
            } 
            else
            {
              bIsEditableDirectly = false;
            }
            break;

          case CellType.EditTextbox:
            if (wpCell.IsEnabled)
            {
              bIsEditableDirectly = true;
            } 
            else
            {
              bIsEditableDirectly = false;
            }
            break;

          case CellType.EditLabel:
            // The contents are not directly editable.
            bIsEditableDirectly = false;
            break;

          // Any cell type not listed here is reported as not directly editable.
          default:
            // All other cell types are editable indirectly.
            bIsEditableDirectly = false;
            break;
        }
        return bIsEditableDirectly;
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        throw;
      }
    }

    #region Functions

    /// <summary>
    /// Should document protection be enabled?</summary>
    /// <returns>true if protection should be enabled on this document</returns>
    private static bool DetermineProtectionEnabled()
    {
      if (!m_bProtectionEnabledAlreadyDetermined)
      {
        try
        {
          // Protection applies only in Permissive mode, and only if the user hasn't turned it off
          // in the registry.
          if (
            Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Permissive &&
            !KtRegistryCurrentUser.UseModeProtectionDisabled
          )
          {
            m_bProtectionEnabled = true;
          }
          else
          {
            // Protection is disabled for all other modes, including Simple mode.
            m_bProtectionEnabled = false;
          }
        }
        catch (System.Exception ex)
        {
          // The exception is swallowed here, so a failed lookup still marks the result as
          // determined and leaves protection disabled.
          GaldalinTrace.WriteException(ex);
        }
        m_bProtectionEnabledAlreadyDetermined = true;
      }
      return m_bProtectionEnabled;
    }

    #endregion  // Functions

    #region Properties

    public static bool ProtectionEnabled
    {
      get
      {
        // The same check is done inside DetermineProtectionEnabled; this only skips the call once
        // the value is cached.
        if (!m_bProtectionEnabledAlreadyDetermined)
        {
          DetermineProtectionEnabled();
        }
        return m_bProtectionEnabled;
      }
    }

    #endregion  // Properties
  }
}
