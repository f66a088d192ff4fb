/*
 * Pairs a short view ID with a name in a mutable holder; setters store any value unchecked,
 * including null names.
 */
namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    internal class ViewListInfo
    {
        private short _viewIntID;
        public short ViewIntID
        {
            get => _viewIntID;
            set => _viewIntID = value;
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => _name = value;
        }
    }
}
