/*
 * Defines the operations the consolidation view calls on its presenter as the user edits.
 * Selection changes arrive as notification methods: consolidated trial balance, current
 * subsidiary, rounding, number of prior periods and consolidation level. Each editable subsidiary
 * field has its own validator, which takes the subsidiary and the proposed raw value and returns a
 * ValidationResult. Further methods reorder, delete and consolidate, report pending changes, hand
 * out the next subsidiary sequence and unload the live edit.
 */
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  public interface IConsolidatePresenter
  {
    void ConsolidatedTrialBalanceChanged(TrialBalanceViewModel trialBalanceViewModel);
    void RefreshView();
    ValidationResult ValidateSubsidiaryTrialBalance(SubsidiaryViewModel subsidiary, object value);
    ValidationResult ValidateSubsidiaryAbbreviation(SubsidiaryViewModel subsidiary, object value);
    ValidationResult ValidateSubsidiaryOverriding(SubsidiaryViewModel subsidiary, object value);
    ValidationResult ValidateSubsidiaryGroupingList(SubsidiaryViewModel subsidiary, object value);
    ValidationResult ValidateSubsidiaryColumn(SubsidiaryViewModel subsidiary, object value);
    ValidationResult ValidateSubsidiary(SubsidiaryViewModel subsidiary);
    void CurrentSubsidiaryChanged(SubsidiaryViewModel subsidiary);
    bool ConsolidationHasChanges();
    void RoundingChanged(RoundingViewModel selectedItem);
    void NumberOfPriorPeriodsChanged(short value);
    void MoveDown();
    void MoveUp();
    bool Delete(SubsidiaryViewModel subsidiary);
    void Consolidate();
    void ConsolidationLevelChanged(ConsolidationLevels consolidationLevel);
    void SubsidiaryChanged(SubsidiaryViewModel currentSubsidiary);
    int NextSubsidiarySequence();
    void EnableControls();
    void UnloadLiveEdit();
  }
}
