using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	/// <summary>
	/// This class handles adding multiple ViewColumnDataModels to the database.
	/// </summary>
	public class ViewColumnAddMultipleDataRequestHandler : IRequestHandler
	{
		readonly IViewColumnDataQueries _dataQueries;

		/// <summary>
		/// Initializes a new instance of the ViewColumnAddMultipleDataRequestHandler class.
		/// </summary>
		public ViewColumnAddMultipleDataRequestHandler(IViewColumnDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		/// <summary>
		/// Process a request to add view columns.
		/// </summary>
		public RequestResult Handle(object request)
		{
			return Handle(request as ViewColumnAddMultipleDataRequest);
		}

		/// <summary>
		/// Process a request to add view columns.
		/// </summary>
		public RequestResult Handle(ViewColumnAddMultipleDataRequest request)
		{
			// A request of any other type arrives here as null through the cast and throws too.
			if(request == null) throw new ArgumentOutOfRangeException("request");

			// The request is used as it is; no model is built from it.
			var viewColumnModel = request;
			UpdateDatabase(viewColumnModel);

			return RequestResult.Completed;
		}

		void UpdateDatabase(ViewColumnAddMultipleDataRequest request)
		{
			// The whole ViewColumns collection is passed in one call; how an empty or null list is
			// handled depends on the queries.
			_dataQueries.Add(request.ViewColumns);
		}
	}
}
