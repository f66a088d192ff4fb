/*
 * Carries the input for validating a proposed subsidiary trial balance against a consolidated
 * document. It also holds a Results object whose ValidationResult is created up front, so callers
 * can record results without null checks. UsedSubsidiaries is not initialized and stays null until
 * assigned.
 */
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
public class SubsidiaryTrialBalanceValidateRequest
    {
        // Creating Results here means it is never null on a new request.
        public SubsidiaryTrialBalanceValidateRequest()
        {
            Results = new RequestResults();
        }

        public class RequestResults
        {
            public RequestResults()
            {
                ValidationResult = new ValidationResult();
            }
            public ValidationResult ValidationResult { get; set; }
           
        }

        public BinderGuid BinderGuid { get; set; }
        public Guid ConsolidatedDocId { get; set; }
        /// <summary>
        /// Guids of Subsidiary Trial Balances which are already included in the Consolidated Trial Balance
        /// </summary>
        public List<Guid> UsedSubsidiaries { get; set; }
        // Nullable, so a request can state that no subsidiary is proposed.
        public Guid? ProposedSubsidiaryDocId { get; set; }
        // Outside code cannot replace the holder, so results written to it stay with this request.
        public RequestResults Results { get; private set; }
    }
}
