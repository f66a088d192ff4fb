using System;
using System.Windows.Forms;
using VSTO = Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Collections.Generic;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using PWord = Galdalin.TorreZa.DataAccess;
using PCOMMON = Galdalin.TorreZa.DataAccess;
using Trace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

using Galdalin.CommonLibrary;
namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
	internal static class AutomaticRepair
	{

		private static bool m_bThisSessionRan_RepairEditors = false;
		private static bool m_bThisSessionRan_RepairBookmarks = false;
		private static bool m_bThisSessionRan_RepairCellValues = false;

		public static void DoAutomaticRepairs()
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
				new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{

				// In multiple-editor mode the KTRX104 flag must still be set; a document already
				// reduced to a single range throws here, and because the throw is outside the try
				// below it stops every later repair as well.
				if (DocumentProtectionMultipleEditors.IsUsed)
				{
					// Ensure that serious error does not occur
					if (!(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX104))
						throw new GaldalinApplicationException(
							"KTMultipleWordEditorRanges registry setting not permitted with documents that have " +
							"already been converted to single range.");

					try
					{
						if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX101)
						{
							RepairEditors();
							// The flag is cleared only after RepairEditors returns; RepairEditors
							// rethrows its failures, so a failed repair leaves the flag set and
							// is retried when the document is next opened.
							KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX101 = false;
						}
					}
					catch (Exception exc)
					{
						Trace.WriteException(exc);
					}
				}
				else
				{
					try
					{
						// In single-editor mode either flag triggers the repair, and both are
						// cleared together.
						if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX101 ||
							KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX104)
						{
							RepairEditors();
							KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX101 = false;
							KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX104 = false;
						}
					}
					catch (Exception exc)
					{
						Trace.WriteException(exc);
					}
				}

				// Each repair sits in its own try so that a failure is logged and the following
				// repairs still run.
				try
				{
					if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX102)
					{
						RepairBookmarks();
						KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX102 = false;
					}
				}
				catch (Exception exc)
				{
					Trace.WriteException(exc);
				}
				try
				{
					if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX103)
					{
						RepairCellValues();
						KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.KTRX103 = false;
					}
				}
				catch (Exception exc)
				{
					Trace.WriteException(exc);
				}
			}
		}

		private static void RepairEditors()
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
				new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{

				try
				{
					// The session flag is static, so it holds for the lifetime of the add-in
					// process, not per document; a second call in the same session does nothing
					// even when the document flag is set.
					if (!m_bThisSessionRan_RepairEditors)
					{
						if (DocumentProtectionMultipleEditors.IsUsed)
							DocumentProtectionMultipleEditors.ApplyMultipleEditorsToDocument();
						else
							DocumentProtection.ApplyOneEditorToEntireDocument();
					}
					// Set only once the repair has run, so a repair that throws is attempted
					// again on the next open in this session.
					m_bThisSessionRan_RepairEditors = true;
				}
				catch (Exception exc)
				{
					Trace.WriteException(exc);
					throw;
				}
			}
		}

		/// <summary>
		/// Internal, unlike the other repairs, so it can be called from outside this class; the
		/// same once-per-session guard applies to those calls.
		/// </summary>
		internal static void RepairBookmarks()
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
				new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{

				try
				{
					if (!m_bThisSessionRan_RepairBookmarks)
					{

						// Holds every bookmark currently in the document except the _ORG and _MOD
						// ones; these are the candidates checked against the expected names
						// gathered next.
						List<string> subDocumentBookmarks = new List<string>();
						foreach (Microsoft.Office.Interop.Word.Bookmark bookmark in Globals.ThisDocument.Bookmarks)
						{
							// Bookmarks ending in _ORG or _MOD, any case, ignoring surrounding
							// spaces, are never candidates for removal because they are left out
							// of this list.
							if (!bookmark.Name.Trim().ToUpper().EndsWith("_ORG") &&
								!bookmark.Name.Trim().ToUpper().EndsWith("_MOD"))
							{
								subDocumentBookmarks.Add(bookmark.Name);
							}
						}

						// Expected names: each table, row and cell, each non-table tips collection
						// with its TIV variant, and each reference.
						List<string> collectionBookmarks = new List<string>();

						// Tables
						foreach (PWord.WorkpaperTable table in
							Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection().Values)
						{

							collectionBookmarks.Add(table.BookmarkName);

							// Rows
							foreach (PWord.WorkpaperRow row in table.Rows)
							{
								collectionBookmarks.Add(row.BookmarkName);

								// Cells
								foreach (PWord.WorkpaperCell cell in row.Cells)
								{
									collectionBookmarks.Add(cell.BookmarkName);
								}

							}
						}

						// Non-table Tips
						foreach (PWord.WorkpaperTipsCollection tipscollection in
							Globals.ThisDocument.KTDataAccess.GetWorkpaperNonTableTipsCollections().Values)
						{
							collectionBookmarks.Add(tipscollection.Bookmark);

							// Collection has its own bookmark and
							// each tip within the collection has its own bookmark as well
							collectionBookmarks.Add(tipscollection.Bookmark.Replace(
								GaldaLinConstants.PST_TIP_.ToString(), GaldaLinConstants.PST_TIV_.ToString()));
						}

						// References
						foreach (PWord.WorkpaperReference reference in
							Globals.ThisDocument.KTDataAccess.GetWorkpaperReferences().Values)
						{
							collectionBookmarks.Add(reference.Bookmark);
						}

						// Get them sorted.
						subDocumentBookmarks.Sort();
						collectionBookmarks.Sort();

						// Compare the arrays delete the ones that need it.
						// The arrays can be different lengths so this process can use some explanation.
						// Keep iterating till both arrays are completely iterated.
						// If one array completes iteration (but not the second) all of the other array values
						// after the first array is complete must be deleted.
						// Otherwise strings in the two arrays are alphabetized and 
						// compare alphabetically with each other to determine if they match.
						// Arrays can be different in that one has a string and the other does not have that string.
						// In such a case, the second array must get a pass at iteration to catch the same value
						// found in the first array.
						int i = 0;
						int j = 0;
						// Duplicate names in either list are matched one for one; a second
						// document copy with no second collection entry is treated as unmatched
						// and removed if its prefix qualifies.
						while (i < subDocumentBookmarks.Count || j < collectionBookmarks.Count)
						{
							// Keep inside a particular array's bounds:
							if (i < subDocumentBookmarks.Count && j < collectionBookmarks.Count)
							{
								string bookmarkSubdoc = subDocumentBookmarks[i];
								string bookmarkCollection = collectionBookmarks[j];
								// Both lists are sorted with the same culture-sensitive comparer
								// that string.Compare uses here, so the merge walk stays
								// consistent; sorting ordinally while comparing culturally could
								// skip matches and delete live bookmarks.
								if (string.Compare(bookmarkSubdoc, bookmarkCollection) == 0)
								{
									// Both arrays have this string.
									i++;
									j++;
								}
								else if (string.Compare(bookmarkSubdoc, bookmarkCollection) < 0)
								{
									// Subdocument arrays has bookmark value alphabetically smaller.
									// If not found in collection, we delete it.
									if (bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TBL_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_ROW_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_CEL_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_WPR_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_RQT_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TIP_.ToString()) ||
										bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TIV_.ToString()))
									{

										// Removal is by name from the Word document, not from this
										// list, so the indexes used by the walk stay valid.
										BookmarkManager.RemoveBookmarkAndHostControl(
											subDocumentBookmarks[i]);
									}
									i++;
								}
								else if (string.Compare(bookmarkSubdoc, bookmarkCollection) > 0)
								{
									// Collection has this one, with a greater alphabetical designation.
									// Since subdocument does not have it,
									// we need to check this one again,
									// and see if subdocument matches with it.
									j++;
								}
							}
							else if (i < subDocumentBookmarks.Count)
							{
								// Collection pointer went to the end --
								// (Subdocument is longer) -- remove all bookmarks of the types we are assessing that
								// remain. And we do not need to keep incrementing through collection index
								// because nothing is left to compare with.
								string bookmarkSubdoc = subDocumentBookmarks[i];
								// Once every expected name has been consumed, every remaining
								// document bookmark is unmatched, so the same prefix rule decides
								// removal.
								if (bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TBL_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_ROW_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_CEL_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_WPR_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_RQT_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TIP_.ToString()) ||
									bookmarkSubdoc.StartsWith(GaldaLinConstants.PST_TIV_.ToString()))
								{

									BookmarkManager.RemoveBookmarkAndHostControl(
										subDocumentBookmarks[i]);
								}
								i++;
							}
							else if (j < collectionBookmarks.Count)
							{
								// Subdocument pointer went to the end -- 
								// (collection is longer) -- Just keep incrementing through collection index
								// because nothing is left to compare with.
								// No need to even assess subdocument, because all of the remaining called-for
								// bookmarks are already present.
								j++;
							}
						}
					}
				}
				catch (Exception exc)
				{
					Trace.WriteException(exc);
				}
				finally
				{
					m_bThisSessionRan_RepairBookmarks = true;
				}
			}
		}

		private static void RepairCellValues()
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
				new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{

				try
				{
					if (!m_bThisSessionRan_RepairCellValues)
					{
						foreach (PWord.WorkpaperTable table in
							Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection().Values)
						{

							foreach (PWord.WorkpaperRow row in table.Rows)
							{

								foreach (PWord.WorkpaperCell cell in row.Cells)
								{
									// A null second argument is passed for every cell, so all
									// saved table cell text is stored or refreshed in one pass.
									CellValues.StoreOrRefreshCellText(cell, null);
								}
							}
						}
					}
				}
				catch (Exception exc)
				{
					Trace.WriteException(exc);
				}
				finally
				{
					m_bThisSessionRan_RepairCellValues = true;
				}
			}
		}
	}
}
