/*
 * Deletes a staff account, but only on a connection to a central main office server and never for
 * the default admin guid. The deletion itself is one data request keyed by the staff guid,
 * followed by clearing the context's cached staff.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Staff;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class DeleteStaffRequest
    {
        public StaffGuid StaffGuid { get; set; }
    }

    public class DeleteStaffRequestHandler : IRequestHandler<DeleteStaffRequest>
    {
        private readonly IContext _entityContext;

        public DeleteStaffRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// A request of another type becomes null through the as cast, so the typed overload throws
        /// ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null) 
                throw new ArgumentNullException("request");

            return Handle(request as DeleteStaffRequest);
        }

        public RequestResult Handle(DeleteStaffRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request"); 

            ValidateOfficeServer();

            Validate(request);
            UpdateDatabase(request);
            _entityContext.ClearCachedStaff();

            return RequestResult.Success;
        }

        public virtual void ValidateOfficeServer()
        {
            // Same server check as staff creation: a central data context plus a main office
            // server whose name matches the SQL computer name case-insensitively.
            var isMainOffice = ((ISqlDataContext)_entityContext.DataContext).IsCentral;

            var officeServer =
                _entityContext.GetAllOfficeServers()
                    .FirstOrDefault(os => os.Main
                                          && os.ComputerName.ToUpper() == ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper());

            if (!isMainOffice || officeServer == null)
            {
                throw new InvalidOperationException("The connected database must be on a Central Main Office Server");
            }
        }

        private void Validate(DeleteStaffRequest request)
        {
            // Only the default admin guid is protected; any other guid, including one that matches
            // no staff member, goes on to the delete.
            if (request.StaffGuid == Constants.DefaultAdminStaffGuid)
                throw new Exception("You cannot delete the Default Admin.");
        }

        private void UpdateDatabase(DeleteStaffRequest request)
        {
            var deleteRequest = new DeleteStaffDataRequest
            {
                StaffGuid = request.StaffGuid
            };

            _entityContext.DataContext.RequestSink.Handle(deleteRequest);
        }
    }
}
