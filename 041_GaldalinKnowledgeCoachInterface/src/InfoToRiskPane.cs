/*
 * Message for the risk pane that adds a risk type, a render type, and the title and instance id of
 * a working workpaper to the binder, title, workpaper and type fields from BaseInfoToPane.
 * CopyData lets one instance take on every value of another IInfoToRiskPane.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents the InfoToRiskPane Interface.
    /// </summary>
    [Serializable]
    public class InfoToRiskPane : BaseInfoToPane,IInfoToRiskPane
    {
        public InfoToRiskPane(string binderID, string titleID, RiskType riskType, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType, WorkpaperRenderType renderType,string workingWpTitleID, string workingWpInstanceID)
            : base(binderID, titleID, wpInstanceID, wpPath, binderType, titleType)
        {
            RiskType = riskType;
            RenderType = renderType;
            WorkingTitleID = workingWpTitleID;
            WorkingWorkpaperInstanceID = workingWpInstanceID;
        }

        public RiskType RiskType { get; set; }
        public WorkpaperRenderType RenderType { get; set; }
        public string WorkingTitleID { get; set; }
        public string WorkingWorkpaperInstanceID { get; set; }

     

        /// <summary>
        /// Overwrites every field, base ones included, from the given object. A null argument
        /// throws NullReferenceException.
        /// </summary>
        public void CopyData(IInfoToRiskPane infoToRiskPane)
        {
            BinderID = infoToRiskPane.BinderID;
            TitleID = infoToRiskPane.TitleID;
            RiskType = infoToRiskPane.RiskType;
            WorkpaperInstanceID = infoToRiskPane.WorkpaperInstanceID;
            WorkpaperPath = infoToRiskPane.WorkpaperPath;
            BinderType = infoToRiskPane.BinderType;
            TitleType = infoToRiskPane.TitleType;
            RenderType = infoToRiskPane.RenderType;
            WorkingTitleID = infoToRiskPane.WorkingTitleID;
            WorkingWorkpaperInstanceID = infoToRiskPane.WorkingWorkpaperInstanceID;
        }
    }

}
