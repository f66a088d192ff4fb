/*
 * Creates or replaces one subsidiary on a consolidated trial balance. Handle finds the
 * consolidated trial balance and searches its Subsidiaries for an entry with the requested
 * subsidiary document id. If one exists, it first sends a delete data request. It then sends an
 * insert data request built from the same fields. Afterwards it updates the context time stamp and
 * passes the request to the trial balance.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
	/// <summary>
	/// Processes a consolidated subsidiary - create, update or reprocess
	/// </summary>
	public class ConsolidatedSubsidiaryProcessRequestHandler : IRequestHandler
	{
		private readonly IContext _context;

		public ConsolidatedSubsidiaryProcessRequestHandler(IContext context)
		{
			_context = context;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedSubsidiaryProcessRequest);
		}

		public RequestResult Handle(ConsolidatedSubsidiaryProcessRequest request)
		{
			var subsidiaryRequest = request.SubsidiaryRequest;
			// The same document id is used for both the lookup below and the data requests.
			var subsidiaryDocId = (AlternateWorkpaperGuid)subsidiaryRequest.SubsidiaryDocId;
			var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

			//delete existing subsidiary
			ISubsidiaryEntity subsidiaryEntity = consolidatedTrialBalance.Subsidiaries.FirstOrDefault(s => s.SubsidiaryDocGuid == subsidiaryDocId);
			// Only the first match is used, and with no match the delete is skipped so only the
			// insert runs.
			if (subsidiaryEntity != null)
			{
				// The delete is filled from the incoming request, not from the stored entity, so
				// its values match the insert below.
				var deleteRequest = new ConsolidatedSubsidiaryDeleteDataRequest
				{
					TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
					ConsolidatedColumnId = subsidiaryRequest.ConsolidatedColumnId.Value,
					ConsolidationLevel = (short)request.ConsolidationLevel,
					NumberOfPriorPeriodsToImport = request.NumberOfPriorPeriodToImport,
					Sequence = subsidiaryRequest.Sequence,
					RoundToNearestDigit = (short)request.RoundToNearestDigit,
					SubsidiaryColumnId = subsidiaryRequest.SubsidiaryColumnId.Value,
					SubsidiaryDocGuid = subsidiaryDocId,
					SubsidiaryGroupingListIntId = subsidiaryRequest.GroupingListId.Value,
					UseNameInThisTrialBalanceFlg = subsidiaryRequest.OverridingList ? "T" : "F"
				};

				_context.TBDataContext.RequestSink.Handle(deleteRequest);
			}

			// The insert is built on every call, whether or not a delete was sent. The enum values
			// are cast to short, and OverridingList becomes "T" or "F".
			var dataRequest = new ConsolidatedSubsidiaryInsertDataRequest
			{
				TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
				ConsolidatedColumnId = subsidiaryRequest.ConsolidatedColumnId.Value,
				ConsolidationLevel = (short)request.ConsolidationLevel,
				NumberOfPriorPeriodsToImport = request.NumberOfPriorPeriodToImport,
				Sequence = subsidiaryRequest.Sequence,
				RoundToNearestDigit = (short)request.RoundToNearestDigit,
				SubsidiaryColumnId = subsidiaryRequest.SubsidiaryColumnId.Value,
				SubsidiaryDocGuid = subsidiaryDocId,
				SubsidiaryGroupingListIntId = subsidiaryRequest.GroupingListId.Value,
				UseNameInThisTrialBalanceFlg = subsidiaryRequest.OverridingList ? "T" : "F"
			};

			_context.TBDataContext.RequestSink.Handle(dataRequest);

			// The time stamp follows both writes, so it changes only if they return without
			// throwing.
			_context.UpdateTimeStamp();

			// The trial balance handles the request last, after the stored subsidiary rows have
			// been changed.
			consolidatedTrialBalance.Handle(request);

			return RequestResult.Success;
		}
	}
}
