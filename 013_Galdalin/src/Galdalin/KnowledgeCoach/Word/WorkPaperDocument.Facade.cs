using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.Word
{
    /// <summary>The answer the shared service keeps for a close asked from outside Word (the SharedService, 086, stores
    /// 1 to save and 2 not to save; 0 means nobody answered).</summary>
    public enum SaveFromOutside
    {
        Yes = 1,
        No = 2,
    }

    public sealed partial class WorkPaperDocument
    {
        private FacadeWord m_Facade;

        /// <summary>
        /// The Word library (012) takes the workpaper as a FacadeWord, the newer form of this class: this document's
        /// facade works on this document and holds this document's binder, workpaper, title, cell and helper state,
        /// brought up to date each time it is handed over.
        /// </summary>
        internal FacadeWord Facade
        {
            get
            {
                if (m_Facade == null)
                    m_Facade = new FacadeWord { WorkPaperDocument = this };
                m_Facade.m_BinderID = m_BinderID;
                m_Facade.m_WorkpaperInstanceId = m_WorkpaperInstanceId;
                m_Facade.m_TitleID = m_TitleID;
                m_Facade.m_CellData = m_CellData;
                m_Facade.GlobalVariables = GlobalVariables;
                m_Facade.WorkpaperHelper = WorkpaperHelper;
                m_Facade.ResolvedRolledForwardItemList = ResolvedRolledForwardItemList;
                return m_Facade;
            }
        }

        // VSTO's hook (the user half of the generated code): the document's Startup and Shutdown go to their handlers.
        private void InternalStartup()
        {
            this.Startup += new EventHandler(WorkPaperDocument_Startup);
            this.Shutdown += new EventHandler(WorkPaperDocument_Shutdown);
        }

        // The members below are called by the document's files but declared nowhere in the tree; they are written from
        // their callers and the same members of FacadeWord (012's FacadeWord.DocumentHooks.cs).

        /// <summary>Hooks the document's events to their handlers (called once the workpaper has started up).</summary>
        private void RegisterDocumentEvents()
        {
            this.ContentControlOnEnter += new DocumentEvents2_ContentControlOnEnterEventHandler(WorkPaperDocument_ContentControlOnEnter);
            this.ContentControlOnExit += new DocumentEvents2_ContentControlOnExitEventHandler(WorkPaperDocument_ContentControlOnExit);
            this.SelectionChange += new Microsoft.Office.Tools.Word.SelectionEventHandler(WorkPaperDocument_SelectionChange);
            this.BeforeRightClick += new Microsoft.Office.Tools.Word.ClickEventHandler(WorkPaperDocument_BeforeRightClick);
            this.ActivateEvent += new Microsoft.Office.Tools.Word.WindowEventHandler(WorkPaperDocument_ActivateEvent);
            this.Deactivate += new Microsoft.Office.Tools.Word.WindowEventHandler(WorkPaperDocument_Deactivate);
            this.CloseEvent += new DocumentEvents2_CloseEventHandler(ThisDocument_CloseEvent);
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
                    case ContextMenuCommands.OpenWPReference: WordLibrary.OpenWPReferenceMacro(Facade); break;
                    case ContextMenuCommands.CreateWPnote: WordLibrary.CreateWPnote(Facade); break;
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
            if (region != null && region.Type == ActionType.DrillDown && !this.ReadOnly)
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
            token = Facade.FetchOnDemandTokenIfRequired(token);
            if (token != null && token.CellRegionAction != null && token.CellRegionAction.ActionData != null)
                WordLibrary.ExecuteDrillDownAction(Facade, token.Id, token.CellRegionAction.ActionData);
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
                Microsoft.Office.Interop.Word.Bookmark rowBookmark = WordLibrary.GetBookmarkbyName(this.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastInsertedRow);
                if (rowBookmark != null)
                {
                    ContentControl first = rowBookmark.Range.ContentControls.OfType<ContentControl>().FirstOrDefault();
                    if (first != null)
                        WordLibrary.SelectInsideContentControl(first, Facade);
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
