using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    /// <summary>
    /// Provides controlled suspension and restoration of Word 2007 screen updating by implementing IDisposable.
    /// This thin Word wrapper class should be used for all classes using Word 2007 screen updating functionality;
    /// you will get a useful trace message and the class will be resilient for any future multithreading.  Just 
    /// instantiate an object of this type, then with the object reference go out of scope and the Dispose method
    /// will restore the original screen update state at the time of instantiation.  By declaring this class with
    /// a "using" statement, that is simple:
    /// 
    ///     using ( WordScreenUpdating wsu = new WordScreenUpdating(false) )        // suspend screen updates
    ///     {
    ///         // do something lengthy with Word 2007 model                        // Word won't update the screen
    ///     }                                                                       // with any changes made
    /// 
    /// If you want the screen to be redrawn at a specified point, the very first code inside the "using" block 
    /// could use this pattern:
    /// 
    ///     WordScreenUpdating.SetScreenUpdating( true );       // force Word to re-draw screen with back+forefront model state
    ///     /// ... do stuff here...
    ///
    /// </summary>
    class WordScreenUpdating : IDisposable
    {
        /// <summary>
        /// Tracks, upon instantiation, whether Word's screen updating state was already suspended, so Dispose 
        /// method can leave Word's suspend state as it was when this class was instantiated....
        /// </summary>
        private bool m_bStateToRestore = true;

        /// <summary>
        /// Why did I copy this from Microsoft?  This class doesn't own any unmanaged Word objects...
        /// </summary>
        bool m_bDisposed = false;

        /// <summary>
        /// Instantiate this class in order to enter a Word 2007 screen updates suspended state; then, when this
        /// object reference goes out of scope, Dispose will reset Word's screen updates suspension to the
        /// state found when this constructor executed.
        /// </summary>
        public WordScreenUpdating(TempSetting eTempSetting)
        {
            // The setting name is passed to the timer so the trace shows which mode was requested.
            using (FunctionTimer Timer = new FunctionTimer(GaldalinTraceCategory.DocLoad, eTempSetting.ToString()))
            {
                try
                {
                    //////////////////////////////////////////////////////////////////
                    // store the current setting, as we intend to restore it later...
                    //
                    m_bStateToRestore = Globals.ThisDocument.ThisApplication.ScreenUpdating;
                    ////////////////////////////////////////////////////////////////////////////////
                    //
                    switch (eTempSetting)
                    {
                        case (TempSetting.OnNow_RestoreWhenDisposed):
                            {
                                SetScreenUpdating(true);
                                break;
                            }
                        case (TempSetting.OffNow_RestoreWhenDisposed):
                            {
                                SetScreenUpdating(false);
                                break;
                            }
                        case (TempSetting.UnchangedNow_RestoreWhenDisposed):
                            {
                                //do nothing;
                                break;
                            }
                    }

                }
                catch (Exception ex)
                {
                    // A failure here is logged and swallowed, so construction still succeeds.
                    // m_bStateToRestore then keeps its default of true, and Dispose will turn
                    // screen updating on.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Restores nothing: Word's screen updating state is put back only by an explicit Dispose.
        /// </summary>
        ~WordScreenUpdating()
        {
            // The finalizer runs on the finalizer thread and must not touch the Word object model,
            // so Dispose(false) leaves the state as it is. Deterministic Dispose through a using
            // block is required to restore it.
            Dispose(false);
        }

        #region << IDisposable members >>

        public void Dispose()
        {
            Dispose(true);
            // The state has already been restored, so the finalizer must not run a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            // The flag makes repeated Dispose calls no-ops, so a later change to screen updating
            // is not overwritten.
            if (!m_bDisposed && bDisposing)
            {
                // If this throws, m_bDisposed stays false, so a later Dispose will retry the restore.
                SetScreenUpdating(m_bStateToRestore);

                // Note that this is not thread safe.
                // Another thread could start disposing the object
                // before the disposed flag is set to true.
                // If thread safety is necessary, it must be
                // implemented by the client.
                m_bDisposed = true;
            }
        }
        #endregion




        /// <summary>
        /// The master task switch allowing us to control Word 2007's love of updating its GUI prematurely while in the midst
        /// of a significant API call attack...
        /// </summary>
        public static void SetScreenUpdating(bool bScreenUpdating)
        {
            try
            {
                // The value is written only on an actual change, so redundant calls neither
                // trigger a redraw nor add trace lines.
                if (Globals.ThisDocument.ThisApplication.ScreenUpdating != bScreenUpdating)
                {
                    GaldalinTrace.WriteLine("**** SETTING SCREEN UPDATES " + (bScreenUpdating ? "ON" : "OFF"));
                    Globals.ThisDocument.ThisApplication.ScreenUpdating = bScreenUpdating;
                }

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

    }
}
