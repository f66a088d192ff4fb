using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class AxcessCommonComboBox : ComboBox
    {
        private bool _isLoaded;
        /// <summary>
        /// This count is only ever incremented once, so it stays at 0 or 1 and cannot overflow.
        /// </summary>
        private byte _changeCount;
        public AxcessCommonComboBox()
        {
            this.Loaded += (a, c) =>
            {
                _isLoaded = true;
            };
        }

        /// <summary>
        /// Should the first selection change count be included when publishing. The first selection change is the initial selection change on elements
        /// </summary>
        public bool IncludeFirstChangeForAnalytics { get; set; }

        /// <summary>
        /// When the selection changed, an analytics event is published
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Selection changes before Loaded are neither published nor counted.
            if (_isLoaded)
            {
                bool include;
                if (IncludeFirstChangeForAnalytics)
                {
                    include = true;
                }
                else if (_changeCount == 0)
                {
                    include = false;
                    _changeCount++;
                }
                else
                {
                    include = true;
                }

                if (include)
                    PublishAnalytics();
            }
        }

        protected virtual void PublishAnalytics()
        {
            if (_isLoaded)
                Analytics.PublishAnalytics<ComboBox>(this, this.Name);
        }
    }
}
