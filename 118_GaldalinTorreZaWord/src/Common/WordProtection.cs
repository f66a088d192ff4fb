using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Helper class to temporarily change the protect/unprotect state of the document, 
    /// restoring the OLD state when the object is disposed.
    /// </summary>
    /// Normal usage is:
    /// using (new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.Yes))
    /// {
    ///     <do something in a temporarily-unprotected document>
    /// }
    /// .
    internal class WordProtection : IDisposable
    {

        #region Constructors

        /// <summary>
        /// Construct a WordProtection object during which time the target document is 
        /// protected in the way the caller desires (if possible).
        /// </summary>
        /// <param name="eTempSetting">Desired change status (while the object is active)</param>
        /// <param name="eRestoreTrackRevisions">Auto-restore (track changes) on dispose?</param>
        public WordProtection(TempSetting eTempSetting, RestoreTrackRevisions eRestoreTrackRevisions)
        {
            // The timer label joins both settings, e.g. "OffNow_RestoreWhenDisposed,Yes", so
            // traces show which kind of protection change was timed.
            using (new FunctionTimer(5u, eTempSetting.ToString() + "," + eRestoreTrackRevisions.ToString()))
            {
                // Change protection
                Initialize(eTempSetting, eRestoreTrackRevisions, true);
            }
        }

        /// <summary>
        /// Construct a WordProtection object during which time the target document is 
        /// protected in the way the caller desires (if possible).
        /// </summary>
        /// <param name="eTempSetting">Desired change status (while the object is active)</param>
        /// <param name="eRestoreTrackRevisions">Auto-restore (track changes) on dispose?</param>
        /// <param name="bDoSomething">Do the caller want us to do anything?</param>
        public WordProtection(TempSetting eTempSetting, RestoreTrackRevisions eRestoreTrackRevisions, bool bDoSomething)
        {
            using (new FunctionTimer(5u, eTempSetting.ToString() + "," + eRestoreTrackRevisions.ToString() + "," + bDoSomething.ToString()))
            {
                // Change protection
                Initialize(eTempSetting, eRestoreTrackRevisions, bDoSomething);
            }
        }

        /// <summary>
        /// Change protection
        /// </summary>
        /// <param name="eTempSetting">Desired change status (while the object is active)</param>
        /// <param name="eRestoreTrackRevisions">Auto-restore (track changes) on dispose?</param>
        /// <param name="bDoSomething">Do the caller want us to do anything?</param>
        private void Initialize(TempSetting eTempSetting, RestoreTrackRevisions eRestoreTrackRevisions, bool bDoSomething)
        {
            // Catch errors ourselves as we are a constructor
            try
            {
                // Remember what should happen on Dispose()
                m_eRestoreTrackRevisions = eRestoreTrackRevisions;
                // When this is false, nothing is read or changed here and Dispose() restores
                // nothing, so the object does nothing.
                m_bDoSomething = bDoSomething;

                // Did we actually create this object intentionally and need to do anything?
                if (m_bDoSomething)
                {
                    // Remember the protection type we'll need to restore in Dispose()
                    m_eProtectionTypeToRestore = Globals.ThisDocument.ProtectionType;

                    // Pre-process the eRestoreTrackRevisions
                    if (eRestoreTrackRevisions == RestoreTrackRevisions.Yes)
                    {
                        // Remember the track revision state last detected while unprotected,
                        // so that Dispose() can restore it.
                        if (WordTrackRevisions.DetectedStateWhenLastUnprotected)
                        {
                            // A Yes request is turned into On or Off here, from the state last
                            // seen while unprotected. Dispose() then restores that recorded state
                            // rather than whatever the document shows at that point. For example,
                            // if track changes was seen on before protection, Dispose() turns it
                            // back on.
                            m_eRestoreTrackRevisions = RestoreTrackRevisions.On;
                        }
                        else
                        {
                            m_eRestoreTrackRevisions = RestoreTrackRevisions.Off;
                        }
                    }

                    // The protection type must already be recorded above before this changes it.
                    // Otherwise Dispose() would restore the temporary setting instead of the
                    // earlier one.
                    switch (eTempSetting)
                    {
                        case TempSetting.OnNow_RestoreWhenDisposed:
                            SetProtection(Word.WdProtectionType.wdAllowOnlyReading);
                            break;
                        case TempSetting.OffNow_RestoreWhenDisposed:
                            SetProtection(Word.WdProtectionType.wdNoProtection);
                            break;
                        case TempSetting.UnchangedNow_RestoreWhenDisposed:
                            // Nothing is changed now, but Dispose() still restores the protection
                            // and track changes recorded above, undoing any change made inside the
                            // using block.
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so the constructor never throws. Any fields set
                // before the failure are kept, and Dispose() acts on them.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Destructors
        /// <summary>
        /// Destructor (the C# term for lifetime finalisation)
        /// </summary>
        ~WordProtection()
        {
            // The finalizer passes false, so no restoration (and no Word call) is made on the
            // finalizer thread.
            Dispose(false);
        }
        #endregion

        // IDisposable::Dispose implementation
        #region IDisposable Members

        /// <summary>
        /// IDisposable::Dispose implementation (not virtual!)
        /// </summary>
        public void Dispose()
        {
            // Disposing more than once is harmless, because m_bDisposed makes every later call a
            // no-op.
            Dispose(true);

            // Tell the GC that no finalisation is necessary.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Restores the track revision and protection state recorded on construction.
        /// </summary>
        /// <param name="bDisposing">True when called from Dispose(); false from the finalizer, which restores nothing.</param>
        protected virtual void Dispose(bool bDisposing)
        {
            // A SetProtection failure rethrows out of here before m_bDisposed is set, so a later
            // Dispose() call tries the restore again.
            if (!m_bDisposed && bDisposing)
            {
                using (new FunctionTimer(5u))
                {
                    if (m_bDoSomething)
                    {
                        // Only On and Off change anything here. No, and a Yes that Initialize
                        // never resolved, leave track changes as they are.
                        switch (m_eRestoreTrackRevisions)
                        {
                            case RestoreTrackRevisions.On:
                                WordTrackRevisions.SetTrackRevisions(true);
                                break;
                            case RestoreTrackRevisions.Off:
                                WordTrackRevisions.SetTrackRevisions(false);
                                break;
                        }
                        // Restore protection as it was before this object was constructed
                        SetProtection(m_eProtectionTypeToRestore);
                    }
                }
                // This is set only after the restore completes without an exception.
                m_bDisposed = true;
            }
        }
        #endregion

        #region Static Wrappers, unchanged
        /// <summary>
        /// Protects or unprotects the current document - don't forget the 
        /// Locked property (whose name is confusingly similar)
        /// to lock/unlock specifically marked document interior content.
        /// </summary>
        /// <param name="eProtectionType">The protection type required.</param>
        public static void SetProtection(Word.WdProtectionType eProtectionType)
        {
            try
            {
                // When the document already has the requested type, nothing is called. This makes
                // nested helpers, and restoring an unchanged state, a no-op.
                if (Globals.ThisDocument.ProtectionType != eProtectionType)
                {
                    using (FunctionTimer tmpTimer = new FunctionTimer(eProtectionType.ToString()))
                    {
                        if (eProtectionType == Word.WdProtectionType.wdNoProtection)
                        {
                            GaldalinTrace.WriteLine("**** SETTING DOCUMENT PROTECTION OFF");
                            // Type.Missing leaves Word's optional password argument unset, so this
                            // call supplies no password.
                            object objMissing = System.Type.Missing;
                            Globals.ThisDocument.Unprotect(ref objMissing);

                            // Setting document unprotection state, so can detect actual
                            // track revision state
                            WordTrackRevisions.DetectActualStateIfCurrentlyUnprotected();
                        }
                        else
                        {
                            // Track revision state change can only be detected if
                            // currently unprotected.
                            WordTrackRevisions.DetectActualStateIfCurrentlyUnprotected();

                            GaldalinTrace.WriteLine("**** SETTING DOCUMENT PROTECTION ON");
                            object objMissing = System.Type.Missing;
                            // The optional arguments are passed by ref in interop order: NoReset,
                            // Password, UseIRM and EnforceStyleLock. Missing leaves each at Word's
                            // default.
                            Globals.ThisDocument.Protect(eProtectionType,
                                                     ref objMissing, // Pass object as optional solid args byref, to allow further optional args afterwards
                                                     ref objMissing,
                                                     ref objMissing,
                                                     ref objMissing);

                            // Turn off shading of editable ranges.
                            if (Globals.ThisDocument.ActiveWindow.View.ShadeEditableRanges != 0)
                            {
                                // Shading is switched off again after every protect. The check
                                // avoids writing to the view when shading is already off.
                                Globals.ThisDocument.ActiveWindow.View.ShadeEditableRanges = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike Initialize, this rethrows, so callers of the static wrappers see the
                // failure.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Protects or unprotects the current document - don't forget the 
        /// Locked property (whose name is confusingly similar)
        /// to lock/unlock specifically marked document interior content.
        /// </summary>
        /// <param name="eProtectionType">The protection type required.</param>
        /// <param name="objPassword">The password to be used to protect or unprotect the document.</param>
        public static void SetProtectionWithPassword(Word.WdProtectionType eProtectionType,
            object objPassword)
        {
            try
            {
                if (Globals.ThisDocument.ProtectionType != eProtectionType)
                {
                    using (FunctionTimer tmpTimer = new FunctionTimer(eProtectionType.ToString()))
                    {
                        if (eProtectionType == Word.WdProtectionType.wdNoProtection)
                        {
                            GaldalinTrace.WriteLine("**** SETTING DOCUMENT PROTECTION OFF");
                            // The same password object is passed to Unprotect. It is passed by
                            // ref, as the interop signature requires.
                            Globals.ThisDocument.Unprotect(ref objPassword);

                            // Setting document unprotection state, so can detect actual
                            // track revision state
                            WordTrackRevisions.DetectActualStateIfCurrentlyUnprotected();
                        }
                        else
                        {
                            // Track revision state change can only be detected if
                            // currently unprotected.
                            WordTrackRevisions.DetectActualStateIfCurrentlyUnprotected();

                            GaldalinTrace.WriteLine("**** SETTING DOCUMENT PROTECTION ON");
                            object objMissing = System.Type.Missing;
                            // The password goes in the second optional slot, after NoReset, which
                            // is left missing.
                            Globals.ThisDocument.Protect(eProtectionType,
                                                     ref objMissing, // Pass object as optional solid args byref, to allow further optional args afterwards
                                                     ref objPassword,
                                                     ref objMissing,
                                                     ref objMissing);

                            // Turn off shading of editable ranges.
                            if (Globals.ThisDocument.ActiveWindow.View.ShadeEditableRanges != 0)
                            {
                                Globals.ThisDocument.ActiveWindow.View.ShadeEditableRanges = 0;
                            }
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
        #endregion

        #region Member Data
        /// <summary>
        /// Have we been disposed of?
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Do the caller want us to do anything?
        /// </summary>
        private bool m_bDoSomething = true;
        /// <summary>
        /// What should I restore on dispose?
        /// </summary>
        private Word.WdProtectionType m_eProtectionTypeToRestore = (Word.WdProtectionType)(-1);
        /// <summary>
        /// Auto-restore (track changes) on dispose?
        /// </summary>
        private RestoreTrackRevisions m_eRestoreTrackRevisions = RestoreTrackRevisions.No;
        #endregion
    }
}
