/*
 * Holds one note's values as plain get/set properties, each backed by its own field, with no
 * checks or change notification; ToString returns Subject, so anything that shows the object by
 * its string shows the subject.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.UI.BinderContentView
{
    public class NotesContentViewModel
    {
        /// <summary>
        /// Each field backs one property: parId backs ParentID, ntId backs TypeId, reps backs
        /// Replies, crUser and crDate back CreatedBy and CreatedDate, and clUser and clDate back
        /// ClearedBy and ClearedDate.
        /// </summary>
        private int id;
        private int parId;
        private int ntId;
        private WorkpaperNoteGuid guid;
        private string subject;
        /// <summary>
        /// Replies and both dates are nullable, so they stay null until assigned and are distinct
        /// from 0 or DateTime.MinValue.
        /// </summary>
        private int? reps;
        private string crUser;
        private DateTime? crDate;
        private string clUser;
        private DateTime? clDate;
        private string to;

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// ParentID, like ID and TypeId, is a plain int, so an unset value reads as 0 rather than
        /// null.
        /// </summary>
        public int ParentID
        {
            get
            {
                return this.parId;
            }
            set
            {
                this.parId = value;
            }
        }

        public int TypeId
        {
            get
            {
                return this.ntId;
            }
            set
            {
                this.ntId = value;
            }
        }

        public WorkpaperNoteGuid NoteGuid
        {
            get
            {
                return guid;
            }
            set
            {
                this.guid = value;
            }
        }

        public string Subject
        {
            get
            {
                return this.subject;
            }
            set
            {
                this.subject = value;
            }
        }

        public int? Replies
        {
            get
            {
                return this.reps;
            }
            set
            {
                this.reps = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return this.crUser;
            }
            set
            {
                this.crUser = value;
            }
        }

        public DateTime? CreatedDate
        {
            get
            {
                return this.crDate;
            }
            set
            {
                this.crDate = value;
            }
        }

        /// <summary>
        /// ClearedBy and ClearedDate are set independently, and nothing ties one being null to the
        /// other.
        /// </summary>
        public string ClearedBy
        {
            get
            {
                return this.clUser;
            }
            set
            {
                this.clUser = value;
            }
        }

        public DateTime? ClearedDate
        {
            get
            {
                return this.clDate;
            }
            set
            {
                this.clDate = value;
            }
        }

        public string To
        {
            get
            {
                return this.to;
            }
            set
            {
                this.to = value;
            }
        }

        /// <summary>
        /// Returns null when Subject is null, with no fallback text.
        /// </summary>
        public override string ToString()
        {
            return Subject;
        }
    }
}
