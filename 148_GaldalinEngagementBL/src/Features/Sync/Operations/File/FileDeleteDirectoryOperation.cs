using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    /// <summary>
    /// Directory delete
    /// </summary>
    internal class FileDeleteDirectoryOperation : OperationBase
    {
        private string directory;
        /// <summary>
        /// Defaults to false, so a directory is deleted non-recursively unless the caller sets
        /// this.
        /// </summary>
        private bool recursive;

        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The access layer dispatches on this value, so it must stay unique to this class.
            get { return OperationType.FileDeleteDirectory; }
        }

        #endregion

        /// <summary>
        /// Directory to delete
        /// </summary>
        public string Directory
        {
            get { return this.directory; }
            set { this.directory = value; }
        }

        /// <summary>
        /// Recursive.
        /// </summary>
        public bool Recursive
        {
            get { return this.recursive; }
            set { this.recursive = value; } 
        }

    } 

    
}
