using System;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    // Detection:
    // ==========
    //
    // While the document is unprotected, Globals.ThisDocument.TrackRevisions could be accurate.
    // But while the document is protected, attemps to get Globals.ThisDocument.TrackRevisions will get the wrong value.
    //
    // Suppose Track Revisions is ON while the document is unprotected.  The code tries to change it to OFF while the document is protected.
    // Setting is ignored, and continues to ignore the request until the document is unprotected.
    // Then when the document is unprotected, the top-level SetTrackRevisions switches Track Revisions to the newly set OFF value.
    //
    // Suppose Track Revisions is OFF while the document is unprotected.  The code tries to read the value while the document is protected.
    // Getting the value returns ON, falsely.
    //
    // Solution: whenever the document is unprotected, detect the real value and remember it.  It is that value to which nested WordProtection code 
    // must return Track Revisions back when unprotecting the document.  And that remembered value can be used any time the document is protected 
    // while checking Track Revisions, it reflects the most recent correct value.  (Protect blocks detection by throwing an exception.  So in that case, 
    // we can throw away that exception and recall the remembered value.)
    //
    internal class WordTrackRevisions : IDisposable
    {
        private bool m_bDisposed;
        private bool m_bStateToRestore;
        private WordProtection m_wordUnprotect;

        // Remember track revisions.
        private static bool m_bTrackRevisions_MostRecentlyDetectedState;
        /// <summary>
        /// Reading this re-detects the state whenever the document is unprotected, and otherwise
        /// returns the remembered value.
        /// </summary>
        public static bool DetectedStateWhenLastUnprotected
        {
            get { return DetectActualStateIfCurrentlyUnprotected(); }
        }

        #region Construction & Disposal

        /// <summary>
        /// Sets track changes on or off for the life of this object, then Dispose puts back the
        /// state read here. Construction errors are only logged.
        /// </summary>
        public WordTrackRevisions(TempSetting eTempSetting)
        {
            using (FunctionTimer f = new FunctionTimer(5u, eTempSetting.ToString()))
            {
                try
                {
                    m_bStateToRestore = DetectedStateWhenLastUnprotected;

                    switch (eTempSetting)
                    {
                        case TempSetting.OnNow_RestoreWhenDisposed:
                            // Nothing changes when the state already matches, so m_wordUnprotect
                            // stays null and Dispose has nothing to undo.
                            if (!m_bStateToRestore)
                            {
                                // Kept open until Dispose so the document stays unprotected while
                                // tracking is changed; RestoreTrackRevisions.No stops it resetting
                                // tracking on its own.
                                m_wordUnprotect = new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No);
                                SetTrackRevisionsInternal(true);
                            }
                            break;

                        case TempSetting.OffNow_RestoreWhenDisposed:
                            if (m_bStateToRestore)
                            {
                                m_wordUnprotect = new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No);
                                SetTrackRevisionsInternal(false);
                            }
                            break;

                        case TempSetting.UnchangedNow_RestoreWhenDisposed:
                            break;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        ~WordTrackRevisions() //(Recommended destructor pattern.) 
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs at most once. Even when called from the finalizer it still touches Word, and any
        /// failure is only logged.
        /// </summary>
        protected virtual void Dispose(bool bIgnored)
        {
            if (!m_bDisposed)
            {
                using (FunctionTimer f = new FunctionTimer(5u))
                {
                    try
                    {
                        // Tracking is restored first while a nested unprotect is open, then the
                        // outer unprotect is released.
                        if (DetectedStateWhenLastUnprotected != m_bStateToRestore)
                        {
                            using (WordProtection lockBackUnprotectedAgain = new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                            {
                                SetTrackRevisionsInternal(m_bStateToRestore);
                            }
                        }

                        if (m_wordUnprotect != null)
                        {
                            // Restores Unprotect & Track Revisions and sets to not protected.
                            m_wordUnprotect.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }
                }
                m_bDisposed = true;
            }
        }

        #endregion Construction And Destruction

        /// <summary>
        /// Sets tracking and then records the real state, so the remembered value starts out
        /// correct.
        /// </summary>
        public static void InitializeTrackRevisions(bool bTrackRevisions)
        {
            using (new FunctionTimer(bTrackRevisions.ToString()))
            {
                try
                {
                    using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                    {
                        SetTrackRevisionsInternal(bTrackRevisions);
                        DetectActualStateIfCurrentlyUnprotected();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public static void SetTrackRevisions(bool bTrackRevisions)
        {
            try
            {
                using (new FunctionTimer(bTrackRevisions.ToString()))
                {
                    // Compares with the remembered state, so a request that matches it does not
                    // unprotect the document.
                    if (DetectedStateWhenLastUnprotected != bTrackRevisions)
                    {
                        using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                        {
                            SetTrackRevisionsInternal(bTrackRevisions);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private static void SetTrackRevisionsInternal(bool bTrackRevisions)
        {
            using (FunctionTimer f = new FunctionTimer(bTrackRevisions.ToString()))
            {
                try
                {
                    // Nested unprotect; reading or writing TrackRevisions while protected gives
                    // wrong values.
                    using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No))
                    {
                        GaldalinTrace.WriteLine("**** SETTING TRACK REVISIONS " + (bTrackRevisions ? "ON" : "OFF"));

                        // Make sure track revisions is in the correct state.
                        if (Globals.ThisDocument.TrackRevisions != bTrackRevisions)
                        {
                            Globals.ThisDocument.TrackRevisions = bTrackRevisions;
                        }

                        // Remember track revisions.
                        DetectActualStateIfCurrentlyUnprotected();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Refreshes the remembered state only when the document is unprotected. When it is
        /// protected, or the read throws, the last detected value is returned.
        /// </summary>
        public static bool DetectActualStateIfCurrentlyUnprotected()
        {
            // Reject and ignore to keep the most recently detected state.
            try
            {
                if (Globals.ThisDocument.ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdNoProtection)
                {
                    if (m_bTrackRevisions_MostRecentlyDetectedState != Globals.ThisDocument.TrackRevisions)
                    {
                        m_bTrackRevisions_MostRecentlyDetectedState = Globals.ThisDocument.TrackRevisions;
                        // Detecting Globals.ThisDocument.TrackRevisions.
                        GaldalinTrace.WriteLine(5u, "Detecting Globals.ThisDocument.TrackRevisions = " + m_bTrackRevisions_MostRecentlyDetectedState.ToString());
                    }
                }
                else
                {
                    // Recalling Globals.ThisDocument.TrackRevisions (cannot detect while document is protected).
                    GaldalinTrace.WriteLine(5u, "Recalling Globals.ThisDocument.TrackRevisions = " + m_bTrackRevisions_MostRecentlyDetectedState.ToString() + " (cannot detect while document is protected)");
                }
            }
            catch (Exception e)
            {
                // Use the most recently detected state.
                GaldalinTrace.WriteException(e);
            }

            return m_bTrackRevisions_MostRecentlyDetectedState;
        }
    }
}
