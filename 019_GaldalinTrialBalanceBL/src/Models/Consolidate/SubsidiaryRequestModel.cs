/*
 * Describes one subsidiary entry in a consolidation request. The nullable ids may be left unset.
 */
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
    public class SubsidiaryRequestModel
    {
        public Guid? SubsidiaryDocId { get; set; }
        public string Abbreviation { get; set; }
        public Int32? GroupingListId { get; set; }
        // Non-nullable, so an unset value reads false, unlike the nullable ids around it.
        public Boolean OverridingList { get; set; }
        public Int16? SubsidiaryColumnId { get; set; }
        public Int16? ConsolidatedColumnId { get; set; }
        // An unset Sequence reads 0.
        public Int16 Sequence { get; set; }
    }
}
