/*
 * Opens the group properties dialog in one of four modes (adding a group, adding a subgroup,
 * editing a group or editing a subgroup) and stores the saved group's identity in public fields.
 * Each method creates a model over the given data layer, binder and trial balance identifiers,
 * loads it with the mode-specific call, attaches a presenter, refreshes the view and shows the
 * dialog modally. Only an OK result copies the model's GroupID, Index and Description into the
 * fields; any other result leaves them untouched.
 */
using System;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public class GroupPropertiesOrchestrator : Orchestrator<GroupPropertiesModel, GroupPropertiesView, GroupPropertiesPresenter>
    {
        /// <summary>
        /// These hold the results of the last dialog closed with OK; -1 and empty strings mean this
        /// instance has not saved a group yet. A later cancelled dialog keeps the values from an
        /// earlier OK, so on a reused instance these fields can describe a group from a previous
        /// call.
        /// </summary>
        public int GroupIntID;
        public string GroupName;
        public string GroupDescription;

        public GroupPropertiesOrchestrator(BL.ICommandContext commandContext)
            : base(commandContext)
        {
            GroupIntID = -1;
            GroupName = string.Empty;
            GroupDescription = string.Empty;
        }

        public void AddGroup(int groupingListId, int selectedGroupId, string binderGuid, 
            string trialBalanceGuid, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            using (GroupPropertiesView view = new GroupPropertiesView())
            {
                GroupPropertiesModel model = new GroupPropertiesModel(accessDataLayer, binderGuid, trialBalanceGuid);
                // Add mode passes the selected group id, while the subgroup variant passes the
                // parent group id instead.
                model.Load_AddGroup(trialBalanceId, groupingListId, selectedGroupId);

                var presenter = new GroupPropertiesPresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                // ShowDialog blocks until the dialog closes; Cancel or closing the window skips
                // the copy below.
                if (view.ShowDialog() == DialogResult.OK)
                {
                    GroupIntID = model.GroupID;
                    // GroupName takes the model's Index rather than a separate name property, so
                    // the field holds whatever the dialog saved as the group's index.
                    GroupName = model.Index;
                    GroupDescription = model.Description;
                }
            }
        }

        public void AddSubgroup(int groupingListId, int parentGroupId, int groupId, string binderGuid, 
            string trialBalanceGuid, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            using (GroupPropertiesView view = new GroupPropertiesView())
            {
                GroupPropertiesModel model = new GroupPropertiesModel(accessDataLayer, binderGuid, trialBalanceGuid);
                model.Load_AddSubGroup(trialBalanceId, groupingListId, parentGroupId);

                var presenter = new GroupPropertiesPresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                if (view.ShowDialog() == DialogResult.OK)
                {
                    GroupIntID = model.GroupID;
                    GroupName = model.Index;
                    GroupDescription = model.Description;
                }
            }
        }

        public void EditGroup(Int32 groupingListId, Int32 groupId, String binderGuid,
            String trialBalanceGuid, Int32 trialBalanceId, AccessDataLayer accessDataLayer)
        {
            using (GroupPropertiesView view = new GroupPropertiesView())
            {
                GroupPropertiesModel model = new GroupPropertiesModel(accessDataLayer, binderGuid, trialBalanceGuid);
                // Edit mode passes the id of the group being edited rather than a selected or
                // parent id.
                model.Load_EditGroup(trialBalanceId, groupingListId, groupId);

                var presenter = new GroupPropertiesPresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                if (view.ShowDialog() == DialogResult.OK)
                {
                    GroupIntID = model.GroupID;
                    GroupName = model.Index;
                    GroupDescription = model.Description;
                }
            }
        }


        public void EditSubgroup(Int32 groupingListId, Int32 groupId, String binderGuid, String trialBalanceGuid, 
            Int32 trialBalanceId, AccessDataLayer accessDataLayer)
        {
            using (GroupPropertiesView view = new GroupPropertiesView())
            {
                GroupPropertiesModel model = new GroupPropertiesModel(accessDataLayer, binderGuid, trialBalanceGuid);
                // The steps match EditGroup except that the subgroup loader is used; results are
                // copied back the same way on OK.
                model.Load_EditSubGroup(trialBalanceId, groupingListId, groupId);

                var presenter = new GroupPropertiesPresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                if (view.ShowDialog() == DialogResult.OK)
                {
                    GroupIntID = model.GroupID;
                    GroupName = model.Index;
                    GroupDescription = model.Description;
                }
            }
        }
    }
}
