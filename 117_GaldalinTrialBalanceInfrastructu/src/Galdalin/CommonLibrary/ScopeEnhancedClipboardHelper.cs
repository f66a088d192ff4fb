/*
 * Saves the clipboard text at construction and puts it back through the action assigned to
 * ActionOnDispose.
 */
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.CommonLibrary
{
    public class ScopeEnhancedClipboardHelper: ScopeAction
    {
        private readonly string _clipboardText;

        public ScopeEnhancedClipboardHelper()
        {
            _clipboardText = EnhancedClipboardHelper.GetText();
            ActionOnDispose = () => EnhancedClipboardHelper.SetText(_clipboardText);
        }
    }
}
