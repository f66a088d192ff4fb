/*
 * Declares the workpaper reference insert dialog. It lists workpapers from index and name pairs
 * and reports the selected item's position and text.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Collections;
    using System.Linq;
    using System.Windows.Forms;
    using Presenters;

    public interface IWPRefInsertView : IGenericBaseView<WPRefInsertPresenter>
    {
        /// <summary>
        /// Takes an already ordered sequence of DictionaryEntry pairs, so sorting happens before
        /// the call.
        /// </summary>
        void PopulateListView(IOrderedEnumerable<DictionaryEntry> workpaperIndexNamePairs);
        void WorkpapersSelectFirstItem();
        string WorkpapersGetItemText(int index);
        int WorkpapersGetIndexOfSelectedRow();
        string WorkpapersGetSelectedItemText();
        void Close();
        IWin32Window Window { get; }
    }
}
