/*
 * Declares a fund subtype: id, index, description, a fund range as start and end strings, sequence
 * and its fund type.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IFundSubTypeEntity
    {
        int FundSubTypeIntId { get; }
        string FundSubTypeIndex { get; }
        string Description { get; }
        string FundRangeStart { get; }
        string FundRangeEnd { get; }
        int Sequence { get; }
        IFundTypeEntity FundType { get; }
    }
}
