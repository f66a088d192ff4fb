/*
 * Answers questions about a grouping list loaded by id through the injected loader: whether it is
 * a tax list, whether it may send to tax, and whether it may use the M3 option. It also writes M3
 * types onto federal tax journal entries for a group's accounts. A nonzero tax entity number marks
 * a tax list, and that test gates both CanSendToTax and the M3 update.
 */
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupingListModel : IGroupingListModel
    {
        private readonly ILoadGroupingLists _loader;
        private readonly IWrapAOPTX _aoptx;
        private readonly IGroupClassificationsDal _dal;
        public GroupingListModel( ILoadGroupingLists loader, IWrapAOPTX aoptx, IGroupClassificationsDal dal )
        {
            _loader = loader;
            _aoptx = aoptx;
            _dal = dal;
        }

        public bool CanSendToTax( GroupingListDataModel groupingList )
        {
            if ( groupingList == null )
            {
                return false;
            }

            if ( !IsTaxGroupingList( groupingList ) ) return false;

            // Vendor type 2 qualifies only from creation year 2004 on, types 5 and 4 qualify in
            // any year, and any other type, including none, is rejected; for example, type 2
            // created in 2003 returns false.
            if ( groupingList.VendorTypeId == 2 && groupingList.CreationYear >= 2004 ) { return true; }

            if ( groupingList.VendorTypeId == 5 ) { return true; }

            if ( groupingList.VendorTypeId == 4 ) { return true; }

            return false;
        }

        public GroupingListDataModel Load( int groupingListId )
        {
            return _loader.Load( groupingListId );
        }

        public bool CanUseM3Option( GroupingListDataModel groupingList )
        {
            if ( groupingList == null )
            {
                return false;
            }

            if ( !groupingList.VendorTypeId.HasValue )
            {
                return false;
            }

            if ( !( groupingList.VendorTypeId.Value == 2 ) )
            {
                return false;
            }

            // For example, vendor type 2 created in 2006 with M3Status 1 returns true, while one
            // created in 2005 returns false whatever its status.
            if ( groupingList.CreationYear < 2006 )
            {
                return false;
            }

            return groupingList.M3Status == 1;
        }

        /// <summary>
        /// Virtual, so a subclass can redefine what counts as a tax list, and CanSendToTax, the id
        /// overload and the M3 update all go through it.
        /// </summary>
        public virtual bool IsTaxGroupingList( GroupingListDataModel groupingList )
        {
            if ( groupingList == null ) { return false; }
            return groupingList.TaxEntityNumber != 0;
        }

        public bool IsTaxGroupingList( int groupingListId )
        {
            var groupingListHeader = Load( groupingListId );
            return IsTaxGroupingList( groupingListHeader );
        }

        public void SetM3TypeOnFederalTaxJournalEntriesToGroupOrSubgroupDefault( int groupingListId, int groupDataModelId )
        {
            var groupingListHeader = Load( groupingListId );
            if ( !IsTaxGroupingList( groupingListHeader ) )
            {
                return;
            }

            var accountIds = _dal.DAL_GetAccIdFromGroupID( groupDataModelId );
            foreach ( var accountId in accountIds )
            {
                string defM3Type;

                // Each account of the group gets an empty M3 type string, and nothing is written
                // when the list is not a tax list.
                defM3Type = string.Empty;

                _aoptx.UpdateFederalTaxJournalEntriesM3Type( groupingListId, defM3Type, accountId );
            }
        }
    }
}
