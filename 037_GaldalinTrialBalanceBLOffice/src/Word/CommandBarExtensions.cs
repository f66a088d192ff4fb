// WordCommandBarHelper adds a built-in button by id and names whether it is enabled; 058's AddCommandBarButtonByIdSafely
// adds it without that. Declared nowhere in the tree: adds it through 058 and sets Enabled.
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.BL.Office.Word
{
    public static class CommandBarExtensions
    {
        public static CommandBarButton AddCommandBarButtonByIdSafely(this CommandBar commandBar, int id, bool setEnabled)
        {
            var button = ExtensionFunctions_CoreCommandBar.AddCommandBarButtonByIdSafely(commandBar, id, string.Empty);
            if (button != null)
            {
                button.Enabled = setEnabled;
            }

            return button;
        }
    }
}
