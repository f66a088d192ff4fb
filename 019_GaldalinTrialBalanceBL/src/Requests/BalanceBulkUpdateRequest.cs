using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    /// <summary>
    /// Model for bulk updating TB_BIN_TABLE table
    /// </summary>
    public class BalanceBulkUpdateRequest
    {
        /// <summary>
        /// Enumerable of requests
        /// </summary>
        public List<BalanceUpdateRequest> Requests { get; set; }

        /// <summary>
        /// TB_HDR_TABLE int id
        /// </summary>
        public long TrialBalanceIntId { get; set; }

        /// <summary>
        /// TB_BIN_TABLE column id
        /// </summary>
        public short ColumnId { get; set; }

        /// <summary>
        /// The trial balance guid is derived rather than stored: every item in Requests is taken to
        /// belong to one trial balance, so only the first is read.
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid
        {
            get
            {
                // A null or empty Requests list yields a TrialBalanceGuid wrapping Guid.Empty
                // instead of throwing, so callers must treat that value as "no trial balance".
                if (Requests == null || !Requests.Any())
                    return new TrialBalanceGuid(System.Guid.Empty);

                // Items after the first are never checked against this guid.
                return Requests.First().TrialBalanceGuid;
            }
        }

        /// <summary>
        /// File Room guid - used to find proper connection string
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }

        /// <summary>
        /// Binder guid - used to find proper connection string
        /// </summary>
        public BinderGuid BinderGuid { get; set; }

        /// <summary>
        /// Workpaper guid - used to find proper connection string
        /// </summary>
        public WorkpaperGuid WorkpaperGuid { get; set; }
    }
}
