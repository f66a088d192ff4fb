namespace CFRBinderCleanUp.BL.Entity
{
    public sealed partial class Doc
    {
        /// <summary>
        /// The doc table's doctype values that ProblemBinderRecordBuilder tells apart. The tree numbers none of these
        /// three (the doctypes it does number: 1 tab, 2 workpaper, 3 manual, 5-8 and 22-25 trial balances, 999, 1000,
        /// 2000, -1 unknown); each takes a number that collides with no doctype the tree uses.
        /// </summary>
        public enum doc_type
        {
            internal_doc = -2,
            masterfile = -3,
            trial_balance = -4
        }
    }
}
