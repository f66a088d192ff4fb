/*
 * Updates account balances in bulk by writing them to a temporary tab-separated file and handing
 * its path to IBalanceDataQueries.BulkBalanceUpdate. Handle(object) narrows the request and calls
 * the typed Handle. The typed Handle builds a TrialBalanceDataModel that carries only
 * TrialBalanceIntId. It then has CreateImportFile write the file under the workpaper path of a
 * fresh IWMDataContext, runs the query and deletes the file. The file has to exist until
 * BulkBalanceUpdate returns, so the delete comes strictly after it.
 */
using System;
using System.Text;
using System.IO;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class BulkBalanceUpdateDataRequestHandler : IRequestHandler
	{
		private readonly IBalanceDataQueries _dataQueries;

		/// <summary>
		/// Invoked once per import to get a new context, which is disposed as soon as its
		/// WorkpaperPath has been read.
		/// </summary>
		private readonly Func<IWMDataContext> _wmDataContextFactory;

		public BulkBalanceUpdateDataRequestHandler(IBalanceDataQueries dataQueries, Func<IWMDataContext> wmDataContextFactory)
		{
			try
			{
				_dataQueries = dataQueries;
				_wmDataContextFactory = wmDataContextFactory;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1932To1935.TraceAspect1932.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				req = Handle(request as BulkBalanceUpdateDataRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1932To1935.TraceAspect1933.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(BulkBalanceUpdateDataRequest request)
		{
			TrialBalanceDataModel tbDataModel;
			string importFile;
			RequestResult req;
			try
			{
				if (request == null)
				{
					// A null request stops here with ArgumentException before any file is written,
					// including one that came from a failed `as` cast in Handle(object).
					throw new ArgumentException("request");
				}
				tbDataModel = new TrialBalanceDataModel
				{
					TrialBalanceIntId = request.TrialBalanceIntId
				};
				importFile = CreateImportFile(request);
				_dataQueries.BulkBalanceUpdate(tbDataModel, request.BalanceTypePeriodMappingIntId, importFile);
				// Reached only after BulkBalanceUpdate returns normally.
				File.Delete(importFile);
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1932To1935.TraceAspect1934.OnException(__args);
				throw;
			}
			return req;
		}

		/// <summary>
		/// Builds one line per AccountBalance (AccountIntId, a tab, then the balance) and writes
		/// the text to a new file named by a Guid in the workpaper folder. It returns the file's
		/// full path. An empty AccountBalances list still produces a file, with no content.
		/// </summary>
		private string CreateImportFile(BulkBalanceUpdateDataRequest request)
		{
			StringBuilder csvBuilder;
			string workpaperPath;
			string result;
			try
			{
				csvBuilder = new StringBuilder();
				foreach (BulkBalanceUpdateDataRequest.AccountBalance accountBalance in request.AccountBalances)
				{
					csvBuilder.Append(accountBalance.AccountIntId);
					csvBuilder.Append("\t");
					StringBuilder stringBuilder = csvBuilder;
					string balanceText;
					// decimal.ToString() follows the current culture. Under French Canada 1234.5
					// prints as 1234,5, and the Replace turns it back into 1234.5, so the file
					// holds a dot separator in that case too.
					if (!Localizer.IsFrenchCanada)
					{
						decimal balance = accountBalance.Balance;
						balanceText = balance.ToString();
					}
					else
					{
						decimal balance = accountBalance.Balance;
						balanceText = balance.ToString().Replace(",", ".");
					}
					stringBuilder.AppendLine(balanceText);
				}
				using (IWMDataContext wmDataContext = _wmDataContextFactory())
				{
					workpaperPath = wmDataContext.WorkpaperPath;
					// A new Guid for each call keeps repeated or concurrent imports out of each
					// other's file, since AppendAllText would otherwise add to a file that already
					// exists.
					Guid guid = Guid.NewGuid();
					string filePath = Path.Combine(workpaperPath, guid.ToString());
					File.AppendAllText(filePath, csvBuilder.ToString());
					result = filePath;
				}
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1932To1935.TraceAspect1935.OnException(__args);
				throw;
			}
			return result;
		}
	}
}
