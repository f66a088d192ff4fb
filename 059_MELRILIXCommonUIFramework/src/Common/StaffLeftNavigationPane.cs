/*
 * Pairs a left navigation item string with an enabled flag; the parameterless constructor leaves
 * the item null and the flag false.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class StaffLeftNavigationPane
    {
        #region Public Fields
        public string LeftnavigationItem;
        public bool IsItemEnable;
        #endregion Public Fields

        #region Constructors
        public StaffLeftNavigationPane()
        {
        }

        public StaffLeftNavigationPane(string leftNavigationItem, bool isItemEnable)
        {
            LeftnavigationItem = leftNavigationItem;
            IsItemEnable = isItemEnable;
        }
        #endregion Constructors
    }
}
