/*
 * Rolls a trial balance forward from a workpaper in a source binder into a target trial balance.
 * The handler first confirms that the source binder and workpaper exist. It then adds a shell
 * trial balance record for the target binder through the data request sink. Last, it calls the
 * trial balance service, picking the write-up roll-forward when the workpaper is a write-up trial
 * balance. The shell record is written before the service call, and nothing here removes it if the
 * service throws. The target binder itself is never checked.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Commands.TrialBalance;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.BL.Entities.Enums;
using System;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.TrialBalance
{
    #region RollforwardTrialBalanceRequestHandler

    internal class RollforwardTrialBalanceRequestHandler : IRequestHandler<RollforwardTrialBalanceRequest>
    {
        private readonly IContext _entityContext;

        public RollforwardTrialBalanceRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Handles the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public RequestResult Handle(object request)
        {
            // For any other object type, `as` yields null, and the typed overload then reads
            // request's fields immediately.
            return Handle(request as RollforwardTrialBalanceRequest);
        }

        /// <summary>
        /// Handles the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public RequestResult Handle(RollforwardTrialBalanceRequest request)
        {
            //Get Source binder
            var sourceBinder = _entityContext.GetBinder(request.FileRoomGuid, request.SourceBinderGuid);
            //Validate source binder
            if (sourceBinder == null || sourceBinder.DataModels == null)
            {
                // A binder without DataModels is reported the same way as a missing binder.
                throw new ArgumentException("Source binder does not exist");
            }

            //Get Source workpaper
            var workpaper = sourceBinder.GetWorkpaper(request.WorkpaperGuid);
            if (workpaper == null)
            {
                // The same WorkpaperGuid that is checked in the source binder is then used for the
                // target shell record.
                throw new ArgumentException("Source workpaper does not exist");
            }

            //Add workpaper record to blank trial balance Data Table
            var command = new AddTrialBalanceDataRequest
            {
                FileRoomGuid = request.FileRoomGuid,
                BinderGuid = request.TargetBinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                TrialBalanceGuid = request.TargetTrialBalanceGuid
            };

            //Execute command to add trial balance shell record
            _entityContext.DataContext.RequestSink.Handle(command);

            // A new service instance is created for each request.
            var tbService = new Galdalin.TrialBalance.Services.Services();

            //if its a writeup trial balance template then call roll forward writeup trial balance
            if (workpaper.WorkpaperType == WorkpaperType.WriteupTrialBalance)
            {
                // This is true only when GetNextPeriod on the source binder's period number
                // returns 1, so the target is treated as a first-period binder.
                bool firstPeriodBinder = sourceBinder.Sequence.GetNextPeriod(sourceBinder.PeriodNumber) == 1;
                // The SQL server name and the central flag come from DataContext's static
                // singletons, not from the request's FileRoomGuid.
                tbService.RollForwardWUTrialBalance(
                    (string)request.SourceTrialBalanceGuid,
                    (string)request.TargetTrialBalanceGuid,
                    "",
                    firstPeriodBinder,
                    request.WriteupBalanceToRollToBeginning,
                    -1,
                    -1,
                    DataContext.SingletonSqlComputerName,
                    DataContext.SingletonIsCentral);
            }
            else
            {
                // The non-write-up path passes only the two trial balance ids, the empty string
                // and the same singleton server settings.
                tbService.RollForwardTrialBalance(
                    (string)request.SourceTrialBalanceGuid,
                    (string)request.TargetTrialBalanceGuid,
                    "",
                    DataContext.SingletonSqlComputerName,
                    DataContext.SingletonIsCentral);
            }


            // Hit is returned whenever the service call completes without throwing.
            return RequestResult.Hit;
        }
    }

    #endregion
}
