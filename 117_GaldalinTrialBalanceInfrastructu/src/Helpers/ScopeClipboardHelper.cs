/*
 * Wraps text in a ScopeAction whose ActionOnDispose delegate writes that text to the clipboard
 * through ClipboardHelper.SetText.
 */
using Galdalin.CommonLibrary;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Infrastructure.Helpers
{
    public class ScopeClipboardHelper : ScopeAction
        {
        private readonly string _clipboardText;

        public ScopeClipboardHelper([NN] string clipboardText)
            {
            _clipboardText = clipboardText;
            ActionOnDispose = () => ClipboardHelper.SetText(_clipboardText);
            }
        }
}
