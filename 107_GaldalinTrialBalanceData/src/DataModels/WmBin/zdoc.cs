/*
 * Holds the identifiers and flags for one document record: three Guids plus a short value and two
 * booleans, each exposed through a property that passes straight through to its backing field
 * without validation.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class zDoc
    {
        #region Private variables

        private Guid batchId;
        private Guid lfrGuid;
        private Guid documentId;
        /// <summary>
        /// winnerValue is a short, so it holds -32768 to 32767; a caller casting a larger int, such
        /// as (short)40000 in an unchecked context, would store -25536.
        /// </summary>
        private short winnerValue;
        /// <summary>
        /// checkedIn and checkedOut are separate fields with no link between them, so both can be
        /// true or both false at once; both read false until set.
        /// </summary>
        private bool checkedIn;
        private bool checkedOut;
        #endregion
        #region Public properties
        public  Guid BatchId
        {
            get
            {
                return batchId;
            }
            set
            {
                {
                    batchId = value;
                }
            }
        }
        public  Guid LfrGuid
        {
            get
            {
                return lfrGuid;
            }
            set
            {
                {
                    lfrGuid = value;
                }
            }
        }
        public  Guid DocumentId
        {
            get
            {
                return documentId;
            }
            set
            {
                {
                    documentId = value;
                }
            }
        }
        public  short winner
        {
            get
            {
                return winnerValue;
            }
            set
            {
                {
                    winnerValue = value;
                }
            }
        }
        public  bool checkin
        {
            get
            {
                return checkedIn;
            }
            set
            {
                {
                    checkedIn = value;
                }
            }
        }
        public  bool checkout
        {
            get
            {
                return checkedOut;
            }
            set
            {
                {
                    checkedOut = value;
                }
            }
        }
        #endregion

    }
}
