/*
 * Deletes a binder while holding an exclusive lock on it, after validating that the file room and
 * binder exist. For a binder that is not archived, it first removes the trial balances, the
 * Knowledge Coach binder and the workpaper directory, in that order. It then deletes the binder's
 * own record through the request sink and clears the cached binders. Conflict workpapers are
 * removed only when the request is not central. Every step runs inside the ResourceLock's using
 * block.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.KnowledgeCoach.Sync;

namespace Galdalin.Engagement.BL.Features.Binder
{
    public class DeleteBinderRequestHandler : IRequestHandler<DeleteBinderRequest>
    {
        private readonly IContext _entityContext;

        public DeleteBinderRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            // The null check comes before the cast, so a null request raises ArgumentNullException
            // here; a request of another type becomes null after as and is rejected by the typed
            // overload.
            if (request == null) throw new ArgumentNullException("request");

            return Handle(request as DeleteBinderRequest);
        }

        public RequestResult Handle(DeleteBinderRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            // The lock object is disposed when the block ends, after the cache is cleared or when
            // any step throws.
            using (var resourceLock = new ResourceLock())
            {
                var deletingByString = _entityContext.GetStaff(request.DeletedByGuid).ToString();

                var binderWasLocked = resourceLock.LockBinder(request.MachineName,
                    request.FileRoomGuid,
                    request.BinderGuid,
                    deletingByString,
                    ResourceLockAccess.Exclusive);

                // If the exclusive lock is not obtained, nothing is deleted. Locking happens
                // before validation, so the lock is attempted even for a binder that turns out not
                // to exist.
                if (!binderWasLocked)
                {
                    throw new ArgumentException("The binder is locked", "binderWasLocked");
                }

                IBinderEntity binderEntity;
                // Checks the validity of the parameters of this operation
                ValidateRequest(request, out binderEntity);

                // An archived binder skips the trial balance, Knowledge Coach and file deletion;
                // only its record is removed.
                if (!binderEntity.Archived)
                {
                    UpdateTbDatabase(request, binderEntity);
                    UpdateKcDatabase(request, binderEntity);
                    DeletePhysicalFiles(request, binderEntity);
                }

                UpdateWmDatabase(request);
                _entityContext.ClearCachedBinders();
            }

            return RequestResult.Accepted;
        }

        private void DeletePhysicalFiles(DeleteBinderRequest request, IBinderEntity binder)
        {
            // The file access layer is built for the request's machine and disposed right after
            // the directory delete.
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayerFactory().CreateFileAccessLayer(request.MachineName))
            {
                fileAccessLayer.DeleteDirectory(binder.WorkpaperPath, true);
            }
        }

        private void UpdateKcDatabase(DeleteBinderRequest request, IBinderEntity binder)
        {
            using (var syncProcess = new SyncProcess())
            {
                // The second argument is true only for non-central requests.
                syncProcess.CreateLocalDataAccessLayer(request.MachineName, !request.IsCentral);
                
                syncProcess.Connect();
                // Every delete below runs inside this transaction. If one of them throws,
                // CommitTransaction is never reached and the sync process is still disposed.
                syncProcess.BeginTransaction();

                // This query reads through DataContext.Instance rather than through
                // _entityContext.
                var kcDataQueries = new KnowledgeCoachDataQueries(() => DataContext.Instance);
                var dataModel = kcDataQueries.Get(request.FileRoomGuid, request.BinderGuid);

                // A binder with no Knowledge Coach record skips the main delete but can still have
                // its conflict workpapers removed.
                if (dataModel != null)
                {
                    syncProcess.DeleteBinder(dataModel.KCBid, true);
                }

                if (!request.IsCentral)
                {
                    // Conflict Knowledge Coach workpapers are deleted by WorkpaperGuid, not by a
                    // stored Knowledge Coach id.
                    foreach (var conflictingKcWorkpaper in binder.ConflictWorkpapers.Where(cw => cw.WorkpaperType == WorkpaperType.KnowledgeCoach))
                    {
                        syncProcess.DeleteBinder(conflictingKcWorkpaper.WorkpaperGuid, true);
                    }
                }

                syncProcess.CommitTransaction();
            }
        }

        private void UpdateTbDatabase(DeleteBinderRequest request, IBinderEntity binder)
        {
            // Regular trial balance workpapers are deleted by TrialBalanceId, while conflict ones
            // below use WorkpaperGuid.
            foreach (var workpaper in binder.Workpapers.Where(w => w.WorkpaperType.IsTrialBalance()))
            {
                TbServiceApiWrapper.DeleteTrialBalance(workpaper.TrialBalanceId, request.MachineName, !request.IsCentral);
            }

            if (!request.IsCentral)
            {
                foreach (var conflictingWorkpaper in binder.ConflictWorkpapers.Where(cw => cw.WorkpaperType.IsTrialBalance()))
                {
                    // Inside this branch, !request.IsCentral is always true.
                    TbServiceApiWrapper.DeleteTrialBalance(conflictingWorkpaper.WorkpaperGuid, request.MachineName, !request.IsCentral);
                }
            }
        }

        private void UpdateWmDatabase(DeleteBinderRequest request)
        {
            var dataModel = new DeleteBinderDataRequest
            {
                FileRoomGuid = request.FileRoomGuid,
                BinderGuid = request.BinderGuid
            };
            
            _entityContext.DataContext.RequestSink.Handle(dataModel);
        }

        private void ValidateRequest(DeleteBinderRequest request,
            out IBinderEntity binder)
        {
            var fileRoom = _entityContext.GetLocalFileRoom(request.FileRoomGuid);
            // The local file room is tried first and the central one only when it is null. The
            // cast gives both operands of ?? a common type.
            var fileRoomEntity = (IFileRoomEntity)fileRoom ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);

            if (fileRoomEntity == null)
            {
                throw new Exception("File room does not exist.");
            }

            // The comparison ignores case, so "ServerA" and "SERVERA" match. The cast throws
            // InvalidCastException if the data context is not an ISqlDataContext.
            if (fileRoomEntity.ComputerName.ToUpper() !=
                ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
            {
                throw new Exception("DataContext computer name must be the same as the fileroom's computer name...");
            }

            // The binder is looked up last, so both file room checks must pass before its
            // existence is tested.
            binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
            if (binder == null)
            {
                throw new Exception("Binder does not exist.");
            }
        }
    }
}
