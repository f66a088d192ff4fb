/*
 * Recreates the prior-period binder's tab tree in the roll-forward binder, keeping each tab's id
 * and parent link. Tabs that are not in trash, other than the unfiled workpapers and published
 * tabs, are translated into add requests. These are then sent from the root down, so a parent is
 * always added before its children.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Tab;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    public class RollForwardTabs
    {
        private readonly IApiContext _apiContext;

        public RollForwardTabs(IApiContext apiContext)
        {
            _apiContext = apiContext;
        }
        public void CreateBinderTabs(RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                var binder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
                var tabsList = binder.Tabs.FindAll(t => !t.IsTrash && !t.IsEmptiedFromTrash && t.TabGuid != Constants.UnfiledWorkpapersTab && t.TabGuid != Constants.PublishedTab)
                    .Select(t => Translate(t, request)).ToList();
                // Guid.Empty marks the top-level tabs, because Translate gives that parent id to
                // any tab that has no parent.
                CreateTabs(context, tabsList, Guid.Empty);
            }
        }

        private void CreateTabs(IContext context, List<TabAddRequest> tabsList, TabGuid parentGuid)
        {
            var childTabs = tabsList.FindAll(t => t.ParentTabGuid == parentGuid);
            foreach (var tab in childTabs)
            {
                context.RequestSink.Handle(tab);
                // A tab whose parent was filtered out is never reached by this walk, so neither it
                // nor its subtree is created; for example, a child of a trashed tab is skipped.
                CreateTabs(context, tabsList, tab.TabGuid);
            }
        }

        private TabAddRequest Translate(ITabEntity tabEntity, RollForwardBinderRequestDto request)
        {
            return new TabAddRequest
            {
                BinderGuid = request.RollForwardBinderId,
                CreatedByGuid = tabEntity.CreatedBy != null ? tabEntity.CreatedBy.StaffGuid : _apiContext.StaffGuid,
                FileRoomGuid = request.FileRoomId,
                Index = tabEntity.Index,
                Name = tabEntity.Name,
                ParentTabGuid = tabEntity.ParentTab == null ? Guid.Empty : tabEntity.ParentTab.TabGuid,
                TabGuid = tabEntity.TabGuid,
                MachineName = DataContext.SingletonSqlComputerName,
                LockBinder = false
            };
        }
    }
}
