/*
 * Holds one binder entry, either a tab or a document, as plain settable properties. The
 * constructor sets every string to empty, every flag to false and DocType to None, except
 * IsSelected, which starts true. BinderPortfolioEngine reads these entries from the binder data,
 * fills PdfFileName while packaging and copies most other fields into the portfolio index.
 */
using Galdalin.Engagement.DataAccess;
using System;
using System.Linq;

namespace DalnoNix
{
    /// <summary>
    /// A simple class used to represent a data element from a binder.
    /// </summary>
    public class BinderDoc
    {
        /// <summary>
        /// Constructor, sets default values for member variables of this object.
        /// </summary>
        public BinderDoc()
        {
            IsTab = false;
            // New entries count as selected until something clears the flag, so the portfolio
            // includes them by default.
            IsSelected = true;
            ID = string.Empty;
            Index = string.Empty;
            WpName = string.Empty;
            Ext = string.Empty;
            DocType = DBAccessMgr.WorkpaperType.None;
            IsLocked = false;
            IsFrozen = false;
            PreparedBy = string.Empty;
            ReviewedBy = string.Empty;
			Reviewed2ndBy = string.Empty;
            Reviewed3rdBy = string.Empty;
            Reviewed4thBy = string.Empty;
            FileModifiedDate = string.Empty;
            IsModifiedAfterReview = false;
            CurrentEditor = string.Empty;
			AssignedTo = string.Empty;
            TabGuid = string.Empty;
            PdfFileName = string.Empty;
        }
        /// <summary>
        /// Tabs and documents share this class; this flag is what splits them between the Tab and
        /// Doc elements of the index.
        /// </summary>
        public bool IsTab { get; set; }
        public bool IsSelected { get; set; }

        public string ID { get; set; }
        public string Index { get; set; }
        public string WpName { get; set; }
        public string Ext { get; set; }
        /// <summary>
        /// Written as the "parent" attribute of both Tab and Doc elements, which links an entry to
        /// its tab in the index.
        /// </summary>
        public string TabGuid { get; set; }
        /// <summary>
        /// Empty until BinderPortfolioEngine gives the entry a name in the Workpapers folder: the
        /// cleaned display name, plus ".pdf" unless the extension is copy-only.
        /// </summary>
        public string PdfFileName { get; set; }
        public DBAccessMgr.WorkpaperType DocType { get; set; }

        public bool IsLocked { get; set; }
        public bool IsFrozen { get; set; }
        public string PreparedBy { get; set; }
        public string ReviewedBy { get; set; }
        public string Reviewed2ndBy { get; set; }
        public string Reviewed3rdBy { get; set; }
        public string Reviewed4thBy { get; set; }
        /// <summary>
        /// Kept as a string and passed to the index unformatted, so its format is whatever the
        /// binder data supplies.
        /// </summary>
        public string FileModifiedDate { get; set; }
        public bool IsModifiedAfterReview { get; set; }
        public string CurrentEditor { get; set; }
        public string AssignedTo { get; set; }
    }
}
