/*
 * Declares builders that turn the consolidation view model into request objects. Each field check
 * gets its own request type, built from the view model, the subsidiary being edited and the
 * proposed value. That value is nullable for the column, grouping list and overriding checks. The
 * trial balance check also takes the used subsidiary guids and an optional document id. The full
 * consolidation request needs the consolidated trial balance entity as well.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface IConsolidateUIRequestBuilder
  {
    ConsolidateRequest BuildConsolidateRequest(ConsolidateViewModel viewModel, ITrialBalanceEntity consolidatedTrialBalance);
    SubsidiaryValidateRequest BuildSubsidiaryValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary);
    SubsidiaryTrialBalanceValidateRequest BuildSubsidiaryTrialBalanceValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, List<Guid> usedSubsidiaries, Guid? subsidiaryDocId);
    SubsidiaryColumnValidateRequest BuildSubsidiaryColumnValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, short? proposedColumnId);
    SubsidiaryGroupingListValidateRequest BuildSubsidiaryGroupingListValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, int? proposedGrouingListId);
    SubsidiaryOverridingValidateRequest BuildSubsidiaryOverridingValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, bool? overridingList);
    SubsidiaryAbbreviationValidateRequest BuildSubsidiaryAbbreviationValidateRequest(ConsolidateViewModel viewModel, SubsidiaryViewModel subsidiary, string abbreviation);
    ConsolidateValidateRequest BuildConsolidateValidateRequest(ConsolidateViewModel viewModel);
  }
}
