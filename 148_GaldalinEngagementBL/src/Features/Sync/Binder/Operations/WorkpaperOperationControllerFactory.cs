/*
 * Chooses the workpaper controller for a binder sync. Four workpaper types get the trial-balance
 * controller with its xml and duf companions, and every other type gets the plain
 * WorkpaperOperationController.
 */
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.CommonLibrary.Release.Attributes;
using Galdalin.CommonLibrary.Release.Logging;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    [LogAspect(AttributePriority = int.MaxValue)]
    internal class WorkpaperOperationControllerFactory : IWorkpaperOperationControllerFactory
    {
        public IWorkpaperOperationController CreateWorkpaperOperationController(WorkpaperType workpaperType, IBinderOperationController binderOperationController)
        {
            switch (workpaperType)
            {
                case WorkpaperType.Ala3070:
                case WorkpaperType.HurricaneIrmaKnowledgeBase:
                case WorkpaperType.Ala4010:
                case WorkpaperType.JournalEntry:
                    return new TrialBalanceWorkpaperOperationController(binderOperationController);
                // Any enum value not listed above falls through to this case.
                default:
                    return new WorkpaperOperationController(binderOperationController);
            }
        }
    }
}
