/*
 * Carries the input for validating subsidiaries of a consolidated document: a list of entries and
 * a single Subsidiary entry. A Results holder with a ready ValidationResult is created in the
 * constructor. The Subsidiaries list is not initialized and is null until assigned.
 */
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
    public class SubsidiaryValidateRequest
    {
        public SubsidiaryValidateRequest()
        {
            Results = new RequestResults();            
        }

        // This nested type is distinct from the same-named class in the trial-balance request.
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
        public List<SubsidiaryRequestModel> Subsidiaries { get; set; }
        public SubsidiaryRequestModel Subsidiary { get; set; }
        // The private setter keeps callers on the instance made in the constructor.
        public RequestResults Results { get; private set; }

    }
}
