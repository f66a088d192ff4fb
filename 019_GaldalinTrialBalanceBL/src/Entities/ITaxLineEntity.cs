/*
 * Describes one tax line as read from its data model. It gives the line's index, description and
 * codes, its account type and class, its detail flag and sign factor, its property fields, its
 * default M-3 kind, its option code, its record format and its sequence.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ITaxLineEntity
  {
    TaxLineDataModel DataModel { get; }

    string Index { get; }

    string Description { get; }

    int TaxEntityId { get; }

    string TaxCode { get; }

    string QuikLinkCode { get; }

    string AccountType { get; }

    int AccountClassId { get; }

    bool Detail { get; }

    short SignFactor { get; }

    int PropertyNumber { get; }

    string PropertyType { get; }

    /// <summary>
    /// An M3Type value, so it can also hold Undefined (-1) or NotApplicable (0).
    /// </summary>
    M3Type DefaultM3Type { get; }

    string OptionCode { get; }

    short RecordFormat { get; }

    int Sequence { get; }
  }
}
