/*
 * Implements IProgressBar by forwarding show, update and close calls to the one ProgressBarView
 * created in the constructor. Alongside this it keeps a separate item counter whose upper bound is
 * set by ResetRange.
 */
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    [Log]
    public class ProgressBarOrchestrator : IProgressBar
    {
        private int _maxItems;
        private int _currentItem;
        private ProgressBarView _view;

        public void ShowBar()
        {
            _view.ShowBar();
        }
        public void UpdateBar(int percent)
        {
            _view.Update(percent);
        }
        public void UnloadBar()
        {
            _view.Close();
        }

        public void ResetRange(int maxItems = 1)
        {
            _maxItems = maxItems;
            _currentItem = 0;
        }
        public void Increment()
        {
            // Increments the counter but stops at _maxItems; with maxItems set to 3, successive
            // calls give 1, 2, 3, then stay at 3.
            _currentItem = _currentItem < _maxItems ? ++_currentItem : _maxItems;
        }

        public ProgressBarOrchestrator()
        {
            _maxItems = 0;
            _currentItem = 0;
            _view = new ProgressBarView();
        }
    }
}
