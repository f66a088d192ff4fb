/*
 * Creates a new binder from a zipped template and undoes the binder directory if any later step
 * fails. Handle resolves the file room, validates the request and makes the binder directory on
 * the file room's machine. It then runs a fixed sequence: add the extracted template files, write
 * the binder's data, assign the creating staff member, build trial balances, delete template side
 * files from the binder folder, notify the client entity and create a KnowledgeCoach binder when
 * the template has one. The resolved file room is kept in FileRoomEntity and read by nearly every
 * later step, so it must be set before any helper runs.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Service.Sink;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.BL.Features.TrialBalance;
using Galdalin.Engagement.BL.Socket.DirectoryAccess;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.Engagement.Data.Commands.Client;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class CreateBinderFromTemplateRequestHandler : IRequestHandler<CreateBinderFromTemplateRequest>
    {
        /// <summary>
        /// Builds the directory-existence, create and delete commands that are run on the file
        /// room's machine through _fileAccessClient.
        /// </summary>
        private readonly IFileAccessCommandFactory _commandFactory;
        private readonly IContext _entityContext;
        private readonly IFileAccessClient _fileAccessClient;
        private readonly IWorkpaperFileSystem _workpaperFileSystem;

        public CreateBinderFromTemplateRequestHandler(IWorkpaperFileSystem workpaperFileSystem, IContext entityContext, IFileAccessCommandFactory commandFactory,
            IFileAccessClient fileAccessClient)
        {
            _entityContext = entityContext;
            _commandFactory = commandFactory;
            _fileAccessClient = fileAccessClient;
            _workpaperFileSystem = workpaperFileSystem;
        }

        /// <summary>
        /// Set near the start of each Handle call, from the local file room or else the central
        /// one, and read by the helpers that follow; it is null when neither lookup finds the id,
        /// which ValidateRequest rejects.
        /// </summary>
        private IFileRoomEntity FileRoomEntity { get; set; }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the 'as' cast, so it fails with
            // ArgumentNullException in the typed overload.
            return Handle(request as CreateBinderFromTemplateRequest);
        }

        public RequestResult Handle(CreateBinderFromTemplateRequest request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }

            // In central mode the binder is created in the central file room, so FileRoomId is
            // overwritten before any lookup or downstream request uses it.
            if (DataContext.SingletonIsCentral)
            {
                request.FileRoomId = request.CentralFileRoomId;
            }

            var fileRoom = _entityContext.GetLocalFileRoom(request.FileRoomId);
            FileRoomEntity = (IFileRoomEntity)fileRoom ?? _entityContext.GetCentralFileRoom(request.FileRoomId);

            // Validation and directory creation sit outside the try block, so an exception from
            // either propagates without the rollback below running.
            ValidateRequest(request);
            CreateBinderDirectory(request, FileRoomEntity);

            // The order matters: UpdateBinder and AssignStaffToBinder look up the binder by
            // FileRoomId and BinderId after the templates are added, and Cleanup deletes only the
            // copies in the binder folder, so KC.xml in the temp folder is still there for the
            // KnowledgeCoach check.
            try
            {
                LoadTemplateFiles(request);
                UpdateBinder(request);
                AssignStaffToBinder(request);
                CreateTrialBalancesInBinder(request);
                Cleanup(request);
                UpdateEntity(request);
                CreateKnowledgeCoachBinder(request);
            }
            catch (Exception)
            {
                // Rolls back the file system side by recursively deleting the binder folder, then
                // rethrows the original exception.
                DeleteBinderDirectory(request, FileRoomEntity);

                throw;
            }
            return RequestResult.Acknowledge;
        }

        private void ValidateRequest(CreateBinderFromTemplateRequest request)
        {
            var validationResults = new List<ValidationResult>();
            // Checks the data annotations on every property of the request, not just the required
            // ones; each failure's message ends up on its own line of the exception text.
            var isValid = Validator.TryValidateObject(request, new ValidationContext(request, null, null),
                validationResults,
                validateAllProperties: true);
            if (!isValid)
            {
                throw new ArgumentException(string.Join("\r\n", validationResults));
            }
            if (FileRoomEntity == null)
            {
                throw new Exception("File room does not exist.");
            }

            // All returns true for an empty list, so this also throws when no central file rooms
            // exist at all.
            if (_entityContext.GetAllCentralFileRooms().All(cfr => { return cfr.FileRoomGuid != request.CentralFileRoomId; }))
            {
                throw new Exception("Central File Room does not exist.");
            }

            if (_entityContext.GetClient(request.ClientId) == null)
            {
                throw new Exception("Client does not exist in Fileroom.");
            }

            // The comparison is case-insensitive through ToUpper, so "host1" matches "HOST1"; the
            // cast throws InvalidCastException if the data context does not implement
            // ISqlDataContext.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)(object)_entityContext.DataContext).SqlComputerName.ToUpper())
            {
                throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
            }
        }

        private string GetBinderDirectoryPath(CreateBinderFromTemplateRequest request)
        {
            // The binder folder is named after the binder id directly under the file room's
            // workpaper path, for example WorkpaperPath\<BinderId>.
            return Path.Combine(FileRoomEntity.WorkpaperPath, request.BinderId.ToString());
        }

        /// <summary>
        /// Creates the folder only when the existence check says it is missing, so an existing
        /// folder with the same id is reused as is.
        /// </summary>
        private void CreateBinderDirectory(CreateBinderFromTemplateRequest request, IFileRoomEntity fileRoom)
        {
            string binderPath = GetBinderDirectoryPath(request);
            var directoryExistsRequest = new DirectoryExistsRequest
            {
                MachineName = fileRoom.ComputerName,
                DirectoryPath = binderPath
            };
            var directoryExistsCommand = _commandFactory.Create(directoryExistsRequest);

            _fileAccessClient.Do(fileRoom.ComputerName, (fal) => directoryExistsCommand.Execute(fal));
            // The command reports back by filling in the request's Results, which is why that
            // object is read after Do returns.
            if (!directoryExistsRequest.Results.Exists)
            {
                var createDirectoryRequest = new CreateDirectoryRequest
                {
                    MachineName = fileRoom.ComputerName,
                    DirectoryPath = binderPath
                };
                var createDirectoryCommand = _commandFactory.Create(createDirectoryRequest);
                _fileAccessClient.Do(fileRoom.ComputerName, (fal) => createDirectoryCommand.Execute(fal));
            }
        }

        /// <summary>
        /// The existence check first means a missing folder causes no delete call.
        /// </summary>
        private void DeleteBinderDirectory(CreateBinderFromTemplateRequest request, IFileRoomEntity fileRoom)
        {
            string binderPath = GetBinderDirectoryPath(request);
            var directoryExistsRequest = new DirectoryExistsRequest
            {
                MachineName = fileRoom.ComputerName,
                DirectoryPath = binderPath
            };
            var directoryExistsCommand = _commandFactory.Create(directoryExistsRequest);

            _fileAccessClient.Do(fileRoom.ComputerName, (fal) => directoryExistsCommand.Execute(fal));
            if (directoryExistsRequest.Results.Exists)
            {
                var deleteDirectoryRequest = new DeleteDirectoryRequest
                {
                    MachineName = fileRoom.ComputerName,
                    DirectoryPath = binderPath,
                    DeleteRecursivally = true
                };
                var deleteDirectoryCommand = _commandFactory.Create(deleteDirectoryRequest);
                _fileAccessClient.Do(fileRoom.ComputerName, (fal) => deleteDirectoryCommand.Execute(fal));
            }
        }

        /// <summary>
        /// Turns each extracted file path into template add properties, all typed as Workpaper; for
        /// "C:\Temp\UnZippedTemplateFiles\Plan.docx" the name is "Plan.docx", the full path is kept
        /// and the extension is ".docx".
        /// </summary>
        public AddTemplatesToBinderRequest BuildAddTemplatesToBinderRequest(CreateBinderFromTemplateRequest request, List<string> fileNames)
        {
            var templateProperties = new List<TemplateAddProperties>();

            foreach (var name in fileNames)
            {
                templateProperties.Add(new TemplateAddProperties()
                {
                    TemplateProperties = new TemplateProperties(Path.GetFileName(name), Path.GetFullPath(name), WorkpaperType.Workpaper),
                    SourceFileExtension = System.IO.Path.GetExtension(name)
                });
            }

            string admBinderRoot = FileRoomEntity.WorkpaperPath;

            // LocalMachineName is the machine running this code, while the target binder is
            // addressed by the file room's computer name; the timestamp is taken in UTC.
            var addTemplatesToBinderRequest = new AddTemplatesToBinderRequest
            {
                LocalMachineName = Environment.MachineName,
                LocalUserFileRoomId = request.FileRoomId,
                TargetBinder = new SelectedBinder(
                    FileRoomEntity.ComputerName,
                    request.FileRoomId,
                    request.BinderId,
                    request.LoggedInStaffGuid,
                    DataContext.SingletonIsCentral,
                    admBinderRoot),
                When = DateTime.Now.ToUniversalTime(),
                TemplateProperties = templateProperties,
                StaffId = request.LoggedInStaffGuid
            };

            return addTemplatesToBinderRequest;
        }

        private void LoadTemplateFiles(CreateBinderFromTemplateRequest request)
        {
            // Unpacks the template into a temporary folder and returns the paths of the files to
            // add to the binder.
            var templateFiles = TemplateFileExtractor.ExtractTemplateFileToTempDirectory(request.TemplateFilePath);

            AddTemplatesToBinderRequest addTemplatesToBinderRequest = BuildAddTemplatesToBinderRequest(request, templateFiles);

            if (addTemplatesToBinderRequest == null)
            {
                throw new ArgumentNullException();
            }
            // Sent through the entity context's sink, whereas UpdateBinder sends its data requests
            // through the data context's sink.
            _entityContext.RequestSink.Handle(addTemplatesToBinderRequest);
        }

        private void UpdateBinder(CreateBinderFromTemplateRequest request)
        {
            IBinderEntity binder = _entityContext.GetBinder(request.FileRoomId, request.BinderId);
            // The binder type supplies the destruction-date and retention settings copied below.
            IBinderTypeEntity currentBinderType = _entityContext.GetBinderType(request.BinderType);

            var updateBinderDataRequest = new UpdateBinderDataRequest
            {
                DataModel = binder.DataModels.AdminBinder
            };
            // Fields from the request overwrite the admin binder record, which the template step
            // just made, so the binder takes the caller's client, names, period and dates.
            updateBinderDataRequest.DataModel.clnt = request.ClientId;
            updateBinderDataRequest.DataModel.cfrid = request.CentralFileRoomId;
            updateBinderDataRequest.DataModel.name = request.BinderName;
            updateBinderDataRequest.DataModel.bndindex = request.BinderIndex;
            updateBinderDataRequest.DataModel.title = request.Description;
            updateBinderDataRequest.DataModel.bndtype = request.BinderType;
            updateBinderDataRequest.DataModel.periodseqtypeid = (short)request.PeriodSequenceTypeId;
            updateBinderDataRequest.DataModel.yedate = request.YearEndDate;
            updateBinderDataRequest.DataModel.begdate = request.BeginningDate;
            updateBinderDataRequest.DataModel.enddate = request.EndingDate;
            updateBinderDataRequest.DataModel.periodnum = request.PeriodNumber;
            updateBinderDataRequest.DataModel.chrgcode = request.ChargeCode;
            updateBinderDataRequest.DataModel.leadpartner = request.LeadPartner;
            updateBinderDataRequest.DataModel.DCDPeriodStartDateTypeID = (short)currentBinderType.DCDPeriodStartDateTypeID;
            updateBinderDataRequest.DataModel.DCDPeriodDays = currentBinderType.DCDPeriodDays;
            updateBinderDataRequest.DataModel.RetentionPeriodStartDateTypeID = (short)currentBinderType.RetentionPeriodStartDateTypeID;
            updateBinderDataRequest.DataModel.RetentionPeriodYears = currentBinderType.RetentionPeriodYears;
            updateBinderDataRequest.DataModel.dtdeliv = request.DueDate;
            // Finalization, archive, report, destruction-date and retention-end fields are reset
            // to an empty staff id or one fixed date constant, with the override flags off and
            // custom status zero.
            updateBinderDataRequest.DataModel.finalizedby = Guid.Empty;
            updateBinderDataRequest.DataModel.dtarchived = new DateTime(1901, 2, 2);
            updateBinderDataRequest.DataModel.DateOfReport = new DateTime(1901, 2, 2);
            updateBinderDataRequest.DataModel.ReportReleaseDate = new DateTime(1901, 2, 2);
            updateBinderDataRequest.DataModel.DCD = new DateTime(1901, 2, 2);
            updateBinderDataRequest.DataModel.DCDOverridden = false;
            updateBinderDataRequest.DataModel.RetentionPeriodEndDate = new DateTime(1901, 2, 2);
            updateBinderDataRequest.DataModel.RetentionOverridden = false;
            updateBinderDataRequest.DataModel.CustomStatus = (short)0;

            _entityContext.DataContext.RequestSink.Handle(updateBinderDataRequest);

            // Records the link between the client and the file room after the binder data is
            // saved.
            var createFileRoomClientDataRequest = new CreateFileRoomClientDataRequest
            {
                ClientGuid = request.ClientId,
                FileRoomGuid = request.FileRoomId
            };

            _entityContext.DataContext.RequestSink.Handle(createFileRoomClientDataRequest);
        }

        private void AssignStaffToBinder(CreateBinderFromTemplateRequest request)
        {
            IBinderEntity binder = _entityContext.GetBinder(request.FileRoomId, request.BinderId);

            // Only the creating staff member is assigned, and only to this one binder.
            var assignBinderStaffRequest = new AssignBinderStaffRequest()
            {
                Binders = new List<IBinderEntity> { binder },
                Staff = new List<StaffGuid> { request.LoggedInStaffGuid },
                LoggedInStaffGuid = request.LoggedInStaffGuid
            };

            _entityContext.RequestSink.Handle(assignBinderStaffRequest);
        }

        private void CreateTrialBalancesInBinder(CreateBinderFromTemplateRequest request)
        {
            var createTrialBalanceFromTemplateRequest = new CreateTrialBalanceFromTemplateRequest()
            {
                FileRoomGuid = request.FileRoomId,
                BinderGuid = request.BinderId,
                IsLocal = !DataContext.SingletonIsCentral
            };

            _entityContext.RequestSink.Handle(createTrialBalanceFromTemplateRequest);
        }

        private void Cleanup(CreateBinderFromTemplateRequest request)
        {
            string admBinderRoot = FileRoomEntity.WorkpaperPath;

            // Extensions are matched after lowercasing the path, so "Accounts.TBF" qualifies while
            // "notes.txt" does not.
            List<string> ext = new List<string>() { ".tbf", ".btr" };
            var unzippedFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnZippedTemplateFiles")).Where(s => ext.IndexOf(System.IO.Path.GetExtension(s.ToLower())) >= 0).ToList();
            // KC.xml and tb.xml are always added to the delete list even when they were not
            // extracted; DeleteIfExists is expected to skip files that are not present.
            unzippedFiles.Add("KC.xml");
            unzippedFiles.Add("tb.xml");

            foreach (string cleanupFile in unzippedFiles)
            {
                var transferResult = new FileTransferResult();
                transferResult.MachineName = FileRoomEntity.ComputerName;
                // Targets the copy inside the binder folder, keeping the original name's case, for
                // example WorkpaperPath\<BinderId>\Accounts.TBF; the files in the temp folder are
                // left alone.
                transferResult.TargetPath = Path.Combine(admBinderRoot, request.BinderId, Path.GetFileName(cleanupFile));

                var cleanupAfterFailuresRequest = new CleanupAfterFailuresRequest
                {
                    TransferResults = new List<FileTransferResult> { transferResult },
                    UseFileSystem = FileRoomEntity.ComputerName == Environment.MachineName,
                    Results = new CleanupAfterFailuresRequest.RequestResults()
                };

                _workpaperFileSystem.DeleteIfExists(cleanupAfterFailuresRequest, transferResult);
            }
        }

        private void UpdateEntity(CreateBinderFromTemplateRequest request)
        {
            IClientEntity clientEntity = _entityContext.GetClient(request.ClientId);
            // The client entity is given the original request, then cached binders are cleared so
            // later binder lookups read the updated data.
            clientEntity.Handle(request);
            _entityContext.ClearCachedBinders();
        }

        private void CreateKnowledgeCoachBinder(CreateBinderFromTemplateRequest request)
        {
            CreateKnowledgeCoachBinderFromTemplateRequest kcRequest = new CreateKnowledgeCoachBinderFromTemplateRequest
            {
                LoggedInStaffGuid = request.LoggedInStaffGuid,
                FileRoomGuid = request.FileRoomId,
                ClientGuid = request.ClientId,
                BinderGuid = request.BinderId,
                UnzippedBinderTemplatePath = Path.Combine(Path.GetTempPath(), "UnZippedTemplateFiles")
            };

            // Templates without KC.xml skip this step quietly, and the binder is still created
            // without error.
            if (!System.IO.File.Exists(Path.Combine(kcRequest.UnzippedBinderTemplatePath, "KC.xml")))
            {
                return;
            }

            _entityContext.RequestSink.Handle(kcRequest);
        }
    }
}
