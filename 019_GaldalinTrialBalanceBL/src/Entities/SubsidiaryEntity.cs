/*
 * Exposes one subsidiary link of a consolidation as read-only properties over a
 * ConsolidationDataModel. Scalar settings pass straight through from the data model. Column and
 * grouping-list properties look up the stored ids in the consolidated or subsidiary trial balance
 * on every read, so nothing is cached and each result follows the current contents of those
 * collections. Only the data model is required at construction; either trial balance may be null,
 * and the lookups that check for this return null.
 */
using System;
using System.Linq;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Infrastructure;
using Galdalin.TrialBalance.Infrastructure;
using System.Runtime.Serialization.Formatters.Binary;
using Autofac;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Common.ErrorHandling.Attributes;
using Galdalin.Common.ErrorHandling.Enums;
using Galdalin.CommonLibrary.Database;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.DAL.ImportExport;
using Galdalin.TrialBalance.BL.InMemoryDatabase;
using TBServicesAPILib;
using Galdalin.TrialBalance.BL.MethodStatus;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Performance;
using Galdalin.TrialBalance.Data.Entities;
using Galdalin.TrialBalance.DAL.MainDb;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.Models.Consolidate;




namespace Galdalin.TrialBalance.BL.Entities
{
    public class SubsidiaryEntity : ISubsidiaryEntity
    {
        #region Members

        private readonly ITrialBalanceEntity _consolidatedTrialBalance;
        private readonly ConsolidationDataModel _dataModel;
        private readonly ITrialBalanceEntity _subsidiaryTrialBalance;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Every property reads dataModel, so it is the only argument that is rejected when null;
        /// the two trial balances are stored as given, possibly null.
        /// </summary>
        public SubsidiaryEntity(ConsolidationDataModel dataModel, ITrialBalanceEntity consolidatedTrialBalance, ITrialBalanceEntity subsidiaryTrialBalance)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            _dataModel = dataModel;

            _consolidatedTrialBalance = consolidatedTrialBalance;
            _subsidiaryTrialBalance = subsidiaryTrialBalance;



        }
        #endregion Constructors

        #region Properties



        public AlternateWorkpaperGuid SubsidiaryDocGuid
        {
            get
            {
                return _dataModel.SubsidiaryDocGuid;
                



            }
        }

        public string Abbreviation
        {
            get
            {
                if (_consolidatedTrialBalance == null) return null;
                else
                {
                    // Takes the first consolidated column whose Id equals the stored
                    // ConsolidatedColumnId; when no column matches, the abbreviation is null
                    // rather than an exception.
                    var foo = _consolidatedTrialBalance.Columns.FirstOrDefault(b => b.Id == _dataModel.ConsolidatedColumnId);
                    if (foo == null) return null;
                    return foo.Abbreviation;
                }
                
            }
        }

        public ITrialBalanceEntity SubsidiaryTrialBalance
        {
            get
            {
                return _subsidiaryTrialBalance;
            }
        }

        public IColumnEntity SubsidiarySourceColumn
        {
            get
            {
                if (_subsidiaryTrialBalance == null) return null;
                // Looks up the subsidiary column by SubsidiaryColumnId on each read; the result is
                // null when no column has that id.
                return _subsidiaryTrialBalance.Columns.FirstOrDefault(s => s.Id == _dataModel.SubsidiaryColumnId);
            }
        }

        public IGroupingListEntity SubsidiaryGroupingList
        {
            get
            {
                if (_subsidiaryTrialBalance == null) return null;
                // Matches on SubsidiaryGroupingListIntId; the result is null when the subsidiary
                // trial balance has no grouping list with that id.
                return _subsidiaryTrialBalance.GroupingLists.FirstOrDefault(s => s.Id == _dataModel.SubsidiaryGroupingListIntId);
            }
        }


        public ConsolidationLevels ConsolidationLevel
        {
            get
            {
                // The stored number is cast directly, so a value with no named ConsolidationLevels
                // member is still returned, just unnamed.
                return (ConsolidationLevels)_dataModel.ConsolidationLevel;
            }
        }

        public short NumberOfPriorPeriodsToImport
        {
            get
            {
                return _dataModel.NumberOfPriorPeriodsToImport;
            }
        }

        public string UseNameInThisTrialBalanceFlg
        {
            get
            {
                return _dataModel.UseNameInThisTrialBalanceFlg;
            }
        }

        public short Sequence
        {
            get
            {
                return _dataModel.Sequence;
            }
        }

        public ConsolidationRoundingOptions RoundToNearestDigit
        {
            get
            {
                // Same direct cast as ConsolidationLevel, here into ConsolidationRoundingOptions.
                return (ConsolidationRoundingOptions)_dataModel.RoundToNearestDigit;
            }
        }

        public IColumnEntity ConsolidatedColumn
        {
            get                
            {
                // Uses the same lookup that Abbreviation reads its text from, and it is repeated
                // on every read, so the two properties always refer to the same column.
                return _consolidatedTrialBalance.Columns.FirstOrDefault(s => s.Id == _dataModel.ConsolidatedColumnId);
            }
        }

        public DateTime LastUpdatedDtTm
        {
            get
            {
                return _dataModel.LastUpdated;
            }
        }

        #endregion

    }
}
