/*
 * Updates a tab's name and index inside a binder. The typed Handle locks the binder for edit,
 * checks the request and the file room, binder and tab state, sends a data request to the data
 * context's request sink, and then clears cached binders. Validation and the write both run inside
 * the lock, so no other editor can hold the binder between the checks and the update.
 * ValidateRequest also stores the resolved file room in FileRoomEntity, so instance state changes
 * with each call.
 */
namespace Galdalin.Engagement.BL.Features.Tab
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.Engagement.BL.Entities;
    using Galdalin.Engagement.Data;
    using Galdalin.Engagement.Data.Commands.Tab;

    public class TabUpdateRequestHandler : IRequestHandler<TabUpdateRequest>, IRequestHandler
    {
        private readonly IContext _entityContext;
        /// <summary>
        /// Set by ValidateRequest to the file room found for the current request; each validation
        /// overwrites it.
        /// </summary>
        private IFileRoomEntity FileRoomEntity { get; set; }

        public TabUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // A request that is not a TabUpdateRequest becomes null through the cast, so the typed
            // overload rejects it with ArgumentNullException.
            return this.Handle(request as TabUpdateRequest);
        }

        public RequestResult Handle(TabUpdateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The lock is disposed when this block ends, so validation and the update below run
            // while the binder is locked for edit.
            using (var resourceLock = new ResourceLock())
            {
                // The staff member's display text is passed to the lock as the name of whoever
                // holds the binder.
                var fullName = _entityContext.GetStaff(request.ChangedByGuid).ToString();
                // Edit access is requested with an Edit share mode. If the lock fails, the request
                // is rejected before any validation or write happens.
                if (!resourceLock.LockBinder(request.MachineName, request.FileRoomGuid, request.BinderGuid, fullName, ResourceLockAccess.Edit, ResourceLockAccess.Edit))
                {
                    throw new ArgumentException("The binder is locked", "binderWasLocked");
                }

                ValidateRequest(request);

                UpdateDatabase(request);

                // Runs only after a successful write, so cached binders are reloaded with the new
                // tab values.
                _entityContext.ClearCachedBinders();
            }

            return RequestResult.Updated;
        }

        private void ValidateRequest(TabUpdateRequest request)
        {
            var results = new List<ValidationResult>();
            // Passing true makes every data-annotation attribute run, not only the Required
            // checks. All failures are collected before the request is rejected.
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true))
            {
                var message = string.Join("\r\n", results);
                throw new ArgumentException(message);
            }

            // FileRoom Errors
            FileRoomEntity = (IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);
            // The local file room is tried first and the central one only when the local lookup
            // returns null.
            if (FileRoomEntity == null)
            {
                throw new Exception("File room does not exist.");
            }

            // The comparison ignores case by upper-casing both names, so "host1" and "HOST1"
            // match.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
            {
                throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
            }

            // Binder Errors
            var binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
            if (binder == null)
            {
                throw new Exception("Binder does not exist.");
            }

            if (binder.Finalized)
            {
                throw new Exception("You cannot add a tab to a finalized binder.");
            }

            // Tab Errors
            var tabs = binder.Tabs;
            // A tab passes only if some non-trash tab in the binder has the requested guid.
            if (!tabs.Any(t => !t.IsTrash && t.TabGuid == request.TabGuid))
            {
                throw new Exception("Tab does not exist.");
            }

            // The reserved Unfiled Workpapers and Published tabs are identified by fixed guids and
            // can never be updated.
            if (tabs.Any(t => t.TabGuid == request.TabGuid && t.TabGuid == Constants.UnfiledWorkpapersTab))
            {
                throw new Exception("You cannot update the Unfiled Workpapers tab.");
            }

            if (tabs.Any(t => t.TabGuid == request.TabGuid && t.TabGuid == Constants.PublishedTab))
            {
                throw new Exception("You cannot update the Published Workpapers tab.");
            }

            // Takes the first tab with the requested guid. If guids repeat, this can be a trashed
            // entry, which the check below then rejects.
            var tab = tabs.FirstOrDefault(t => request.TabGuid != null && t.TabGuid == request.TabGuid);

            if (tab.IsTrash)
            {
                throw new Exception("You cannot update a tab in the trash.");
            }
        }

        private void UpdateDatabase(TabUpdateRequest request)
        {
            // Only these fields are sent on. Index and Name carry the new values for the tab found
            // by its guid.
            var tabUpdateDataRequest = new TabUpdateDataRequest
            {
                FileRoomGuid = request.FileRoomGuid,
                BinderGuid = request.BinderGuid,
                TabGuid = request.TabGuid,
                Index = request.Index,
                Name = request.Name,
                ChangedByGuid = request.ChangedByGuid
            };

            _entityContext.DataContext.RequestSink.Handle(tabUpdateDataRequest);
        }
    }
}
