/*
 * Deletes an empty, non-trash tab from a binder while holding an edit lock on that binder under
 * the deleting staff member's name. Handle takes the lock, then ValidateRequest checks the
 * request's attributes, file room, binder and tab, and stores the resolved file room in
 * FileRoomEntity. UpdateDatabase then sends the delete through the data context's request sink,
 * and the binder cache is cleared. Success is returned only when no step throws.
 */
namespace Galdalin.Engagement.BL.Features.Tab
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.Engagement.BL.Entities;
    using Galdalin.Engagement.Data;
    using Galdalin.Engagement.Data.Commands.Tab;

    /// <summary>
    /// Handles deletion of a tab from a binder. The binder lock is taken before any validation and
    /// held until the delete is written, and each failed check throws instead of returning a
    /// failure result.
    /// </summary>
    public class TabDeleteRequestHandler : IRequestHandler<TabDeleteRequest>
    {
        /// <summary>
        /// Supplies the staff, file room and binder lookups, and the data context that receives the
        /// write.
        /// </summary>
        private readonly IContext _entityContext;
        /// <summary>
        /// Overwritten by each ValidateRequest call, so it holds the file room of the latest
        /// request handled by this instance.
        /// </summary>
        private IFileRoomEntity FileRoomEntity { get; set; }

        public TabDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // A non-null object of another type becomes null through "as", so the typed overload
            // throws ArgumentNullException for it as well.
            return Handle(request as TabDeleteRequest);
        }

        public RequestResult Handle(TabDeleteRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The lock lives for this using block, so validation, the delete and the cache clear
            // run under it.
            using (var resourceLock = new ResourceLock())
            {
                var staffEntity = _entityContext.GetStaff(request.DeletedByGuid);
                // Lock holder shown as "LastName, FirstName".
                var lockName = string.Concat(staffEntity.LastName, ", ", staffEntity.FirstName);
                // A false result means the lock was not granted; throwing here still leaves
                // through the using block, so the lock object is disposed.
                if (!resourceLock.LockBinder(request.MachineName, request.FileRoomGuid, request.BinderGuid, lockName, ResourceLockAccess.BinderEdit, ResourceLockAccess.BinderEdit))
                {
                    throw new ArgumentException("The binder is locked", "binderWasLocked");
                }

                ValidateRequest(request);
                UpdateDatabase(request);
                // Reached only after the delete request is handled without throwing.
                _entityContext.ClearCachedBinders();
            }

            return RequestResult.Success;
        }

        private void ValidateRequest(TabDeleteRequest request)
        {
            var results = new System.Collections.Generic.List<ValidationResult> { };
            // Passing true checks every validation attribute on the request, not only Required,
            // and all failure messages are joined with CRLF into one exception.
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true))
            {
                throw new ArgumentException(string.Join("\r\n", results));
            }

            // The local file room is tried first, and the central one is used only when the local
            // lookup returns null.
            FileRoomEntity = (IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);
            if (FileRoomEntity == null)
            {
                throw new Exception("File room does not exist.");
            }

            // Compared case-insensitively through ToUpper, because the delete is written through
            // this data context and so must reach the file room's own SQL computer.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
            {
                throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
            }

            var binderEntity = _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid);
            // A missing binder shows up as null DataModels, not as a null binder entity.
            if (binderEntity.DataModels == null)
            {
                throw new Exception("Binder does not exist.");
            }

            if (binderEntity.Finalized)
            {
                throw new Exception("You cannot add a tab to a finalized binder.");
            }

            var tabs = binderEntity.Tabs;

            // Only a tab that is not in the trash counts as existing.
            if (!tabs.Any(t => !t.IsTrash && t.TabGuid == request.TabGuid))
            {
                throw new Exception("Tab does not exist.");
            }

            if (tabs.Any(t => t.TabGuid == request.TabGuid && t.TabGuid == Constants.UnfiledWorkpapersTab))
            {
                throw new Exception("You cannot delete the Unfiled Workpapers tab.");
            }

            if (tabs.FirstOrDefault(t => request.TabGuid != null && t.TabGuid == request.TabGuid).IsTrash)
            {
                throw new Exception("You cannot delete a tab in the trash.");
            }

            // Only direct workpapers and child tabs are checked; a tab with either is refused, so
            // a delete never removes content with it.
            if (tabs.FirstOrDefault(t => !t.IsTrash && t.TabGuid == request.TabGuid).Workpapers.Any() ||
                tabs.FirstOrDefault(t => !t.IsTrash && t.TabGuid == request.TabGuid).Tabs.Any())
            {
                throw new Exception("Tab is not empty.");
            }
        }

        private void UpdateDatabase(TabDeleteRequest request)
        {
            // Only the three guids are sent; DeletedByGuid and MachineName are used just for the
            // lock.
            var dataRequest = new TabDeleteDataRequest
                                  {
                                      FileRoomGuid = request.FileRoomGuid,
                                      BinderGuid = request.BinderGuid,
                                      TabGuid = request.TabGuid
                                  };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }
    }
}
