/*
 * Lets a user pick a workpaper index from a list and passes it to a callback given at
 * construction. RefreshView fills the list from the model's index-name pairs and selects the first
 * row. HandleInsert copies the selected row's text into the model, calls the callback with that
 * index and the view's window as parent, and closes the view only when hosted by Adobe.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class WPRefInsertPresenter : GenericBasePresenter<IWPRefInsertModel, IViews.IWPRefInsertView>
    {
        private bool mIsExcelApplication;
        private readonly DelegateInsertWPRefAction _delegateInsertWPRefAction;

        public WPRefInsertPresenter( ICommandContext commandContext, IWPRefInsertModel model,
                                     IViews.IWPRefInsertView view, bool isExcelApplication,
                                     DelegateInsertWPRefAction delegateInsertWPRefAction  )
            : base( commandContext, model, view )
        {
            _delegateInsertWPRefAction = delegateInsertWPRefAction;
            IsExcelApplication = isExcelApplication;
        }

        public bool IsExcelApplication
        {
            get { return this.mIsExcelApplication; }
            set { this.mIsExcelApplication = value; }
        }

        public void HandleInsert()
        {
            this.RefreshModel();
            // --------Using Delegate------
            if ( _delegateInsertWPRefAction != null )
            {
                // With a null callback nothing is inserted, though the model is still refreshed.
                _delegateInsertWPRefAction( this.Model.WorkpaperIndex, this.View.Window );
            }

            if ( CommandContext.HostedByAdobe )
            {
                this.View.Close();
            }



        }
        public void RefreshView()
        {
            this.View.PopulateListView( this.Model.WorkpaperIndexNamePairs );
            this.View.WorkpapersSelectFirstItem();
        }

        public void RefreshModel()
        {
            Model.WorkpaperIndex = this.View.WorkpapersGetItemText( View.WorkpapersGetIndexOfSelectedRow() );
        }

        public delegate void DelegateInsertWPRefAction( string wpIndex, IWin32Window parent );

        public void HandleClose( System.IntPtr hwnd )
        {
            // Comparing first keeps a handle registered by a different window from being reset.
            if ( ActiveNonmodalForms.HwndInsertWPRef==hwnd )
                ActiveNonmodalForms.HwndInsertWPRef = System.IntPtr.Zero;
        }
    }
}
