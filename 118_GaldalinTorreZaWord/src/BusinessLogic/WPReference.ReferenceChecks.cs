using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    // Checks of the document's workpaper references that ThisDocument calls and the tree declares nowhere.
    internal static partial class WPReference
    {
        /// <summary>
        /// Counts the related workpaper references whose bookmark is no longer in the document. In use mode
        /// (bRemoveInvalid) those references are taken out of the workpaper data, so they are not offered again.
        /// </summary>
        public static int VerifyRelatedWorkpaperReferences(bool bRemoveInvalid)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                int nInvalid = 0;
                try
                {
                    foreach (WorkpaperReference reference in Globals.ThisDocument.KTDataAccess.GetWorkpaperReferences().Values)
                    {
                        if (!reference.Related || Globals.ThisDocument.Bookmarks.Exists(reference.Bookmark))
                            continue;
                        nInvalid++;
                        if (bRemoveInvalid)
                            reference.Remove();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return nInvalid;
            }
        }

        /// <summary>Writes each reference's text back into its bookmark in the document (the bookmark is kept).</summary>
        public static void RefreshWorkpaperReferences()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                foreach (WorkpaperReference reference in Globals.ThisDocument.KTDataAccess.GetWorkpaperReferences().Values)
                {
                    if (!Globals.ThisDocument.Bookmarks.Exists(reference.Bookmark))
                        continue;
                    object name = reference.Bookmark;
                    Microsoft.Office.Interop.Word.Range wdRange = Globals.ThisDocument.Bookmarks.Item(ref name).Range;
                    wdRange.Text = reference.Text;
                    object range = wdRange;
                    Globals.ThisDocument.Bookmarks.Add(reference.Bookmark, ref range);
                }
            }
        }
    }
}
