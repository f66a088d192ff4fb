/*
 * Turns the consolidation screen's view model into the request objects sent to consolidate or to
 * validate a single edit. Every builder stamps its request with the binder guid given at
 * construction. Most builders also run each subsidiary view model through the injected translator
 * into a fresh list. Requests that validate one subsidiary pick its entry from that list by
 * matching SubsidiaryDocId. They carry the proposed new value beside it, so the change is judged
 * against the current state of all subsidiaries.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class ConsolidateUIRequestBuilder: IConsolidateUIRequestBuilder
    {
        /// <summary>
        /// Binder identity copied into every request built here; it is fixed for the builder's
        /// lifetime.
        /// </summary>
        private readonly BinderGuid _binderGuid;

        /// <summary>
        /// Converts subsidiary view models into the request models that the requests carry.
        /// </summary>
        private readonly ITranslateConsolidateModels _modelTranslator;

        public ConsolidateUIRequestBuilder(ITranslateConsolidateModels modelTranslator, BinderGuid binderGuid)
        {
            _modelTranslator = modelTranslator;
            _binderGuid = binderGuid;
        }

        /// <summary>
        /// Settings come straight from the view model, and the consolidated trial balance supplies
        /// both its alternate workpaper guid and its integer id. The overriding subsidiary is the
        /// first one whose OverridingList flag is set, translated on its own apart from the full
        /// subsidiary list.
        /// </summary>
        public ConsolidateRequest BuildConsolidateRequest(ConsolidateViewModel viewModel, ITrialBalanceEntity consolidatedTrialBalance)
        {
            // build subsidiary entities
            var request = new ConsolidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedTrialBalanceDocId = consolidatedTrialBalance.AlternateWorkpaperGuid,
                ConsolidationLevel = viewModel.ConsolidationLevels,
                RoundingTo = viewModel.Rounding,
                NumberOfPriorPeriods = viewModel.NumberOfPriorPeriods,
                IsReconsoliate =  viewModel.IsReconsolidate,
                OverridingSubsidiary = _modelTranslator.ToRequestModel(viewModel.Subsidiaries.FirstOrDefault(s => s.OverridingList)),
                Subsidiaries = viewModel.Subsidiaries
                                        .Select(_modelTranslator.ToRequestModel)
                                        .ToList(),
                ConsolidatedTrialBalanceIntId= consolidatedTrialBalance.DataModel.TrialBalanceIntId
            };

            return request;
        }

        /// <summary>
        /// Subsidiary is taken from the translated list rather than translated again, so it is one
        /// of the objects in Subsidiaries. It is null when no translated entry has the same
        /// SubsidiaryDocId.
        /// </summary>
        public SubsidiaryValidateRequest BuildSubsidiaryValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new SubsidiaryValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                Subsidiaries = subsidiries,
                Subsidiary = subsidiries.FirstOrDefault(s => s.SubsidiaryDocId == subsidiary.SubsidiaryDocId)
            };

            return request;
        }

        /// <summary>
        /// Unlike the other validators, this one sends no translated subsidiaries; it passes the
        /// caller's used-subsidiaries list and the proposed document id as given.
        /// </summary>
        public SubsidiaryTrialBalanceValidateRequest BuildSubsidiaryTrialBalanceValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, List<Guid> usedSubsidiaries,  Guid? subsidiaryDocId)
        {
            var request = new SubsidiaryTrialBalanceValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                ProposedSubsidiaryDocId = subsidiaryDocId,
                UsedSubsidiaries = usedSubsidiaries
            };

            return request;
        }

        /// <summary>
        /// The null check inside the match lets a null subsidiary through, giving a request whose
        /// Subsidiary is null while Subsidiaries still holds every translated entry.
        /// </summary>
        public SubsidiaryColumnValidateRequest BuildSubsidiaryColumnValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, short? proposedColumnId)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new SubsidiaryColumnValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                Subsidiaries = subsidiries,
                Subsidiary = subsidiries.FirstOrDefault(s => subsidiary != null && s.SubsidiaryDocId == subsidiary.SubsidiaryDocId),
                ProposedSubsidiaryColumnId = proposedColumnId
            };

            return request;
        }

        /// <summary>
        /// Only the matched subsidiary and the proposed grouping list id are sent; the translated
        /// list is not attached to this request.
        /// </summary>
        public SubsidiaryGroupingListValidateRequest BuildSubsidiaryGroupingListValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, int? proposedGroupingListId)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new SubsidiaryGroupingListValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                Subsidiary = subsidiries.FirstOrDefault(s => s.SubsidiaryDocId == subsidiary.SubsidiaryDocId),
                ProposedGroupingListId = proposedGroupingListId
            };

            return request;
        }

        /// <summary>
        /// ProposedOverridingList is nullable and is passed on unchanged, null included.
        /// </summary>
        public SubsidiaryOverridingValidateRequest BuildSubsidiaryOverridingValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, bool? overridingList)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new SubsidiaryOverridingValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                Subsidiaries = subsidiries,
                Subsidiary = subsidiries.FirstOrDefault(s => s.SubsidiaryDocId == subsidiary.SubsidiaryDocId),
                ProposedOverridingList = overridingList
            };

            return request;
        }

        public SubsidiaryAbbreviationValidateRequest BuildSubsidiaryAbbreviationValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, string abbreviation)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new SubsidiaryAbbreviationValidateRequest
            {
                BinderGuid = _binderGuid,
                ConsolidatedDocId = viewModel.CurrentConsolidated.SubsidiaryDocId,
                Subsidiaries = subsidiries,
                Subsidiary = subsidiries.FirstOrDefault(s => s.SubsidiaryDocId == subsidiary.SubsidiaryDocId),
                ProposedAbbreviation = abbreviation
            };

            return request;
        }

        /// <summary>
        /// Whole-screen validation carries only the binder and all translated subsidiaries, with no
        /// consolidated document id or single subsidiary.
        /// </summary>
        public ConsolidateValidateRequest BuildConsolidateValidateRequest(ConsolidateViewModel viewModel)
        {
            var subsidiries = viewModel.Subsidiaries.Select(_modelTranslator.ToRequestModel).ToList();
            var request = new ConsolidateValidateRequest
            {
                BinderGuid = _binderGuid,
                Subsidiaries = subsidiries
            };

            return request;
        }
    }
}
