/*
 * Carries the inputs for deleting a trial balance: a local flag, a database name, and the GUIDs of
 * a file room, a binder, a workpaper and a second "conflict" workpaper. It is a plain property bag
 * with a fixed Type value. Nothing here loads, checks or links these values. The code that
 * receives the operation decides how they are used.
 */
using Galdalin.Engagement.Infrastructure.Data;
using System;
using Galdalin.Engagement.Infrastructure.Database;
using Galdalin.Engagement.Infrastructure.Database.Validation;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Validation;
using Galdalin.Engagement.Data.Features.FileRoom;
using Galdalin.CommonLibrary.Database;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database
{
    internal class DatabaseDeleteTrialBalanceOperation : OperationBase
    {
        #region Constructors

        public DatabaseDeleteTrialBalanceOperation()
        {

        }

        #endregion

        #region Public Properties

        public override OperationType Type
        {
            // The value is fixed per class, so a consumer can switch on it and then safely cast to
            // this type.
            get { return OperationType.DatabaseDeleteTrialBalance; }
        }

        public bool Local
        {
            get { return _local; }
            set { _local = value; }
        }

        /// <summary>
        /// There is no check on the value, so it stays null until it is assigned and can hold any
        /// string, including an empty one.
        /// </summary>
        public string BinDatabaseName
        {
            get { return _binDatabaseName; }
            set { _binDatabaseName = value; }
        }

        public FileRoomGuid FileRoomGuid
        {
            get { return _fileRoomGuid; }
            set { _fileRoomGuid = value; }
        }

        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public WorkpaperGuid WorkpaperGuid
        {
            get { return _workpaperGuid; }
            set { _workpaperGuid = value; }
        }

        /// <summary>
        /// This is of the same GUID type as WorkpaperGuid and is stored separately. This class does
        /// not require it to differ from WorkpaperGuid or to be set at all.
        /// </summary>
        public WorkpaperGuid ConflictWorkpaperGuid
        {
            get { return _conflictWorkpaperGuid; }
            set { _conflictWorkpaperGuid = value; }
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// Defaults to false, and the GUID fields below keep their default values until their
        /// setters run.
        /// </summary>
        private bool _local;
        private string _binDatabaseName;
        private FileRoomGuid _fileRoomGuid;
        private BinderGuid _binderGuid;
        private WorkpaperGuid _workpaperGuid;
        private WorkpaperGuid _conflictWorkpaperGuid;

        #endregion
    }
}
