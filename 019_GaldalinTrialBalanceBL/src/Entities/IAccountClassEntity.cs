/*
 * Declares an account class: integer id, optional account type id, abbreviation, description and
 * sequence.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IAccountClassEntity
    {
        int AccountClassIntId { get; set; }
        short? AccountTypeIntId { get; set; }
        string Abbreviation { get; set; }
        string Description { get; set; }
        short Sequence { get; set; }

    }
}
