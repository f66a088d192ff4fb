/*
 * Holds the per-workpaper result of a sync comparison: its identity and type, whether it is
 * deleted, the winner value, which transfers are needed, and size and progress fields. One
 * constructor reads these values from a data row and narrows the transfer flags by workpaper type.
 * The other constructor copies an existing instance. IsConflict is worked out from whether a valid
 * conflict guid is present.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public class DocResultInfo
    {
        private WorkpaperGuid _workpaperGuid;
        private WorkpaperGuid _conflictWorkpaperGuid;
        private string _index;
        private string _name;
        private Galdalin.Engagement.BL.Entities.Enums.WorkpaperType _workpaperType;
        private string _fileExtension;
        private int _dbFlag;
        private bool _deleted;
        private int _winner;
        private bool _fileTransferNeeded;
        private bool _otherTransferNeeded;
        private bool _setLocalReadWrite;
        private bool _setRemoteReadWrite;
        private long _fileSize;
        private long _estimatedFileSize;
        private long _bytesTransferred;
        private System.DateTime _lastWriteTime;
        private bool _backupExists;

        public WorkpaperGuid WorkpaperGuid { get => _workpaperGuid; set => _workpaperGuid = value; }
        public WorkpaperGuid ConflictWorkpaperGuid { get => _conflictWorkpaperGuid; set => _conflictWorkpaperGuid = value; }
        public string Index { get => _index; set => _index = value; }
        public string Name { get => _name; set => _name = value; }
        public Galdalin.Engagement.BL.Entities.Enums.WorkpaperType WorkpaperType { get => _workpaperType; set => _workpaperType = value; }
        public string FileExtension { get => _fileExtension; set => _fileExtension = value; }
        public int DbFlag { get => _dbFlag; set => _dbFlag = value; }
        public bool Deleted { get => _deleted; set => _deleted = value; }
        public int Winner { get => _winner; set => _winner = value; }
        public bool FileTransferNeeded { get => _fileTransferNeeded; set => _fileTransferNeeded = value; }
        public bool OtherTransferNeeded { get => _otherTransferNeeded; set => _otherTransferNeeded = value; }
        public bool SetLocalReadWrite { get => _setLocalReadWrite; set => _setLocalReadWrite = value; }
        public bool SetRemoteReadWrite { get => _setRemoteReadWrite; set => _setRemoteReadWrite = value; }

        /// <summary>
        /// True only when a conflict guid is set and reports itself valid; a null guid counts as no
        /// conflict instead of throwing.
        /// </summary>
        public bool IsConflict { get => ConflictWorkpaperGuid != null && ConflictWorkpaperGuid.IsValid; }

        /// <summary>
        /// Copies the identity, type, winner and transfer fields, but not FileSize,
        /// EstimatedFileSize, BytesTransferred, LastWriteTime or BackupExists, which keep their
        /// defaults in the copy.
        /// </summary>
        public DocResultInfo(DocResultInfo docResultInfo)
        {
            WorkpaperGuid = docResultInfo.WorkpaperGuid;
            ConflictWorkpaperGuid = docResultInfo.ConflictWorkpaperGuid;
            Index = docResultInfo.Index;
            Name = docResultInfo.Name;
            WorkpaperType = docResultInfo.WorkpaperType;
            FileExtension = docResultInfo.FileExtension;
            DbFlag = docResultInfo.DbFlag;
            Deleted = docResultInfo.Deleted;
            Winner = docResultInfo.Winner;
            FileTransferNeeded = docResultInfo.FileTransferNeeded;
            OtherTransferNeeded = docResultInfo.OtherTransferNeeded;
            SetLocalReadWrite = docResultInfo.SetLocalReadWrite;
            SetRemoteReadWrite = docResultInfo.SetRemoteReadWrite;
        }

        /// <summary>
        /// The row must supply did, indx, name, docType, ee_fileext and dbflag columns, with did a
        /// Guid, docType a short and dbflag an int, or the unboxing casts throw.
        /// </summary>
        public DocResultInfo(System.Data.DataRow docRow, WorkpaperGuid conflictWorkpaperGuid, int winner, bool fileTransferNeeded, bool otherTransferNeeded)
        {
            WorkpaperGuid = (WorkpaperGuid)((System.Guid)docRow["did"]);
            ConflictWorkpaperGuid = conflictWorkpaperGuid;
            Index = docRow["indx"].ToString();
            Name = docRow["name"].ToString();
            // The boxed value is unboxed to short first, because unboxing needs the exact stored
            // type before the conversion to the enum.
            WorkpaperType = (Galdalin.Engagement.BL.Entities.Enums.WorkpaperType)(short)docRow["docType"];
            FileExtension = docRow["ee_fileext"].ToString();
            DbFlag = (int)docRow["dbflag"];
            // Bit 0 of dbflag marks deletion: a dbflag of 5 (binary 101) gives Deleted true, and a
            // dbflag of 4 gives false.
            Deleted = ((DbFlag & 1) == 1);
            Winner = winner;
            // A requested file transfer is kept only when the type is neither Manual nor
            // PlaceHolder, so a Manual workpaper ends with false even if the caller passed true.
            FileTransferNeeded = ((fileTransferNeeded) && (WorkpaperType != Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.Manual) && (WorkpaperType != Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.PlaceHolder));
            // The other transfer applies only to trial balance types and KnowledgeCoach; for any
            // other type the caller's true is dropped.
            OtherTransferNeeded = ((otherTransferNeeded) && (Galdalin.Engagement.BL.Entities.Helpers.WorkpaperTypeHelper.IsTrialBalance(WorkpaperType) || (WorkpaperType == Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.KnowledgeCoach)));
        }

        // Additional public only properties
        public System.Int64 FileSize { get => _fileSize; set => _fileSize = value; }
        public System.Int64 EstimatedFileSize { get => _estimatedFileSize; set => _estimatedFileSize = value; }
        public System.Int64 BytesTransferred { get => _bytesTransferred; set => _bytesTransferred = value; }
        public System.DateTime LastWriteTime { get => _lastWriteTime; set => _lastWriteTime = value; }
        public bool BackupExists { get => _backupExists; set => _backupExists = value; }
    }
}
