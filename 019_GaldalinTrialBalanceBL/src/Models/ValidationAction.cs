namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Says what to do with an invalid edit; the numbers are explicit and may be stored.
    /// </summary>
    public enum ValidationAction
    {
        None = 0,
        Discard = 1,
        Block = 2,
        RevertToOrignal = 3
    }
}
