/*
 * Prints the active Word document with every style's background shading cleared and the page-count
 * fields in its first-page and primary headers and footers unlocked, then puts both back.
 * FormatDocumentToPrint runs the sequence: save the state, strip shading and unlock fields, print,
 * then restore shading and relock fields. The styles it changed are kept in a list so that only
 * those are restored. Tracked changes and protection are switched off only around each editing
 * step. Screen updating is turned back on just for the print step. PrintDocument separately prints
 * a given document with default options and closes it without saving.
 */
using System;
using System.Collections;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Common;


namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
static class FormatDocument
{

public static void FormatDocumentToPrint(bool bWithPrintDialog)
{
using (new FunctionTimer())
{
using (new Galdalin.CommonLibrary.UsingHelper(
    new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed),
    new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed)))
{
	// The previous background-printing setting is captured here and restored in the finally block,
	// whether printing succeeds or throws.
	bool bOldPrintBackground = WordLibrary.GetPrintBackground();
	try
	{
		ArrayList arrayListInformation = new ArrayList();

		object missing = System.Type.Missing;

		// With background printing off, PrintOut runs in the foreground, so the shading restore
		// further down does not overlap a print still in progress.
		WordLibrary.SetPrintBackground(false);

		Word.WdCursorType oldCursor = 
			Globals.ThisDocument.ThisApplication.System.Cursor;
		Globals.ThisDocument.ThisApplication.System.Cursor = 
			Word.WdCursorType.wdCursorWait;

		// The user's selection is saved here because it is collapsed to the document end during
		// each editing block and must be put back afterwards.
		int iStart = Globals.ThisDocument.ThisApplication.Selection.Range.Start;
		int iEnd = Globals.ThisDocument.ThisApplication.Selection.Range.End;

		Word.Range rangeAll = Globals.ThisDocument.Range(
			ref missing, ref missing);
		Globals.ThisDocument.ThisApplication.Selection.SetRange(
			rangeAll.End, rangeAll.End);

using (new Galdalin.CommonLibrary.UsingHelper(
    new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
    new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No)))
{

		foreach (Word.Style styleWithShading in Globals.ThisDocument.Styles)
		{
			// Errors are caught per style, so a style that throws is logged and skipped while the
			// remaining styles are still processed.
			try
			{
				// Styles whose shading is already automatic are left alone and not recorded. Each
				// changed style is stored with its original color so that the restore loop touches
				// exactly those styles.
				if (styleWithShading.Shading.BackgroundPatternColor != 
					Word.WdColor.wdColorAutomatic)
				{
					ShadingInformation styleShading = new ShadingInformation();
					styleShading.StyleWithShading = styleWithShading;
					styleShading.BackgroundPatternColor = 
						styleWithShading.Shading.BackgroundPatternColor;
					styleWithShading.Shading.BackgroundPatternColor = 
						Word.WdColor.wdColorAutomatic;
					arrayListInformation.Add(styleShading);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		// Passing false unlocks the page-count fields so they are recalculated for the print. The
		// matching call with true relocks them after printing.
		LockUnlockFields(false);

		Globals.ThisDocument.ThisApplication.Selection.SetRange(iStart, iEnd);

} // using (new UsingHelper(
   //    new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
   //    new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No)))

		Globals.ThisDocument.ThisApplication.System.Cursor = oldCursor;

		using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
		{
			try
			{
				// True shows Word's print dialog so the user can choose a printer and options.
				// False prints at once with every PrintOut argument left at its default.
				if (bWithPrintDialog == true)
				{
					using (new ScopeTimer("wdDialogFilePrint.Show()"))
					{
						Globals.ThisDocument.ThisApplication.Dialogs[
							Word.WdWordDialog.wdDialogFilePrint].Show(ref missing);
					}
				}
				else
				{
					using (new ScopeTimer("PrintOut()"))
					{
						Globals.ThisDocument.ThisApplication.PrintOut(
							ref missing, ref missing, ref missing, ref missing,
							ref missing, ref missing, ref missing, ref missing,
							ref missing, ref missing, ref missing, ref missing,
							ref missing, ref missing, ref missing, ref missing,
							ref missing, ref missing, ref missing);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

using (new Galdalin.CommonLibrary.UsingHelper(
    new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
    new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No)))
{

		Globals.ThisDocument.ThisApplication.System.Cursor = Word.WdCursorType.wdCursorWait;
		Globals.ThisDocument.ThisApplication.Selection.SetRange(
			rangeAll.End, rangeAll.End);
		// Each recorded style gets back the exact color saved before printing. Styles that were
		// automatic, or that threw while being read, are not in the list and stay as they are.
		foreach (ShadingInformation styleShading in arrayListInformation)
		{
			styleShading.StyleWithShading.Shading.BackgroundPatternColor = 
				styleShading.BackgroundPatternColor;
		}

		LockUnlockFields(true);

		Globals.ThisDocument.ThisApplication.Selection.SetRange(iStart, iEnd);
		Globals.ThisDocument.ThisApplication.System.Cursor = oldCursor;

} // end of using (new UsingHelper(
   //    new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
   //    new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No)))

	}
	catch (Exception ex)
	{
		GaldalinTrace.WriteException(ex);
		throw;
	}
	finally
	{
		WordLibrary.SetPrintBackground(bOldPrintBackground);
	}
} // end of using (new UsingHelper(
  //    new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed),
  //    new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed)))
} // end of using FunctionTimer functionTimer = new FunctionTimer())
} // end of public static void FormatDocumentToPrint(bool bWithPrintDialog)

/// <summary>
/// Prints the given document with default options and then closes it with wdDoNotSaveChanges. Any
/// change made before printing is therefore discarded. Errors are logged and rethrown.
/// </summary>
static void PrintDocument(Word.Document wordDocument)
{
using (new FunctionTimer(wordDocument.ToString()))
{
	object missing = System.Type.Missing;
	try
	{
		wordDocument.PrintOut(
			ref missing, ref missing, ref missing, ref missing, 
			ref missing, ref missing, ref missing, ref missing, 
			ref missing, ref missing, ref missing, ref missing, 
			ref missing, ref missing, ref missing, ref missing, 
			ref missing, ref missing);
		
		object saveOption = Word.WdSaveOptions.wdDoNotSaveChanges;
		wordDocument.Close(ref saveOption, ref missing, ref missing);
	}
	catch (Exception ex)
	{
		GaldalinTrace.WriteException(ex);
		throw;
	}
} // using (new FunctionTimer())
} // static void PrintDocument(Word.Document wordDocument)

/// <summary>
/// Sets Locked on every NUMPAGES field in the first-page and primary headers and footers of each
/// section. Other header and footer types and other field kinds are not visited. One exception
/// stops the walk over all remaining sections, and that exception is logged and not thrown.
/// </summary>
static void LockUnlockFields(bool bLock)
{
	try
	{
		foreach (Word.Section section in Globals.ThisDocument.Sections)
		{
			foreach (Word.Field field in section.Headers[
				Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
			{
				// Fields whose kind is wdFieldKindNone are skipped before their type is checked.
				if (field.Kind != Word.WdFieldKind.wdFieldKindNone)
				{
					if (field.Type == Word.WdFieldType.wdFieldNumPages)
					{
						field.Locked = bLock;
					}
				}
			}
			foreach (Word.Field field in section.Footers[
				Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Fields)
			{
				if (field.Kind != Word.WdFieldKind.wdFieldKindNone)
				{
					if (field.Type == Word.WdFieldType.wdFieldNumPages)
					{
						field.Locked = bLock;
					}
				}
			}
			foreach (Word.Field field in section.Headers[
				Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
			{
				if (field.Kind != Word.WdFieldKind.wdFieldKindNone)
				{
					if (field.Type == Word.WdFieldType.wdFieldNumPages)
					{
						field.Locked = bLock;
					}
				}
			}
			foreach (Word.Field field in section.Footers[
				Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Fields)
			{
				if (field.Kind != Word.WdFieldKind.wdFieldKindNone)
				{
					if (field.Type == Word.WdFieldType.wdFieldNumPages)
					{
						field.Locked = bLock;
					}
				}
			}
		}
	}
	catch (Exception ex)
	{
		GaldalinTrace.WriteException(ex);
	}
} // end of static void LockUnlockFields(bool bLock)

} // end of static class FormatDocument


} // end of namespace Galdalin.TorreZa.Word.BusinessLogic
