/*
 * Outcome of a password check: cancelled, matching or failing.
 */
namespace Galdalin.TrialBalance.Import.Enums
{
    public enum PasswordResult
    {
        Cancel,
        Matches,
        Fails
    }
}
