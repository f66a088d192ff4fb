/*
 * Extends IPaneHelper with program-step calls. Context arrives through SetContext, column settings
 * go in and out as XmlNode, and five delegate-typed events report back to the host.
 */
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IProgramStepPaneHelper : IPaneHelper
    {

        void SetContext(IInfoToProgramStepPane infoToPane);
        void RefreshProgramStepPane();
        void SetupLicence();
        void SelectProgramStep(string id);
        void SetProgramStepPaneSettings(XmlNode columnSettingNode);
        XmlNode GetProgramStepSettings();
        void ShowCustomizationNotCompleteMessage(bool isCustomizationComplete);
        event DragDropItemDropped OnDragDropItemDropped;
        event ViewAnswerEffects OnViewAnswerEffects;
        event ProgramStepPaneSizeChanged OnProgramStepPaneSizeChanged;
        event RefreshWorkpaperFromAddIns OnRefreshWorkpaper;
        event CustomPSL OnCustomPSL;
    }
}
