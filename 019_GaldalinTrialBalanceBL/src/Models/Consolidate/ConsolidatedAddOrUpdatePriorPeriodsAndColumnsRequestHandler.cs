/*
 * Records a subsidiary's prior periods and columns against a consolidated trial balance. Handle
 * looks up both trial balances in the same binder and checks the subsidiary abbreviation. It then
 * sends one data request carrying both integer ids, the subsidiary's bin database name, its column
 * and its abbreviation. Finally the consolidated trial balance is given the original request.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
	/// <summary>
	/// Adds Or Updates Prior Periods And/Or Columns for Consolidated Subsidiaries
	/// </summary>
	/// <remarks>
	/// This is only a valid request on the Consolidated Trial balance.
	/// </remarks>
	public class ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequestHandler : IRequestHandler
	{
		private readonly IContext _context;
		private readonly IErrorHandler _errorHandler;

		public ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequestHandler(IContext context, IErrorHandler errorHandler)
		{
			_context = context;
			_errorHandler = errorHandler;
		}

		public RequestResult Handle(object request)
		{
			// A request of any other type reaches the typed overload as null.
			return Handle(request as ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest);
		}

		public RequestResult Handle(ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest request)
		{
			var subsidiaryRequest = request.Subsidiary;
			short subsidiaryColumnBalanceId = subsidiaryRequest.SubsidiaryColumnId.Value;

			var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
			var subsidiaryTrialBalance = _context.GetTrialBalance(request.BinderGuid, (AlternateWorkpaperGuid)subsidiaryRequest.SubsidiaryDocId.Value);

			// Validation runs after both lookups, so an abbreviation that is too long stops the
			// call before any data request is sent.
			ValidateAbbreviation(subsidiaryRequest);

			// A subsidiary column id of 10001 is sent as 3, while 10000 and below pass through
			// unchanged.
			if (subsidiaryColumnBalanceId > 10000)
			{
				subsidiaryColumnBalanceId = 3;
			}

			var dataRequest = new ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest
			{
				ConsolidatedTrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
				ConsolidatedColumnId = request.Subsidiary.ConsolidatedColumnId.Value,
				SubsidiaryTrialBalanceId = subsidiaryTrialBalance.DataModel.TrialBalanceIntId,
				SubsidiaryBinName = subsidiaryTrialBalance.DataModel.BinDatabaseName,
				SubsidiaryColumnBalanceId = subsidiaryColumnBalanceId,
				SubsidiaryAbbreviation = request.Subsidiary.Abbreviation
			};

			_context.TBDataContext.RequestSink.Handle(dataRequest);

			// The consolidated trial balance handles the request only after the data request has
			// been handled.
			consolidatedTrialBalance.Handle(request);

			return RequestResult.Success;
		}

		private void ValidateAbbreviation(SubsidiaryRequestModel subsidiary)
		{
			// The limit applies to the trimmed text, so surrounding spaces do not count toward the
			// 32 characters.
			if (subsidiary.Abbreviation.Trim().Length > 32)
			{
				// The message box is shown first, and then the exception ends Handle before
				// anything is written.
				_errorHandler.DisplayMessageBox(MessageId.NameTooLong);
				throw new GaldalinApplicationException(ErrorHandler.GetMessage(MessageId.NameTooLong, ""));
			}
		}
	}
}
