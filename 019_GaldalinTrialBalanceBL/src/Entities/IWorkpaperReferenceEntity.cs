/*
 * A note on one account and column, changed only through its add, update or delete request.
 */
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IWorkpaperReferenceEntity
  {
    IAccountEntity Account { get; }

    IColumnEntity Column { get; }

    string Note { get; }

    void Handle(WpRefAddUpdateorDeleteRequest request);
  }
}
