/*
 * Holds a plain mutable record of three Guid values and a start time. Each property returns or
 * stores its private field unchanged, with no validation, events or shared state.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BinderCreationWrkDataModel
    {
        /// <summary>
        /// Fields left unassigned keep Guid.Empty, so a new instance carries no identifiers until
        /// they are set.
        /// </summary>
        private Guid binGuid;

        public Guid BinGuid
        {
            get
            {
                return binGuid;
            }
            set
            {
                binGuid = value;
            }
        }

        private Guid bid;

        public Guid Bid
        {
            get
            {
                return bid;
            }
            set
            {
                bid = value;
            }
        }

        private Guid lfrGuid;

        public Guid LfrGuid
        {
            get
            {
                return lfrGuid;
            }
            set
            {
                lfrGuid = value;
            }
        }

        /// <summary>
        /// Unset, this reads as DateTime.MinValue, and no DateTimeKind is imposed.
        /// </summary>
        private DateTime binderCreationStartTime;

        public DateTime BinderCreationStartTime
        {
            get
            {
                return binderCreationStartTime;
            }
            set
            {
                binderCreationStartTime = value;
            }
        }

    }

}
