using System;
using System.Linq;

using Microsoft.VisualBasic;

using PostSharp;

using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    /// Rebuilds the subsidiary setup of one consolidated trial balance from the request's
    /// subsidiary list, in Sequence order, and recalculates it. Each subsidiary gets one
    /// consolidated column and one prior period that share the same number.
    /// </summary>
    public class ConsolidatedSubsidiaryColumnsSetupRequestHandler : IRequestHandler
    {
        // required to access the various workpaperentities and requestsink
        private readonly IContext _context;

        public ConsolidatedSubsidiaryColumnsSetupRequestHandler(IContext context)
        {
            _context = context;
        }

        public RequestResult Handle(object request)
        {
            // A request of another type arrives here as null, and the typed overload then fails on
            // its first member access.
            return Handle(request as ConsolidatedSubsidiaryColumnsSetupRequest);
        }

        /* 
		** As TB is coded now ... is It never creates new column on the consolidated trial balance,
		** in this class it will check if any new subsidiary trial balance is being consolidated it will add it on
		** consolidated trial balance.  Similary, it will check if any existing subsidiary trial balance is being 
		** removed it will remove it additionaly prior period will be also verified if consolidation would contain
		** any new prior period added on the subsidiary trial balance        
        */
        public RequestResult Handle(ConsolidatedSubsidiaryColumnsSetupRequest request)
        {
            // get wp entity for the consolidated trial balance
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            // clear the existing subsidiaries on the consolidated trial balance
            ClearExistingSubsidiaries(request);

            // create a list matchig the incoming request list
            var subsidiariesForProcessing = new System.Collections.Generic.List<SubsidiaryRequestModel>(request.Subsidiaries);

            // incoming request will have updated list of subsidiaries that it is supposed
            // to have on the consolidated trial balance
            // i.e. if subsidiaries on consolidated trial balance was X and also the same subsidiaries
            // comes in request it will check if the date has been changed and accordingly update it
            // along with it if subsidiaries on consolidated trial balnace was X,Y,Z and request only
            // have Y and Z, subsidiary X is to be removed. similary, incoming reuest may contain completely
            // different subsidiaries like A,B,C from the first time trial balance is getting consolidated
            var newColumnIdGenerator = new NewColumnIdGenerator(request.MaximumUsedSubsidiaryColumnId);

            // loop over all incoming request
            foreach (var subsidiaryRequest in subsidiariesForProcessing.OrderBy(s => s.Sequence).ToList())
            {
                // get the subsidiary entity 
                var alternateWorkpaperGuid = (AlternateWorkpaperGuid)(subsidiaryRequest.SubsidiaryDocId ?? Guid.Empty);

                // get the subsidiary trial balance
                var subsidiaryTrialBalance = _context.GetTrialBalance(request.BinderGuid, alternateWorkpaperGuid);

                // A missing subsidiary doc id becomes Guid.Empty before the lookup, so a null id
                // and an unknown id both end here.
                if (subsidiaryTrialBalance == null) throw new ArgumentException("request had a bad subsidiary doc id");

                // escape any single quotes
                var subsidiaryTrialBalanceName = Strings.Replace(subsidiaryTrialBalance.Name, "'", "''");

                // check if incoming request does not have
                // a column id usable for consolidation
                if (subsidiaryRequest.SubsidiaryColumnId == null) throw new ArgumentException("request had a bad subsidary column id");

                // The HasValue check above has to come first, because .Value on a null column id
                // would throw InvalidOperationException.
                var subsidiaryColumn = subsidiaryTrialBalance.Columns.FirstOrDefault(c => c.Id == subsidiaryRequest.SubsidiaryColumnId.Value);

                if (subsidiaryColumn == null) throw new ArgumentException("request had a bad subsidiary column id");

                // A subsidiary that already has a consolidated column keeps it. Only new ones draw
                // an id from the generator, which is seeded with MaximumUsedSubsidiaryColumnId.
                var consolidatedColumnId = subsidiaryRequest.ConsolidatedColumnId ?? newColumnIdGenerator.GetNewColumnId();

                // The assigned id is written back onto the request model, because the prior
                // period, column and link requests below all read it from there.
                subsidiaryRequest.ConsolidatedColumnId = consolidatedColumnId;

                // insert a new prior period if required
                InsertCurrentPriorPeriod
                (
                    request,
                    consolidatedColumnId
                );

                // insert a new column on the consolidated trial balance
                AddOrUpdateSubsidiaryCurrentPeriodColumn
                (
                    consolidatedTrialBalance,
                    consolidatedColumnId,
                    subsidiaryRequest,
                    subsidiaryTrialBalanceName
                );

                // insert any additional required prior periods and columns
                AddOrUpdateSubsidiaryPriorPeriodsAndColumns
                (
                    request,
                    subsidiaryRequest
                );


                // add a row to traillink with subsidiary name and link information
                SaveSubsidiaryOnConsolidatedTrialBalance
                (
                    request,
                    subsidiaryRequest
                );
            }

            // recalc all account amounts
            consolidatedTrialBalance.Handle(request);

            // save
            _context.UpdateTimeStamp();

            // do not remove this call
            // must be called to sync the DB, even if not accessing or changing any cell values,
            // any changes done here will only be saved, but the re-computation will not be performed
            AddM3BookedBalanceColumn(request);

            return RequestResult.Success;
        }

        /// <summary>
        /// The column id decides which path runs. A missing id is written straight to the data
        /// layer, while an existing column is sent through a ColumnUpdateRequest.
        /// </summary>
        private void AddOrUpdateSubsidiaryCurrentPeriodColumn
        (
            ITrialBalanceEntity consolidatedTrialBalance,
            short consolidatedColumnId,
            SubsidiaryRequestModel subsidiaryRequest,
            string subsidiaryTrialBalanceName
        )
        {
            // add a new recordser, bypassing any update logic, as the column may or may not
            // be present, so this can be an insert or an update
            if (consolidatedTrialBalance.Columns.All(c => c.Id != consolidatedColumnId))
            {
                // This goes straight to the data request sink, so no column update logic runs for
                // a freshly inserted column.
                InsertSubsidiarySourceColumn
                (
                    consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    subsidiaryRequest,
                    subsidiaryTrialBalanceName,
                    consolidatedColumnId
                );
            }
            else
            {
                // update the column using the request instead
                var consolidatedColumn = consolidatedTrialBalance.Columns.First(c => c.Id == consolidatedColumnId);

                // Every field except Description and Abbreviation is copied from the existing
                // column, so a rename leaves its balance type, formula and links unchanged.
                var tbUpdateRequest = new ColumnUpdateRequest
                {
                    BinderGuid = consolidatedTrialBalance.BinderGuid,
                    WorkpaperGuid = consolidatedTrialBalance.WorkpaperGuid,
                    Id = consolidatedColumn.Id,
                    BalanceTypeId = consolidatedColumn.BalanceType.BalanceTypeIntId,
                    PriorPeriodNumber = consolidatedColumn.PriorPeriodNumber,
                    Description = subsidiaryTrialBalanceName,
                    Abbreviation = subsidiaryRequest.Abbreviation,
                    ReferencedId = consolidatedColumn.ReferencedId,
                    Formula = consolidatedColumn.Formula
                };

                _context.RequestSink.Handle(tbUpdateRequest);
            }
        }

        /// <summary>
        /// The prior period number is the consolidated column id. Column 5, for example, pairs with
        /// prior period 5, so this must run before the column that refers to it is written.
        /// </summary>
        private void InsertCurrentPriorPeriod(ConsolidatedSubsidiaryColumnsSetupRequest request, short consolidatedColumnId)
        {
            // The trial balance is fetched again rather than passed in, so prior periods added for
            // earlier subsidiaries in the same loop are seen.
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            var priorPeriod = consolidatedTrialBalance.PriorPeriods.FirstOrDefault(pp => pp.PriorPeriodNo == consolidatedColumnId);

            // An existing prior period with this number is reused, which keeps re-running setup
            // from adding duplicates.
            if (priorPeriod == null)
            {
                var ppRequest = new ConsolidatedPriorPeriodInsertRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedDocId,
                    PriorPeriodNo = consolidatedColumnId
                };

                _context.RequestSink.Handle(ppRequest);
            }

        }

        private void AddOrUpdateSubsidiaryPriorPeriodsAndColumns
        (
            ConsolidatedSubsidiaryColumnsSetupRequest request,
            SubsidiaryRequestModel subsidiaryRequest
        )
        {
            var ppRequest = new ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedDocId,
                Subsidiary = subsidiaryRequest
            };

            _context.RequestSink.Handle(ppRequest);
        }

        /// <summary>
        /// A new subsidiary column always gets balance id 103, an empty formula and reference 0,
        /// and its PriorPeriodNumber equals its own id.
        /// </summary>
        private void InsertSubsidiarySourceColumn
        (
            long consolidatedTrialBalanceId,
            SubsidiaryRequestModel subsidiaryRequest,
            string subsidiaryTrialBalanceName,
            short consolidatedColumnId
        )
        {
            var insertDataRequest = new ConsolidatedSubsidiarySourceColumnInsertDataRequest
            {
                Model = new ColumnDataModel
                {
                    TrialBalanceId = consolidatedTrialBalanceId,
                    Id = consolidatedColumnId,
                    Description = subsidiaryTrialBalanceName,
                    Abbreviation = subsidiaryRequest.Abbreviation,
                    BalanceId = 103,
                    Formula = "",
                    PriorPeriodNumber = consolidatedColumnId,
                    ReferencedId = 0
                }
            };

            _context.TBDataContext.RequestSink.Handle(insertDataRequest);
        }

        // This will check if current trial balance has contains PPD columns and no column marked as M3Bookedbalance
        // then it will add new column as M3Bookedbalance (This is done due to the reason that some consolitation was being
        // done on Power builder side and this step was need when the consolidation was occuring for the first time)
        //
        // currently there is no there there are no chances that issue occur as all operation are being handled by 
        // BL but this step execute to execture anything on db which can attract computaion
        private void AddM3BookedBalanceColumn(ConsolidatedSubsidiaryColumnsSetupRequest request)
        {
            // This only checks whether column id 18 is present, so it never adds a second one. It
            // must stay after UpdateTimeStamp, as the comment in Handle explains.
            if (_context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId).Columns.Any(c => c.Id == 18) == false)
            {
                var booketBalanceColumnRequest = new ConsolidatedAddM3BookedBalanceColumnRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedDocId
                };

                _context.RequestSink.Handle(booketBalanceColumnRequest);
            }
        }

        /// <summary>
        /// This runs once per subsidiary after its columns exist. It carries the request-wide
        /// consolidation options along with that subsidiary's model.
        /// </summary>
        private void SaveSubsidiaryOnConsolidatedTrialBalance
        (
            ConsolidatedSubsidiaryColumnsSetupRequest request,
            SubsidiaryRequestModel subsidiaryRequest
        )
        {
            var subsidiaryProcessRequest = new ConsolidatedSubsidiaryProcessRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedDocId,
                ConsolidationLevel = request.ConsolidationLevel,
                IsReconsolidate = request.IsReconsolidate,
                NumberOfPriorPeriodToImport = request.NumberOfPriorPeriods,
                RoundToNearestDigit = request.RoundToNearestDigit,
                SubsidiaryRequest = subsidiaryRequest
            };

            _context.RequestSink.Handle(subsidiaryProcessRequest);
        }

        /// <summary>
        /// This runs before any subsidiary is processed, so subsidiaries left out of the request do
        /// not survive.
        /// </summary>
        private void ClearExistingSubsidiaries(ConsolidatedSubsidiaryColumnsSetupRequest request)
        {
            // clear old subsidiaries
            var clearRequest = new ConsolidatedSubsidiariesClearExistingRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedDocId
            };

            _context.RequestSink.Handle(clearRequest);
        }
    }
}
