/*
 * A mutable data holder for one document note record: sixteen private fields, each exposed through
 * a public get/set property that reads and writes that field directly, with no validation,
 * defaulting or change tracking. Property names often differ from their backing field names, so
 * anyone renaming or remapping must follow the getter and setter bodies rather than the names. The
 * Guid, short and DateTime fields start at Guid.Empty, 0 and DateTime.MinValue until assigned,
 * while the Nullable and string fields start as null.
 */
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
#region DocNote
    public class DocNote
    {
#region variable declaration
        /// <summary>
        /// Backs the docnoteguid property rather than a property of a matching name.
        /// </summary>
        private System.Guid governingSubplanElementGuid;
        private System.Guid binderElementBid;
        private System.Guid locationTbOrUdfGuid;
        /// <summary>
        /// Backs DocumentId.
        /// </summary>
        private System.Guid relatedEvidenceDid;
        /// <summary>
        /// Backs response; being a plain Guid it can never be null, so a note with no response
        /// reads as Guid.Empty unless a caller assigns something else.
        /// </summary>
        private System.Guid responseDocNoteGuid;
        private short typeId;
        private string subjectText;
        private string noteText;
        /// <summary>
        /// A non-nullable DateTime, so an unassigned creation time reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private System.DateTime createdOn;
        private System.Guid createdBy;
        /// <summary>
        /// Nullable, so "not cleared" can be null here, while clearedBy below is a plain Guid that
        /// stays Guid.Empty; nothing in the class keeps the two consistent.
        /// </summary>
        private System.Nullable<System.DateTime> dateCleared;
        private System.Guid clearedBy;
        /// <summary>
        /// Nullable double, so a missing version is null rather than 0.
        /// </summary>
        private System.Nullable<double> versionNumber;
        private short dbFlag;
        /// <summary>
        /// Separate storage from locationTbOrUdfGuid: this one is nullable and is exposed as
        /// location, the other as LfrGuid.
        /// </summary>
        private System.Nullable<System.Guid> locationGuid;
        private System.Nullable<System.DateTime> lastChangedDate;
#endregion

#region propertys
        /// <summary>
        /// Reads and writes governingSubplanElementGuid directly; assigning here changes nothing
        /// else in the object.
        /// </summary>
        public System.Guid docnoteguid
        {
            get
            {
                return this.governingSubplanElementGuid;
            }
            set
            {
                this.governingSubplanElementGuid = value;
            }
        }
        public System.Guid BusinessId
        {
            get
            {
                return this.binderElementBid;
            }
            set
            {
                this.binderElementBid = value;
            }
        }

        /// <summary>
        /// Backed by locationTbOrUdfGuid; setting it leaves the location property untouched, since
        /// the two use different fields.
        /// </summary>
        public System.Guid LfrGuid
        {
            get
            {
                return this.locationTbOrUdfGuid;
            }
            set
            {
                this.locationTbOrUdfGuid = value;
            }
        }
        public System.Guid DocumentId
        {
            get
            {
                return this.relatedEvidenceDid;
            }
            set
            {
                this.relatedEvidenceDid = value;
            }
        }
        public System.Guid response
        {
            get
            {
                return this.responseDocNoteGuid;
            }
            set
            {
                this.responseDocNoteGuid = value;
            }
        }
        public short docnotetypeid
        {
            get
            {
                return this.typeId;
            }
            set
            {
                this.typeId = value;
            }
        }
        public string subject
        {
            get
            {
                return this.subjectText;
            }
            set
            {
                this.subjectText = value;
            }
        }
        public string note
        {
            get
            {
                return this.noteText;
            }
            set
            {
                this.noteText = value;
            }
        }
        public System.DateTime dtcreated
        {
            get
            {
                return this.createdOn;
            }
            set
            {
                this.createdOn = value;
            }
        }
        public System.Guid createdby
        {
            get
            {
                return this.createdBy;
            }
            set
            {
                this.createdBy = value;
            }
        }
        /// <summary>
        /// Any pairing with clearedby is up to the caller: setting dtcleared to null does not reset
        /// clearedby, and setting clearedby does not fill in a date.
        /// </summary>
        public System.Nullable<System.DateTime> dtcleared
        {
            get
            {
                return this.dateCleared;
            }
            set
            {
                this.dateCleared = value;
            }
        }
        public System.Guid clearedby
        {
            get
            {
                return this.clearedBy;
            }
            set
            {
                this.clearedBy = value;
            }
        }
        public System.Nullable<double> version
        {
            get
            {
                return this.versionNumber;
            }
            set
            {
                this.versionNumber = value;
            }
        }
        public short dbflag
        {
            get
            {
                return this.dbFlag;
            }
            set
            {
                this.dbFlag = value;
            }
        }
        public System.Nullable<System.Guid> location
        {
            get
            {
                return this.locationGuid;
            }
            set
            {
                this.locationGuid = value;
            }
        }
        /// <summary>
        /// Nothing in the class updates this value when other properties change; it only holds what
        /// a caller assigns.
        /// </summary>
        public System.Nullable<System.DateTime> lastchangeddate
        {
            get
            {
                return this.lastChangedDate;
            }
            set
            {
                this.lastChangedDate = value;
            }
        }

#endregion
    }
#endregion
}
