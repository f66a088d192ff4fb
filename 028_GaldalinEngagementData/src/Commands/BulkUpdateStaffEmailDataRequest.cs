/*
 * Holds both the input and the output of one bulk work e-mail fill. The caller sets LastChangedBy,
 * adds rows to Requests and may attach Progress. BulkUpdateStaffEmailDataRequestHandler then
 * writes UpdatedCount and FailedRowNumbers back onto the same object. The constructor starts both
 * lists empty, so a fresh request never has null there. Progress stays null unless set, and the
 * handler only calls it through null-conditional calls.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Commands
{
    /// <summary>
    /// Request object to fill in missing staff work e-mail addresses in bulk.
    /// </summary>
    public class BulkUpdateStaffEmailDataRequest
    {
        /// <summary>
        /// Written as lastchangedby on every staff row that the handler's UPDATE changes.
        /// </summary>
        private Guid _lastChangedBy;
        /// <summary>
        /// Each element becomes one #staff_to_update row, read through its StaffGuid, Email and
        /// RowNumber members in that order.
        /// </summary>
        private List<BulkUpdateStaffEmailData> _requests;
        /// <summary>
        /// Optional sink for the handler's progress text; when it is null, nothing is reported.
        /// </summary>
        private IProgress<string> _progress;
        /// <summary>
        /// Filled from the UPDATE's affected-row count, so it counts only staff whose work e-mail
        /// was null or blank, not every input row.
        /// </summary>
        private int _updatedCount;
        /// <summary>
        /// After a run, holds the RowNumber values of input rows that left no change: the staff
        /// member already had a work e-mail, or the GUID matched no staff row.
        /// </summary>
        private List<int> _failedRowNumbers;

        /// <summary>
        /// Gets or sets LastChangedBy.
        /// </summary>
        public Guid LastChangedBy
        {
            get
            {
                try
                {
                    return _lastChangedBy;
                }
                catch
                {
                    throw;
                }
            }

            set
            {
                try
                {
                    _lastChangedBy = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets Requests.
        /// </summary>
        public List<BulkUpdateStaffEmailData> Requests
        {
            get
            {
                try
                {
                    return _requests;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _requests = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        public IProgress<string> Progress
        {
            get
            {
                try
                {
                    return _progress;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _progress = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        public int UpdatedCount
        {
            get
            {
                try
                {
                    return _updatedCount;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _updatedCount = value;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// The handler assigns a new list here instead of adding to the existing one, so any values
        /// placed here beforehand are replaced.
        /// </summary>
        public List<int> FailedRowNumbers
        {
            get
            {
                try
                {
                    return _failedRowNumbers;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    _failedRowNumbers = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkUpdateStaffEmailDataRequest" /> class.
        /// </summary>
        public BulkUpdateStaffEmailDataRequest()
        {
            // Empty rather than null lists let an untouched request bulk-copy zero rows and let
            // readers check FailedRowNumbers without a null test.
            try
            {
                _requests = new List<BulkUpdateStaffEmailData>();
                _failedRowNumbers = new List<int>();
            }
            catch
            {
                throw;
            }
        }
    }
}
