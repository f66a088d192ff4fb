/*
 * Word-side wrapper that ties a document to the shared CCW forwarding logic and registers itself
 * with VBA code in that document. After the base constructor stores the forwarder, a non-null
 * document triggers SetCachedObjectInWordVBA and then SetEventsInVBA. The first activates the
 * document if needed, stores a fresh random id in the CCWGuid document variable, and runs a macro
 * passing this object and that id. The second runs another macro with no data arguments. Both
 * macro names come from Resources, and any failure is traced and rethrown out of the constructor.
 */
using System;
using Word = Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using Galdalin.TorreZa.CCW.Helper.Resources;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.CCW
{
    [Guid("8B3A11FA-336F-40d2-961C-802159CB4226")]         
    public class WordCCW : CCW
    {//Design pattern takem from http://www.codeproject.com/dotnet/DisposePattern.asp
        #region Member Variables

        /// <summary>
        /// Kept for the wrapper's lifetime and read by both set-up methods; disposal only sets the
        /// flag and does not release it.
        /// </summary>
        private Word.Document m_wordInteropDocument = null;

        #endregion

        #region Constructor and destructor
        public WordCCW(Word.Document wordInteropDocument, ITorreZaCCW objTorreZaCCW)
            : base(objTorreZaCCW)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    m_wordInteropDocument = wordInteropDocument;
                    if (m_wordInteropDocument != null)
                    {
                        //Inject COM reference into the document
                        //Inject COM ProgID into the document
                        SetCachedObjectInWordVBA();
                        // Called second, after the object has been handed to VBA. An exception
                        // from the first call skips it entirely.
                        SetEventsInVBA();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region IDisposable Members
        override protected void Dispose(bool bIgnored)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    // Only the first call changes the flag; later calls find it already set and do
                    // nothing.
                    if (!m_bDisposed)
                    {
                        m_bDisposed = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Set the CCW object in Word.  Word has no events, so we can't follow the ExcelCCW paradigm of clearing it
        /// when there is no workbook/document open
        /// </summary>
        private void SetCachedObjectInWordVBA()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    // Boxed into object variables because Application.Run takes every argument by
                    // ref as object. Passing this gives the macro the wrapper itself as a COM
                    // object.
                    object CCWObject = this;
                    Guid ccwGuid = new Guid();
                    ccwGuid = System.Guid.NewGuid();
                    object ccwGuidString = ccwGuid.ToString();
                    if (m_wordInteropDocument != null)
                    {
                        // Activates the document only when another document is active, so the
                        // macro runs with this document in front.
                        if (m_wordInteropDocument.Application.ActiveDocument != m_wordInteropDocument)
                        {
                            m_wordInteropDocument.Activate();
                        }

                        // The id is written before the macro runs, and every construction
                        // generates a new one. So after each successful construction, the variable
                        // holds the id of the wrapper created most recently for this document.
                        SetDocumentVariable(m_wordInteropDocument, "CCWGuid", ccwGuid.ToString());
                        object missingValue = System.Reflection.Missing.Value;

                        // The timed scope is labelled with the macro name so the cost of the VBA
                        // call shows up separately in the trace.
                        using (ScopeTimer scopeTiming = new ScopeTimer("Application.Run('" + Resources.TorreZa_InitCCWObject_MacroName + "')"))
                        {
                            m_wordInteropDocument.Application.Run(Resources.TorreZa_InitCCWObject_MacroName, ref CCWObject, ref ccwGuidString, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);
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
        /// removes the CCW object from Word environment
        /// </summary>
        [System.Obsolete("As of 3/17/2007, we release CCW during ThisDocument_Shutdown, when it is too late to run a macro")]
        private void RemoveCachedObjectFromWordVBA()
        {
            return;
        }

        /// <summary>
        /// Set value of document variable
        /// </summary>
        /// <param name="wdDoc"></param>
        /// <param name="strName"></param>
        /// <param name="strValue"></param>
        private void SetDocumentVariable(Word.Document wdDoc, string strName, string strValue)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    bool bFound = false;
                    // Linear scan of the document's variables, matched by exact, case-sensitive
                    // name. The first match is overwritten in place and the loop stops.
                    foreach (Word.Variable wdVariable in wdDoc.Variables)
                        if (wdVariable.Name == strName)
                        {
                            wdVariable.Value = strValue;
                            bFound = true;
                            break;
                        }
                    // Variables.Add is reached only when no variable of that name exists, so this
                    // method never adds the same name twice.
                    if (!bFound)
                    {
                        object objValue = strValue;
                        wdDoc.Variables.Add(strName, ref objValue);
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
        /// Set event handlers for open/close events associated with the Word document
        /// </summary>
        private void SetEventsInVBA()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    object missingValue = System.Reflection.Missing.Value;
                    // The timed scope is opened even when the document is null and no macro runs.
                    using (ScopeTimer scopeTiming = new ScopeTimer("Application.Run('" + Resources.TorreZa_InitEventHandler_MacroName + "')"))
                    {
                        if (m_wordInteropDocument != null)
                        {
                            // Every slot holds Missing.Value, so the macro receives no data from
                            // this call.
                            m_wordInteropDocument.Application.Run(Resources.TorreZa_InitEventHandler_MacroName, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);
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
        #endregion
    }
}
