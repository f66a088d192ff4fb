/*
 * Answers ICCWExecutor calls for Word. It checks whether the current selection may receive a given
 * kind of content, and it opens referenced workpapers through BinderServices. Both of these read
 * binder, title or cell state from the Word facade property. ExecuteXml does no work and returns
 * an empty string.
 */
using System;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CCW;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word
    /// =====================================================
    public class WordCCWExecutor : ICCWExecutor 
    {
        public FacadeWord Word { get; set; }

        public WordCCWExecutor()
            : base()
        {
        }

        public bool IsSelectionValidTarget(int validTargetType, bool bDisplayMessageifNotValid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The integer from the caller is cast to ValidTargetType; values not handled
                    // below fall through and return true.
                    switch((ValidTargetType)validTargetType)
                    {
                        // Valid when there is no cell data or the selection is outside any table;
                        // inside a table, the cell's content must be text.
                        case ValidTargetType.ActionTable:
                            { 
                                if (Word.m_CellData == null)
                                {
                                    return true;
                                }

                                if (Word.WorkPaperDocument.Application.Selection.Tables.Count <= 0)
                                {
                                    return true;
                                }

                                if (Word.m_CellData.ContentFormatType != ContentFormatTypes.Text)
                                {
                                    if (bDisplayMessageifNotValid)
                                    {
                                        MessageBox.Show(ResourceHelper.GetString("Msg_SelectedCell"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    return false;
                                }

                                break;
                            }

                        // A whole table is never accepted; the message is shown only when the
                        // caller asks for it.
                        case ValidTargetType.WholeTable:
                            {
                                if (bDisplayMessageifNotValid)
                                {
                                    MessageBox.Show(ResourceHelper.GetString("Msg_SelectedCell"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                return false;
                            }

                        // Same checks as ActionTable, except that the cell's content must be a
                        // table.
                        case ValidTargetType.WholeRow:
                            {
                                if (Word.m_CellData == null)
                                {
                                    return true;
                                }

                                if (Word.WorkPaperDocument.Application.Selection.Tables.Count <= 0)
                                {
                                    return true;
                                }

                                if (Word.m_CellData.ContentFormatType != ContentFormatTypes.Table)
                                {
                                    if (bDisplayMessageifNotValid)
                                    {
                                        MessageBox.Show(ResourceHelper.GetString("Msg_SelectedCell"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    return false;
                                }

                                break;
                            }

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // Reached after a break, for unhandled target types, or after an exception, and in
                // each case the target is reported as valid.
                return true;
            }
        }

        public string ExecuteXml(string sXML)
        {
            return string.Empty;
        }

        public void OpenWPReference(string sWorkpaperReferenceTag)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderServices bindService = new BinderServices();
                    // The tag may carry a parent workpaper instance id after a pipe, e.g. "REF|42"
                    // gives tag "REF" and parent "42"; without a pipe the parent is empty, and any
                    // further parts are ignored.
                    var parts = sWorkpaperReferenceTag.Split(new char[] {'|'});
                    sWorkpaperReferenceTag = parts[0];
                    string parent_wp_instance_id = parts.Length > 1 ? parts[1] : string.Empty;
                    bindService.OpenWorkpaperReferenceCCW(Word.m_BinderID, Word.m_TitleID, sWorkpaperReferenceTag, parent_wp_instance_id);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
