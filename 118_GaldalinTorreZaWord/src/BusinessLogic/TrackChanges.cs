/*
 * Keeps Word's track-changes and revision display in step with flags stored in the workpaper
 * metadata. On a workpaper's first open the flags are seeded from the workpaper mode and then
 * pushed to Word. Each toggle method shows a confirmation dialog and, only on OK, flips a flag and
 * reapplies it. EnsureTrackRevisionStatus is the shared last step that writes the stored
 * track-changes flag to Word, so the metadata flag decides what Word ends up with. Accepting
 * revisions and changing the display both run inside a WordProtection scope.
 */
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.UserInterface;
using Galdalin.TorreZa.DataAccess;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public static class TrackChanges
    {
        /// <summary>
        /// Seeds the flags only on a workpaper's first open, but applies the stored flags to Word
        /// on every call.
        /// </summary>
        public static void InitializeTrackRevisionsAndShowRevisions()
        {
            using (FunctionTimer objTiming = new FunctionTimer())
            {
                try
                {
                    // The first-open flag is cleared below, so this block runs once; later opens
                    // keep whatever the user has toggled since.
                    if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIsFirstOpened == true)
                    {
                        if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Full_Workpaper_Mode)
                        {
                            KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn = true;
                        }
                        else
                        {
                            KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn = false;
                            // The flag must be false before this call, because AcceptAllRevisions
                            // ends with EnsureTrackRevisionStatus, which applies the stored flag
                            // and so turns tracking off.
                            AcceptAllRevisions();
                        }
                        // The all-reviewers display starts off in every workpaper mode.
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STAllReviewersOn = false;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIsFirstOpened = false;
                    }

                    WordTrackRevisions.InitializeTrackRevisions(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn);

                    SetShowRevisions(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STAllReviewersOn);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns the stored track-changes flag after the dialog closes; on cancel the flag is
        /// unchanged and its current value is returned.
        /// </summary>
        public static bool ToggleTrackRevisions()
        {
            using (FunctionTimer objTiming = new FunctionTimer())
            {
                try
                {
                    // The dialog receives the current stored state and the value 1, where
                    // ToggleShowRevisions passes 2.
                    var frm = new TrackChangeStatus(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn, 1);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn = !KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn;
                        
                        // Pushes the flipped flag to Word straight away.
                        TrackChanges.EnsureTrackRevisionStatus();
                    }

                    return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public static void ToggleShowRevisions()
        {
            using (FunctionTimer objTiming = new FunctionTimer())
            {
                try
                {
                    // Unlike ToggleTrackRevisions, the dialog is given Word's live ShowRevisions
                    // value rather than a stored flag.
                    var frm = new TrackChangeStatus(Globals.ThisDocument.ShowRevisions, 2);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                        {
                            // Word's ShowRevisions is inverted here, while STAllReviewersOn is
                            // inverted on its own below rather than copied from Word, so the two
                            // agree afterwards only if they agreed before.
                            SetShowRevisions(!Globals.ThisDocument.ShowRevisions);

                            KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STAllReviewersOn = !KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STAllReviewersOn;

                            // Reapplies the stored track-changes flag while still inside the
                            // protection scope.
                            TrackChanges.EnsureTrackRevisionStatus();
                        }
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
        /// Sets ShowRevisions and four view options to the same value, writing and tracing each one
        /// only when it differs. Exceptions are logged but not rethrown, so a failure here does not
        /// abort callers such as InitializeTrackRevisionsAndShowRevisions.
        /// </summary>
        public static void SetShowRevisions(bool bOn)
        {
            using (var objFunctionTimer = new FunctionTimer(bOn.ToString()))
            {
                try
                {
                    if (Globals.ThisDocument.ShowRevisions != bOn)
                    {
                        GaldalinTrace.WriteLine("**** SETTING SHOW REVISIONS " + (bOn == true ? "ON" : "OFF"));
                        Globals.ThisDocument.ShowRevisions = bOn;
                    }

                    // The display options belong to the active window's view, not to the document.
                    var objView = Globals.ThisDocument.ActiveWindow.View;

                    if (objView.ShowComments != bOn)
                    {
                        GaldalinTrace.WriteLine("**** SETTING SHOW COMMENTS " + (bOn == true ? "ON" : "OFF"));
                        objView.ShowComments = bOn;
                    }
                    if (objView.ShowInkAnnotations != bOn)
                    {
                        GaldalinTrace.WriteLine("**** SETTING SHOW INK ANNOTATIONS " + (bOn == true ? "ON" : "OFF"));
                        objView.ShowInkAnnotations = bOn;
                    }
                    if (objView.ShowInsertionsAndDeletions != bOn)
                    {
                        GaldalinTrace.WriteLine("**** SETTING SHOW INSERTIONS AND DELETIONS " + (bOn == true ? "ON" : "OFF"));
                        objView.ShowInsertionsAndDeletions = bOn;
                    }
                    if (objView.ShowFormatChanges != bOn)
                    {
                        GaldalinTrace.WriteLine("**** SETTING SHOW FORMAT CHANGES " + (bOn == true ? "ON" : "OFF"));
                        objView.ShowFormatChanges = bOn;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public static void AcceptAllRevisions()
        {
            using (FunctionTimer objTiming = new FunctionTimer())
            {
                try
                {
                    // Revisions are accepted inside the protection scope, which is created with
                    // OffNow_RestoreWhenDisposed.
                    using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                    {
                        Globals.ThisDocument.AcceptAllRevisions();
                    }

                    // Runs after the scope has closed, so the stored track-changes flag is written
                    // to Word once more. When called during first-open seeding, the flag is
                    // already false at this point.
                    TrackChanges.EnsureTrackRevisionStatus();
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the stored track-changes flag to Word and rethrows any failure after logging it.
        /// The timer is labelled with the flag as text, for example "True".
        /// </summary>
        public static void EnsureTrackRevisionStatus()
        {
            using (var objFunctionTimer = new FunctionTimer(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn.ToString()))
            {
                try
                {
                    WordTrackRevisions.SetTrackRevisions(KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTrackChangesOn);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
