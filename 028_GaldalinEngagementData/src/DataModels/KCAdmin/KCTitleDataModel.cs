/*
 * Plain property container with no logic that flattens a versioned record and a second set of
 * title fields into one object.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.KCAdmin
{
    public class KCTitleDataModel
    {
        public Guid TitleVersionID { get; set; }
        public int TitleID { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public int Year { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// DateTime and Guid properties are non-nullable, so an unassigned date or user reads as
        /// its type's default instead of null.
        /// </summary>
        public DateTime DateApproved { get; set; }
        public DateTime MELRILIXReleaseDate { get; set; }
        public Guid ApprovedBy { get; set; }
        public DateTime DateReleasedToStaff { get; set; }
        public Guid ReleasedToStaffBy { get; set; }
        public string ItemXML { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime DateModified { get; set; }
        public Guid ModifiedBy { get; set; }
        public int MainTitleID { get; set; }
        public string TitleName { get; set; }
        public string TitleDescription { get; set; }
        public string TitleItemXML { get; set; }
        /// <summary>
        /// The _Title suffix keeps these audit columns distinct from the same-named version audit
        /// fields above.
        /// </summary>
        public DateTime DateCreated_Title { get; set; }
        public Guid CreatedBy_Title { get; set; }
        public DateTime DateChanged_Title { get; set; }
        public Guid ModifiedBy_Title { get; set; }
    }
}
