using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord
    {
        /// <summary>
        /// The workpaper document (013's WorkPaperDocument, a VSTO document host item) that the document's Backend hands
        /// over by this name before it calls InternalStartup; declared nowhere in the tree.
        /// </summary>
        public Microsoft.Office.Tools.Word.DocumentBase WorkPaperDocument { get; set; }

        /// <summary>
        /// Inserts a row into the Word table (IRefreshableWorkpaper's member, declared nowhere in the tree): the
        /// counterpart of RefreshDeletedRow, with the same checks, lock and status-bar messages.
        /// </summary>
        public void RefreshInsertedRow(WorkpaperTable table, RowContainer row)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            try
            {
                this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                lock (m_LockObjectForProtection)
                {
                    this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                    TableList[table].AddRow(row, table);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }

        // The members below are called by FacadeWord's files but declared nowhere in the tree; they are written from
        // their callers and the neighbouring members.

        /// <summary>The document's VSTO start-up hook, which the document's Backend calls by name: the document's
        /// Startup and Shutdown go to their handlers.</summary>
        public void InternalStartup()
        {
            this.WorkPaperDocument.Startup += new EventHandler(WorkPaperDocument_Startup);
            this.WorkPaperDocument.Shutdown += new EventHandler(WorkPaperDocument_Shutdown);
        }

        /// <summary>Hooks the document's events to their handlers (called once the workpaper has started up).</summary>
        public void RegisterDocumentEvents()
        {
            this.WorkPaperDocument.ContentControlOnEnter += new DocumentEvents2_ContentControlOnEnterEventHandler(WorkPaperDocument_ContentControlOnEnter);
            this.WorkPaperDocument.ContentControlOnExit += new DocumentEvents2_ContentControlOnExitEventHandler(WorkPaperDocument_ContentControlOnExit);
            this.WorkPaperDocument.SelectionChange += new Microsoft.Office.Tools.Word.SelectionEventHandler(WorkPaperDocument_SelectionChange);
            this.WorkPaperDocument.BeforeRightClick += new Microsoft.Office.Tools.Word.ClickEventHandler(WorkPaperDocument_BeforeRightClick);
            this.WorkPaperDocument.ActivateEvent += new Microsoft.Office.Tools.Word.WindowEventHandler(WorkPaperDocument_ActivateEvent);
            this.WorkPaperDocument.Deactivate += new Microsoft.Office.Tools.Word.WindowEventHandler(WorkPaperDocument_Deactivate);
            this.WorkPaperDocument.CloseEvent += new DocumentEvents2_CloseEventHandler(ThisDocument_CloseEvent);
        }

        /// <summary>A context-menu command runs the ribbon button of the same command.</summary>
        private void menuManager_ContextMenuClicked(ContextMenuItem item)
        {
            try
            {
                switch (item.Command)
                {
                    case ContextMenuCommands.RefreshWP: m_kcRibbon.btnRefreshWorkpaper_Click(); break;
                    case ContextMenuCommands.AddFinancialLevelRisk: m_kcRibbon.btnAddFinancialRisk_Click(); break;
                    case ContextMenuCommands.AddAssertionLevelRisk: m_kcRibbon.btnAddSpecificRisk_Click(); break;
                    case ContextMenuCommands.AddMajorProgramLevelRisk: m_kcRibbon.btnAddMajorProgramLevelRisk_Click(); break;
                    case ContextMenuCommands.AddComplianceRequirementLevelRisk: m_kcRibbon.btnAddComplianceRequirementRisk_Click(); break;
                    case ContextMenuCommands.EditRisk: m_kcRibbon.btnEditRisk_Click(); break;
                    case ContextMenuCommands.ProgramStepLibrary: m_kcRibbon.btnPSL_Click(); break;
                    case ContextMenuCommands.ShowDiagnostics: m_kcRibbon.btnOpenDiagnostics_Click(string.Empty, true); break;
                    case ContextMenuCommands.FindDiagnostic: m_kcRibbon.btnFindDiagnostic_Click(); break;
                    case ContextMenuCommands.SignOff: m_kcRibbon.btnSignOff_Click(); break;
                    case ContextMenuCommands.AnswerEffects: m_kcRibbon.btnAnswerEffects_Click(); break;
                    case ContextMenuCommands.InsertWPReference:
                    case ContextMenuCommands.OpenWPReference: WordLibrary.OpenWPReferenceMacro(this); break;
                    case ContextMenuCommands.CreateWPnote: WordLibrary.CreateWPnote(this); break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>A click on a picture region of a cell: a drill-down region drills down (when the document may be
        /// edited); other regions just select the cell.</summary>
        private void HandleRegionPictureClick(ContentControl contentControl)
        {
            RegionTypeInfo region = WordLibrary.GetPictureRegionInfo(contentControl.Tag);
            if (region != null && region.Type == ActionType.DrillDown && CheckIfReadonlyAndOwnerCanEdit())
                GetSelectedCellDataTokenForDrillDown(contentControl, region.ID);
            else
                contentControl.Range.Cells[1].Select();
        }

        /// <summary>Drills down through the cell's data token of the picture region (fetching its action data from
        /// the service when the token carries none).</summary>
        private void GetSelectedCellDataTokenForDrillDown(ContentControl contentControl, string regionId)
        {
            ElementSelection ids = GlobalVariables.CellDataElementSelectionIDs;
            CellDataTokenList tokens = ClientServices.GetCellDataTokenList(m_BinderID, m_WorkpaperInstanceId, ids.TableID, ids.RowID, ids.CellID);
            CellDataToken token = tokens == null ? null : tokens.FirstOrDefault(t => t.Id == regionId);
            if (token == null)
                return;
            token = FetchOnDemandTokenIfRequired(token);
            if (token != null && token.CellRegionAction != null && token.CellRegionAction.ActionData != null)
                ExecuteDrillDownAction(token.Id, token.CellRegionAction.ActionData);
        }

        /// <summary>Whether the user may act on the workpaper: a document opened read-only may not be changed.</summary>
        private bool CheckIfReadonlyAndOwnerCanEdit()
        {
            return !this.WorkPaperDocument.ReadOnly;
        }

        /// <summary>Whether the cell being left has a business rule (its entry is then validated by the service).</summary>
        private bool IsBusinessRuleRulePresent(string binderId, string workpaperInstanceId, string cellId)
        {
            ElementSelection ids = GlobalVariables.CellDataElementSelectionIDs;
            CellData cellData = ClientServices.GetCellData(binderId, workpaperInstanceId, ids.TableID, ids.RowID, cellId);
            return cellData != null && cellData.HasRule;
        }

        /// <summary>Whether the cell last selected carries a diagnostic.</summary>
        public bool IsDiagnosticCell()
        {
            return previousSelectedCellData != null && previousSelectedCellData.HasDiagnostic;
        }

        /// <summary>After a refresh that inserted a row into the selected table, selects the inserted row (inside its
        /// first content control); true when it did, else the value passed in.</summary>
        private bool SelectRangeIfRowInserted(bool hadSelectRange)
        {
            try
            {
                Microsoft.Office.Interop.Word.Bookmark rowBookmark = WordLibrary.GetBookmarkbyName(WorkPaperDocument.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastInsertedRow);
                if (rowBookmark != null)
                {
                    ContentControl first = rowBookmark.Range.ContentControls.OfType<ContentControl>().FirstOrDefault();
                    if (first != null)
                        WordLibrary.SelectInsideContentControl(first, this);
                    else
                        rowBookmark.Range.Select();
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return hadSelectRange;
        }
    }
}

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord
    {
        /// <summary>Resets the answer of the selected cell to its default through the shared service (declared nowhere
        /// in the tree; the service's notification then refreshes the cell).</summary>
        public void ResetAnswer()
        {
            ElementSelection selection = WordLibrary.GetElementSelectionIDs(WorkPaperDocument.Application.Selection, this);
            if (selection != null && !string.IsNullOrEmpty(selection.CellID))
                ClientServices.ResetAnswer(m_BinderID, m_WorkpaperInstanceId, selection.TableID, selection.RowID, selection.CellID);
        }
    }

    public partial class FacadeWordAddin
    {
        private bool m_ApplicationEventsWired;

        /// <summary>Hooks Word's application events the add-in handles (once; declared nowhere in the tree).</summary>
        public void WireApplicationLevelEvents()
        {
            if (m_ApplicationEventsWired || Application == null)
                return;
            Application.DocumentChange += new ApplicationEvents4_DocumentChangeEventHandler(Application_DocumentChange);
            m_ApplicationEventsWired = true;
        }
    }
}
