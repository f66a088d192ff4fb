using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    /// <summary>
    /// File delete
    /// </summary>
    internal class FileDeleteOperation : OperationBase
    {
        /// <summary>
        /// Only the name is held here; resolving it to a full path is left to whatever executes the
        /// operation.
        /// </summary>
        private string file;

        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The access layer dispatches on this value, so it must stay unique to this class.
            get { return OperationType.FileDelete; }
        }

        #endregion

        /// <summary>
        /// Unqualified File Name
        /// </summary>
        public string File
        {
            get { return this.file; }
            set { this.file = value; }
        }

    } 

    
}
