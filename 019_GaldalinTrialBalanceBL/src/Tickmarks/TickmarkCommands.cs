/*
 * Validates tickmark requests and turns them into inserts, updates and deletes through the data
 * layer, treating any affected-row count other than one as a failure. Validation errors stay on
 * the request instead of being thrown, so callers must check HasErrors after an insert or update.
 */
using System;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkCommands : ITickmarkCommands
    {
        private readonly ITickmarkData _tickmarkData;
        private readonly IValidateTickmarks _validator;

        public TickmarkCommands(IValidateTickmarks validator, ITickmarkData tickmarkData)
        {
            _validator = validator;
            _tickmarkData = tickmarkData;
        }

        /// <summary>
        /// On success the new id is written back to request.Id; if validation fails nothing is
        /// stored and Id is left as it was.
        /// </summary>
        public void InsertNewTickmark(TickmarkRequestModel request)
        {
            _validator.Validate(request);
            if (request.HasErrors)
            {
                return;
            }
            // The id comes from a separate call before the insert so it can be copied to the
            // request once exactly one row is written.
            var tickmarkId = _tickmarkData.NewTickmarkId();
            var rowsAffected = _tickmarkData.InsertNewTickmark(tickmarkId, request.Name, request.Description, request.Filename);
            if (1 != rowsAffected)
            {
                throw new Exception("Failed to insert tickmark");
            }
            request.Id = tickmarkId;
        }

        public void DeleteTickmark(int tickmarkId)
        {
            var rowsAffected = _tickmarkData.DeleteTickmark(tickmarkId);
            if (rowsAffected == 0)
            {
                throw new Exception("Failed to delete tickmark");
            }
            if (rowsAffected > 1)
            {
                throw new Exception("More than one tickmark was deleted");
            }
        }

        /// <summary>
        /// A null id throws before validation runs, while validation failures only return; the
        /// nullable Id is cast to int only after that check.
        /// </summary>
        public void UpdateTickkmark(TickmarkRequestModel request)
        {
            if (request.Id == null)
            {
                throw new Exception("update failed as tickmark id was bad");
            }

            _validator.Validate(request);
            if (request.HasErrors)
            {
                return;
            }

            var rowsAffected = _tickmarkData.UpdateTickmark((int)request.Id, request.Name, request.Description, request.Filename);
            if (rowsAffected == 0)
            {
                throw new Exception("Failed to update tickmark");
            }
            if (rowsAffected > 1)
            {
                throw new Exception("updated more than one tickmark");
            }
        }

    }
}
