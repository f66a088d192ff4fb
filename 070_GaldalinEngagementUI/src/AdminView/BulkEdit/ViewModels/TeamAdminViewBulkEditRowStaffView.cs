/*
 * Wraps a staff entity as a selectable row in the bulk-edit grid. The row id is the staff guid,
 * and the display text marks inactive staff. Each row holds its own selection flag.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder;
using Galdalin.Engagement.BL.Features.Team;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels
{
  public class TeamAdminViewBulkEditRowStaffView : IAdminViewBulkEditRowViewModel
  {
    private readonly int _avail;
    private bool _isSelected;

    private readonly IStaffEntity _staff;

    /// <summary>
    /// Inactive staff show as the entity's ToString text followed by " (inactive)".
    /// </summary>
    public string DisplayText { get { return _staff.Active ? _staff.ToString() : string.Format("{0} (inactive)", _staff); } }
    public int Avail { get { return _avail; } }
    /// <summary>
    /// BinderStaffAssignmentAdminViewBulkEditViewModel turns this id back into a StaffGuid.
    /// </summary>
    public string ItemId { get { return _staff.StaffGuid; } }
    public bool IsSelected
    {
      get { return _isSelected; }
      set { _isSelected = value; }
    }

    public TeamAdminViewBulkEditRowStaffView(IStaffEntity staff)
    {
      _staff = staff;
    }
  }
}
