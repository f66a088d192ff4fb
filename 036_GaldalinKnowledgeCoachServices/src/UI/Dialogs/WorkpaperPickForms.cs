// The services' workpaper pick dialogs, declared nowhere in the tree: each lists the binder's workpapers as the host
// (IBinderFunctionsForKC.GetAllWorkpaperInfoWithNoAutoApp) gives them, "index name", and returns the one chosen.
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Services.UI.Dialogs
{
    public class WorkpaperPickForm : PickListForm
    {
        public WorkpaperPickForm(string caption, string prompt, IBinderFunctionsForKC host, string binderID, IEnumerable<string> onlyInstanceIDs)
            : base(caption, prompt, false)
        {
            try
            {
                WorkpaperInformationList workpapers = new WorkpaperInformationList();
                if (host != null)
                    workpapers.DeSerialize(host.GetAllWorkpaperInfoWithNoAutoApp(CommonFunctions.GetLocalDBServerPath(), new Guid(binderID)));
                List<string> only = onlyInstanceIDs == null ? null : onlyInstanceIDs.Select(id => id.Trim().ToUpper()).ToList();
                foreach (WorkpaperInformation wp in workpapers)
                {
                    if (only == null || only.Contains(wp.WorkpaperInstanceID.Trim().ToUpper()))
                        AddItem((wp.WorkpaperIndex + " " + wp.WorkpaperName).Trim(), wp);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected WorkpaperInformation ChosenWorkpaper
        {
            get { return ChosenItem as WorkpaperInformation; }
        }
    }

    /// <summary>Picks the workpaper a new workpaper reference points to.</summary>
    public class InsertWorkPaperReference : WorkpaperPickForm
    {
        public InsertWorkPaperReference(IBinderFunctionsForKC host, string binderID)
            : base("Insert Workpaper Reference", "Select the workpaper to reference:", host, binderID, null)
        {
        }

        public string SelectedWorkpaperInstanceID { get { return ChosenWorkpaper == null ? string.Empty : ChosenWorkpaper.WorkpaperInstanceID; } }
        public string SelectedWorkaperName { get { return ChosenWorkpaper == null ? string.Empty : ChosenWorkpaper.WorkpaperName; } }
        public string SelectedWorkaperIndex { get { return ChosenWorkpaper == null ? string.Empty : ChosenWorkpaper.WorkpaperIndex; } }
    }

    /// <summary>Picks one of several workpapers that match a reference.</summary>
    public class ChooseInstanceID : WorkpaperPickForm
    {
        public ChooseInstanceID(string[] instanceIDs, IBinderFunctionsForKC host, string binderID)
            : base("Choose Workpaper", "More than one workpaper matches this reference. Select the one to open:", host, binderID, instanceIDs)
        {
        }

        public string SelectedInstanceID { get { return ChosenWorkpaper == null ? string.Empty : ChosenWorkpaper.WorkpaperInstanceID; } }
    }

    /// <summary>Picks the referenced workpaper to open.</summary>
    public class OpenWorkPaperReference : WorkpaperPickForm
    {
        public OpenWorkPaperReference(string binderID, IBinderFunctionsForKC host)
            : base("Open Workpaper Reference", "Select the workpaper to open:", host, binderID, null)
        {
        }

        public string SelectedWorkPaperInstanceId { get { return ChosenWorkpaper == null ? string.Empty : ChosenWorkpaper.WorkpaperInstanceID; } }
    }
}
