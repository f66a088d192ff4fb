/*
 * Holds one binder's identity, display name parts, client details and sync/status text for the
 * import view. Identity rests only on BinderGuid: Equals and GetHashCode both use it, so two
 * instances with the same guid match in sets and lookups even when every other property differs.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
	public class BinderViewModel
    {
        public BinderGuid BinderGuid { get; set; }
        public string Name { get; set; }
        public string Index { get; set; }
        public string FullName
        {
            get
            {
                // For example, Index "A1" and Name "Cash" give "A1 - Cash" plus the period end as
                // MM/dd/yyyy. A null, empty or whitespace Index drops the prefix and dash.
                return string.IsNullOrWhiteSpace(Index) ? Name + " " + PeriodEndDate.ToString("MM/dd/yyyy") : $"{Index} - {Name} {PeriodEndDate.ToString("MM/dd/yyyy")}";
            }
        }

        public int BinderType { get; set; }
        public DateTime YearEndDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public ClientGuid CliendGuid { get; set; }
        public string ClientIndex { get; set; }
        public string ClientName { get; set; }
        public string LastSyncDate { get; set; }
        public string Status { get; set; }
        public string StatusDate { get; set; }

        protected bool Equals(BinderViewModel other)
        {
            return Equals(BinderGuid, other.BinderGuid);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type must match, so a derived instance never equals a base instance even
            // if both share a guid.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((BinderViewModel) obj);
        }

        public override int GetHashCode()
        {
            // A null guid hashes to 0, which keeps this consistent with Equals, where two null
            // guids compare equal.
            return (BinderGuid != null ? BinderGuid.GetHashCode() : 0);
        }

        public override string ToString()
        {
            return $"BinderGuid: {BinderGuid}, BinderType: {BinderType}, CliendGuid: {CliendGuid}, ClientIndex: {ClientIndex}, ClientName: {ClientName}, FullName: {FullName}, Index: {Index}, LastSyncDate: {LastSyncDate}, Name: {Name}, PeriodEndDate: {PeriodEndDate}, Status: {Status}, StatusDate: {StatusDate}, YearEndDate: {YearEndDate}";
        }
    }
}
