/*
 * Adapts a ConsolidationDataModel row, which links a subsidiary trial balance into a consolidated
 * one, to the IConsolidatedSubsidiaryEntity interface. Scalar properties read straight from the
 * row. The related subsidiary trial balance and grouping list are resolved on every access through
 * the consolidated trial balance's Binder, so results follow the binder's current contents.
 */
using System.Linq;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class ConsolidationSubsidiaryEntity : IConsolidatedSubsidiaryEntity
    {
        private readonly TrialBalanceEntity _consolidatedTrialBalance;
        private readonly ConsolidationDataModel _dataModel;

        public ConsolidationSubsidiaryEntity(TrialBalanceEntity consolidatedTrialBalance, ConsolidationDataModel dataModel)
        {
            _dataModel = dataModel;
            _consolidatedTrialBalance = consolidatedTrialBalance;
        }
        
        public long SubsidiaryGroupingListIntId 
        { 
            get { return _dataModel.SubsidiaryGroupingListIntId; } 
        }
        /// <summary>
        /// The period mapping id is stored in the model as SubsidiaryColumnId.
        /// </summary>
        public short SubsidiaryBalanceTypePeriodMappingIntId 
        { 
            get { return _dataModel.SubsidiaryColumnId; } 
        }
        /// <summary>
        /// Maps to the model's ConsolidatedColumnId.
        /// </summary>
        public short ConsolidateBalanceTypePeriodMappingIntId 
        { 
            get { return _dataModel.ConsolidatedColumnId; } 
        }
        public short ConsolidationLevel 
        { 
            get { return _dataModel.ConsolidationLevel; } 
        }
        public string UseNameInThisTrialBalanceFlg
        {
            get { return _dataModel.UseNameInThisTrialBalanceFlg; }
        }
        public short NumberOfPriorPeriodsToImport 
        { 
            get { return _dataModel.NumberOfPriorPeriodsToImport; } 
        }
        public short Sequence 
        { 
            get { return _dataModel.Sequence; } 
        }
        public short RoundToNearestDigit 
        { 
            get { return _dataModel.RoundToNearestDigit; } 
        }
        public AlternateWorkpaperGuid SubsidiaryDocGuid 
        { 
            get { return _dataModel.SubsidiaryDocGuid; } 
        }

        public ITrialBalanceEntity ConsolidatedTrialBalance { get { return _consolidatedTrialBalance; } }
        /// <summary>
        /// Looks the subsidiary up in the consolidated trial balance's Binder by SubsidiaryDocGuid
        /// each time the property is read.
        /// </summary>
        public ITrialBalanceEntity SubsidiaryTrialBalance { get { return _consolidatedTrialBalance.Binder.GetTrialBalance(_dataModel.SubsidiaryDocGuid); } }
        /// <summary>
        /// Yields null when no grouping list in the subsidiary has an Id equal to
        /// SubsidiaryGroupingListIntId.
        /// </summary>
        public IGroupingListEntity SubsidiaryGroupingList { get { return SubsidiaryTrialBalance.GroupingLists.FirstOrDefault(gl => gl.Id == _dataModel.SubsidiaryGroupingListIntId); } }
    }
}
