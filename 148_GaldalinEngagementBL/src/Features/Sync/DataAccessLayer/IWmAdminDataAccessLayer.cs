/*
 * Declares the admin-database side of sync on top of IDataAccessLayer: version checks, bin
 * database lookup, sync preparation and history, and queries and updates about office servers,
 * file rooms, binders, clients and staff. Several helpers take a DataRow that GetFileRoom or
 * GetBinder returns, so a caller fetches the row first and passes it to each helper to read fields
 * or state.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    public interface IWmAdminDataAccessLayer : IDataAccessLayer
    {
        bool IsLocalFileRoom { get; }
        bool IsCentralFileRoom { get; }
        /// <summary>
        /// The server version comes back as a string, while both database versions use
        /// System.Version, which compares by major, minor, build and revision.
        /// </summary>
        string GetServerVersion();
        Version GetDatabaseVersion();
        Version GetBinDatabaseVersion();
        short GetProduct();
        Guid GetFirmGuid();
        /// <summary>
        /// Both checks return void; one compares the database version with the application and the
        /// other the reverse.
        /// </summary>
        void CheckDatabaseVersionAgainstApplication();
        void CheckApplicationVersionAgainstDatabase();
        /// <summary>
        /// Two ways to reach a bin database: by its name, or by file room and binder, whose name
        /// GetBinDatabaseName gives.
        /// </summary>
        IWmBinDataAccessLayer GetBinDataAccessLayer(string binDatabaseName);
        IWmBinDataAccessLayer GetBinDataAccessLayer(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        string GetBinDatabaseName(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        string GetDefaultBinDatabaseName();
        Guid GetBinGuid(string binDatabaseName);
        /// <summary>
        /// clientGuid is optional and defaults to null, so a caller preparing a table without a
        /// client can leave it out.
        /// </summary>
        void PrepareAdminTableForSync(string tableName, ClientGuid clientGuid = null);
        void PrepareBinderAssignmentTablesForSync(BinderGuid binderGuid);
        void CleanupDeletedClientGroup(Guid clientGroupGuid);
        void UpdateFileRoomClient(FileRoomGuid fileRoomGuid, ClientGuid clientGuid);
        void InsertSyncHist(bool success, Guid syncId, Guid fileRoomOrServerGuid, bool scheduledAdminSync, string description);
        void UpdateOfficeServerLastSyncTime(OfficeServerGuid officeServerGuid, DateTime syncDateTime);
        OfficeServerGuid GetLocalOfficeServerGuid();
        bool IsOfficeServerOffline(OfficeServerGuid officeServerGuid);
        /// <summary>
        /// Returns the file room row that GetFileRoomPath and IsCentralFileRoomOffline read.
        /// </summary>
        DataRow GetFileRoom(FileRoomGuid fileRoomGuid);
        string GetFileRoomPath(DataRow fileRoom);
        string GetCentralFileRoomComputerName(FileRoomGuid fileRoomGuid);
        bool IsCentralFileRoomOffline(DataRow fileRoom);
        /// <summary>
        /// Returns a bool and sets fileRoomPath through out; as with every out parameter, it is
        /// assigned even when the result is false.
        /// </summary>
        bool IsCentralFileRoomLocalToServer(FileRoomGuid fileRoomGuid, out string fileRoomPath);
        string GetStaffName(StaffGuid staffGuid);
        /// <summary>
        /// Returns the binder row that the finalized, finalize-version, archived, moved,
        /// in-transition, move-destination, index, name and end-date helpers read.
        /// </summary>
        DataRow GetBinder(BinderGuid binderGuid, FileRoomGuid fileRoomGuid);
        bool IsBinderFinalized(DataRow binder);
        /// <summary>
        /// The finalize version is a double, not a System.Version.
        /// </summary>
        double GetBinderFinalizeVersion(DataRow binder);
        bool IsBinderArchived(DataRow binder);
        /// <summary>
        /// destinationFileRoomGuid is written through out whatever the result;
        /// GetBinderMoveDestinationCentralFileRoom reads a destination from the row alone.
        /// </summary>
        bool IsBinderMoved(DataRow binder, BinderGuid binderGuid, FileRoomGuid fileRoomGuid, out FileRoomGuid destinationFileRoomGuid);
        bool IsBinderInTransition(DataRow binder);
        FileRoomGuid GetBinderMoveDestinationCentralFileRoom(DataRow binder);
        string GetBinderIndex(DataRow binder);
        string GetBinderName(DataRow binder);
        /// <summary>
        /// Nullable, so a binder may have no end date; the deleted and prior-period dates below are
        /// nullable in the same way.
        /// </summary>
        DateTime? GetBinderEndDate(DataRow binder);
        /// <summary>
        /// Unlike DeleteBinderAdminRecord, which takes only a BinderGuid, this method and the two
        /// after it take both a file room and a binder.
        /// </summary>
        void DeleteBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleteAdminRecord);
        void DeleteBinderAdminRecord(BinderGuid binderGuid);
        void DeleteBinderAdminInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void DeleteBinderBinInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        /// <summary>
        /// Takes the bin data access layer to use along with the file room and binder guids.
        /// </summary>
        void InsertBinBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, IWmBinDataAccessLayer binDataAccessLayer);
        void UpdateBinderDeleted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleted);
        void SetBinderFileRoom(BinderGuid binderGuid, FileRoomGuid fileRoomGuid);
        DateTime? GetBinderDeletedDateTime(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void SetBinderSyncStarted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void SetBinderPostSyncFlags(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        DateTime? GetPriorPeriodsLastChangedDate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void DeletePriorPeriods(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        string GetClientIndex(ClientGuid clientGuid);
        string GetClientName(ClientGuid clientGuid);
        bool IsClientInFileRoom(ClientGuid clientGuid, FileRoomGuid fileRoomGuid);
        /// <summary>
        /// Checks one functional right in a category for a staff member on a binder, separately
        /// from the assignment check below.
        /// </summary>
        bool IsAuthorized(StaffGuid staffGuid, BinderGuid binderGuid, FunctionalRightCategory rightCategory, FunctionalRights right);
        bool IsStaffAssignedToBinder(StaffGuid staffGuid, BinderGuid binderGuid);
    }
}
