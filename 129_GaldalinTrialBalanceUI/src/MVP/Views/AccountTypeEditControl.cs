/*
 * Lookup editor for choosing an account type. It binds by AccountTypeIntId, shows Name, and lists
 * only Name and Description in its dropdown.
 */
using System.Data;

using DevExpress.XtraEditors.Controls;

using Galdalin.TrialBalance.UI.UserControls;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    internal class AccountTypeEditControl : RepositoryItemLookupEditWithNullItem
    {
        #region Contructors

        public AccountTypeEditControl(DataView data)
            : base(data, "AccountTypeIntId", false)
        {
            ValueMember = "AccountTypeIntId";
            DisplayMember = "Name";
            // Columns created by the base constructor are hidden unless they are Name or
            // Description.
            foreach (LookUpColumnInfo columnInfo in Columns)
            {
                if (columnInfo.FieldName != "Name" && columnInfo.FieldName != "Description")
                {
                    columnInfo.Visible = false;
                }
            }
            // Shown when no account type is selected.
            NullText = "<Select AccountType>";
        }

        #endregion
    }
}
