// FalseOrTrue: the 'F'/'T' flag letters the trial balance tables store (UseNameInThisTrialBalanceFlg == "T", ...),
// which 019's GroupPropertiesModel writes as FalseOrTrue.F.ToString(); its source is not in the tree. Numbered nowhere
// in the tree: F 0, T 1, colliding with no other.
namespace Galdalin.TrialBalance.BL.Models
{
    public enum FalseOrTrue
    {
        F = 0,
        T = 1
    }
}
