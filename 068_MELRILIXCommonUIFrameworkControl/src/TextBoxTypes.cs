/*
 * Text box input kinds; Text is 0 and hence the default value.
 */
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public enum TextBoxTypes
    {
        Text,
        Currency,
        Number,
        Rate
    }
}
