namespace Galdalin.TrialBalance.BL.Requests
{
    using Galdalin.TrialBalance.Infrastructure;
    using System.Runtime.InteropServices;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class GroupingDeleteRequest
    {
        private TrialBalanceGuid _TrialBalanceGuid;
        /// <summary>
        /// This field starts at 0 and the setter accepts any int, including negatives.
        /// </summary>
        private int _GroupingListId;
        /// <summary>
        /// This field stays null until it is assigned.
        /// </summary>
        private string _FirstLevelIndex;

        public TrialBalanceGuid TrialBalanceGuid
        {
            get
            {
                return this._TrialBalanceGuid;
            }
            set
            {
                this._TrialBalanceGuid = value;
            }
        }
        
        public int GroupingListId
        {
            get
            {
                return this._GroupingListId;
            }
            set
            {
                this._GroupingListId = value;
            }
        }
        
        public string FirstLevelIndex
        {
            get
            {
                return this._FirstLevelIndex;
            }
            set
            {
                this._FirstLevelIndex = value;
            }
        }
    }
}
