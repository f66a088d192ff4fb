/*
 * Declares an account type as a short id, name and description.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IAccountTypeEntity
    {
        short Id { get; }
        string Name { get; }
        string Description { get; }
    }
}
