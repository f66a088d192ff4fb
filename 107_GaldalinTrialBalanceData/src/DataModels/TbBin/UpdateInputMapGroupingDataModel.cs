/*
 * Holds eight values as a plain record, with one private field per public get/set property and no
 * checks or side effects. An instance starts with zeros, null strings and DateTime.MinValue, and
 * it is filled through the setters in any order.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class UpdateInputMapGroupingDataModel
    {
        private long m_TrialBalanceIntId;
        private int m_GroupingListId;
        private int m_GroupingIntId;
        private int m_AccountIntId;
        private string m_Account;
        /// <summary>
        /// Account, Group and SubGroup are free text stored as given, null included, and nothing
        /// here ties them to the matching integer ids above.
        /// </summary>
        private string m_Group;
        private string m_SubGroup;
        private DateTime m_LastUpdatedDtTm;

        public long TrialBalanceIntId
        {
            get { return m_TrialBalanceIntId; }
            set { m_TrialBalanceIntId = value; }
        }

        public int GroupingListId
        {
            get { return m_GroupingListId; }
            set { m_GroupingListId = value; }
        }

        public int GroupingIntId
        {
            get { return m_GroupingIntId; }
            set { m_GroupingIntId = value; }
        }

        public int AccountIntId
        {
            get { return m_AccountIntId; }
            set { m_AccountIntId = value; }
        }

        public string Account
        {
            get { return m_Account; }
            set { m_Account = value; }
        }

        public string Group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        public string SubGroup
        {
            get { return m_SubGroup; }
            set { m_SubGroup = value; }
        }

        public DateTime LastUpdatedDtTm
        {
            get { return m_LastUpdatedDtTm; }
            set { m_LastUpdatedDtTm = value; }
        }

        /// <summary>
        /// The constructor sets nothing, so every field keeps its default until it is assigned.
        /// </summary>
        public UpdateInputMapGroupingDataModel()
        {
        }
    }
}
