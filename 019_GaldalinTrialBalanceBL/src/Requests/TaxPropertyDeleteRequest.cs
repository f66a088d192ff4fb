/*
 * Carries a property number, a trial balance, a grouping list id and a property type string
 * through pass-through properties, with no validation.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TaxPropertyDeleteRequest
    {
        private int m_PropertyNum;
        private TrialBalanceGuid m_TrialBalanceGuid;
        private int m_GroupingListId;
        /// <summary>
        /// PropertyType is free text that stays null unless set; nothing here limits its values.
        /// </summary>
        private string m_PropertyType;

        public int PropertyNum 
        { 
            get => m_PropertyNum; 
            set => m_PropertyNum = value; 
        }
        public TrialBalanceGuid TrialBalanceGuid 
        { 
            get => m_TrialBalanceGuid; 
            set => m_TrialBalanceGuid = value; 
        }
        public int GroupingListId 
        { 
            get => m_GroupingListId; 
            set => m_GroupingListId = value; 
        }
        public string PropertyType 
        { 
            get => m_PropertyType; 
            set => m_PropertyType = value; 
        }
    }
}
