/*
 * Changes a workpaper's roll-forward option and replacement file path. After the binder and
 * workpaper are found by id, ValidateRequest checks the staff id, ties the file path to the chosen
 * option and limits options by workpaper type. IsUpdateNeeded then compares against the stored
 * values. Only on a change are the data model fields set, sent to the request sink with an
 * UpdateRollForwardSettings history type, and the request passed to the workpaper entity. A
 * request matching what is stored still returns Success without writing anything.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.Binder.Workpaper
{
    public class UpdateWorkpaperRollforwardSettingsRequestHandler : IRequestHandler<UpdateWorkpaperRollForwardSettingsRequest>
    {
        readonly IContext _entityContext;

        public UpdateWorkpaperRollforwardSettingsRequestHandler(IContext entityContext)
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
            return Handle(request as UpdateWorkpaperRollForwardSettingsRequest);
        }

        public RequestResult Handle(UpdateWorkpaperRollForwardSettingsRequest request)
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

            ValidateRequest(request, workpaper);

            // Skipping unchanged settings avoids both the database write and the history entry;
            // validation has already run, so an invalid request fails even when it would change
            // nothing.
            if (IsUpdateNeeded(request, workpaper))
            {
                UpdateDatabase(request, workpaper);
                UpdateEntity(request, workpaper);
            }

            return RequestResult.Success;
        }

        #endregion

        private void ValidateRequest(UpdateWorkpaperRollForwardSettingsRequest request, IWorkpaperEntity workpaper)
        {
            if (request.ModifiedBy == null || !request.ModifiedBy.IsValid)
            {
                throw new ArgumentException("Staff doing the modification was not provided", "ModifiedBy");
            }

            // The file path follows the option: it must be non-empty for
            // ReplaceInRollForwardWithFile and exactly the empty string otherwise, so null is
            // rejected in the second case too; e.g. IncludeInRollForward with "" passes, with null
            // throws.
            if (request.RollForward == RollForward.ReplaceInRollForwardWithFile)
            {
                if (string.IsNullOrEmpty(request.ReplaceInRollForwardWithFile))
                {
                    throw new ArgumentException(
                        "Must be a non empty string when roll forward is being set to ReplaceInRollForwardWithFile",
                        "ReplaceInRollForwardWithFile");
                }
            }
            else
            {
                if (request.ReplaceInRollForwardWithFile != string.Empty)
                {
                    throw new ArgumentException(
                        "Must be an empty string when roll forward is not being set to ReplaceInRollForwardWithFile",
                        "ReplaceInRollForwardWithFile");
                }
            }

            // Knowledge Coach workpapers accept only IncludeInRollForward or
            // ReplaceInRollForwardWithLatestKnowledgeCoachContent, and that second value is
            // refused for every other workpaper type.
            if (workpaper.WorkpaperType == WorkpaperType.KnowledgeCoach)
            {
                if (request.RollForward != RollForward.IncludeInRollForward && request.RollForward != RollForward.ReplaceInRollForwardWithLatestKnowledgeCoachContent)
                {
                    throw new ArgumentException("Knowledge Coach workpapers may only be set to IncludeInRollForward or ReplaceInRollForwardWithLatestKnowledgeCoachContent",
                                                "RollForward");
                }
            }
            else
            {
                if (request.RollForward == RollForward.ReplaceInRollForwardWithLatestKnowledgeCoachContent)
                {
                    throw new ArgumentException("Only Knowledge Coach workpapers may be set to ReplaceInRollForwardWithLatestKnowledgeCoachContent",
                                                "RollForward");
                }
            }
        }

        private bool IsUpdateNeeded(UpdateWorkpaperRollForwardSettingsRequest request, IWorkpaperEntity workpaper)
        {
            // Stored and requested options are compared as shorts; with equal options the path
            // decides, e.g. stored IncludeInRollForward with "" against the same request returns
            // false, while a different option always returns true.
            if (workpaper.DataModel.Doc.rollforward == (short)request.RollForward)
            {
                return workpaper.DataModel.Doc.ee_rffilepath != request.ReplaceInRollForwardWithFile;
            }

            return true;
        }

        /// <summary>
        /// This is what gets updated on the database.
        /// </summary>
        private void UpdateEntityDataModel(UpdateWorkpaperRollForwardSettingsRequest request, Entities.IWorkpaperEntity workpaper)
        {
            // ModifiedBy is set here, but unlike the modified-date handler, dtmodified is left as
            // stored.
            workpaper.DataModel.Doc.rollforward = (short)request.RollForward;
            workpaper.DataModel.Doc.ee_rffilepath = request.ReplaceInRollForwardWithFile;
            workpaper.DataModel.Doc.modifiedby = request.ModifiedBy;

            // OR-ing in ModifiedSinceLoaded sets that one bit and keeps any flags already present.
            workpaper.DataModel.Doc.dbflag = workpaper.DataModel.Doc.dbflag |
                (int)Entities.Enums.EntityObjectFlags.ModifiedSinceLoaded;
        }

        /// <summary>
        /// Update the database with the data model.
        /// </summary>
        private void UpdateDatabase(UpdateWorkpaperRollForwardSettingsRequest request, Entities.IWorkpaperEntity workpaper)
        {
            // Update entity
            UpdateEntityDataModel(request, workpaper);

            // Update database
            var dataRequest = new UpdateWorkpaperPropertiesDataRequest
            {
                DataModel = workpaper.DataModel.Doc,
                WorkpaperHistoryTransactionType = (int)WorkpaperHistoryTransactionType.UpdateRollForwardSettings
            };

            // Unlike the modified-date handler, which passes a null history type, this write
            // carries UpdateRollForwardSettings as an int.
            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        /// <summary>
        /// Updates the entity to notify other logic that something has changed.
        /// </summary>
        private void UpdateEntity(UpdateWorkpaperRollForwardSettingsRequest request, Entities.IWorkpaperEntity workpaper)
        {
            workpaper.Handle(request);
        }
    }
}
