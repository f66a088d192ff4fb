/*
 * Contract for one unit of data access: a request sink, fourteen named caches, three query
 * accessors and the EagerLoad methods. Each cache property has an EagerLoad method of matching
 * name, and EagerLoadBinderStaff also has an overload taking a list of binder guids. Because it
 * extends IDisposable, its lifetime ends when Dispose is called.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Caches.WmAdmin;
using Galdalin.Engagement.Data.Caches.WmBin;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data
{
    // The purpose of the DataContext class is to provide
    // the connection to the databases and access to a
    // shared cache for the lifetime of the context.
    public interface IDataContext : IDisposable
    {
        /// <summary>
        /// The sink type comes from the common library's Requests namespace, not from this data
        /// assembly.
        /// </summary>
        IRequestSink RequestSink { get; }

        BinderStaffDataCache BinderStaff { get; }

        BinderLastSyncDateDataCache BinderLastSyncDate { get; }

        BinderStaffAlternateRightsGroupDataCache BinderStaffAlternateRightsGroup { get; }

        BinderTeamDataCache BinderTeam { get; }

        StaffRightsGroupAssignmentDataCache StaffRightsGroupAssignment { get; }

        WorkpapersDataCache Workpapers { get; }

        TabsDataCache Tabs { get; }

        ClientContactDataCache ClientContact { get; }

        ClientContactPhoneDataCache ClientContactPhone { get; }

        ClientAddressDataCache ClientAddress { get; }

        ClientPhoneDataCache ClientPhone { get; }

        StaffPhoneDataCache StaffPhone { get; }

        CentralFileRoomClientDataCache CentralFileRoomClient { get; }

        LocalFileRoomClientDataCache LocalFileRoomClient { get; }

        #region Workpaper Management Data Queries

        /// <summary>
        /// Return the same interface types that IDataQueryFactory creates for binder staff, binder
        /// staff alternate rights group and workpapers, so callers holding only a context can still
        /// reach these queries.
        /// </summary>
        IBinderStaffDataQueries GetBinderStaffDataQueries();
        IBinderStaffAlternateRightsGroupDataQueries GetBinderStaffAlternateRightsGroupDataQueries();
        IWorkpaperDataQueries GetWorkpaperDataQueries();

        #endregion

        void EagerLoadBinderStaff();
        void EagerLoadBinderLastSyncDate();
        /// <summary>
        /// Takes a list of binder guids, the same argument type that
        /// IBinderStaffDataQueries.GetAll(List&lt;BinderGuid&gt;) accepts.
        /// </summary>
        void EagerLoadBinderStaff(List<BinderGuid> binderGuids);
        void EagerLoadBinderStaffAlternateRightsGroup();
        void EagerLoadBinderTeam();

        void EagerLoadStaffRightsGroupAssignment();

        void EagerLoadWorkpapers();

        void EagerLoadTabs();

        void EagerLoadClientContact();

        void EagerLoadClientContactPhone();

        void EagerLoadClientAddress();

        void EagerLoadClientPhone();

        void EagerLoadStaffPhone();

        void EagerLoadCentralFileRoomClient();

        void EagerLoadLocalFileRoomClient();        
    }
}
