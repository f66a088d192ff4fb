/*
 * Fetches a staff member's old-style decrypted password through the staff queries, keyed by the
 * request's StaffGuid, and stores it in the request's Results, where the caller reads it.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Requests;

namespace Galdalin.Engagement.Data.RequestHandlers
{
	public class GetOldStylePasswordDataRequestHandler : IRequestHandler<GetOldStylePasswordDataRequest>
	{
		private readonly IStaffDataQueries _staffQueries;

	    public GetOldStylePasswordDataRequestHandler(IStaffDataQueries staffQueries)
		{
			_staffQueries = staffQueries;
		}

		public RequestResult Handle(GetOldStylePasswordDataRequest request)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			var password = _staffQueries.GetOldStyleDecryptedPassword(request.StaffGuid);
			request.Results.Password = password;
			
			return RequestResult.Completed;
		}

		public RequestResult Handle(object request)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			// A non-null object of another type becomes null through the as cast, so the typed
			// overload throws ArgumentNullException for it as well.
			return Handle(request as GetOldStylePasswordDataRequest);
		}
	}
}
