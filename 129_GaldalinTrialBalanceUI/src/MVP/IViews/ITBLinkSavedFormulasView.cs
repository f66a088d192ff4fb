namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using Presenters;
    using System.Data;
    using Infrastructure;
    
    /// <summary>
    /// Dialog listing saved formulas, where they can be renamed, described, deleted and inserted.
    /// </summary>
    public interface ITBLinkSavedFormulasView : IGenericBaseView<TBLinkSavedFormulasPresenter>
    {
        string TrialBalanceName { get; set; }

        string FormulaName { get; set; }

        string FormulaDescription { get; set; }

        string Formula { get; set; }

        /// <summary>
        /// Values from before editing, compared with the current ones to spot a rename or change.
        /// </summary>
        string OldFormulaName { get; }

        string OldFormulaDescription { get; }
        
        string SelectedFormula { get; }

        /// <summary>
        /// Identifier of the selected formula, used to update or delete it.
        /// </summary>
        string FormulaUid { get; }

        /// <summary>
        /// Write-only switch that opens the view.
        /// </summary>
        bool OpenView { set; }

        DataSet FormulaListDataSet { set; }

        /// <summary>
        /// The name and/or TB linked to saved formula
        /// </summary>
        string OwnerLinkFormula { get; set; }

        /// <summary>
        /// InsertButton and PasteButton EnableState.
        /// </summary>
        void OkButton_EnableState();

        /// <summary>
        /// Enables Delete only when a saved formula is selected.
        /// </summary>
        void DeleteButton_EnableState();

        /// <summary>
        /// Remove Selected Item from ListView
        /// </summary>
        bool RemoveSelectedItem();
        
        /// <summary>
        /// Check if Saved Formula information has been modified
        /// </summary>
        bool FormulaInfoModified();
    }
}
