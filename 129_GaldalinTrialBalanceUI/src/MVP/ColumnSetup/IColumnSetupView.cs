/*
 * Defines what a column-setup view exposes to its presenter, with the view typed to
 * ColumnSetupPresenter through the generic base view. The presenter pushes lists of trial
 * balances, tbviews, balance types, columns and view columns into set-only properties. It reads
 * back or changes the current selections through get/set properties. Enable methods let the
 * presenter turn single buttons, and view-column editing as a whole, on or off.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
  /// <summary>
  /// declare members that are exposed to the presenter
  /// </summary>
  public interface IColumnSetupView : IGenericBaseView<ColumnSetupPresenter>
  {
    #region Trial Balance Binding
    TrialBalanceColumnSetupViewModel TrialBalance { get; set; }
    /// <summary>
    /// Set-only, so the presenter supplies the list but cannot read it back; the current choice
    /// goes through TrialBalance instead.
    /// </summary>
    IEnumerable<TrialBalanceColumnSetupViewModel> TrialBalances { set; }
    #endregion Trial Balance Binding

    #region Tbview Binding
    ITbviewEntity Tbview { get; set; }
    IEnumerable<ITbviewEntity> Tbviews { set; }
    #endregion Tbview Binding

    #region BalanceType Binding
    BalanceTypeColumnSetupViewModel BalanceType { get; set; }
    BindingList<BalanceTypeColumnSetupViewModel> BalanceTypes { set; }
    #endregion BalanceType Binding

    #region TB Column Binding
    IEnumerable<IColumnEntity> Columns { set; }
    /// <summary>
    /// Read-only partner of Columns, through which the presenter reads the columns the user has
    /// picked.
    /// </summary>
    IEnumerable<IColumnEntity> SelectedColumns { get; }
    #endregion TB Column Binding

    #region ViewColumn Binding
    void RefreshColumnText(ViewColumnColumnSetupViewModel viewColumnViewModel);
    FilterableBindingList<ColumnColumnSetupViewModel> SumOfBetweenAndColumns { set; }
    BindingList<ViewColumnColumnSetupViewModel> ViewColumns { set; }
    ViewColumnColumnSetupViewModel SelectedViewColumn { get; set; }
    #endregion ViewColumn Binding

    #region View Manipulation
    /// <summary>
    /// This sets an indication that a readonly trial balance is selected.
    /// </summary>
    /// <param name="enable"></param>
    void EnableViewColumnsEditing(bool enable);
    #endregion View Manipulation

    #region Session Based Buttons
    void EnableUp(bool enable);
    void EnableDown(bool enable);
    void EnableRight(bool enable);
    void EnableLeft(bool enable);

    #endregion

    #region Other Buttons
    void EnableAddVariance(bool enable);
    void EnableDeleteVariance(bool enable);
    #endregion
    void SetTbView(ITbviewEntity view);
  }
}
