/*
 * Base lookup editor that binds a DataView, by default wrapped with a blank entry. It builds its
 * columns from the data and lets Delete or Backspace clear the value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.UI.UserControls
{
    internal class RepositoryItemLookupEditWithNullItem : RepositoryItemLookUpEdit
    {
        public RepositoryItemLookupEditWithNullItem(DataView data, string blankColumn, bool includeBlankItem = true)
        {
            if (includeBlankItem)
            {
                DataSource = new DataSourceWithNullItem(data, blankColumn);
            }
            else
            {
                DataSource = data;
            }
            // Creates lookup columns from the data source's fields, so derived constructors can
            // adjust them after this constructor returns.
            PopulateColumns();
            ForceInitialize();
            ShowHeader = false;

            KeyDown += RepositoryItemLookupEditWithNullItem_KeyDown;
        }

        private void RepositoryItemLookupEditWithNullItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Delete) || e.KeyCode.Equals(Keys.Back))
            {
                (sender as LookUpEdit).EditValue = null;
            }
        }
    }
}
