/*
 * Turns raw string fields of a grouping record into typed values: a blank option code becomes
 * empty, and "T"/"F" flag strings become booleans, with a Z-group argument able to override them.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupDataModelTranslator : ITranslateGroupDataModels
    {
        public string TranslateOptionCode( GroupingDataModel groupingDataModel )
        {
            if ( !string.IsNullOrWhiteSpace( groupingDataModel.OptionCode ) ) { return groupingDataModel.OptionCode; }
            return string.Empty;
        }

        public bool TranslateSendToTaxFlag( GroupingDataModel groupingDataModel, bool isZGroup )
        {
            // True only when the stored flag is exactly "F" and the group is not a Z group; for
            // example, "F" with isZGroup false gives true, while "T", null or any Z group gives
            // false.
            return groupingDataModel.SendDataToTaxFlag == "F" && !isZGroup;
        }

        public bool TranslateDoNotModify( GroupingDataModel groupingDataModel, bool isZGroup )
        {
            var doNotModify = groupingDataModel.DoNotModifyFlag == "T";
            // A blank first-level index clears the flag, but the Z-group check below runs
            // afterwards and still forces true.
            if ( string.IsNullOrWhiteSpace( groupingDataModel.FirstLevelIndex ) )
            {
                doNotModify = false;
            }

            if ( isZGroup )
            {
                doNotModify = true;
            }

            return doNotModify;
        }

        public bool TranslateDoNotModify( GroupingDataModel groupingDataModel )
        {
            var doNotModify = groupingDataModel.DoNotModifyFlag == "T";
            if ( string.IsNullOrWhiteSpace( groupingDataModel.FirstLevelIndex ) )
            {
                doNotModify = false;
            }
            return doNotModify;
        }
    }
}
