/*
 * Declares the window that shows groups and subgroups in two grids fed by BindingList. It also
 * exposes the switches the presenter uses to turn commands on or off, and the calls that move
 * focus between rows, grids and the classification button. Because it is IDisposable, whoever
 * creates it owns its disposal.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    using System;
    using System.ComponentModel;
    using Galdalin.TrialBalance.BL.Models;
    using Galdalin.TrialBalance.BL.Models.GroupClassifications;

    public interface IGroupClassificationsView : IDisposable
    {
        void AttachToPresenter(object presenter);
        void ShowDialog();
        void SetGroups(BindingList<GroupViewModel> groups);
        /// <summary>
        /// Takes the owning group along with its subgroup list, so the subgroup grid is tied to one
        /// group at a time.
        /// </summary>
        void SetSubGroups(GroupViewModel selectedGroup,
            BindingList<SubGroupViewModel> subGroups);
        void ShowM3OptionColumn(bool show);
        void ShowSendToTaxColumn(bool show);
        void EnableDelete(bool enable);
        void EnablePromote(bool enable);
        void EnableRename(bool enable);
        void EnableNew(bool enable);
        void EnableNewSubGroup(bool enable);
        void EnableCut(bool enable);
        void EnableCopy(bool enable);
        void EnablePaste(bool enable);
        void EnableMoveUp(bool enable);
        void EnableMoveDown(bool enable);
        /// <summary>
        /// Supplies the look-up lists for grid editors; ratio classes and M3 options come as
        /// FilterableBindingList, the other two as plain BindingList.
        /// </summary>
        void SetLookupDataSources(
            BindingList<AccountClassViewModel> accountClasses,
            FilterableBindingList<RatioClassViewModel> ratioClasses,
            BindingList<SendToTaxViewModel> sendToTaxes,
            FilterableBindingList<M3OptionViewModel> m3OptionsBindingList
        );
        void DeselectAllSubGroups();
        void FocusRows(bool isGroupGridSelected, int groupRowHandle,
            string groupFieldName, int subGroupRowHandle, string subGroupFieldName);
        void FocusClassificationButton();
        void FocusGroupGrid();
    }
}
