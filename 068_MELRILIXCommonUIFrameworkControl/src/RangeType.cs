/*
 * Range kinds; None is last, so the default value 0 is Date.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum RangeType
    {
        Date,
        Amount,
        None
    }
}
