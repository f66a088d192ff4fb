using System.Data;

using DevExpress.XtraEditors.Controls;

using Galdalin.TrialBalance.UI.UserControls;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    // The classifications grid's account class lookup, declared nowhere in the tree; built as its sibling
    // AccountTypeEditControl is, over the account classes 107's DAL_GetAccountClasses lists (AccountClassIntId,
    // Abbreviation, Description, AccountTypeIntId, Sequence): it stores the id, shows the abbreviation and lists only
    // abbreviation and description, with no null item.
    internal class AccountClassEditControl : RepositoryItemLookupEditWithNullItem
    {
        public AccountClassEditControl(DataView data)
            : base(data, "AccountClassIntId", false)
        {
            ValueMember = "AccountClassIntId";
            DisplayMember = "Abbreviation";
            foreach (LookUpColumnInfo columnInfo in Columns)
            {
                if (columnInfo.FieldName != "Abbreviation" && columnInfo.FieldName != "Description")
                {
                    columnInfo.Visible = false;
                }
            }
            NullText = "<Select AccountClass>";
        }
    }
}
