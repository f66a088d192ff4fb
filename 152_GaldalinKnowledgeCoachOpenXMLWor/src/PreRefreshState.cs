/*
 * Keeps a set of flags and identifiers about row changes and the last selection as plain
 * read/write properties. The constructor calls Reset, so a new instance and a reset one start from
 * the same defaults. LogState writes the values to the trace output one line each.
 * LastSelectedContentControlID and LastSelectedBookmarkID are not set by Reset or written by
 * LogState. So they start as null and keep any assigned value across a Reset.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;


namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// This class is used to capture and document the state
    /// of the document prior to a refresh
    /// </summary>
    public class PreRefreshState
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public PreRefreshState()
        {
            // After this call every bool is false except PrerefreshSelectionRequired, and the
            // strings Reset covers are empty.
            Reset();
        }

        /// <summary>
        /// Resets the pre-refresh state
        /// </summary>
        /// <returns>None</returns>
        public void Reset()
        {
            IsRowInserted = false;
            IsRowDeleted = false;
            IsRowUpdated = false;
            IsRowInsertedAbove = false;
            IsRefreshing = false;
            // Strings are set to empty rather than null, so LogState's concatenation and string
            // comparisons see empty text.
            LastInsertedRow = string.Empty;
            LastSelectedTableBookMarkId = string.Empty;
            LastSelectedFlotieItem = FlotieItemType.None;
            LastSelectedTableID = string.Empty;
            // This is the only flag Reset sets to true.
            PrerefreshSelectionRequired = true;
            LastSelectedRowID = string.Empty;
            LastUpdatedRowID = string.Empty;
        }

        /// <summary>
        /// Log the state information
        /// </summary>
        /// <returns>None</returns>
        public void LogState()
        {
            // A failure while tracing is itself traced and swallowed, so logging does not throw to
            // the caller.
            try
            {
                GaldalinTrace.WriteLine(" ==========================================================");
                GaldalinTrace.WriteLine("");
                GaldalinTrace.WriteLine("    IsRowInserted                   " + IsRowInserted.ToString());
                GaldalinTrace.WriteLine("    IsRowDeleted                    " + IsRowDeleted.ToString());
                GaldalinTrace.WriteLine("    IsRowUpdated                    " + IsRowUpdated.ToString());
                GaldalinTrace.WriteLine("    IsRowInsertedAbove              " + IsRowInsertedAbove.ToString());
                GaldalinTrace.WriteLine("    IsRefreshing                    " + IsRefreshing.ToString());
                GaldalinTrace.WriteLine("    LastInsertedRow                 " + LastInsertedRow);
                GaldalinTrace.WriteLine("    LastSelectedTableBookMarkId     " + LastSelectedTableBookMarkId);
                GaldalinTrace.WriteLine("    LastSelectedFlotieItem          " + LastSelectedFlotieItem.ToString());
                GaldalinTrace.WriteLine("    LastSelectedFlotieItem          " + LastSelectedFlotieItem.ToString());
                GaldalinTrace.WriteLine("    LastSelectedTableID             " + LastSelectedTableID);
                GaldalinTrace.WriteLine("    PrerefreshSelectionRequired     " + PrerefreshSelectionRequired.ToString());
                GaldalinTrace.WriteLine("    LastSelectedRowID               " + LastSelectedRowID);
                GaldalinTrace.WriteLine("    LastUpdatedRowID               " + LastUpdatedRowID);
                GaldalinTrace.WriteLine("");
                GaldalinTrace.WriteLine(" ==========================================================");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// These properties have no validation or change notification, and callers may set them in
        /// any order.
        /// </summary>
        public bool IsRefreshing { get; set; }
        public bool IsRowInserted { get; set; }
        public bool IsRowDeleted { get; set; }
        public bool IsRowInsertedAbove { get; set; }
        public bool IsRowUpdated { get; set; }
        public string LastInsertedRow { get; set; }
        /// <summary>
        /// Neither this property nor the next is touched by Reset, so each is null until assigned.
        /// </summary>
        public string LastSelectedContentControlID { get; set; }
        public string LastSelectedBookmarkID { get; set; }
        public string LastSelectedTableBookMarkId { get; set; }
        public string LastSelectedTableID { get; set; }
        public FlotieItemType LastSelectedFlotieItem { get; set; }
        public bool PrerefreshSelectionRequired { get; set; }
        public string LastSelectedRowID { get; set; }
        public string LastUpdatedRowID { get; set; }
    }
}
