namespace Melrilix.Portal.UI.SDKCore.Common
{
    using System;

    /// <summary>
    /// Outlook File class
    /// </summary>
    public class OutlookFile
    {
        /// <summary>
        /// Index of the file in the list
        /// </summary>
        public int Index
        {
            // Position in the caller's list, kept so results can be matched back to the original
            // order.
            get;
            set;
        }

        /// <summary>
        /// File location path
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Is file uploaded or not
        /// </summary>
        public bool Uploaded
        {
            // Set once the file has gone to the portal; HyperLink only has meaning when this is
            // true.
            get;
            set;
        }

        /// <summary>
        /// Uploaded file hyperlink
        /// </summary>
        public string HyperLink
        {
            get;
            set;
        }

        /// <summary>
        /// File Name
        /// </summary>
        public string FileName
        {
            get;
            set;
        }
    }
}
