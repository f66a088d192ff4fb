/*
 * Adds a batch of workpaper files to one binder, copying each file into the binder's workpaper
 * folder and recording it in the database. Handle runs the steps in a fixed order. SetupEntities
 * loads the staff, file room and binder into fields that every later step reads. Validate then
 * settles each workpaper's Overwrite flag and Id, and the caller's right to add is checked. Next
 * the binder and any overwritten workpapers are locked, existing workpapers are overwritten and
 * the rest are added as new ones. Central file rooms store files zipped with a ".szp" suffix,
 * while local ones store them plain and also receive refresh requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Errors.Exceptions;
using Galdalin.Engagement.BL.Errors.Results;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.BL.Models;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Support;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	public class AddWorkpapersToBinderRequestHandler : IRequestHandler<AddWorkpapersToBinderRequest>
	{
		#region ctor/dependencies

		/// <summary>
		/// Used for the database writes through DataContext.RequestSink and for refresh requests
		/// through RequestSink; SetupEntities opens its own context instead.
		/// </summary>
		private readonly IContext _context;

		private readonly IFileAccessLayerFactory _fileAccessLayerFactory;
		/// <summary>
		/// Assigned and disposed by the using block in Handle for the file room's computer, so file
		/// operations are valid only inside that block.
		/// </summary>
		private IFileAccessLayer _fileAccessLayer;
		/// <summary>
		/// Created and disposed inside Validate and handed to the validator for each workpaper.
		/// </summary>
		private IFileAccessLayer currentMachineFL;

		private readonly IWorkpaperGuard _guard;

		private readonly IValidateDefineWorkpaper _validator;

		public AddWorkpapersToBinderRequestHandler(IContext context,
			IFileAccessLayerFactory fileAccessLayerFactory,
			IValidateDefineWorkpaper validator,
			IWorkpaperGuard guard)
		{
			_context = context;
			_fileAccessLayerFactory = fileAccessLayerFactory;


			_validator = validator;
			_guard = guard;
		}

		#endregion

		/// <summary>
		/// These three are filled by SetupEntities on each call to Handle and are read by the
		/// locking, transfer, database and refresh steps.
		/// </summary>
		private IStaffEntity _staffEntity;
		private IFileRoomEntity _fileRoom;

		private IBinderEntity _binder;

		/// <summary>
		/// Rejects null, then forwards to the typed overload through an as cast.
		/// </summary>
		public RequestResult Handle(object request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			return Handle(request as AddWorkpapersToBinderRequest);
		}

		/// <summary>
		/// Setup, validation, authorization and lock failures return Failed with their results
		/// recorded. Otherwise Completed is returned, even when an exception was caught and applied
		/// to the results, and even when single workpapers failed, since those failures are only
		/// added as per-workpaper results.
		/// </summary>
		public RequestResult Handle(AddWorkpapersToBinderRequest request)
		{
			GaldalinTrace.WriteLine(3u, request.ToString("F"));
			try
			{
				// Must run first: the file room's ComputerName selects the file access layer, and
				// the later steps read the staff, file room and binder fields.
				SetupEntitiesResults seResults = SetupEntities(request);
				if (!seResults.Succeeded)
				{
					request.Results.Apply(seResults);
					return RequestResult.Failed;
				}


				using (_fileAccessLayer = _fileAccessLayerFactory.CreateFileAccessLayer(_fileRoom.ComputerName))
				{
					// Must precede LockWorkpapers, because Validate sets the Overwrite flags and
					// Ids that decide which workpapers get locked.
					var validationResults = Validate(request);
					if (validationResults.HasErrors)
					{
						request.Results.Add(validationResults);
						return RequestResult.Failed;
					}

					var authResult = AuthorizeRequest(request);
					if (!authResult.IsAuthorized)
					{
						request.Results.Apply(authResult);
						return RequestResult.Failed;
					}

					// Either lock may be null: no binder lock is taken unless the request asks for
					// one, and no workpaper lock when nothing is overwritten in a local file room.
					// Both are disposed after the overwrite and add passes finish.
					using (var binderLock = LockBinder(request))
					using (var workpaperLock = LockWorkpapers(request))
					{
						// && binds tighter than ||, so this fails when a requested binder lock was
						// not obtained or an attempted workpaper lock was not obtained.
						if (request.LockBinder && !binderLock.Locked
							|| (workpaperLock != null && !workpaperLock.Locked))
						{
							request.Results.SetFailedBinderLock();
							return RequestResult.Failed;
						}

						// Each pass filters on the Overwrite flag, one taking true and the other
						// false, so every workpaper goes through exactly one of them.
						OverwriteWorkpapers(request);
						AddNewWorkpapers(request);
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				request.Results.Apply(e);
			}

			GaldalinTrace.WriteLine(3u, request.Results.ToString("F"));
			return RequestResult.Completed;
		}

		/// <summary>
		/// Collects failures instead of throwing to Handle. Argument checks throw into the local
		/// catch, which sets GeneralFailure and ExceptionText, and Handle only looks at HasErrors.
		/// It also changes the request: it decides each workpaper's final Overwrite flag and Id.
		/// </summary>
		private ValidationResults Validate(AddWorkpapersToBinderRequest request)
		{
			ValidationResults results = new ValidationResults();

			try
			{
				if (request == null)
				{
					throw new ArgumentNullException(nameof(request));
				}

				if (String.IsNullOrWhiteSpace(request.TargetBinder.MachineName))
				{
					throw new ArgumentNullException(
						nameof(request), "target machine name required");
				}

				if (request.TargetBinder.StaffId == null ||
					 request.TargetBinder.StaffId.IsEmptyGuid)
				{
					throw new ArgumentOutOfRangeException(
						nameof(request), "staff guid is required");
				}

				if (request.WorkpaperProperties == null ||
					 request.TargetBinder.FileRoomId.IsEmptyGuid)
				{
					throw new ArgumentOutOfRangeException(
						nameof(request), "file room guid required");
				}

				if (request.TargetBinder.BinderId == null ||
					 request.TargetBinder.BinderId.IsEmptyGuid)
				{
					throw new ArgumentOutOfRangeException(
						nameof(request), "binder id is required");
				}

				if (request.WorkpaperProperties == null ||
					 request.WorkpaperProperties.Count < 1)
				{
					throw new ArgumentOutOfRangeException(
						nameof(request), "file paths must be not null and not empty");
				}

				// A roll forward validates through the target binder's machine; any other request
				// uses the local machine.
				String machineName = request.IsBinderRollForward
					 ? request.TargetBinder.MachineName
					 : Environment.MachineName;
				using (currentMachineFL = _fileAccessLayerFactory.CreateFileAccessLayer(machineName))
				{
					foreach (WorkpaperAddProperties workpaperProperties in request.WorkpaperProperties)
					{
						// Each validator request carries the whole batch's properties alongside
						// the single workpaper being checked.
						var addWorkpaperRequest = new ValidateDefineWorkpaperRequest(
							 request.TargetBinder,
							 request.WorkpaperProperties.Select(wp => wp.WorkpaperProperties).ToList(),
							 workpaperProperties.WorkpaperProperties);
						addWorkpaperRequest.FileAccessLayerInstance = currentMachineFL;
						_validator.Validate(addWorkpaperRequest);

						if (!addWorkpaperRequest.Results.IsValid)
						{
							ValidationResult result = addWorkpaperRequest.Results;
							results.Errors.Add(result);
						}

						// Example: Overwrite is true and the validator finds an existing workpaper
						// G with the same name and index, so Id becomes G and G's file is replaced
						// later. If Overwrite is true but nothing is found, Overwrite becomes
						// false and the workpaper is added as new.
						if (addWorkpaperRequest.Results.DuplicateNameAndIndexModel
								  .FoundWorkpaperGuid != null
							 && workpaperProperties.WorkpaperProperties.Overwrite)
						{
							workpaperProperties.WorkpaperProperties.Id =
								 addWorkpaperRequest.Results.DuplicateNameAndIndexModel
									 .FoundWorkpaperGuid;
						}
						else
						{
							workpaperProperties.WorkpaperProperties.Overwrite = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				results.GeneralFailure = true;
				results.ExceptionText = e.Message;
			}

			return results;
		}

		/// <summary>
		/// Succeeds only when the workpaper guard allows the add, and carries the guard's message
		/// when it does not.
		/// </summary>
		private AuthorizationResult AuthorizeRequest(AddWorkpapersToBinderRequest request)
		{
			// to enforce same access as manual add regardless of binder access level
			var guardRequest = new CanAddWorkpaperRequest()
			{
				FileRoomId = request.TargetBinder.FileRoomId,
				BinderId = request.TargetBinder.BinderId,
				StaffId = request.StaffId
			};

			_guard.Do(guardRequest);
			if (!guardRequest.Results.Allowed)
			{
				return AuthorizationResult.CreateFailed(guardRequest.Results.Message);
			}

			return AuthorizationResult.CreateIsAuthorized();
		}


		/// <summary>
		/// Reads through its own Context.Instance, which is disposed at the end while the loaded
		/// entities stay in fields. The IsCentral flag picks the central or local lookup, and the
		/// "is ICentralFileRoomEntity" tests used later depend on that choice. Any throw becomes a
		/// failed result.
		/// </summary>
		private SetupEntitiesResults SetupEntities(AddWorkpapersToBinderRequest request)
		{
			try
			{
				using (IContext myContext = Context.Instance)
				{
					_staffEntity = myContext.GetStaff(request.TargetBinder.StaffId);

					if (_staffEntity == null)
					{
						throw new ArgumentOutOfRangeException(
							nameof(request), "staff not found");
					}

					if (request.TargetBinder.IsCentral)
					{
						_fileRoom = myContext.GetCentralFileRoom(request.TargetBinder.FileRoomId);
					}
					else
					{
						_fileRoom = myContext.GetLocalFileRoom(request.TargetBinder.FileRoomId);
					}

					if (_fileRoom == null)
					{
						throw new ArgumentOutOfRangeException(
							nameof(request), "is central and file room id must have valid matching semantics");
					}

					_binder = myContext.GetBinder(request.TargetBinder.FileRoomId,
						 request.TargetBinder.BinderId);
					if (_binder == null)
					{
						throw new ArgumentOutOfRangeException(nameof(request), "Binder does not exist.");
					}
				}

				return SetupEntitiesResults.CreateSucceeded();
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				return SetupEntitiesResults.CreateFrom(e);
			}
		}

		/// <summary>
		/// Takes an exclusive lock under the staff's "Last, First" name with the add-workpaper
		/// timeout. It returns the lock even when it was not obtained, leaving Handle to check
		/// Locked, and shows a warning box first unless messages are suppressed.
		/// </summary>
		private ResourceLock LockBinder(AddWorkpapersToBinderRequest request)
		{
			if (!request.LockBinder)
			{
				return null;
			}

			ResourceLock lockCheck = new ResourceLock();
			String staffName = $"{_staffEntity.LastName}, {_staffEntity.FirstName}";
			lockCheck.LockBinder(
				request.TargetBinder.MachineName,
				request.TargetBinder.FileRoomId,
				request.TargetBinder.BinderId,
				staffName,
				(int)AccessMode.Exclusive,
				(int)sqlCommonLockTimeouts.sqlCommonLockTimeoutAddWorkpaper
			);

			if (!request.SuppressMessages && !lockCheck.Locked)
			{
				AppMessageBox.ShowWarning(lockCheck.Message);
			}

			return lockCheck;
		}

		/// <summary>
		/// Locking applies only to local file rooms with workpapers to overwrite, and uses the
		/// no-wait timeout. The cast of Id to Guid relies on Validate having set Id for every
		/// overwritten workpaper.
		/// </summary>
		private ResourceLock LockWorkpapers(AddWorkpapersToBinderRequest request)
		{
			List<Guid> overwriteWorkpapers = request.WorkpaperProperties
				.Where(p => p.WorkpaperProperties.Overwrite)
				.Select(p => (Guid)p.WorkpaperProperties.Id)
				.ToList();

			if (_fileRoom is ILocalFileRoomEntity && overwriteWorkpapers.Any())
			{
				ResourceLock workpaperLock = new ResourceLock();
				String staffName = $"{_staffEntity.LastName}, {_staffEntity.FirstName}";
				workpaperLock.LockWorkpapers(
					request.TargetBinder.MachineName,
					request.TargetBinder.FileRoomId,
					request.TargetBinder.BinderId,
					overwriteWorkpapers,
					staffName,
					(int)AccessMode.Exclusive,
					(int)sqlCommonLockTimeouts.sqlCommonLockTimeoutNone
				);
				return workpaperLock;
			}

			return null;
		}

		/// <summary>
		/// For each overwritten workpaper: move the stored file into a uniquely named temporary
		/// folder under the binder path, upload the new file, then update the database row. If the
		/// upload or the update fails, the new file is deleted and the backup is moved back. The
		/// finally block deletes the temporary folder recursively in every case, including when
		/// nothing was overwritten.
		/// </summary>
		private void OverwriteWorkpapers(AddWorkpapersToBinderRequest request)
		{
			String tempDirectory = Path.Combine(_binder.WorkpaperPath, Guid.NewGuid().ToString("B"));

			try
			{
				_fileAccessLayer.CreateDirectory(tempDirectory);
				foreach (var workpaperProperties in request.WorkpaperProperties
							.Where(p => p.WorkpaperProperties.Overwrite))
				{
					var transferResult = new FileTransferResult
					{
						MachineName = _fileRoom.ComputerName,
						TabId = workpaperProperties.WorkpaperProperties.Tab,
						WorkpaperId = workpaperProperties.WorkpaperProperties.Id,
						Index = workpaperProperties.WorkpaperProperties.Index,
						Name = workpaperProperties.WorkpaperProperties.Name
					};

					bool backupStatus = BackupExistingFile(
						workpaperProperties.WorkpaperProperties.SourceFilePath,
						workpaperProperties.WorkpaperProperties.Id,
						tempDirectory,
						transferResult);

					// A failed backup skips this workpaper before anything in the binder folder is
					// changed.
					if (!backupStatus)
					{
						request.AddResult(WorkpapersAddedInfo.FailedFileTransfer(transferResult));
						continue;
					}

					bool transferStatus = TransferFile(
						workpaperProperties.WorkpaperProperties.SourceFilePath,
						workpaperProperties.WorkpaperProperties.Id, transferResult,
						request.IsBinderRollForward, workpaperProperties);

					// Cleanup runs before the restore, so the new file is gone before the backup
					// is moved back into the same folder.
					if (!transferStatus) // fail transfer
					{
						request.AddResult(WorkpapersAddedInfo.FailedFileTransfer(transferResult));
						CleanUpFailedFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
							 workpaperProperties.WorkpaperProperties.Id);
						RestoreFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
							 workpaperProperties.WorkpaperProperties.Id, tempDirectory);
					}
					else if (!OverwriteWorkpaperInDatabase(workpaperProperties, transferResult))
					{
						request.AddResult(WorkpapersAddedInfo.FailedDatabase(transferResult));
						CleanUpFailedFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
							 workpaperProperties.WorkpaperProperties.Id);
						RestoreFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
							 workpaperProperties.WorkpaperProperties.Id, tempDirectory);
					}
					else
					{
						request.AddResult(WorkpapersAddedInfo.TransferSucceeded(
							 new FileTransferResult()));
						RefreshWorkpaper(workpaperProperties.WorkpaperProperties.Id);
					}
				}
			}
			finally
			{
				_fileAccessLayer.DeleteDirectory(tempDirectory, true);
			}
		}

		/// <summary>
		/// Manual and PlaceHolder workpapers get only a database row; every other type needs a
		/// successful file transfer first. A failed transfer removes any partly written file and
		/// skips the database insert, and a failed insert deletes the uploaded file.
		/// </summary>
		private void AddNewWorkpapers(AddWorkpapersToBinderRequest request)
		{
			foreach (var workpaperProperties in request.WorkpaperProperties
						.Where(p => !p.WorkpaperProperties.Overwrite))
			{
				var transferResult = new FileTransferResult
				{
					MachineName = _fileRoom.ComputerName,
					TabId = workpaperProperties.WorkpaperProperties.Tab,
					WorkpaperId = workpaperProperties.WorkpaperProperties.Id,
					Index = workpaperProperties.WorkpaperProperties.Index,
					Name = workpaperProperties.WorkpaperProperties.Name
				};

				if (workpaperProperties.WorkpaperProperties.DocType != WorkpaperType.Manual &&
					 workpaperProperties.WorkpaperProperties.DocType != WorkpaperType.PlaceHolder)
				{
					bool transferStatus = TransferFile(
						workpaperProperties.WorkpaperProperties.SourceFilePath,
						workpaperProperties.WorkpaperProperties.Id,
						transferResult, request.IsBinderRollForward,
						workpaperProperties);

					if (!transferStatus) // fail
					{
						request.AddResult(WorkpapersAddedInfo.FailedFileTransfer(transferResult));
						CleanUpFailedFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
							 workpaperProperties.WorkpaperProperties.Id);
						continue;
					}
				}

				if (!InsertWorkpaperInDatabase(workpaperProperties, transferResult))
				{
					request.AddResult(WorkpapersAddedInfo.FailedDatabase(transferResult));
					CleanUpFailedFile(workpaperProperties.WorkpaperProperties.SourceFilePath,
						 workpaperProperties.WorkpaperProperties.Id);
				}
				else
				{
					request.AddResult(WorkpapersAddedInfo.TransferSucceeded(
						 new FileTransferResult()));
					RefreshAddWorkpaper(workpaperProperties.WorkpaperProperties.Id);
				}
			}
		}

		/// <summary>
		/// The stored name is the workpaper guid plus the source file's extension, with ".szp"
		/// added for central rooms. Example: guid G and source "a.xlsx" give "G.xlsx" in a local
		/// room and "G.xlsx.szp" in a central one. Exceptions are recorded in transferResult and
		/// the method returns false.
		/// </summary>
		private bool BackupExistingFile(String sourceFile, WorkpaperGuid workpaperGuid, String tempDirectory,
			 FileTransferResult transferResult)
		{
			try
			{
				String fileName = $"{workpaperGuid}{Path.GetExtension(sourceFile)}";
				String destinationFile = Path.Combine(
					 _binder.WorkpaperPath,
					 _fileRoom is ICentralFileRoomEntity ? fileName + ".szp" : fileName);
				_fileAccessLayer.FileMoveIfStartsWith(destinationFile, tempDirectory);

				return true;
			}
			catch (Exception e)
			{
				transferResult.InError = true;
				transferResult.FileMessage = e.Message;
				transferResult.FileTransferred = false;
				return false;
			}
		}

		/// <summary>
		/// Builds the same name as BackupExistingFile, but inside the temporary folder, and moves
		/// that file back to the binder's workpaper path. Any error is ignored.
		/// </summary>
		private void RestoreFile(String sourceFile, WorkpaperGuid workpaperGuid, String tempDirectory)
		{
			try
			{
				String fileName = $"{workpaperGuid}{Path.GetExtension(sourceFile)}";
				String sourcePath = Path.Combine(
					 tempDirectory,
					 _fileRoom is ICentralFileRoomEntity ? fileName + ".szp" : fileName);
				_fileAccessLayer.FileMoveIfStartsWith(sourcePath, _binder.WorkpaperPath);
			}
			catch
			{
			}
		}

		/// <summary>
		/// A roll forward hands the whole copy to RollForwardWorkPapers. Otherwise a central room
		/// receives the file uploaded into a self-deleting temp folder, zipped there with "SyncZip"
		/// into ".szp" and uploaded to the binder. A local room receives a direct upload under the
		/// guid-based name. Exceptions are recorded in transferResult.
		/// </summary>
		private bool TransferFile(String sourceFile, WorkpaperGuid workpaperGuid,
			 FileTransferResult transferResult, Boolean isBinderRF, WorkpaperAddProperties request)
		{
			try
			{
				if (isBinderRF)
				{
					RollForwardWorkPapers(request);
					return true;
				}

				String fileName = $"{workpaperGuid}{Path.GetExtension(sourceFile)}";
				if (_fileRoom is ICentralFileRoomEntity)
				{
					using (var tempDirectory = new SelfDeletingTempDirectory())
					using (IFileAccessLayer workPaperFileAccess = new FileAccessLayer())
					{
						String workpaperPath = Path.Combine(tempDirectory.Path, fileName);
						String zippedSourceFile = workpaperPath + ".szp";

						workPaperFileAccess.FileUpload(sourceFile, workpaperPath);
						workPaperFileAccess.FileZip(workpaperPath, zippedSourceFile, "SyncZip");

						sourceFile = zippedSourceFile;

						String destinationFile = Path.Combine(_binder.WorkpaperPath, fileName + ".szp");
						_fileAccessLayer.FileUpload(sourceFile, destinationFile);
					}
				}
				else
				{
					String destinationFile = Path.Combine(_binder.WorkpaperPath, fileName);
					_fileAccessLayer.FileUpload(sourceFile, destinationFile);
				}

				return true;
			}
			catch (Exception e)
			{
				transferResult.InError = true;
				transferResult.FileMessage = e.Message;
				transferResult.FileTransferred = false;
				return false;
			}
		}

		/// <summary>
		/// In ReplaceInRollForwardWithFile mode the file is copied to a guid-based name.
		/// SourceFileExtension is joined with its own dot, so Id G and extension "docx" give
		/// "G.docx", and a missing extension gives just "G". A central room zips that copy to
		/// ".szp" and deletes the unzipped copy. Other modes copy the source file under its own
		/// file name.
		/// </summary>
		private void RollForwardWorkPapers(WorkpaperAddProperties request)
		{
			if (request.WorkpaperProperties.RollForward == RollForward.ReplaceInRollForwardWithFile)
			{
				// replace happens on Duplicate name check and the replace WIth is upload file.
				String fileToCopy = String.IsNullOrEmpty(request.SourceFileExtension)
					? $"{request.WorkpaperProperties.Id}"
					: $"{request.WorkpaperProperties.Id}.{request.SourceFileExtension}";

				String destination = Path.Combine(_binder.WorkpaperPath, fileToCopy);

				if (_fileRoom is ICentralFileRoomEntity)
				{
					_fileAccessLayer.FileCopy(request.WorkpaperProperties.SourceFilePath, destination,
						 false);

					_fileAccessLayer.FileZip(destination, destination + ".szp", "SyncZip");
					_fileAccessLayer.FileDelete(destination);
				}
				else
				{
					_fileAccessLayer.FileCopy(request.WorkpaperProperties.SourceFilePath, destination,
						 false);
				}
			}
			else
			{
				String sourceFile = request.WorkpaperProperties.SourceFilePath;
				String destinationFile = Path.Combine(_binder.WorkpaperPath, Path.GetFileName(sourceFile));
				_fileAccessLayer.FileCopy(sourceFile, destinationFile, false);
			}
		}

		/// <summary>
		/// Targets the same guid-based name, with ".szp" for central rooms, that the transfer and
		/// backup steps use, and deletes it only if it exists.
		/// </summary>
		private void CleanUpFailedFile(String sourceFile, WorkpaperGuid workpaperGuid)
		{
			try
			{
				String fileName = $"{workpaperGuid}{Path.GetExtension(sourceFile)}";
				String destinationFile = _fileRoom is ICentralFileRoomEntity
					? Path.Combine(_binder.WorkpaperPath, fileName + ".szp")
					: Path.Combine(_binder.WorkpaperPath, fileName);

				if (_fileAccessLayer.FileExists(destinationFile))
				{
					_fileAccessLayer.FileDelete(destinationFile);
				}
			}
			catch
			{
				// intentional swallowing of errors on clean up.
			}
		}

		/// <summary>
		/// Central rooms store an empty guid as FileRoomStaffId and local rooms store their owning
		/// staff's guid. The row is sent through DataContext.RequestSink with a UTC timestamp.
		/// Exceptions are recorded in InsertToDbMessage and the method returns false.
		/// </summary>
		private Boolean InsertWorkpaperInDatabase(WorkpaperAddProperties workpaperToAdd,
			 FileTransferResult transferResult)
		{
			try
			{
				InsertDocumentDataRequest newDocument = new InsertDocumentDataRequest
				{
					When = DateTime.UtcNow,
					StaffId = _staffEntity.StaffGuid,

					IsCentral = _fileRoom is ICentralFileRoomEntity,
					FileRoomId = _fileRoom.FileRoomGuid,

					FileRoomStaffId = _fileRoom is ICentralFileRoomEntity
						? (StaffGuid)Guid.Empty
						: ((ILocalFileRoomEntity)_fileRoom).Staff.StaffGuid,

					BinderId = _binder.BinderGuid,

					TabId = workpaperToAdd.WorkpaperProperties.Tab,

					WorkpaperId = workpaperToAdd.WorkpaperProperties.Id,
					AlternateWorkpaperId = workpaperToAdd.WorkpaperProperties.AlternateId,

					Index = workpaperToAdd.WorkpaperProperties.Index,
					Name = workpaperToAdd.WorkpaperProperties.Name,

					RollForward = (short)workpaperToAdd.WorkpaperProperties.RollForward,
					ReplaceWithInRollforward = workpaperToAdd.WorkpaperProperties.ReplaceFileWith,

					FileExtension = workpaperToAdd.SourceFileExtension,
					UserLfrId = _fileRoom.FileRoomGuid,

					DocType = (short)workpaperToAdd.WorkpaperProperties.DocType,
					Locked = workpaperToAdd.WorkpaperProperties.locked,

					IsFrozen = workpaperToAdd.WorkpaperProperties.IsFrozen
				};
				_context.DataContext.RequestSink.Handle(newDocument);
				return true;
			}
			catch (Exception e)
			{
				transferResult.InError = true;
				transferResult.InsertToDbMessage = e.Message;
				transferResult.InsertedToDb = false;
				return false;
			}
		}

		/// <summary>
		/// Every overwrite gets a fresh random alternate id and records the acting staff and UTC
		/// time as the modifier. Exceptions are recorded in InsertToDbMessage and the method
		/// returns false.
		/// </summary>
		private Boolean OverwriteWorkpaperInDatabase(WorkpaperAddProperties workpaperToOverwrite,
			 FileTransferResult transferResult)
		{
			try
			{
				var overwriteDocument = new ReplaceDocumentInCfrDataRequest
				{
					LfrGuid = _fileRoom.FileRoomGuid,
					BinderId = _binder.BinderGuid,
					tab = workpaperToOverwrite.WorkpaperProperties.Tab,
					WorkpaperId = workpaperToOverwrite.WorkpaperProperties.Id,
					ee_tbguid = (AlternateWorkpaperGuid)Guid.NewGuid(),
					doctype = (short)workpaperToOverwrite.WorkpaperProperties.DocType,
					rollForward = (short)workpaperToOverwrite.WorkpaperProperties.RollForward,
					rollForwardFilePath = workpaperToOverwrite.WorkpaperProperties.ReplaceFileWith,
					dtmodified = DateTime.UtcNow,
					ee_fileext = workpaperToOverwrite.SourceFileExtension,
					modifiedby = _staffEntity.StaffGuid,
				};

				_context.DataContext.RequestSink.Handle(overwriteDocument);

				return true;
			}
			catch (Exception e)
			{
				transferResult.InError = true;
				transferResult.InsertToDbMessage = e.Message;
				transferResult.InsertedToDb = false;
				return false;
			}
		}

		/// <summary>
		/// Only local file rooms get a properties refresh. Errors are ignored, so the success
		/// result already added for this workpaper stands.
		/// </summary>
		private void RefreshWorkpaper(WorkpaperGuid workpaperGuid)
		{
			try
			{
				if (_fileRoom is ILocalFileRoomEntity)
				{
					IRefreshRequest refreshRequest = new UpdateWorkpaperPropertiesRefreshRequest
					{
						MachineName = _fileRoom.ComputerName,
						FileRoomGuid = _fileRoom.FileRoomGuid,
						BinderGuid = _binder.BinderGuid,
						WorkpaperGuid = workpaperGuid
					};
					_context.RequestSink.Handle(refreshRequest);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sends the refresh for newly added workpapers, again only for local file rooms, and
		/// ignores errors so the success result already added stands.
		/// </summary>
		private void RefreshAddWorkpaper(WorkpaperGuid workpaperGuid)
		{
			try
			{
				if (_fileRoom is ILocalFileRoomEntity)
				{
					IRefreshRequest refreshRequest = new AddWorkpaperRefreshRequest
					{
						MachineName = _fileRoom.ComputerName,
						FileRoomGuid = _fileRoom.FileRoomGuid,
						BinderGuid = _binder.BinderGuid,
						WorkpaperGuid = workpaperGuid
					};
					_context.RequestSink.Handle(refreshRequest);
				}
			}
			catch
			{
			}
		}
	}
}
