/*
 * Popup styles, from bubble help and inline errors or warnings to info tips; BubbleHelp is 0.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum PopupType
    {
        BubbleHelp,
        InPlaceError,
        InPlaceWarning,
        Infotip,
        Source
    }
}
