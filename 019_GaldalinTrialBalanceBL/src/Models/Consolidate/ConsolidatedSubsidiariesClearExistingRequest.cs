/*
 * Sends a clear-existing-subsidiaries data request for one consolidated trial balance. The handler
 * looks up that trial balance by binder and document id and keys the data request by its integer
 * id. It then updates the context time stamp and lets the trial balance handle the same request.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
	/// <summary>
	/// Clears All Existing Consolidated Subsidiaries
	/// </summary>
	/// <remarks>
	/// This is only a valid request on the Consolidated Trial balance.
	/// </remarks>
	public class ConsolidatedSubsidiariesClearExistingRequestHandler : IRequestHandler
	{
		private readonly IContext _context;

		public ConsolidatedSubsidiariesClearExistingRequestHandler(IContext context)
		{
			_context = context;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedSubsidiariesClearExistingRequest);
		}

		public RequestResult Handle(ConsolidatedSubsidiariesClearExistingRequest request)
		{
			var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

			var dataRequest = new ConsolidatedSubsidiariesClearExistingDataRequest
			{
				TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId
			};

			_context.TBDataContext.RequestSink.Handle(dataRequest);

			// The time stamp is updated after the data request and before the trial balance sees
			// the request.
			_context.UpdateTimeStamp();

			consolidatedTrialBalance.Handle(request);

			return RequestResult.Success;
		}
	}

	/// <summary>
	/// Names the binder and the consolidated document, which the handler uses to find the trial
	/// balance.
	/// </summary>
	public class ConsolidatedSubsidiariesClearExistingRequest
	{
		public BinderGuid BinderGuid { get; set; }
		public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
	}
}
