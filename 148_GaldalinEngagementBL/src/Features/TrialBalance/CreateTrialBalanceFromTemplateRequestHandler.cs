using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Foundation.Services;
using System;
using System.IO;
using System.Linq;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.TrialBalance
{
    #region CreateTrialBalanceFromTemplateRequestHandler

    /// <summary>
    /// Creates one trial balance for each .tbf file found in the shared temp unzip folder and links
    /// each one to the workpaper named by its file name.
    /// </summary>
    public class CreateTrialBalanceFromTemplateRequestHandler : IRequestHandler<CreateTrialBalanceFromTemplateRequest>
    {
        private readonly IContext _entityContext;

        public CreateTrialBalanceFromTemplateRequestHandler(IContext entityContext)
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
            // A request of any other type arrives here as null and fails when the typed overload
            // reads its fields.
            return Handle(request as CreateTrialBalanceFromTemplateRequest);
        }

        /// <summary>
        /// Handles the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public RequestResult Handle(CreateTrialBalanceFromTemplateRequest request)
        {
            // Get Local File room
            var fileRoom = (IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);

            /* Below logic is to create New Trial Balance from .Tbf XML files
             * WP_0 = From WP_0.tbf
             * WP_1 = From WP_1.tbf
             * n: We fetch all the .tbf files from temp folder
             */


            var tbfFiles = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "UnZippedTemplateFiles"))
                .Where(ext => ext.IndexOf(".tbf", StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();

            // Open each .tbf file
            foreach (var tbfXmlfile in tbfFiles)
            {
                // Create Workpaper Guid from tbf file name
                var workpaperGuid = new WorkpaperGuid(Path.GetFileNameWithoutExtension(tbfXmlfile));

                // Create TB guid
                var trialBalanceGuid = (TrialBalanceGuid)Guid.NewGuid();

                // If the GUID is in neither the local nor the central file room, fileRoom is null
                // and this line throws. The filter matches ".tbf" anywhere in the path, not only
                // as the extension, and ignores case. Each file name without its extension must
                // parse as a workpaper GUID; for example, a file named after a workpaper GUID
                // gives that workpaper.
                var createNewTbResult = TbServiceApiWrapper.CreateFullTrialBalanceFromFile((string)trialBalanceGuid, tbfXmlfile, fileRoom.ComputerName, request.IsLocal);

                // Item1 holds a status string; only the exact value "Success" counts as success.
                var result = createNewTbResult.Item1;
                var message = createNewTbResult.Item2;

                // Files are processed one at a time, so a failure on a later file leaves the trial
                // balances from earlier files already inserted and cleaned.
                if (result == "Success")
                {
                    // Step - 1: Since its a successful import add workpaper to Data table
                    InsertTrialBalance(request, workpaperGuid, trialBalanceGuid);

                    // Step - 2: Remove default account group and accounts created while importing world tb file
                    RemoveAccountData(trialBalanceGuid);

                    //Step - 3: Remove default account journals created while importing world tb file
                    RemoveJournalEntries(trialBalanceGuid);
                }
                else
                {
                    // The service's message becomes the exception text, and the remaining files
                    // are not processed.
                    throw new Exception(message);
                }
            }

            return RequestResult.Hit;
        }

        /// <summary>
        /// Adds to data table.
        /// </summary>
        /// <param name="request">The request.</param>
        private void InsertTrialBalance(CreateTrialBalanceFromTemplateRequest request, WorkpaperGuid workpaperGuid, TrialBalanceGuid trialBalanceGuid)
        {
            // Lfr, Bid and Did are the data layer's names for the file room, binder and workpaper
            // GUIDs.
            var command = new InsertTrialBalanceDataRequest()
            {
                LfrGuid = request.FileRoomGuid,
                BinderId = request.BinderGuid,
                WorkpaperId = workpaperGuid,
                TrialBalanceGuid = trialBalanceGuid
            };

            _entityContext.DataContext.RequestSink.Handle(command);
        }

        /// <summary>
        /// Removes the account data.
        /// </summary>
        /// <param name="trialBalanceGuid">The trial balance unique identifier.</param>
        private void RemoveAccountData(TrialBalanceGuid trialBalanceGuid)
        {
            // This clears the default account groups and accounts that the file import creates, so
            // the trial balance holds only what the template defines.
            var command = new RemoveAccountDataDataRequest()
            {
                TrialBalanceGuid = trialBalanceGuid
            };

            _entityContext.DataContext.RequestSink.Handle(command);
        }

        private void RemoveJournalEntries(TrialBalanceGuid trialBalanceGuid)
        {
            // This clears the default journal entries that the file import creates.
            var command = new RemoveJournalEntriesDataRequest()
            {
                TrialBalanceGuid = trialBalanceGuid
            };

            _entityContext.DataContext.RequestSink.Handle(command);
        }
    }
    #endregion
}
