/*
 * Abstract base for wrappers that pass calls from Word or Excel code on to an ITorreZaCCW
 * implementation supplied by the subclass constructor. Each forwarding method runs inside a
 * FunctionTimer scope and skips the call when that reference is null. Eleven of the methods catch
 * any exception, write it to GaldalinTrace and show an error box rather than let it reach the
 * host. IsSelectionValidTarget only traces its exceptions, and the license, customization and
 * add-ins tab methods let theirs propagate. Cleanup follows the finalizer plus Dispose() pattern,
 * with the real work left to the abstract Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.CCW
{
    /// <summary>
    /// COM Callable Wrapper to run against MS Word/Excel
    /// This object is called by both Excel add-ins or Word add-ins. 
    /// And then access the default TorreZa object library (KTSFUnmanagedHelper), which can no longer run in a .Net AppDomain
    /// </summary>
    [Guid("5C3B56EE-3B4B-4519-9E30-C9A0AA2D801C")]
    public abstract class CCW : IDisposable
    {//Design pattern takem from http://www.codeproject.com/dotnet/DisposePattern.asp
        #region Member Variables

        /// <summary>
        /// The only state the forwarding methods read. It is assigned once in the constructor and
        /// never changed afterwards, so a null passed in makes every forwarding call a no-op for
        /// the object's whole life.
        /// </summary>
        private ITorreZaCCW m_objTorreZaCCW = null;
        /// <summary>
        /// Written by the subclass Dispose(bool) overrides so that disposal takes effect once;
        /// nothing in this class reads it.
        /// </summary>
        protected bool m_bDisposed = false;

        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Reached only when Dispose() was never called, because Dispose() removes the object from
        /// the finalization queue. It passes false, the usual signal that other managed objects may
        /// already have been finalized.
        /// </summary>
        ~CCW()
        {
            Dispose(false);
        }
        /// <summary>
        /// Protected, so only subclasses can build it. Base constructors run before the subclass
        /// body, so the forwarder is already stored when a subclass hands this object to VBA during
        /// its own construction.
        /// </summary>
        protected CCW(ITorreZaCCW objTorreZaCCW)
        {
            // Disposing the timer at the end of the using block closes the timed scope on every
            // exit path, including exceptions. Every method here repeats this wrapping.
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                m_objTorreZaCCW = objTorreZaCCW;
            }
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {// Dispose() calls Dispose(true)
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Each override decides what to release. ExcelCCW and WordCCW both ignore the argument and
        /// only set m_bDisposed.
        /// </summary>
        protected abstract void Dispose(bool bIgnored);
        #endregion

        #region Public methods
        public void SignOff()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    // A missing forwarder is not treated as an error: the call is skipped with no
                    // trace and no message.
                    if (m_objTorreZaCCW != null)
                    {
                        m_objTorreZaCCW.SignOff();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and reported to the user instead of rethrown, so the
                    // calling add-in never sees it as a failed call.
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.SignOff(): " + ex.Message);
                }
            } 
        }
        public void InsertWorkpaperReference(string strIndex, string strName)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        // Both strings are forwarded unchanged to InsertWPReference, with no check
                        // for null or empty values.
                        m_objTorreZaCCW.InsertWPReference(strIndex, strName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.InsertWPReference(): " + ex.Message);
                }
            }
        }
        public void OpenOptionalWPReference(string strTemplateGuid)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        // The string must parse as a Guid; a malformed or null value makes the
                        // Guid constructor throw, which lands in the catch below and is reported
                        // together with the offending text. bRelated is always true and bRequired
                        // always false here.
                        m_objTorreZaCCW.OpenWPReference(new Guid(strTemplateGuid), true, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.OpenOptionalWPReference(" + strTemplateGuid + "): " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Handles the command specified
        /// </summary>
        /// <param name="strWordCommand"></param>
        /// <returns></returns>  
        public bool HandleWordCommand(string strWordCommand)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                // False is what callers get when no forwarder is set.
                bool bRet = false;
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        bRet = m_objTorreZaCCW.HandleWordCommand(strWordCommand);
                    }
                }
                catch (Exception ex)
                {
                    // A failure yields true rather than false, so after the error box the caller
                    // receives the same answer as from a forwarder that returned true.
                    bRet = true;
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.HandleWordCommand(" + strWordCommand + "): " + ex.Message);                    
                }
                return bRet;
            }
        }

        /// <summary>
        /// Handles the command specified
        /// </summary>
        /// <param name="strExcelCommand"></param>
        /// <returns></returns>  
        public bool HandleExcelCommand(string strExcelCommand)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                bool bRet = false;
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        bRet = m_objTorreZaCCW.HandleExcelCommand(strExcelCommand);
                    }
                }
                catch (Exception ex)
                {
                    // Same rule as HandleWordCommand: an exception is traced, shown to the user
                    // and turned into true.
                    bRet = true;
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.HandleExcelCommand(" + strExcelCommand + "): " + ex.Message);
                }
                return bRet;
            }
        }
        
        /// <summary>
        /// Format the active document in 132 column format.  
        /// If the active document window is hidden, we call it a print pre-processing function 
        /// </summary>
        public void FormatDocumentToPrint()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        m_objTorreZaCCW.FormatDocumentToPrint();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);                    
                    KtMessageBox.ShowError("Error in CCW.FormatDocumentToPrint(): " + ex.Message);
                }
            }
        }
        public void PrepareTemplate(int nKTApp,string strWorkpaperFilename, string strTemplateFilename, string strTitleName, int nTitleVersion, Guid guidNewCHM, object templateGuidDictionary, DateTime dtReleaseDate, Guid guidTitleLicense, ref string strErrors, bool bClearParentTitleGuid, bool bClearParentTemplateGuid)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        // The dictionary arrives typed as object, and the as-cast gives null when
                        // it is not a Dictionary<Guid, Guid>; that null is forwarded rather than
                        // rejected. strErrors is passed by ref, so text written by the forwarder
                        // reaches the caller, and it keeps its incoming value when no forwarder is
                        // set.
                        m_objTorreZaCCW.PrepareTemplate(nKTApp,strWorkpaperFilename, strTemplateFilename, strTitleName, nTitleVersion, guidNewCHM, templateGuidDictionary as Dictionary<Guid, Guid>, dtReleaseDate, guidTitleLicense, ref strErrors, bClearParentTitleGuid, bClearParentTemplateGuid);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);                    
                    // Here the error box shows only the exception message, without the method name
                    // prefix the other methods add.
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        public string ExecuteXml(string strXml)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                // Empty when no forwarder is set. On failure it is replaced by a text that starts
                // with the method name and ends with the exception message, so callers receive a
                // string on every path.
                string strRet = string.Empty;
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        strRet = m_objTorreZaCCW.ExecuteXml(strXml);
                    }                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);                    
                    KtMessageBox.ShowError(ex.Message);
                    strRet = "Error in CCW.ExecuteXml(): " + ex.Message;
                }
                return strRet;
            }
        }

        public string HandleCustomCommand(string commandName)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                string strRet = string.Empty;
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        m_objTorreZaCCW.HandleCustomCommand(commandName);
                    }
                }
                catch (Exception ex)
                {
                    string strErrorMessage = string.Empty;
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.HandleCustomCommand(" + commandName + "): " + ex.Message);
                }
                return commandName;
            }
        }
        public void InsertTickMark(int index, string Label)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        m_objTorreZaCCW.InsertTickMark(index, Label);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Both arguments go into the message, so the failing tick mark can be
                    // identified from the error box alone.
                    KtMessageBox.ShowError("Error in CCW.InsertTickMark(" + index + ", " +Label+"): " + ex.Message);
                }
            }
        }
        public void ShowTickMarkDefination()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        m_objTorreZaCCW.ShowTickMarkDefination();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError("Error in CCW.ShowTickMarkDefination" + ex.Message);
                }
            }
        }

		public bool IsUserHasValidWorkPaperLicense()
		{
			using (FunctionTimer funcTiming = new FunctionTimer())
			{
				// There is no try/catch here: an exception from the forwarder reaches the caller,
				// while a missing forwarder reports false.
				if (m_objTorreZaCCW != null)
				{
					return m_objTorreZaCCW.IsUserHasValidWorkPaperLicense();
				}
				return false;
			}
		}
		
		public bool IsWorkPaperHasCustomization()
		{
			using (FunctionTimer funcTiming = new FunctionTimer())
			{
				if (m_objTorreZaCCW != null)
				{
					return m_objTorreZaCCW.IsWorkPaperHasCustomization();
				}
				return false;
			}
		}
        
        public void HideFromAddInsTab(bool bHideUnhideOption)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                // Also unguarded, so exceptions propagate; with no forwarder nothing happens.
                if (m_objTorreZaCCW != null)
                {
                    m_objTorreZaCCW.HideFromAddInsTab(bHideUnhideOption);
                }                
            }
        }

        public bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
        {
            using (FunctionTimer LoggingFunctionTimer = new FunctionTimer())
            {
                bool bRet = false;
                try
                {
                    if (m_objTorreZaCCW != null)
                    {
                        bRet = m_objTorreZaCCW.IsSelectionValidTarget(nTargetType, bDisplayMessageIfInvalid);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is traced but shown to no one, and the selection counts as not
                    // valid. bDisplayMessageIfInvalid is only passed through to the forwarder.
                    GaldalinTrace.WriteException(ex);
                    bRet = false;
                }
                return bRet;
            }
        }
        #endregion        
    }
}
