/*
 * Selects pages of a WinForms TabControl by an enum T, either at once or later. A pending
 * selection lives in a TabSelection, and the undefined value given to the constructor means that
 * nothing is pending. SelectPage picks between the two paths, and SelectDeferredPage later applies
 * whatever is pending. Every immediate selection clears the pending one. Tab indexes pass to and
 * from T through EnumConverter, with the undefined value as the fallback.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Aspects.Serialization;
using PostSharp.Extensibility;
using UpgradeHelpers.VB6.Gui;
using Convert = System.Convert;
using TabControl = System.Windows.Forms.TabControl;

namespace Galdalin.TrialBalance.Import.Tabs
{
    internal class TabController<T> where T : struct
    {
        private readonly TabSelection<T> _deferredTabSelection;
        private readonly TabControl _tabControl;
        private readonly T _undefinedPageIndex;

        internal TabController(TabControl tabControl, T undefinedPageIndex)
        {
            _tabControl = tabControl;
            _undefinedPageIndex = undefinedPageIndex;
            _deferredTabSelection = new TabSelection<T> {PageIndex = _undefinedPageIndex, TabVisible = false};
        }

        internal T SelectedPageIndex
        {
            get
            {
                // If the current int tab index does not convert to T, the undefined value is
                // returned.
                return EnumConverter.ConvertEnumSafely<T, int>(SSTabHelper.GetSelectedIndex(_tabControl),
                    _undefinedPageIndex);
            }
        }

        internal T DeferredPageIndex
        {
            set
            {
                // Only the page changes here and the pending TabVisible flag is kept; a trace line
                // is written only when the value actually changes.
                if (!value.Equals(_deferredTabSelection.PageIndex))
                {
                    _deferredTabSelection.PageIndex = value;
                    GaldalinTrace.WriteLineWithContext(_deferredTabSelection.PageIndex.ToString(), 0);
                }
            }
        }

        internal void SelectPage(T pageIndex, bool tabVisible, bool immediate)
        {
            if (immediate)
            {
                ClearDeferredTabSelection();
                SelectPageImmediately(pageIndex, tabVisible);
            }
            else
            {
                SetDeferredTabSelection(pageIndex, tabVisible);
            }
        }

        internal void SetDeferredTabSelection(T pageIndex, bool tabVisible)
        {
            _deferredTabSelection.PageIndex = pageIndex;
            _deferredTabSelection.TabVisible = tabVisible;
        }

        internal void ClearDeferredTabSelection()
        {
            // -1 is converted with the undefined value as the fallback. TabVisible is left
            // untouched, but both Has properties test PageIndex first, so it is ignored.
            _deferredTabSelection.PageIndex = EnumConverter.ConvertEnumSafely<T, int>(-1, _undefinedPageIndex);
        }

        internal void SelectPageImmediately(T pageIndex, bool tabVisible)
        {
            // SetSelectedIndex is called only when the page differs. For example, if tab 2 is
            // selected and pageIndex converts to 2, only visibility is checked.
            if (!pageIndex.Equals(EnumConverter.ConvertEnumSafely<T, int>(SSTabHelper.GetSelectedIndex(_tabControl),
                _undefinedPageIndex)))
            {
                GaldalinTrace.WriteLineWithContext(pageIndex.ToString(), 0);
                SSTabHelper.SetSelectedIndex(_tabControl, Convert.ToInt32(pageIndex));
            }

            if (_tabControl.Visible != tabVisible)
            {
                _tabControl.Visible = tabVisible;
            }

            // A pending selection can never outlive an immediate one.
            ClearDeferredTabSelection();
        }

        internal bool HasHiddenDeferredPage
        {
            get
            {
                // The Has properties split a pending page by whether the control will be shown
                // when it is applied.
                return !_deferredTabSelection.PageIndex.Equals(_undefinedPageIndex) &&
                       !_deferredTabSelection.TabVisible;
            }
        }

        internal bool HasVisibleDeferredPage
        {
            get
            {
                return !_deferredTabSelection.PageIndex.Equals(_undefinedPageIndex) && _deferredTabSelection.TabVisible;
            }
        }

        internal void SelectDeferredPage()
        {
            if (!_deferredTabSelection.PageIndex.Equals(_undefinedPageIndex))
            {
                if (_deferredTabSelection.TabVisible)
                {
                    GaldalinTrace.WriteLineWithContext(_deferredTabSelection.PageIndex.ToString(), 0);
                }

                // SelectPageImmediately clears the pending selection, so a second call does
                // nothing.
                SelectPageImmediately(_deferredTabSelection.PageIndex, _deferredTabSelection.TabVisible);
            }
        }
    }
}
