/*
 * Places one column in a view at a sequence position and links the view columns to its left and
 * right as workpaper reference neighbours. It handles its own update request.
 */
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IViewColumnEntity
  {
    IColumnEntity Column { get; }

    short Sequence { get; }

    IViewColumnEntity LeftWpRefViewColumn { get; }

    IViewColumnEntity RightWpRefViewColumn { get; }

    void Handle(ViewColumnUpdateRequest request);
  }
}
