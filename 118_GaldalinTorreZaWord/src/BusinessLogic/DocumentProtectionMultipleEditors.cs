using System;
using WD = Microsoft.Office.Interop.Word;
using Msg = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
   /// <summary>
   /// Keeps at most one data table open for editing at a time. The open table is held in
   /// m_UnprotectedTable, and the editable range it was given is counted in m_nUnprotectedCount.
   /// Every public entry does nothing unless IsUsed is on. Failures are traced and rethrown, except
   /// in ApplyMultipleEditorsToDocument.
   /// </summary>
   internal static class DocumentProtectionMultipleEditors
   {
      // Previous code (prior to interop version 842) had just unprotectedCount, 
      // and that was used in AddEditors and elsewhere.
      // Then in 842, the concept of MultipleEditors was added.  
      // To date, it is used on ST-tables - for when we create the document, and for legacy documents.
      // And I can see it being used in the future with sensitive content when we have excerpts.  In any case,
      // code was duplicated on ST-tables and is not being used on MD-tables.
      // But with the bug discovered and fixed in interop 871, we are changing it's mode of usage.
      // Now multiple editors will never be used on ST-tables, but will be used on MD-tables instead. 
      // And whenever multiple editors is run, we will remove ALL editors from the document at once.

      // Note that the old code used .Length on the rows collection (both for the columns collection
      // and for the cells collections).  This old code stepped through the columns collection
      // in an outer loop and the cells collections in an inner loop.  The .Length is set by the
      // first row found.  And yet as it would step through its cells it stepped through all rows.

      // We should have been using the result of Rows.Count.  But that would have returned only 
      // the LAST row, which appears to be what the old code had reliance on.  Then it would find
      // all OTHER rows via .Next.

      static WorkpaperTable m_UnprotectedTable;
      /// <summary>
      /// This count only takes the values 0 and 1. UnprotectTemporarily raises it to 1, and only
      /// Reprotect sets it back to 0.
      /// </summary>
      static int m_nUnprotectedCount;

      /// <summary>
      /// StandardTemplate tables are always unique.
      /// You never run them twice because the bookmarks are already marked up.
      /// And turning on multipleEditors on them doesn't cause any side effects,
      /// because all the bookmarks are known correctly.
      /// 
      /// MediumTemplate tables have an issue.  When you run them twice, then there
      /// will be two bookmarks with the same name.  Then turning on multipleEditors 
      /// will cause duplicate editors on the second bookmark instance.  This causes
      /// a major red scribble cross-out error.
      /// 
      /// So we need to turn off multipleEditors on MD tables.
      /// Then we need to put back multipleEditors code elsewhere.
      /// 
      /// In 4.4.371 we are putting it back on ST-tables where we create the document
      /// with tables in it.  This is because any changes to row/col structures means
      /// the bookmark range won't match the table range.  Yet the 842 methods remain
      /// as it is such a nice way to kill a whole table at once.  The predecessor of
      /// this method set killed things one row at a time.
      /// 
      /// In 4.4.100 we have put multiple editors code back on MD tables.  This is
      /// because there is the new MD Excerpts option, and we need to put back editors
      /// so that error messages appear for protected content.
      /// </summary>
      public static bool IsUsed
      {
         get
         {
            return KtRegistryCurrentUser.MultipleWordEditorRanges;
         }
      }

      /// <summary>
      /// This adds a current-user editor to the range only while document protection is enabled and
      /// actually applied. Otherwise it does nothing and the count is left unchanged.
      /// </summary>
      private static void UnprotectTemporarily(WD.Range wdRange)
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  if (DocumentProtection.ProtectionEnabled
                     && Globals.ThisDocument.ProtectionType != WD.WdProtectionType.wdNoProtection)
                  {
                     // A second request while one range is still open throws rather than stacking
                     // another current-user editor. The caller must call Reprotect first.
                     if (m_nUnprotectedCount < 1)
                     {
                        m_nUnprotectedCount += 1;

                        // The current-user editor marks this range as editable only for the person
                        // running the code. Reprotect later removes all such ranges document-wide.
                        object objRangeType = WD.WdEditorType.wdEditorCurrent;
                        wdRange.Editors.Add(ref objRangeType);
                     }
                     else
                     {
                        throw new GaldalinApplicationException(
                           "Only one range may be temporarily unprotected at a time.");
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      public static void AddEditorsBetweenTaggedTables()
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  object objStart = 0;
                  object objEnd = 0;
                  WD.Range wdRange = null;

                  foreach (WD.Table wdTable in Globals.ThisDocument.Tables)
                  {
                     WorkpaperTable wpTable = WordToDataAccess.GetWorkpaperTable(wdTable);
                     if (wpTable != null)
                     {
                        // Each tagged table ends one gap and starts the next. For example, with
                        // tagged tables at 100–200 and 300–400, the gaps get editors at 0–100 and
                        // 200–300, and then 400 to the end of the document. Untagged tables are
                        // skipped, so they fall inside a gap range.
                        objEnd = wdTable.Range.Start;
                        wdRange = Globals.ThisDocument.Range(ref objStart, ref objEnd);
                        Galdalin.TorreZa.Word.Common.WordLibrary.AddEditorToRange(wdRange);

                        objStart = wdTable.Range.End;
                     }
                  }

                  // The trailing range always gets an editor. With no tagged tables at all, it is
                  // the whole document, from 0 to Content.End.
                  objEnd = Globals.ThisDocument.Content.End;
                  wdRange = Globals.ThisDocument.Range(ref objStart, ref objEnd);
                  Galdalin.TorreZa.Word.Common.WordLibrary.AddEditorToRange(wdRange);
               } 
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Call this to turn on multiple editor archiving.
      /// This is used when switching to Finalize-mode,
      /// because multiple editors was never added in before,
      /// so we need to add it as we go into finalize mode.
      /// This runs AddEditors (this file) on cells and rows that carry tags.
      /// </summary>
      /// <param name="wpTable"></param>
      public static void AddEditors(WorkpaperTable wpTable)
      {
         using (new FunctionTimer("WorkpaperTable " + wpTable.ID))
         {
            try
            {
               if (IsUsed)
               {
                  WD.Table wdTable = DataAccessToWord.GetWordTable(wpTable);
                  if (wdTable != null)
                  {
                     // Existing editors are removed first, so running this again does not leave
                     // duplicate editors on the same cells.
                     RemoveEditors(wdTable);  // clean slate.
                  }

                  foreach (WorkpaperRow wpRow in wpTable.Rows)
                  {
                     AddEditors(wpRow);
                  }

                  // The undo history is cleared so that undo cannot step back through the editor
                  // additions.
                  Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Call this to turn on multiple editor archiving.
      /// This is used when switching to Finalize-mode,
      /// because multiple editors was never added in before,
      /// so we need to add it as we go into finalize mode.
      /// This runs only the Cells collection.
      /// </summary>
      /// <param name="wpRow"></param>
      public static void AddEditors(WorkpaperRow wpRow)
      {
         using (new FunctionTimer(5, wpRow.BookmarkName))
         {
            try
            {
               if (IsUsed)
               {
                  WD.Row wdRow = DataAccessToWord.GetWordRow(wpRow);
                  if (wdRow != null)
                  {
                     // Old editors on the row are removed here so they do not accumulate on
                     // repeated runs.
                     RemoveEditors(wdRow);  // clean slate.
                  }

                  foreach (WorkpaperCell wpCell in wpRow.Cells)
                  {
                     AddEditors(wpCell);
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Call this to turn on multiple editor archiving.
      /// </summary>
      /// <param name="wpCell"></param>
      public static void AddEditors(WorkpaperCell wpCell)
      {
         using (new FunctionTimer(5, wpCell.BookmarkName))
         {
            try
            {
               if (IsUsed)
               {
                  WD.Cell wdCell = DataAccessToWord.GetWordCell(wpCell);
                  if (wdCell != null)
                  {
                     // The cell is cleared even when it is not directly editable, so such a cell
                     // ends up with no editor at all.
                     RemoveEditors(wdCell);  // clean slate.
                  }

                  // If not cachedCell, then it's a FootnoteRow colL, and needs no bookmark/editor.
                  if (DocumentProtection.IsEditableDirectly(wpCell)
                     && wdCell != null)
                  {
                     Galdalin.TorreZa.Word.Common.WordLibrary.AddEditorToRange(wdCell.Range);
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Removes editors from the tblrows, the column bookmarks, and the cell bookmarks.
      /// Invoked by WorkpaperTable.MoveRowTo.
      /// </summary>
      public static void RemoveEditors(WD.Table wdTable)
      {
         using (new FunctionTimer("WordInterop.Table"))
         {
            try
            {
               if (IsUsed)
               {
                  Int32 nRowCount = wdTable.Rows.Count;
                  if (nRowCount > 0)
                  {
                     WD.Row wdRow = wdTable.Rows[1];
                     // The countdown and the null check both bound the walk along .Next. The loop
                     // stops after Rows.Count rows, or sooner if .Next runs out.
                     while (nRowCount-- > 0 && wdRow != null)
                     {
                        RemoveEditors(wdRow);

                        wdRow = wdRow.Next;  // <- This is the correct way to iterate rows across the table.
                     }
                  }

                  object objEditor = WD.WdEditorType.wdEditorEveryone;
                  Int32 nEditorCount = wdTable.Range.Editors.Count;
                  for (Int32 num = 0; num < nEditorCount; num++)
                  {
                     try
                     {
                        // The count is read once before the loop, so each pass deletes one
                        // everyone-editor from a shrinking collection. An exception means none are
                        // left, and the loop ends quietly instead of failing the whole removal.
                        wdTable.Range.Editors.Item(ref objEditor).Delete();  // nB: Item(0) does nothing.
                     }
                     catch
                     {
                        break;
                     }
                  }

                  // Undo is cleared after the removal, as it is after additions.
                  Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      public static void RemoveEditors(WD.Row wdRow)
      {
         using (new FunctionTimer(5, "WordInterop.Row"))
         {
            try
            {
               if (IsUsed)
               {
                  Int32 nCellCount = wdRow.Cells.Count;
                  if (nCellCount > 0)
                  {
                     WD.Cell wdCell = wdRow.Cells[1];
                     // The cells are walked through .Next and capped at Cells.Count, the same way
                     // rows are walked across a table.
                     while (nCellCount-- > 0 && wdCell != null)
                     {
                        RemoveEditors(wdCell);

                        wdCell = wdCell.Next;
                     }
                  }

                  object objEditor = WD.WdEditorType.wdEditorEveryone;
                  Int32 nEditorCount = wdRow.Range.Editors.Count;
                  for (Int32 num = 0; num < nEditorCount; num++)
                  {
                     try
                     {
                        // This follows the same pattern as the table loop: at most the starting
                        // count of deletions, and the loop stops at the first failed lookup.
                        wdRow.Range.Editors.Item(ref objEditor).Delete();  // nB: Item(0) does nothing.
                     }
                     catch
                     {
                        break;
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      public static void RemoveEditors(WD.Cell wdCell)
      {
         using (new FunctionTimer(5, "WordInterop.Cell"))
         {
            try
            {
               if (IsUsed)
               {
                  object objEditor = WD.WdEditorType.wdEditorEveryone;
                  Int32 nEditorCount = wdCell.Range.Editors.Count;
                  for (Int32 num = 0; num < nEditorCount; num++)
                  {
                     try
                     {
                        // This follows the same pattern again: at most the starting count of
                        // deletions, and the loop stops at the first failed lookup.
                        wdCell.Range.Editors.Item(ref objEditor).Delete();  // nB: Item(0) does nothing.
                     }
                     catch
                     {
                        break;
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// A table that cannot be found in the Word document is ignored, and the count stays
      /// unchanged.
      /// </summary>
      public static void UnprotectTemporarily(WorkpaperTable wpTable)
      {
         using (new FunctionTimer("WorkpaperTable " + wpTable.ID))
         {
            try
            {
               if (IsUsed)
               {
                  WD.Table tblTemp = DataAccessToWord.GetWordTable(wpTable);
                  if (tblTemp != null)
                  {
                     UnprotectTemporarily(tblTemp.Range);
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      public static void Reprotect()
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  if (DocumentProtection.ProtectionEnabled
                     && Globals.ThisDocument.ProtectionType != WD.WdProtectionType.wdNoProtection)
                  {
                     if (m_nUnprotectedCount > 0)
                     {
                        m_nUnprotectedCount = 0;
                        // This removes every current-user editable range in the document, not just
                        // the one table's range.
                        Galdalin.TorreZa.Word.Common.WordLibrary.RemoveEditableRangesFromDocument(
                           WD.WdEditorType.wdEditorCurrent);
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Returns true if the table is NOT unprotected.
      /// </summary>
      public static bool IsTableProtected(WorkpaperTable wpTable)
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  // The result is false when IsUsed is off, when protection is disabled, when
                  // wpTable is null, or when wpTable is the currently unprotected table.
                  return DocumentProtection.ProtectionEnabled
                     && (wpTable != null)
                     && (wpTable != m_UnprotectedTable);
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }

         return false;
      }

      public static bool IsAnyTableUnprotected
      {
         get
         {
            using (new FunctionTimer())
            {
               // This property is not gated by IsUsed. It only reports whether a table is recorded
               // as unprotected.
               return m_UnprotectedTable != null;
            }
         }
      }

      public static void ProtectOnlyOneSTtable()
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  SelectionSnapshot selectionData = new SelectionSnapshot();
                  if (DocumentProtection.ProtectionEnabled)
                  {
                     if (selectionData.WpTable != null)
                     {
                        // Only a selection inside a single data table, whole or partial, can be
                        // protected again. Any other selection shows the multi-table message.
                        if (selectionData.STTableSelectionType == TableSelectionType.SingleTableEntire
                           || selectionData.STTableSelectionType == TableSelectionType.SingleTablePartial)
                        {
                           // Only the table that was unprotected can be protected again. Any other
                           // table is reported as already protected.
                           if (m_UnprotectedTable == selectionData.WpTable)
                           {
                              // The field is cleared before Reprotect, so IsTableProtected and
                              // IsAnyTableUnprotected already report the table as protected.
                              m_UnprotectedTable = null;
                              Reprotect();
                           }
                           else
                           {
                              WordMessageBox.ShowError(Msg.Msg_ProtectTable_AlreadyProtected);
                           }
                        }
                        else
                        {
                           WordMessageBox.ShowError(Msg.Msg_ProtectTable_MultiTable);
                        }
                     }
                     else
                     {
                        WordMessageBox.ShowError(Msg.Msg_ProtectTable_NonKTTable);
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      public static void UnprotectOnlyOneSTtable()
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  if (DocumentProtection.ProtectionEnabled)
                  {
                     SelectionSnapshot selectionData = new SelectionSnapshot();
                     // Selection kinds not listed here return without a message.
                     switch (selectionData.OverviewSelectionType)
                     {
                        case OverviewSelectionType.InsideTable:
                           switch (selectionData.STTableSelectionType)
                           {
                              case TableSelectionType.SingleTablePartial:
                              case TableSelectionType.SingleTableEntire:
                                 // Selecting the table that is already open only shows a message,
                                 // so the single-range rule in UnprotectTemporarily is not hit.
                                 if (selectionData.WpTable == m_UnprotectedTable)
                                 {
                                    WordMessageBox.ShowError(Msg.Msg_UnprotectTable_AlreadyUnprotected);
                                    return;
                                 }
                                 else
                                 {
                                    // Any answer other than Yes leaves the current state
                                    // unchanged.
                                    if (WordMessageBox.ShowYesNo(Msg.Msg_UnprotectTable_Confirm,
                                                System.Windows.Forms.MessageBoxIcon.Warning) !=
                                                 System.Windows.Forms.DialogResult.Yes)
                                    {
                                       return;
                                    }
                                    else
                                    {
                                       // The previous table must be reprotected before the new one
                                       // is opened. Otherwise m_nUnprotectedCount is still 1, and
                                       // UnprotectTemporarily throws.
                                       if (m_UnprotectedTable != null)
                                       {
                                          m_UnprotectedTable = null;
                                          Reprotect();
                                       }

                                       // The table is recorded only after UnprotectTemporarily
                                       // returns. If that call throws, m_UnprotectedTable stays
                                       // null.
                                       UnprotectTemporarily(selectionData.WpTable);
                                       m_UnprotectedTable = selectionData.WpTable;

                                       // Undo is cleared so that undo cannot bring back the state
                                       // from before the unprotect.
                                       Galdalin.TorreZa.Word.Common.WordLibrary.UndoClear();

                                       return;
                                    }
                                 }

                              default:
                                 return;
                           }

                        case OverviewSelectionType.OutsideTable:
                        case OverviewSelectionType.InsideAndOutsideTable:
                           WordMessageBox.ShowError(Msg.Msg_ProtectTable_NonKTTable);
                           return;

                        case OverviewSelectionType.MultipleTables:
                           WordMessageBox.ShowError(Msg.Msg_ProtectTable_Unprotect_MultiTable);
                           return;
                        default:
                           return;
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
               throw;
            }
         }
      }

      /// <summary>
      /// Invoked by LoadControl in finalize,
      /// to get multipleEditors on without having to Print Preview.
      /// </summary>
      public static void ApplyMultipleEditorsToDocument()
      {
         using (new FunctionTimer())
         {
            try
            {
               if (IsUsed)
               {
                  // These all remove the ENTIRE document of multiple editors.
                  Galdalin.TorreZa.Word.Common.WordLibrary.RemoveEditableRangesFromDocument(
                     WD.WdEditorType.wdEditorEveryone);
                  Galdalin.TorreZa.Word.Common.WordLibrary.RemoveEditableRangesFromDocument(
                     WD.WdEditorType.wdEditorCurrent);

                  // These all add multipleEditors code.
                  // In 4.1 it was such an important function, it was put directly into ThisDocument_Startup.
                  if (Globals.ThisDocument.KTWorkpaperMode != WorkpaperMode.Normal)
                  {
                     DocumentProtection.AddEditorsToHeadersAndFooters();
                  }

                  if (Globals.ThisDocument.KTWorkpaperMode != WorkpaperMode.Normal)
                  {
                     AddEditorsBetweenTaggedTables();
                  }

                  // Each table's AddEditors clears that table first, so the order of tables does
                  // not matter.
                  foreach (WorkpaperTable wpTable
                           in Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection().Values)
                  {
                     AddEditors(wpTable);
                  }
               }
            }
            catch (Exception ex)
            {
               // The exception is traced but not rethrown, so loading carries on even if applying
               // the editors fails partway.
               GaldalinTrace.WriteException(ex);
            }
         }
      }
   }
}
