/*
 * Sets a workpaper's modified date and modifier. It finds the binder and workpaper by id, checks
 * that a valid staff id was given, writes the values onto the workpaper's data model, sends that
 * data model to the data context's request sink without a history entry, and finally hands the
 * request to the workpaper entity itself. Lookups run before validation, so a missing binder or
 * workpaper is reported ahead of a missing staff id.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.Binder.Workpaper
{
    public class UpdateWorkpaperModifiedDateRequestHandler : IRequestHandler<UpdateWorkpaperModifiedDateRequest>
    {
        readonly IContext _entityContext;

        public UpdateWorkpaperModifiedDateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        #region IRequestHandler Members

        /// <summary>
        /// Non-generic entry point; an object of any other type becomes null through the as cast
        /// and so ends in ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as UpdateWorkpaperModifiedDateRequest);
        }

        #region UpdateWorkpaperModifiedDate

        /// <summary>
        /// Updates the modified date of the Workpaper.
        /// </summary>
        public RequestResult Handle(UpdateWorkpaperModifiedDateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
            if (binder == null)
            {
                throw new ArgumentException("Binder does not exist", "BinderGuid");
            }
            var workpaper = binder.GetWorkpaper(request.WorkpaperGuid);
            if (workpaper == null)
            {
                throw new ArgumentException("Workpaper does not exist", "WorkpaperGuid");
            }

            ValidateRequest(request);
            // The data model is changed and sent to the sink first, so when the entity's own
            // Handle runs it already sees the new date and modifier.
            UpdateDatabase(request, workpaper);
            UpdateEntity(request, workpaper);

            return RequestResult.Success;
        }

        #endregion

        #region Helpers

        private void ValidateRequest(UpdateWorkpaperModifiedDateRequest request)
        {
            // A null or invalid staff id is rejected; the date itself is not checked.
            if (request.ModifiedBy == null || !request.ModifiedBy.IsValid)
            {
                throw new ArgumentException("Staff doing the modification was not provided", "ModifiedBy");
            }
        }

        /// <summary>
        /// This is what gets updated on the database.
        /// </summary>
        private void UpdateEntityDataModel(UpdateWorkpaperModifiedDateRequest request, Entities.IWorkpaperEntity workpaper)
        {
            workpaper.DataModel.Doc.dtmodified = request.ModifiedDate;
            workpaper.DataModel.Doc.modifiedby = request.ModifiedBy;

            // OR-ing in ModifiedSinceLoaded sets that one bit and keeps any flags already present.
            workpaper.DataModel.Doc.dbflag = workpaper.DataModel.Doc.dbflag |
                (int)Entities.Enums.EntityObjectFlags.ModifiedSinceLoaded;
        }

        /// <summary>
        /// Update the database with the data model.
        /// </summary>
        private void UpdateDatabase(UpdateWorkpaperModifiedDateRequest request, Entities.IWorkpaperEntity workpaper)
        {
            // Update entity
            UpdateEntityDataModel(request, workpaper);

            // Update database
            var dataRequest = new UpdateWorkpaperPropertiesDataRequest
                                  {
                                      DataModel = workpaper.DataModel.Doc,
                                      WorkpaperHistoryTransactionType = null // dont log
                                  };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        /// <summary>
        /// Updates the entity to notify other logic that something has changed.
        /// </summary>
        private void UpdateEntity(UpdateWorkpaperModifiedDateRequest request, Entities.IWorkpaperEntity workpaper)
        {
            // The same request object is passed on unchanged, after the data model already holds
            // its values.
            workpaper.Handle(request);
        }

        #endregion

        #endregion
    }
}
