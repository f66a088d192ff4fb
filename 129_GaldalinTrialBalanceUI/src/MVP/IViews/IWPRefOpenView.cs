/*
 * Declares the dialog for opening a workpaper reference. It is filled from sorted DictionaryEntry
 * pairs and reports the chosen workpaper's index and name.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Collections;
    using System.Linq;
    using Presenters;

    public interface IWPRefOpenView : IGenericBaseView<WPRefOpenPresenter>
    {
        string WorkpaperIndex { get; }
        string WorkpaperName { get; }
        void PopulateListView(IOrderedEnumerable<DictionaryEntry> sortedDictionary);
        void SelectFirstItemOfListView();
    }
}
