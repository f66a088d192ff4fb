/*
 * Declares a ratio class: id, abbreviation, description and the account class it belongs to.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IRatioClassEntity
    {
        int RatioClassIntId { get; }
        string Abbreviation { get; }
        string Description { get; }
        IAccountClassEntity AccountClass { get; }
    }
}
