/*
 * Describes a tax option code by id, code, description and index. It has one flag for each of five
 * entity kinds: C corporation, S corporation, partnership, exempt and individual.
 */
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ITaxOptionCodeEntity
  {
    TaxOptionCodeDataModel DataModel { get; }

    int Id { get; }

    string Code { get; }

    string Description { get; }

    bool CCorp { get; }

    bool SCorp { get; }

    bool Partnership { get; }

    bool Exempt { get; }

    bool Individual { get; }

    int Index { get; }
  }
}
