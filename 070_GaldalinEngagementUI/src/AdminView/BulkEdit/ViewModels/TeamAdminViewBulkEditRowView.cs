/*
 * Wraps one team as a selectable row in the bulk-edit grid. The team's name is the display text,
 * and its TeamGuid string is the ItemId that the team assignment view model turns back into a
 * TeamGuid. IsSelected holds whether the user has picked this row.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
    public class TeamAdminViewBulkEditRowView : IAdminViewBulkEditRowViewModel
    {
        #region fields
        private bool _isSelected;
        private readonly int _avail;
        private readonly ITeamEntity _team;
        #endregion 
        #region properties
        [Log(AttributeExclude = true)]
        public string DisplayText
        {
            get { return _team.Name; }
        }
        public int Avail
        {
            get { return _avail; }
        }
        [Log(AttributeExclude = true)]
        public string ItemId
        {
            get { return _team.TeamGuid.ToString(); }
        }
        [Log(AttributeExclude = true)]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
        #endregion
        public TeamAdminViewBulkEditRowView(ITeamEntity team)
        {
            _team = team;
        }
    }
}
