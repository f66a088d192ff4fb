/*
 * Exposes a COM-visible object to a Word macro. On construction it stores a fresh GUID in a
 * document variable, then runs the GALDALIN_KC_InitCCWObject macro, passing itself and that GUID.
 * Calls coming back through ICCWExecutor go to the BaseCCW implementation, which received the
 * executor in the constructor. If the target document is not the active one, it is activated
 * before the macro runs.
 */
#region References

using System;
using Microsoft.Office.Interop.Word;
using Galdalin.CCW;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Document = Microsoft.Office.Interop.Word.Document;

#endregion

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word
    /// =====================================================
    [System.Runtime.InteropServices.Guid("5619D263-3C53-434b-8928-555EF587CA3D")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WordCCW : BaseCCW, ICCWExecutor
    {
        #region Fields

        /// <summary>
        /// The document whose variable and macro this object is tied to; set once in the
        /// constructor.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Replaced with a new GUID on every SetCCWObject call.
        /// </summary>
        private string m_CCWGuid = string.Empty;

        #endregion Fields

        #region Constructors

        public WordCCW(ICCWExecutor ccwExecutor, Document document)
            : base(ccwExecutor)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The document must be stored before SetCCWObject, which reads it; errors are
                    // traced, so construction still completes.
                    m_Document = document;
                    SetCCWObject();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion Constructors

        #region Public Methods

        public void SetCCWObject()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Each call produces a new identifier, so calling again replaces the value in
                    // the document variable and passes the new one to the macro.
                    m_CCWGuid = Guid.NewGuid().ToString();

                    // Application.Run takes its arguments by reference as objects, so the object
                    // and the GUID are held in object locals.
                    object app = this;
                    object ccwGUID = m_CCWGuid;
                    
                    object missing = Type.Missing;

                    // Activating the document makes it the ActiveDocument when the macro runs
                    // through the shared Application.
                    if (m_Document != m_Document.Application.ActiveDocument)
                    {
                        m_Document.Activate();
                    }

                    // The GUID is written to the document before the macro runs, so the variable
                    // and the macro argument carry the same value.
                    SetDocumentVariable("CCWGuid", m_CCWGuid);

                    GaldalinTrace.WriteLine("Macro : GALDALIN_KC_InitCCWObject : " + ccwGUID);
                    // Application.Run takes the macro name and up to 30 optional arguments; the
                    // object and GUID fill the first two, and Type.Missing fills the other 28.
                    m_Document.Application.Run(
                      "GALDALIN_KC_InitCCWObject",
                      ref app,
                      ref ccwGUID,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing,
                      ref missing);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        private void SetDocumentVariable(string varName, string varValue)
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool isVarExist = false;

                    // Names are compared trimmed and without regard to case, e.g. " ccwguid"
                    // matches "CCWGuid"; the first match is updated and the loop ends.
                    foreach (Variable wordVar in m_Document.Variables)
                    {
                        if (wordVar.Name.Trim().ToUpper() == varName.Trim().ToUpper())
                        {
                            wordVar.Value = varValue;
                            isVarExist = true;
                            break;
                        }
                    }

                    // A new variable is added only when no existing name matched.
                    if (!isVarExist)
                    {
                        object m_varValue = varValue;
                        m_Document.Variables.Add(varName, ref m_varValue);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// The body is empty, so calls do nothing; the attribute makes the compiler warn at each
        /// use.
        /// </summary>
        [Obsolete("By the time the CCW is no longer needed, it's too late to run a macro. (Consult KT as reference app.)")]
        public void RemoveCCWObject()
        {
        }

        #endregion Public Methods

        #region ICCWExecuter interface

        /// <summary>
        /// The explicit interface methods pass each call straight to the BaseCCW method of the same
        /// name.
        /// </summary>
        string ICCWExecutor.ExecuteXml(string sXML)
        {
            return base.ExecuteXml(sXML);
        }

        bool ICCWExecutor.IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
        {
            return base.IsSelectionValidTarget(nTargetType, bDisplayMessageIfInvalid);
        }

        void ICCWExecutor.OpenWPReference(string sWorkpaperReferenceTag)
        {
            base.OpenWPReference(sWorkpaperReferenceTag);
        }

        #endregion
    }
}
