/*
 * Carries two Guid values plus a nullable date and a nullable flag. Each property passes straight
 * through to its private field.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BinderDeletedDataModel
    {
        /// <summary>
        /// The private field and the public property differ only by letter case.
        /// </summary>
        private Guid BID;
        public Guid bid
        {
            get { return BID; }
            set { BID = value; }
        }

        private Guid lfrGUID;

        public Guid lfrguid
        {
            get { return lfrGUID; }
            set { lfrGUID = value; }
        }

        /// <summary>
        /// Being nullable, null here means no value was given, which stays distinct from
        /// DateTime.MinValue or false.
        /// </summary>
        private DateTime? lastChangedDate;

        public DateTime? lastchangeddate
        {
            get { return lastChangedDate; }
            set { lastChangedDate = value; }
        }
        private Boolean? deleteFlag;
        public Boolean? deletedflag
        {
            get { return deleteFlag; }
            set { deleteFlag = value; }
        }
        
    }
}
