/*
 * Reports which of three custom buttons was picked, with None as 0.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum GALDALINMessageBoxSelectedCustomButton
    {
        None,
        First,
        Second,
        Third,
    }
}
