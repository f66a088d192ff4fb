/*
 * Reads, adds, updates and deletes tabs within a binder, using a business-layer context from
 * Context.Instance that is disposed at the end of each call. Every operation first runs
 * ValidateRequest, which resolves the file room and binder through GetBinderEntity and requires
 * the caller's staff record to have a rights group on that binder. Get runs inside the injected
 * invoker and maps the binder's non-trashed tabs to response DTOs through Translate. Add, Update
 * and Delete also check one tab right, copy the DTO into a business request stamped with the
 * caller's staff and machine, and pass it to the context's RequestSink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.Tab;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Tab
{
    internal class TabApi : ITabApi
    {
        private readonly IApiInvoker _apiInvoker;

        public TabApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        public List<TabResponseDto> Get(IApiContext apiContext, TabRequestDto request)
        {
            return _apiInvoker.Invoke(apiContext, delegate
            {
                using (var entityContext = Galdalin.Engagement.BL.Context.Instance)
                {
                    // No right is passed, so any rights group on the binder is enough to read its
                    // tabs.
                    ValidateRequest(apiContext, entityContext, request.FileRoomGuid, request.BinderGuid);

                    // Tabs flagged IsTrash are left out; workpapers inside the returned tabs are
                    // filtered separately in Translate.
                    return GetBinderEntity(request.FileRoomGuid, request.BinderGuid, entityContext).Tabs
                        .Where(t => !t.IsTrash)
                        .Select(Translate)
                        .ToList();
                }
            });
        }

        public void Add(IApiContext apiContext, TabAddRequestDto request)
        {
            using (var entityContext = Galdalin.Engagement.BL.Context.Instance)
            {
                // Throws before the request is built if the caller's rights group lacks TabCreate.
                ValidateRequest(apiContext, entityContext, request.FileRoomGuid, request.BinderGuid, FunctionalRights.WPTabCreate);
                GetBinderEntity(request.FileRoomGuid, request.BinderGuid, entityContext);

                // The DTO has no author field; CreatedByGuid and MachineName come from the API
                // context.
                var tabAddRequest = new TabAddRequest
                {
                    FileRoomGuid = request.FileRoomGuid,
                    BinderGuid = request.BinderGuid,
                    ParentTabGuid = request.ParentTabGuid,
                    TabGuid = request.TabGuid,
                    Index = request.Index,
                    Name = request.Name,
                    CreatedByGuid = apiContext.StaffGuid,
                    MachineName = apiContext.MachineName
                };

                // The sink is called inside the using block, while the context is still open.
                entityContext.RequestSink.Handle(tabAddRequest);
            }
        }

        public void Update(IApiContext apiContext, TabUpdateRequestDto request)
        {
            using (var entityContext = Galdalin.Engagement.BL.Context.Instance)
            {
                // Requires TabModify; only Index and Name are copied as changes, with no parent
                // tab.
                ValidateRequest(apiContext, entityContext, request.FileRoomGuid, request.BinderGuid, FunctionalRights.WPTabModify);
                GetBinderEntity(request.FileRoomGuid, request.BinderGuid, entityContext);

                var tabUpdateRequest = new TabUpdateRequest
                {
                    FileRoomGuid = request.FileRoomGuid,
                    BinderGuid = request.BinderGuid,
                    TabGuid = request.TabGuid,
                    Index = request.Index,
                    Name = request.Name,
                    ChangedByGuid = apiContext.StaffGuid,
                    MachineName = apiContext.MachineName
                };

                entityContext.RequestSink.Handle(tabUpdateRequest);
            }
        }

        public void Delete(IApiContext apiContext, TabDeleteRequestDto request)
        {
            using (var entityContext = Galdalin.Engagement.BL.Context.Instance)
            {
                // Requires TabDelete; the tab is identified by guid alone and the deleter is taken
                // from the API context.
                ValidateRequest(apiContext, entityContext, request.FileRoomGuid, request.BinderGuid, FunctionalRights.WPTabDelete);
                GetBinderEntity(request.FileRoomGuid, request.BinderGuid, entityContext);

                var tabDeleteRequest = new TabDeleteRequest
                {
                    FileRoomGuid = request.FileRoomGuid,
                    BinderGuid = request.BinderGuid,
                    TabGuid = request.TabGuid,
                    DeletedByGuid = apiContext.StaffGuid,
                    MachineName = apiContext.MachineName
                };

                entityContext.RequestSink.Handle(tabDeleteRequest);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when neither a central nor a local file room matches,
        /// or when the binder's DataModels is null. For example, a file room known only locally
        /// passes the first check, because scfr is null but local is not.
        /// </summary>
        private static IBinderEntity GetBinderEntity(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, IContext context)
        {
            var scfr = context.GetCentralFileRoom(fileRoomGuid);
            var local = context.GetLocalFileRoom(fileRoomGuid);
            if (scfr == null && local == null)
            {
                throw new ArgumentOutOfRangeException("fileRoomGuid", "File Room does not exist.");
            }

            var binder = context.GetBinder(fileRoomGuid, binderGuid);

            if (binder.DataModels == null)
            {
                throw new ArgumentOutOfRangeException("binderGuid", "Target Binder Id is not valid");
            }

            return binder;
        }

        /// <summary>
        /// Because every access is null-conditional, a null tab yields a DTO whose fields,
        /// Workpapers included, are all null, and a tab with no ParentTab gets a null
        /// ParentTabGuid. Workpapers emptied from trash are dropped; the rest are copied by name,
        /// index and guid.
        /// </summary>
        private TabResponseDto Translate(ITabEntity tabEntity)
        {
            return new TabResponseDto
            {
                Name = tabEntity?.Name,
                Index = tabEntity?.Index,
                TabGuid = tabEntity?.TabGuid,
                ParentTabGuid = tabEntity?.ParentTab?.TabGuid,
                Workpapers = tabEntity?.Workpapers.Where(wp => !wp.IsEmptiedFromTrash).Select(g => new TabWorkpaper
                {
                    Name = g.Name,
                    Index = g.Index,
                    WorkpaperGuid = g.WorkpaperGuid
                }).ToList()
            };
        }

        /// <summary>
        /// The checks run in order: null arguments, then file room and binder, then the staff
        /// record, then the rights group, then the optional right. An unknown binder is therefore
        /// reported before a missing staff record.
        /// </summary>
        private static void ValidateRequest(IApiContext apiContext, IContext entityContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid, FunctionalRights? checkRights = null)
        {
            if (apiContext == null) throw new ArgumentNullException("apiContext");
            if (entityContext == null) throw new ArgumentNullException("entityContext");

            var binder = GetBinderEntity(fileRoomGuid, binderGuid, entityContext);

            var staff = entityContext.GetStaff(apiContext.StaffGuid);

            if (staff == null)
            {
                throw new ArgumentException("Staff not found");
            }

            // A staff member with no rights group on this binder is refused, even for Get.
            var staffRightsGroupEntity = binder.GetStaffRightsGroup(staff);

            if (staffRightsGroupEntity == null)
            {
                throw new UnauthorizedAccessException(Resource.InsufficientRights);
            }

            // With no right requested, only group membership is needed. A right other than the
            // three tab rights falls through the switch without a check.
            if (checkRights != null)
            {
                switch (checkRights)
                {
                    // Each case breaks when its flag is set and throws otherwise, so only a set
                    // flag lets the call proceed.
                    case FunctionalRights.WPTabCreate:
                        if (staffRightsGroupEntity.GroupRights.WorkpaperRights.TabCreate) break;
                        throw new UnauthorizedAccessException(Resource.InsufficientRights);

                    case FunctionalRights.WPTabModify:
                        if (staffRightsGroupEntity.GroupRights.WorkpaperRights.TabModify) break;
                        throw new UnauthorizedAccessException(Resource.InsufficientRights);

                    case FunctionalRights.WPTabDelete:
                        if (staffRightsGroupEntity.GroupRights.WorkpaperRights.TabDelete) break;
                        throw new UnauthorizedAccessException(Resource.InsufficientRights);
                }
            }
        }
    }
}
