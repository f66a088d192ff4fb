using System;

namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    /// <summary>
    /// Class for email data
    /// </summary>
    internal class EmailData
    {
        /// <summary>
        /// This value is the lookup key that SendEmailOnBatchCompletion and UpdateBatch use.
        /// </summary>
        public Guid FileGuid { get; set; }
        public string FileName { get; set; }
        public Guid FolderGuid { get; set; }
        public string FolderPath { get; set; }

        //mailing related file file properties
        public long PortalIntID { get; set; }
        public long FirmIntID { get; set; }
        public string UserID { get; set; }
        
        /// <summary>
        /// This stays false until a successful upload is reported for the file.
        /// </summary>
        public bool UploadCompleted { get; set; }        
    }
}
