/*
 * Defines the contract for a program step pane that a host works with through this interface only.
 * It exposes the pane's Control, tree view and scale factor as read-only properties and the
 * progress bar as settable. Its events are typed by delegates declared alongside it, such as
 * CheckForLicence, ItemsDragged and NodeChecked. Its methods let the host set columns, settings,
 * enablement, expand state and the selected audit area.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public interface IProgramStepPaneControl
    {

        #region property
        SizeF ScaleFactor { get; }
        Control UI { get; }
        ITreeViewControl TreeViewControl { get; }
        /// <summary>
        /// This is the only property with a setter, so the host can supply the ProgressBarControl
        /// the pane uses.
        /// </summary>
        ProgressBarControl ProgressBarControl { get; set; }
        #endregion

        #region Public events
         
        event DisplayApplicableSteps OnDisplayApplicableSteps;
        event ItemsDragged OnItemDragged;
        event UpdateWorkPaper OnUpdateWorkpaper;
        event CustomPSL OnCustomPSL;
        event ViewAnswerEffects OnViewAnswerEffects;
        /// <summary>
        /// CheckForLicence returns a bool, so when several handlers are attached the invoker gets
        /// only the last handler's result.
        /// </summary>
        event CheckForLicence OnCheckForLicence;
        event ExpandCollapseView OnViewExpandedCollapsed;
        event NodeChecked OnNodeCheckedChanged;


        #endregion Public events

        #region PublicMethods
        void WorkPaperUpdateEnabled(bool isEnabled);
        void GetProgramStepSettings(List<IColumnSetting> programStepSetting);
        void EnableDisableProgramStepPane(bool isDisableProgramStepPane);
        void PopulateColumns(List<INodeColumn> nodeColumnList);
        void RegisterControl();
        void SelectAuditArea(string auditAreaId);
        void SetExpandCollapseState(ExpandState expandState);
        event ColumnStateChanged OnColumnStateChanged;
        event ProgramStepPaneSizeChanged OnProgramStepPaneSizeChanged;
        #endregion

    }
}
