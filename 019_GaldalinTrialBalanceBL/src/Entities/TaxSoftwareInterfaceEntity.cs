/*
 * Interprets a tax software interface record, whose fields are stored as text, against the trial
 * balance it belongs to. Numeric identifiers are parsed on each read and searched for in the trial
 * balance's views, columns and grouping lists. The tax vendor and vendor year are reached through
 * the grouping list that this search finds. Flag fields are decoded from text into booleans, and
 * nothing is cached between reads.
 */
using System.Linq;
using Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface;


namespace Galdalin.TrialBalance.BL.Entities
{
    public class TaxSoftwareInterfaceEntity : ITaxSoftwareInterfaceEntity
    {
        private readonly ITrialBalanceEntity _trialBalance;
        private readonly TaxSoftwareInterfaceDataModel _dataModel;

        public TaxSoftwareInterfaceEntity(ITrialBalanceEntity trialBalance, TaxSoftwareInterfaceDataModel dataModel)
        {
            _trialBalance = trialBalance;
            _dataModel = dataModel;
        }

        public ITaxVendorEntity TaxVendor
        {
            get
            {
                // This requires GroupingList to be non-null. That fails when no trial balance was
                // supplied or when no grouping list has the parsed id.
                return GroupingList.TaxVendor;
            }
        }

        public ITaxVendorYearEntity TaxVendorYear
        {
            get
            {
                int taxYear;
                // An unparseable tax year becomes 0, which then matches only a vendor year of 0.
                // Otherwise the first vendor year equal to it is returned, or null if none is
                // equal.
                int.TryParse(_dataModel.TaxYear, out taxYear);
                return TaxVendor.Years.FirstOrDefault(vy => vy.Year == taxYear);
            }
        }

        public string TaxEntityId
        {
            get
            {
                return _dataModel.TaxProduct;
            }
        }

        public string TaxReturnId
        {
            get
            {
                return _dataModel.TaxReturnId;
            }
        }

        public int TaxYear
        {
            get
            {
                int taxYear;
                int.TryParse(_dataModel.TaxYear, out taxYear);
                return taxYear;
            }
        }

        public ITbviewEntity TbView
        {
            get
            {
                int tbViewId;
                int.TryParse(_dataModel.TbViewId, out tbViewId);
                // The null-conditional returns null when no trial balance was supplied. An
                // unparseable id is searched for as 0, as in the Column and GroupingList lookups.
                return _trialBalance?.Tbviews.FirstOrDefault(v => v.Id == tbViewId);
            }
        }

        public IColumnEntity Column
        {
            get
            {
                int columnId;
                int.TryParse(_dataModel.ColumnId, out columnId);
                return _trialBalance?.Columns.FirstOrDefault(c => c.Id == columnId);
            }
        }

        public IGroupingListEntity GroupingList
        {
            get
            {
                int groupingListId;
                int.TryParse(_dataModel.GroupingListId, out groupingListId);
                return _trialBalance?.GroupingLists.FirstOrDefault(gl => gl.Id == groupingListId);
            }
        }

        public bool IsDynaLinked
        {
            get
            {
                // Only the exact text "1" counts as linked; "0", null and any other value give
                // false.
                return _dataModel.DynaLinkFlag == "1";
            }
        }

        public bool IsQuikLinked
        {
            get
            {
                return _dataModel.QuikLinkFlag == "1";
            }
        }

        public bool IsAccess
        {
            get
            {
                // The value needs at least two characters: "01" gives true, but a lone "0" gives
                // false even though it starts with 0.
                if (!string.IsNullOrEmpty(_dataModel.TaxSoftware) && _dataModel.TaxSoftware.Length > 1)
                {
                    return (_dataModel.TaxSoftware.StartsWith("0"));
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsGlobalfx
        {
            get
            {
                if (!string.IsNullOrEmpty(_dataModel.TaxReturnId))
                {
                    // The match is case-sensitive, so ":gfx" in the return id does not count.
                    return (_dataModel.TaxReturnId.Contains(":GFX"));
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
