using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    /// <summary>
    /// File Get Size
    /// </summary>
    internal class FileGetSizeOperation : OperationBase
    {
        /// <summary>
        /// The operation only carries the name; whatever executes it is expected to report the size
        /// through ResultCallBack.
        /// </summary>
        private string file;
        private Action<long> resultCallBack;

        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The access layer dispatches on this value, so it must stay unique to this class.
            get { return OperationType.FileGetSize; }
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

        /// <summary>
        /// Return the file size.
        /// </summary>
        public Action<long> ResultCallBack
        {
            get { return this.resultCallBack; }
            set { this.resultCallBack = value; }
        }

    } 

    
}
