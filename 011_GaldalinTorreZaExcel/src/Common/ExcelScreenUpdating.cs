/*
 * A scoped switch for Excel's ScreenUpdating. The constructor records the application's current
 * value and applies the requested one, and disposal puts the recorded value back once.
 * SetScreenUpdating writes only when the value differs, traces each change, and traces then
 * rethrows any failure.
 */
namespace Galdalin.TorreZa.Excel.Common
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Office.Interop.Excel;

    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// Manages setting / restoring screen updating status...
    /// </summary>
    internal class ExcelScreenUpdating : IDisposable
    {
        private bool m_bDisposed;
        /// <summary>
        /// Overwritten in the constructor with the application's actual value.
        /// </summary>
        private bool m_bScreenUpdatingSaved = true;     // assumed value, is checked at ctor and reset if needed...

        public ExcelScreenUpdating(bool bScreenUpdating)
        {
            this.m_bScreenUpdatingSaved = ((Microsoft.Office.Interop.Excel._Application)Globals.ThisWorkbook.ThisApplication).ScreenUpdating;
            ExcelScreenUpdating.SetScreenUpdating(bScreenUpdating);
        }

        /// <summary>
        /// If the object is never disposed, finalization also restores the saved value; the
        /// argument has no effect.
        /// </summary>
        ~ExcelScreenUpdating()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);

            // Take this object off the finalization queue and prevent finalization code for
            // this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The m_bDisposed guard makes a second Dispose do nothing, so the saved value is restored
        /// only once.
        /// </summary>
        protected virtual void Dispose(bool bIgnored)
        {
            if (!m_bDisposed)
            {
                ExcelScreenUpdating.SetScreenUpdating(m_bScreenUpdatingSaved);

                m_bDisposed = true;
            }
        }

        public static void SetScreenUpdating(bool bScreenUpdating)
        {
            try
            {
                // Skipping the write when the value already matches avoids both the trace line and
                // a redundant assignment.
                if (((Microsoft.Office.Interop.Excel._Application)Globals.ThisWorkbook.ThisApplication).ScreenUpdating != bScreenUpdating)
                {
                    GaldalinTrace.WriteLine("**** SETTING SCREEN UPDATES " + (bScreenUpdating ? "ON" : "OFF"));

                    ((Microsoft.Office.Interop.Excel._Application)Globals.ThisWorkbook.ThisApplication).ScreenUpdating = bScreenUpdating;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
