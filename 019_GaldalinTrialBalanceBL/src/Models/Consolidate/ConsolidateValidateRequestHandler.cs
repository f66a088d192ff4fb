/*
 * Checks that the grouping lists chosen for the subsidiaries all belong to one tax entity. Handle
 * resets the request's ValidationResult and collects tax entity numbers through TaxEntityIds. It
 * adds a GroupingList error when more than one distinct number appears. The outcome travels only
 * through the request's ValidationResult, since every path returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Indexed;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Infrastructure.Services;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Helpers.Constants;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Extensions;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidateValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;

        public ConsolidateValidateRequestHandler(IContext context, IErrorHandler errorHandler)
        {
            _context = context;
            _errorHandler = errorHandler;
        }

        public RequestResult Handle(object request)
        {
            // Routes the untyped call to the typed overload; a request of any other type arrives
            // there as null.
            return Handle(request as ConsolidateValidateRequest);
        }

        public RequestResult Handle(ConsolidateValidateRequest request)
        {
            // A fresh result means errors from an earlier call on the same request object don't
            // carry over.
            request.Results.ValidationResult = new ValidationResult();

            // all subsidiaries must be in the same taxentity or it is considered a cross tax entity consolidation which is not allowed.
            if (TaxEntityIds(request).Distinct().Count() > 1) 
            {
                request.Results.ValidationResult.Add("GroupingList", _errorHandler.GetMessage(MessageId.CrossTaxEntityConsolidation));
            }

            return RequestResult.OK;
        }

        /// <summary>
        /// A subsidiary adds nothing when it lacks a document id or grouping list id, when its
        /// trial balance isn't found, or when no grouping list matches the id, so such entries
        /// can't trigger the error. Duplicates are kept, and Handle applies Distinct. Example:
        /// lists in tax entities 1, 1 and 2 give [1, 1, 2], which has two distinct values, so the
        /// error is added.
        /// </summary>
        private List<int> TaxEntityIds(ConsolidateValidateRequest request)
        {
            List<int> taxEntityNumbers = new List<int>();

            foreach (var subsidiary in request.Subsidiaries)
            {
                if (subsidiary.SubsidiaryDocId != null && subsidiary.GroupingListId != null)
                {
                    // The nullable document id is converted to the workpaper guid type that the
                    // trial balance lookup takes within the binder.
                    AlternateWorkpaperGuid alternateDocumentId = (AlternateWorkpaperGuid)subsidiary.SubsidiaryDocId.Value;

                    var subsidiaryTrialBalance =
                        _context.GetTrialBalance(request.BinderGuid, alternateDocumentId);

                    if (subsidiaryTrialBalance != null)
                    {
                        var groupingList =
                            subsidiaryTrialBalance.GroupingLists.FirstOrDefault(
                                gl => gl.Id == subsidiary.GroupingListId.Value);

                        if (groupingList != null)
                        {
                            taxEntityNumbers.Add((int)groupingList.TaxEntityNumber);
                        }
                    }
                }
            }

            return taxEntityNumbers;
        }
    }
}
