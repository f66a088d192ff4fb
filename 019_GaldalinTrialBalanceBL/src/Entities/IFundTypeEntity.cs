/*
 * Declares a fund type: id, index, description, a character-id range as start and end strings, and
 * sequence.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IFundTypeEntity
    {
        int FundTypeIntId { get; }
        string FundTypeIndex { get; }
        string Description { get; }
        string FundCharIdRangeStart { get; }
        string FundCharIdRangeEnd { get; }
        int Sequence { get; }
    }
}
