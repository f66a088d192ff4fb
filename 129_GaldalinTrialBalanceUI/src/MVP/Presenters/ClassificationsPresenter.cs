/*
 * Coordinates a classifications editing form by filling the view with trial balances and with
 * account type, account class and ratio class tables from the model, then sending the view's edit,
 * delete and reorder requests back to the model. The integer ClassificationType on the model
 * decides which table is refreshed, validated or edited. A trial balance change reloads all three
 * tables, sets read-only, and then refreshes the active grid and the buttons. A type change
 * refreshes only the grid and the buttons, and a row change only recomputes the buttons. The
 * classification tables are loaded only through HandleTrialBalanceChanged, not by RefreshView.
 */
using System;
using System.Data;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class ClassificationsPresenter : Presenters.GenericBasePresenter<ClassificationsModel, IClassificationsView>, IDisposable
    {
        #region Constructor (1)
        public ClassificationsPresenter(ICommandContext commandContext, ClassificationsModel model, IClassificationsView view) : base(commandContext, model, view)
        {
        }
        #endregion

        #region Iplementation of IDisposable
        /// <summary>
        /// Disposes the model when it is present; the view is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (Model != null)
            {
                Model.Dispose();
            }
        }
        #endregion

        #region Public methods
        public void RefreshView()
        {
            RefreshView_TrialBalance();

            // Setting the view's type does not update Model.ClassificationType, which changes only
            // in HandleClassificationTypeChanged.
            View.ClassificationType = CLASSIFICATIONTYPE_ACCOUNTCLASS;
        }
        #endregion

        #region Refreshing (4)
        // Refresh the Trial Balance info
        private void RefreshView_TrialBalance()
        {
            // The model's GUID is read before the list is reassigned and is then written back as
            // the view's selection, so the rebound list shows the model's current trial balance.
            WorkpaperGuid currentWorkpaperGuid = Model.TrialBalanceGuid;

            View.TrialBalanceDataSource = Model.GetTrialBalances();
            View.TrialBalanceGuid = currentWorkpaperGuid;

            // Choosing a trial balance is disabled when the model says it was opened from the
            // advanced window.
            View.EnableTrialBalance(!_model.FromAdvancedWindow);
        }

        // Refresh the User Interface
        private void RefreshView_Classifications()
        {
            // A type value outside the three constants refreshes nothing.
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTTYPE:
                    View.RefreshAccountTypes();
                    break;

                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    View.RefreshAccountClasses();
                    break;

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    View.RefreshRatioClasses();
                    break;
            }
        }

        // Retrieve information from the Databaseaccess and refresh the user interface
        private void RefreshView_Classifications_Data()
        {
            // All three tables are reloaded whatever the active type is, so a later type switch
            // only needs a grid refresh.
            View.AccountTypeDataSource = Model.GetAccountTypes();
            View.AccountClassDataSource = Model.GetAccountClasses();
            View.RatioClassDataSource = Model.GetRatioClasses();
        }

        // Refresh the Buttons.
        private void RefreshView_Buttons()
        {
            // New
            View.EnableNew(!Model.IsTrialBalanceReadOnly && Model.ClassificationType != CLASSIFICATIONTYPE_ACCOUNTTYPE);

            // Delete
            View.EnableDelete(!Model.IsTrialBalanceReadOnly && Model.ClassificationType != CLASSIFICATIONTYPE_ACCOUNTTYPE && View.Classification != null);

            // Up
            View.EnableUp(!Model.IsTrialBalanceReadOnly && Model.ClassificationType == CLASSIFICATIONTYPE_ACCOUNTCLASS && View.Classification != null && View.PreviousClassification != null);

            // Down
            View.EnableDown(!Model.IsTrialBalanceReadOnly && Model.ClassificationType == CLASSIFICATIONTYPE_ACCOUNTCLASS && View.Classification != null && View.NextClassification != null);
        }
        #endregion

        #region Handle Events
        public void HandleTrialBalanceChanged()
        {
            // The model GUID is set first, so IsTrialBalanceReadOnly and the data getters below
            // use the newly chosen trial balance.
            Model.TrialBalanceGuid = View.TrialBalanceGuid;
            View.ReadOnly = Model.IsTrialBalanceReadOnly;

            // Data is loaded before the grid refresh and the button update, because the button
            // states read the view's current and neighbouring rows.
            RefreshView_Classifications_Data();
            RefreshView_Classifications();
            RefreshView_Buttons();
        }

        public void HandleClassificationTypeChanged()
        {
            // Copies the view's integer type into the model, which every switch in this class
            // reads.
            Model.ClassificationType = View.ClassificationType;
            RefreshView_Classifications();
            RefreshView_Buttons();
        }

        public void HandleClassificationChanged()
        {
            // A selection change only affects the buttons; for example, Up needs both a selected
            // row and a previous row.
            RefreshView_Buttons();
        }

        #region Keyboard Interaction
        /// <summary>
        /// Account type rows and unknown types never count as empty.
        /// </summary>
        public bool IsRowEmpty(DataRow classification)
        {
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    return Model.IsAccountClassEmpty(classification);

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    return Model.IsRatioClassEmpty(classification);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Sends the check to the validator for the active type; unknown types pass (true), and the
        /// model fills error through the ref parameter.
        /// </summary>
        public bool ValidateCell(String column, Object value, Boolean isNewRow, ref String error)
        {
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTTYPE:
                    return Model.ValidateAccountTypeCell(column, value, isNewRow, ref error);

                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    return Model.ValidateAccountClassCell(column, value, isNewRow, ref error);

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    return Model.ValidateRatioClassCell(column, value, isNewRow, ref error);

                default:
                    return true;
            }
        }

        /// <summary>
        /// Only account classes and ratio classes can be added; rows added for any other type are
        /// ignored here.
        /// </summary>
        public void HandleAdd(DataRow classification)
        {
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    Model.AddAccountClass(classification);
                    break;

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    Model.AddRatioClass(classification);
                    break;
            }
        }

        /// <summary>
        /// Updates the row currently selected in the view, not a row passed in.
        /// </summary>
        public void HandleUpdate()
        {
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTTYPE:
                    Model.UpdateAccountType(View.Classification);
                    break;

                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    Model.UpdateAccountClass(View.Classification);
                    break;

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    Model.UpdateRatioClass(View.Classification);
                    break;
            }
        }

        public Boolean HandleDelete()
        {
            switch (Model.ClassificationType)
            {
                case CLASSIFICATIONTYPE_ACCOUNTCLASS:
                    // Deletes by the integer id column of the selected row; the cast needs a
                    // selected row whose column holds an int.
                    if (Model.DeleteAccountClass((int)View.Classification["AccountClassIntId"]))
                    {
                        // Ratio classes are reloaded only after an account class delete succeeds.
                        View.RatioClassDataSource = Model.GetRatioClasses();
                        return true;
                    }
                    else
                        return false;

                case CLASSIFICATIONTYPE_RATIOCLASS:
                    return Model.DeleteRatioClass((int)View.Classification["RatioClassIntId"]);

                default:
                    return false;
            }
        }
        public void HandleUp()
        {
            // Both moves pass the earlier row first: Up passes (previous, selected) and Down
            // passes (selected, next).
            Model.UpdateAccountClassSequence(View.PreviousClassification, View.Classification);
        }

        public void HandleDown()
        {
            Model.UpdateAccountClassSequence(View.Classification, View.NextClassification);
        }
        #endregion
        #endregion

        #region Private Constants (3)
        /// <summary>
        /// The values match the view's integer ClassificationType; 0, account class, is the type
        /// RefreshView selects.
        /// </summary>
        private const int CLASSIFICATIONTYPE_ACCOUNTCLASS = 0;
        private const int CLASSIFICATIONTYPE_ACCOUNTTYPE = 1;
        private const int CLASSIFICATIONTYPE_RATIOCLASS = 2;
        #endregion
    }
}
