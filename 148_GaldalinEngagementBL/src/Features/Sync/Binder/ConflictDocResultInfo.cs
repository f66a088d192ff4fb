namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    using System;
    using Galdalin.Engagement.BL.Entities.Enums;
    using Galdalin.Engagement.Infrastructure.Guids;

    /// <summary>
    /// Holds the local and remote values of a document record being sync'ed.
    /// </summary>
    [LogException]
    public class ConflictDocResultInfo
    {
        #region General

        /// <summary> GET/SET Indicates if the results could be decided automatically. </summary>
        public bool AutoDecided { get; set; }

        /// <summary> GET/SET The result of the winner. </summary>
        public int Result { get; set; }

        /// <summary> GET/SET The Guid for the binder being processed. </summary>
        public BinderGuid BinderGuid { get; set; }

        /// <summary> GET/SET The Workpaper Guid to use for all document lookups (will be the same for remote and local). </summary>
        public WorkpaperGuid WorkpaperGuid { get; set; }

        /// <summary> GET/SET The local Workpaper Guid for the dataset record to delete. </summary>
        public WorkpaperGuid ConflictWorkpaperGuidToDelete { get; set; }

        #endregion

        #region Local Doc Info

        /// <summary> GET/SET The Local File Room Guid. </summary>
        public FileRoomGuid LocalFileRoomGuid { get; set; }

        /// <summary> GET/SET The Local Index. </summary>
        public string LocalIndex { get; set; }

        /// <summary> GET/SET The Local Name. </summary>
        public string LocalName { get; set; }

        /// <summary> GET/SET The Local Deleted status. </summary>
        public bool LocalDeleted { get; set; }

        /// <summary> GET/SET The Local Workpaper Type. </summary>
        public WorkpaperType LocalWorkpaperType { get; set; }

        /// <summary> GET/SET The Local File Extension. </summary>
        public string LocalFileExtension { get; set; }

        /// <summary> GET/SET The Local file room is the owner </summary>
        public bool LocalLocalIsOwner { get; set; }

        /// <summary> GET/SET The Remote file room is the checkout or assigned-to location of the local record. </summary>
        public bool LocalRemoteIsOwner { get; set; }

        /// <summary> GET/SET Neither the local nor the remote file room owns the local record. </summary>
        public bool LocalOtherIsOwner { get; set; }

        /// <summary> GET/SET The local record has an assigned-to location. </summary>
        public bool LocalIsAssigned { get; set; }

        /// <summary> GET/SET The Local CheckOutBy. </summary>
        public StaffGuid LocalCheckOutBy { get; set; }

        /// <summary> GET/SET The Local AssignedTo. </summary>
        public StaffGuid LocalAssignedTo { get; set; }

        /// <summary> GET/SET The Local ModifiedBy. </summary>
        public StaffGuid LocalModifiedBy { get; set; }

        /// <summary> GET/SET The Local LastModifiedDate. </summary>
        public DateTime LocalLastModifiedDate { get; set; }

        /// <summary> GET/SET The Local Locked status. </summary>
        public bool LocalIsLocked { get; set; }

        /// <summary> GET/SET The Local Frozen status. </summary>
        public bool LocalIsFrozen { get; set; }

        #endregion

        #region Remote Doc Info

        /// <summary> GET/SET The Remote File Room Guid. </summary>
        public FileRoomGuid RemoteFileRoomGuid { get; set; }

        /// <summary> GET/SET The Remote Index. </summary>
        public string RemoteIndex { get; set; }

        /// <summary> GET/SET The Remote Name. </summary>
        public string RemoteName { get; set; }

        /// <summary> GET/SET The Remote Deleted status. </summary>
        public bool RemoteDeleted { get; set; }

        /// <summary> GET/SET The Remote Workpaper Type. </summary>
        public WorkpaperType RemoteWorkpaperType { get; set; }

        /// <summary> GET/SET The Remote File Extension. </summary>
        public string RemoteFileExtension { get; set; }

        /// <summary> GET/SET Indicates the Local File Room Guid is used by the remote database. </summary>
        public bool RemoteLocalIsOwner { get; set; }

        /// <summary> GET/SET Indicates the Remote File Room Guid is used by the remote database. </summary>
        public bool RemoteRemoteIsOwner { get; set; }

        /// <summary> GET/SET Indicates a file room guid not associated with local/remote is used by the remote database. </summary>
        public bool RemoteOtherIsOwner { get; set; }

        /// <summary> GET/SET Indicates the remote record has an assigned-to location. </summary>
        public bool RemoteIsAssigned { get; set; }

        /// <summary> GET/SET The Remote CheckOutBy Guid. </summary>
        public StaffGuid RemoteCheckOutBy { get; set; }

        /// <summary> GET/SET The Remote AssignedTo Guid. </summary>
        public StaffGuid RemoteAssignedTo { get; set; }

        /// <summary> GET/SET The Remote ModifiedBy Guid. </summary>
        public StaffGuid RemoteModifiedBy { get; set; }

        /// <summary> GET/SET The Remote LastModifiedDate. </summary>
        public DateTime RemoteLastModifiedDate { get; set; }

        /// <summary> GET/SET The Remote Locked status. </summary>
        public bool RemoteIsLocked { get; set; }

        /// <summary> GET/SET The Remote Frozen status. </summary>
        public bool RemoteIsFrozen { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The ConflictDocResultInfo class constructor.
        /// </summary>
        /// <param name="localDataRow">
        /// The data row from the local workpaper info dataset.
        /// </param>
        /// <param name="remoteDataRow">
        /// The data row from the remote workpaper info dataset.
        /// </param>
        /// <param name="parameters">
        /// The parameters for the sync.
        /// </param>
        public ConflictDocResultInfo(System.Data.DataRow localDataRow, System.Data.DataRow remoteDataRow, Parameters parameters)
        {
            // Doc/File Info
            this.BinderGuid = parameters.BinderGuid;
            // The workpaper guid is taken from the local row only; the remote row is assumed to
            // describe the same document. A null "did" throws here.
            this.WorkpaperGuid = (WorkpaperGuid)(Guid)localDataRow["did"];
            this.LocalFileRoomGuid = parameters.LocalFileRoomGuid;
            this.LocalIndex = localDataRow.IsNull("indx") ? string.Empty : localDataRow["indx"].ToString();
            this.LocalName = localDataRow.IsNull("name") ? string.Empty : localDataRow["name"].ToString();
            // Only bit 0 of dbflag marks deletion; other bits are ignored. For example 0x03 gives
            // true and 0x02 gives false. A null dbflag throws, unlike the optional columns.
            this.LocalDeleted = ((int)localDataRow["dbflag"] & 0x01) == 1;
            // doctype must be a non-null short; a null value or another width fails the unboxing
            // cast.
            this.LocalWorkpaperType = (WorkpaperType)(short)localDataRow["doctype"];
            this.LocalFileExtension = localDataRow.IsNull("ee_fileext") ? string.Empty : localDataRow["ee_fileext"].ToString();
            // Null staff columns map to Guid.Empty, so an unset value and an empty guid look the
            // same from here on.
            this.LocalCheckOutBy = (StaffGuid)(localDataRow.IsNull("checkoutby") ? Guid.Empty : (Guid)localDataRow["checkoutby"]);
            this.LocalAssignedTo = (StaffGuid)(localDataRow.IsNull("assignto") ? Guid.Empty : (Guid)localDataRow["assignto"]);
            this.LocalModifiedBy = (StaffGuid)(localDataRow.IsNull("modifiedby") ? Guid.Empty : (Guid)localDataRow["modifiedby"]);
            // A null modified date becomes DateTime.MinValue, which compares older than any real
            // date.
            this.LocalLastModifiedDate = localDataRow.IsNull("dtmodified") ? DateTime.MinValue : (DateTime)localDataRow["dtmodified"];
            this.LocalIsLocked = localDataRow.IsNull("locked") ? false : (bool)localDataRow["locked"];
            this.LocalIsFrozen = localDataRow.IsNull("freeze") ? false : (bool)localDataRow["freeze"];

            this.RemoteFileRoomGuid = parameters.RemoteFileRoomGuid;
            this.RemoteIndex = remoteDataRow.IsNull("indx") ? string.Empty : remoteDataRow["indx"].ToString();
            this.RemoteName = remoteDataRow.IsNull("name") ? string.Empty : remoteDataRow["name"].ToString();
            this.RemoteDeleted = ((int)remoteDataRow["dbflag"] & 0x01) == 1;
            this.RemoteWorkpaperType = (WorkpaperType)(short)remoteDataRow["doctype"];
            this.RemoteFileExtension = remoteDataRow.IsNull("ee_fileext") ? string.Empty : remoteDataRow["ee_fileext"].ToString();
            this.RemoteCheckOutBy = (StaffGuid)(remoteDataRow.IsNull("checkoutby") ? Guid.Empty : (Guid)remoteDataRow["checkoutby"]);
            this.RemoteAssignedTo = (StaffGuid)(remoteDataRow.IsNull("assignto") ? Guid.Empty : (Guid)remoteDataRow["assignto"]);
            this.RemoteModifiedBy = (StaffGuid)(remoteDataRow.IsNull("modifiedby") ? Guid.Empty : (Guid)remoteDataRow["modifiedby"]);
            this.RemoteLastModifiedDate = remoteDataRow.IsNull("dtmodified") ? DateTime.MinValue : (DateTime)remoteDataRow["dtmodified"];
            this.RemoteIsLocked = remoteDataRow.IsNull("locked") ? false : (bool)remoteDataRow["locked"];
            this.RemoteIsFrozen = remoteDataRow.IsNull("freeze") ? false : (bool)remoteDataRow["freeze"];

            // Ownership
            Guid co = localDataRow.IsNull("checkoutlocation") ? Guid.Empty : (Guid)localDataRow["checkoutlocation"];
            Guid at = localDataRow.IsNull("assigntolocation") ? Guid.Empty : (Guid)localDataRow["assigntolocation"];
            // An empty checkout location equals LocalFileRoomGuid only if that guid is empty too,
            // so this is false for a null column unless the parameter is Guid.Empty.
            this.LocalLocalIsOwner = (co == this.LocalFileRoomGuid);

            // The remote room owns the local record through a checkout, or through an assignment
            // when the local room has no checkout. Both need RemoteIsLocalFileRoom; when it is
            // false this is always false.
            this.LocalRemoteIsOwner = (co == this.RemoteFileRoomGuid
                || (at == this.RemoteFileRoomGuid && !this.LocalLocalIsOwner))
                  && parameters.RemoteIsLocalFileRoom;
            // Exactly one of the three local owner flags is true.
            this.LocalOtherIsOwner = !this.LocalLocalIsOwner && !this.LocalRemoteIsOwner;
            // Like the ownership test, an assignment counts only when RemoteIsLocalFileRoom is
            // true.
            this.LocalIsAssigned = at != Guid.Empty && parameters.RemoteIsLocalFileRoom;

            Guid rco = remoteDataRow.IsNull("checkoutlocation") ? Guid.Empty : (Guid)remoteDataRow["checkoutlocation"];
            Guid rat = remoteDataRow.IsNull("assigntolocation") ? Guid.Empty : (Guid)remoteDataRow["assigntolocation"];
            // On the remote row, either a checkout or an assignment to the local room counts as
            // local ownership, with no RemoteIsLocalFileRoom condition.
            this.RemoteLocalIsOwner = rco == this.LocalFileRoomGuid || rat == this.LocalFileRoomGuid;
            // When RemoteIsLocalFileRoom is false, the remote room owns every remote record the
            // local room does not, so RemoteOtherIsOwner is false in that mode.
            this.RemoteRemoteIsOwner = rco == this.RemoteFileRoomGuid || (!this.RemoteLocalIsOwner && !parameters.RemoteIsLocalFileRoom);
            this.RemoteOtherIsOwner = !this.RemoteLocalIsOwner && !this.RemoteRemoteIsOwner;
            this.RemoteIsAssigned = rat != Guid.Empty && parameters.RemoteIsLocalFileRoom;

            // Runs after all flags are set, since the decision reads every ownership, assignment
            // and deletion flag.
            DetermineWinner(parameters);
        }

        #endregion

        /// <summary>
        /// Change the result code and auto decided flag based on the file's temporal values, for example: If the document is "checked out" on the local or remote, that database is set as the result and noted that the results were already determined.
        /// </summary>
        /// <param name="parameters">
        /// The synchronization parameters.
        /// </param>
        public void DetermineWinner(Parameters parameters)
        {
            // Every branch below sets Result; AutoDecided is only ever set to true, so a value
            // left from an earlier call survives a later call that falls to the last two branches.
            // Order matters: the first group is tested first, so both sides deleted gives 100 even
            // if one side is the owner.
            if (this.LocalRemoteIsOwner && this.RemoteRemoteIsOwner
               || this.LocalRemoteIsOwner && this.RemoteOtherIsOwner
               || this.LocalOtherIsOwner && this.RemoteOtherIsOwner && this.LocalIsAssigned
               || this.LocalOtherIsOwner && this.RemoteOtherIsOwner && this.RemoteIsAssigned
               || this.LocalDeleted && this.RemoteDeleted)
            {
                // 100 is the shared code for all the first-group cases: the remote side owns the
                // local record, both sides show another owner with an assignment, or both sides
                // are deleted.
                this.Result = 100;
                this.AutoDecided = true;
            }
            else if (this.LocalLocalIsOwner && this.RemoteOtherIsOwner && !this.RemoteIsAssigned)
            {
                // 1 is returned only when the local file room holds the local checkout and the
                // remote record has neither an owner among the two rooms nor an assignment.
                this.Result = 1;
                this.AutoDecided = true;
            }
            else if (this.LocalOtherIsOwner && !this.LocalIsAssigned && this.RemoteRemoteIsOwner)
            {
                // -1 is the opposite case: the remote record is owned by the remote room and the
                // local record has no known owner and no assignment.
                this.Result = -1;
                this.AutoDecided = true;
            }
            else if (parameters.IsExpressSync)
            {
                // Express sync leaves the conflict at 0 without marking it auto-decided.
                this.Result = 0;
            }
            else
            {
                // -100 is left for the user to resolve; AutoDecided is not set here.
                this.Result = -100;
            }
        }
    }
}
