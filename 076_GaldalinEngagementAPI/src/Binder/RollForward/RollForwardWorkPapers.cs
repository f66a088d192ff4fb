// The workpaper step of BinderApi's roll forward (after the tabs, before the workpaper notes and trial balances, which
// find the rolled workpapers in the new binder under their prior-period ids); its source is not in the tree. Written
// after WorkpaperApi.BulkAdd: the prior-period binder's workpapers that roll forward (not left out, not in the trash or
// in conflict; knowledge-coach workpapers are RollForwardKnowledgeCoach's) are added to the new binder under their own
// ids and tabs (RollForwardTabs made the tabs under their prior-period ids), from their own file or, when set to be
// replaced with a file, from that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    internal class RollForwardWorkPapers
    {
        private readonly IApiContext _apiContext;

        public RollForwardWorkPapers(IApiContext apiContext)
        {
            _apiContext = apiContext;
        }

        public void RollForwardWorkpapers(RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                var priorBinder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
                var workpapers = priorBinder.Workpapers
                    .Where(wp => wp.RollForward != BL.Entities.Enums.RollForward.DoNotIncludeInRollForward && !wp.IsInTrashOrConflict &&
                                 wp.WorkpaperType != WorkpaperType.KnowledgeCoach)
                    .Select(wp =>
                    {
                        string sourceFilePath = wp.RollForward == BL.Entities.Enums.RollForward.ReplaceInRollForwardWithFile ? wp.ReplaceFileWith : wp.FilePath;
                        return new WorkpaperAddProperties
                        {
                            WorkpaperProperties = new WorkpaperProperties(wp.WorkpaperGuid, wp.Index, wp.Name, wp.DataModel.Doc.TableId, wp.RollForward,
                                wp.ReplaceFileWith, sourceFilePath, wp.WorkpaperType, true),
                            SourceFileExtension = Path.GetExtension(sourceFilePath),
                            DeleteSourceAfterTransfer = false
                        };
                    }).ToList();
                if (!workpapers.Any())
                    return;

                var fileRoom = priorBinder.FileRoom;
                var addRequest = new AddWorkpapersToBinderRequest
                {
                    LocalUserFileRoomId = request.FileRoomId,
                    StaffId = _apiContext.StaffGuid,
                    TargetBinder = new SelectedBinder(_apiContext.MachineName, request.FileRoomId, request.RollForwardBinderId,
                        _apiContext.StaffGuid, _apiContext.IsCentral, fileRoom.WorkpaperPath),
                    WorkpaperProperties = workpapers,
                    UseFileCopyForLocalTransfer = Environment.MachineName == fileRoom.ComputerName,
                    When = DateTime.UtcNow,
                    Results = new WorkpapersAddedToBinderResult()
                };
                context.RequestSink.Handle(addRequest);

                if (addRequest.Results.HasValidationErrors)
                {
                    throw new ArgumentException(string.Join("\r\n",
                        addRequest.Results.ValidationResults.SelectMany(r => r.Messages).Select(m => m.ToString())));
                }
                if (!addRequest.Results.IsAuthorized)
                {
                    throw new Exception("Not assigned to binder Staff Rights Group does not exist.");
                }
            }
        }
    }
}
