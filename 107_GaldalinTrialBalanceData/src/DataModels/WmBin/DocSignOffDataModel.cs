/*
 * Holds one sign-off record for a document as eight private fields, each exposed by a public
 * property that stores and returns its field unchanged. Setters appear before getters, but the
 * behaviour is the same plain pass-through. Nothing validates values or records changes, so
 * lastchangeddate moves only when a caller assigns it.
 */
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
#region DocSignOffDataModel
    public class DocSignOffDataModel
    {
#region variables
        private System.Guid bid;
        private System.Guid LFRGuid;
        private System.Guid Did;
        private short signOffType;
        private System.Guid signOffBy;
        /// <summary>
        /// A non-nullable DateTime, so an unset sign-off date reads as DateTime.MinValue, unlike
        /// lastChangedDate, which reads as null.
        /// </summary>
        private System.DateTime signOffDate;
        /// <summary>
        /// Backs the disabled property; the bool passes through unchanged in both directions, with
        /// no inversion.
        /// </summary>
        private bool isSignedOff;
        private System.Nullable<System.DateTime> lastChangedDate;
#endregion

#region propertys

        public System.Guid BusinessId
        {
            set
            {
                this.bid = value;
            }
            get
            {
                return this.bid;
            }
        }

        public System.Guid LfrGuid
        {
            set
            {
                this.LFRGuid = value;
            }
            get
            {
                return this.LFRGuid;
            }
        }

        public System.Guid DocumentId
        {
            set
            {
                this.Did = value;
            }
            get
            {
                return this.Did;
            }
        }
        /// <summary>
        /// Stored as given with no range check, so any short value, including negatives, is
        /// accepted.
        /// </summary>
        public short signofftypeid
        {
            set
            {
                this.signOffType = value;
            }
            get
            {
                return this.signOffType;
            }
        }
        public System.Guid signoffby
        {
            set
            {
                this.signOffBy = value;
            }
            get
            {
                return this.signOffBy;
            }
        }
        public System.DateTime dtsignoff
        {
            set
            {
                this.signOffDate = value;
            }
            get
            {
                return this.signOffDate;
            }
        }
        /// <summary>
        /// The getter returns isSignedOff as it is, so a true written here comes back as true from
        /// this property.
        /// </summary>
        public bool disabled
        {
            set
            {
                this.isSignedOff = value;
            }
            get
            {
                return this.isSignedOff;
            }
        }
        public System.Nullable<System.DateTime> lastchangeddate
        {
            set
            {
                this.lastChangedDate = value;
            }
            get
            {
                return this.lastChangedDate;
            }
        }

#endregion
    }
#endregion
}
