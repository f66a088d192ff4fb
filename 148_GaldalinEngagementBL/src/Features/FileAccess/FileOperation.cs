/*
 * Numeric codes that name synchronous file and directory operations; every member has an explicit
 * value, so the numbers stay fixed whatever order the lines are in.
 */
namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public enum FileOperation
    {
        /// <summary>
        /// Zero, the enum's default, means no operation.
        /// </summary>
        SyncFileOperationTypeNone = 0,
        /// <summary>
        /// Directory operations take 1 through 10, in alphabetical order of their suffixes.
        /// </summary>
        SyncFileOperationTypeDirectoryCopy = 1,
        SyncFileOperationTypeDirectoryCreate = 2,
        SyncFileOperationTypeDirectoryDelete = 3,
        SyncFileOperationTypeDirectoryGetSize = 4,
        SyncFileOperationTypeDirectoryIsEmpty = 5,
        SyncFileOperationTypeDirectoryIsExists = 6,
        SyncFileOperationTypeDirectoryIsWritable = 7,
        SyncFileOperationTypeDirectoryList = 8,
        SyncFileOperationTypeDirectoryMove = 9,
        SyncFileOperationTypeDirectoryRename = 10,
        /// <summary>
        /// File operations take 11 through 30; several are move variants with conditions such as
        /// IfExist or IfStartsWith.
        /// </summary>
        SyncFileOperationTypeFileAppend = 11,
        SyncFileOperationTypeFileCopy = 12,
        SyncFileOperationTypeFileDelete = 13,
        SyncFileOperationTypeFileExtract = 14,
        SyncFileOperationTypeFileGetSize = 15,
        SyncFileOperationTypeFileGetWriteTime = 16,
        SyncFileOperationTypeFileIsExists = 17,
        SyncFileOperationTypeFileMove = 18,
        SyncFileOperationTypeFileMoveIfExist = 19,
        SyncFileOperationTypeFileMoveIfStartsWith = 20,
        SyncFileOperationTypeFileMoveAllInFolder = 21,
        SyncFileOperationTypeFileMoveAllInFolderIfExist = 22,
        SyncFileOperationTypeFileRename = 23,
        SyncFileOperationTypeFileSetAttribute = 24,
        SyncFileOperationTypeFileTestExclusiveAccess = 25,
        SyncFileOperationTypeFileTestExtract = 26,
        /// <summary>
        /// Read and write transfers have separate codes, 27 and 28.
        /// </summary>
        SyncFileOperationTypeFileTransferRead = 27,
        SyncFileOperationTypeFileTransferWrite = 28,
        SyncFileOperationTypeFileZip = 29,
        /// <summary>
        /// A new member needs an unused number; 31 below is the next one after this.
        /// </summary>
        SyncFileOperationTypeFileZipQueueTransferAndTestExtract = 30,
        /// <summary>
        /// A request to Move an encrypted file containing data downloading from Knowledge Coach.
        /// </summary>
        SyncFileOperationTypeFileTransferQueueExtractAndDeleteAndMove = 31,
    }
}
