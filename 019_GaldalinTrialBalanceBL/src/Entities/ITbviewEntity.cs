/*
 * Describes a trial balance view with a short id, a name and its view columns. It handles requests
 * to add, delete or copy all columns and to update the view.
 */
using Galdalin.TrialBalance.BL.Requests;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ITbviewEntity
  {
    short Id { get; }

    string Name { get; }

    IEnumerable<IViewColumnEntity> ViewColumns { get; }

    void Handle(ViewColumnAddRequest request);

    void Handle(TbviewCopyAllColumnsRequest request);

    void Handle(ViewColumnDeleteRequest request);

    void Handle(TbviewUpdateRequest request);
  }
}
