/*
 * Deletes a workpaper from a binder once the binder and the paper pass their checks. The typed
 * Handle looks up the binder and paper through the shared context and validates them. It then
 * takes a binder write lock and a workpaper delete lock and runs three steps in a fixed order:
 * database rows with any trial balance or KnowledgeCoach data, then the paper's files, then the
 * in-memory entity. A failure in any step throws and skips the steps after it. After the locks are
 * released, non-central deletions post refresh requests through the context's request sink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Workpaper;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.KnowledgeCoach.Sync;

namespace Galdalin.Engagement.BL.Features.WorkpaperDelete
{
  public class DeleteWorkpaperRequestHandler : IRequestHandler<DeleteWorkpaperRequest>
  {
    /// <summary>
    /// Shared context that supplies binders and workpapers, the data layer's request sink and the
    /// refresh request sink.
    /// </summary>
    private readonly IContext _entityContext;

    public DeleteWorkpaperRequestHandler(IContext entityContext)
    {
      _entityContext = entityContext;
    }

    /// <summary>
    /// An object that is not a DeleteWorkpaperRequest becomes null through the as cast, so the
    /// typed overload throws ArgumentNullException for it.
    /// </summary>
    public RequestResult Handle(object request)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }
      return Handle(request as DeleteWorkpaperRequest);
    }

    public RequestResult Handle(DeleteWorkpaperRequest request)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }

      IBinderEntity binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
      // A missing binder leaves the workpaper null as well, and ValidateRequest reports the
      // missing binder first.
      IWorkpaperEntity workpaper = (binder != null) ? binder.GetWorkpaper(request.WorkpaperGuid) : null;

      ValidateRequest(request, binder, workpaper);

      // Both locks are held until these blocks end, so the database, file and entity changes run
      // under them; nobody else can change the binder or paper meanwhile.
      using (ResourceLock resourceLock = new ResourceLock())
      {
        using (ResourceLock resourceLockWorkpaper = new ResourceLock())
        {
          // The lock owner is recorded as the last name, a comma and a space, then the first name.
          string fullName = request.ModifiedBy.LastName + ", " + request.ModifiedBy.FirstName;
          bool binderWasLocked = resourceLock.LockBinder(request.MachineName, request.FileRoomGuid, request.BinderGuid, fullName, ResourceLockAccess.Write, ResourceLockAccess.Write);
          // Both locks are requested before either result is checked, so a failed binder lock is
          // reported even when the workpaper lock also failed.
          bool workpaperWasLocked = resourceLockWorkpaper.LockWorkpaper(request.MachineName, request.FileRoomGuid, request.BinderGuid, request.WorkpaperGuid, fullName, (int)TransactionType.Delete, (int)WorkpaperLockType.Changed);
          if (!binderWasLocked)
          {
            throw new ArgumentException("The binder is locked", "binderWasLocked");
          }
          if (!workpaperWasLocked)
          {
            throw new ArgumentException("The workpaper is locked", "workpaperWasLocked");
          }

          // If UpdateDatabase or DeleteFile throws, UpdateEntity never runs and the in-memory
          // workpaper keeps its state.
          UpdateDatabase(request, workpaper);
          DeleteFile(request, workpaper);
          UpdateEntity(request, workpaper);
        }
      }

      // Runs after both using blocks, so the refresh requests are posted with the locks released.
      Refresh(request, workpaper);

      return RequestResult.Ok;
    }

    /// <summary>
    /// Rules are checked in this order, and the first one that fails is thrown as an
    /// ArgumentException.
    /// </summary>
    private void ValidateRequest(DeleteWorkpaperRequest request, IBinderEntity binder, IWorkpaperEntity workpaper)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }

      var messageList = new List<ValidationResult>();
      // Passing true checks every data-annotation attribute on the request, not only Required
      // ones, and all failures are joined with CRLF into one message.
      if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), messageList, true))
      {
        throw new ArgumentException(String.Join("\r\n", messageList));
      }

      if (binder == null)
      {
        throw new ArgumentException("Binder does not exist", "BinderGuid");
      }
      if (binder.Archived)
      {
        throw new ArgumentException("Binder has been archived", "BinderGuid");
      }
      if (binder.Finalized)
      {
        throw new ArgumentException("Binder has been finalized", "BinderGuid");
      }
      // In central mode a binder whose admin record has a non-empty destCFR guid is refused; a
      // null or Guid.Empty value passes.
      if (request.IsCentral)
      {
        if (binder.DataModels.AdminBinder?.destCFR is Guid destCfr &&
            destCfr != Guid.Empty)
        {
          throw new ArgumentException("Binder is in transition", "BinderGuid");
        }
      }

      if (workpaper == null)
      {
        throw new ArgumentException("Workpaper does not exist", "BinderGuid");
      }
      // Central deletion needs the paper not checked out to any file room; local deletion needs it
      // checked out to the requesting file room.
      if (request.IsCentral)
      {
        if (workpaper.CheckedOutByFileRoom?.FileRoomGuid != null)
        {
          throw new ArgumentException("Not current editor of workpaper", "WorkpaperGuid");
        }
      }
      else
      {
        if (workpaper.CheckedOutByFileRoom?.FileRoomGuid != request.FileRoomGuid)
        {
          throw new ArgumentException("Not current editor of workpaper", "WorkpaperGuid");
        }
      }
      if (workpaper.IsEmptiedFromTrash)
      {
        throw new ArgumentException("Workpaper has been deleted", "workpaper");
      }
      if (workpaper.IsLocked)
      {
        throw new ArgumentException("Workpaper is locked", "workpaper");
      }
    }

    private void UpdateDatabase(DeleteWorkpaperRequest request, IWorkpaperEntity workpaper)
    {
      // Collects the binder's KnowledgeCoach papers other than the one being deleted, leaving out
      // those already emptied from trash.
      List<IWorkpaperEntity> otherKcWorkpapers = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid)
        .Workpapers.Where(wp => wp.WorkpaperType == WorkpaperType.KnowledgeCoach &&
                                wp.WorkpaperGuid != request.WorkpaperGuid &&
                                wp.IsEmptiedFromTrash == false)
        .ToList();

      // DeleteEmptyKcRow is true only for a KnowledgeCoach paper with no such sibling: with KC
      // papers A and B, deleting A leaves B, so it is false; deleting the last one makes it true.
      var req = new DeleteWorkpaperDataRequest
      {
        IsCentral = request.IsCentral,
        FileRoomGuid = request.FileRoomGuid,
        BinderGuid = request.BinderGuid,
        WorkpaperGuid = request.WorkpaperGuid,
        WorkpaperType = (short)workpaper.WorkpaperType,
        DeleteEmptyKcRow = (workpaper.WorkpaperType == WorkpaperType.KnowledgeCoach && otherKcWorkpapers.Any() == false),
        DeletedBy = request.ModifiedBy.StaffGuid
      };
      _entityContext.DataContext.RequestSink.Handle(req);

      // After the data request, trial balance papers are also removed from the trial balance
      // service by TrialBalanceId, and KnowledgeCoach papers from the sync store; !IsCentral is
      // passed as the local flag.
      if (workpaper.WorkpaperType.IsTrialBalance())
      {
        TbServiceApiWrapper.DeleteTrialBalance(workpaper.TrialBalanceId, request.MachineName, !request.IsCentral);
      }
      else if (workpaper.WorkpaperType == WorkpaperType.KnowledgeCoach)
      {
        DeleteKcWorkpaper(request);
      }
    }

    private void UpdateEntity(DeleteWorkpaperRequest request, IWorkpaperEntity workpaper)
    {
      // Runs last inside the locks, so the entity only sees the deletion after the database and
      // file steps succeeded.
      workpaper.Handle(request);
    }

    private void DeleteKcWorkpaper(DeleteWorkpaperRequest request)
    {
      // DataContext.Instance is disposed when this block ends.
      using (DataContext.Instance)
      {
        IKnowledgeCoachDataQueries knowledgeCoachQueries = new KnowledgeCoachDataQueries(() => DataContext.Instance);
        KnowledgeCoachDataModel knowledgeCoachDataModel = knowledgeCoachQueries.Get(request.FileRoomGuid, request.BinderGuid);
        // Without a KnowledgeCoach data model for the binder, nothing is deleted from the sync
        // store.
        if (knowledgeCoachDataModel != null)
        {
          using (SyncProcess syncProcess = new SyncProcess())
          {
            syncProcess.CreateLocalDataAccessLayer(request.MachineName, !request.IsCentral);
            syncProcess.Connect();
            // If DeleteWorkpaper throws, CommitTransaction is skipped and the sync process is
            // disposed.
            syncProcess.BeginTransaction();
            syncProcess.DeleteWorkpaper(request.WorkpaperGuid, knowledgeCoachDataModel.KCBid, true);
            syncProcess.CommitTransaction();
          }
        }
      }
    }

    private void DeleteFile(DeleteWorkpaperRequest request, IWorkpaperEntity workpaper)
    {
      // Manual and placeholder papers have no file to delete, so this step does nothing for them.
      if (workpaper.WorkpaperType != WorkpaperType.Manual &&
          workpaper.WorkpaperType != WorkpaperType.PlaceHolder)
      {
        using (IFileAccessLayer fileAccessLayer = new FileAccessLayerFactory().CreateFileAccessLayer(request.MachineName))
        {
          if (request.IsCentral)
          {
            // Central deletion removes the path with ".szp" appended; local deletion removes
            // FilePath as it stands.
            string encryptedFilePath = workpaper.FilePath + ".szp";
            fileAccessLayer.FileDelete(encryptedFilePath);
          }
          else
          {
            fileAccessLayer.FileDelete(workpaper.FilePath);
          }

          if (workpaper.WorkpaperType.IsTrialBalance())
          {
            // Cuts at the last dot, so "tb1.xyz" gives "tb1" and "tb1.duf" is deleted; a path with
            // no dot gives -1, and Substring throws ArgumentOutOfRangeException.
            int pos = workpaper.FilePath.LastIndexOf(".");
            string fileNameWithoutExt = workpaper.FilePath.Substring(0, pos);
            fileAccessLayer.FileDelete(fileNameWithoutExt + ".duf");

            // Cleanup xml file once delete is successful just like what we did above for duf file
            if (fileAccessLayer.FileExists(fileNameWithoutExt + ".xml"))
            {
              // The COM object is created, and CreateClientIndiciesFile called with the file
              // room's workpaper path, only when an xml file existed and was deleted.
              fileAccessLayer.FileDelete(fileNameWithoutExt + ".xml");
              // Late-bound COM object created from its ProgID; calls on the dynamic variable are
              // resolved at run time.
              dynamic obFileSystemObject = Activator.CreateInstance(Type.GetTypeFromProgID("PFXPProxy.GALDALINFileSystem"));
              obFileSystemObject.CreateClientIndiciesFile(request.MachineName, workpaper.Binder.FileRoom.WorkpaperPath);
            }
          }
        }
      }
    }

    private void Refresh(DeleteWorkpaperRequest request, IWorkpaperEntity workpaper)
    {
      // Central deletions post no refresh requests.
      if (request.IsCentral == false)
      {
        IRefreshRequest refreshRequest;
        // A KnowledgeCoach paper gets a single post-sync refresh that asks for a KnowledgeCoach
        // refresh of the binder.
        if (workpaper.WorkpaperType == WorkpaperType.KnowledgeCoach)
        {
          refreshRequest = new PostSyncRefreshRequest
          {
            MachineName = request.MachineName,
            FileRoomGuid = request.FileRoomGuid,
            BinderGuid = request.BinderGuid,
            KnowledgeCoachRefreshNeeded = true
          };
          _entityContext.RequestSink.Handle(refreshRequest);
        }
        else
        {
          // Other papers get a properties refresh followed by an empty-from-trash refresh for the
          // same workpaper, in that order.
          refreshRequest = new UpdateWorkpaperPropertiesRefreshRequest
          {
            MachineName = request.MachineName,
            FileRoomGuid = request.FileRoomGuid,
            BinderGuid = request.BinderGuid,
            WorkpaperGuid = request.WorkpaperGuid
          };
          _entityContext.RequestSink.Handle(refreshRequest);

          refreshRequest = new EmptyWorkpaperFromTrashRefreshRequest
          {
            MachineName = request.MachineName,
            FileRoomGuid = request.FileRoomGuid,
            BinderGuid = request.BinderGuid,
            WorkpaperGuid = request.WorkpaperGuid
          };
          _entityContext.RequestSink.Handle(refreshRequest);
        }
      }
    }
  }
}
