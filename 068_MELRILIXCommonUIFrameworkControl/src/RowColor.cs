/*
 * Row shading choices; Blue is 0 and therefore the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum RowColor
    {
        Blue,
        LightGray,
        MediumGray,
        DarkGray
    }
}
