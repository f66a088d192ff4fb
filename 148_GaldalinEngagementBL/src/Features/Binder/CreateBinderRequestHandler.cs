/*
 * Creates a binder after license and request checks. It makes a folder for the binder on the file
 * room's computer, writes the binder row and a file-room/client link through the data context's
 * request sink, then updates the client entity and clears cached binders. Handle resolves the file
 * room once into FileRoomEntity, which ValidateRequest and the folder helpers then read, so
 * validation must run after that lookup. Folder work is done by commands from the factory, run by
 * the file access client against the file room's computer name. If the database or entity step
 * throws, a folder this call created is deleted and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Socket.DirectoryAccess;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.Engagement.Data.Commands.Client;

namespace Galdalin.Engagement.BL.Features.Binder
{
	public class CreateBinderRequestHandler : IRequestHandler<CreateBinderRequest>, IRequestHandler
	{
		private readonly IFileAccessCommandFactory _commandFactory;

		private readonly IContext _entityContext;

		private readonly IFileAccessClient _fileAccessClient;

		/// <summary>
		/// Set by Handle from the local or central lookup, then read by ValidateRequest and the
		/// folder steps. Each Handle call overwrites it, so concurrent calls on one instance would
		/// share it.
		/// </summary>
		private IFileRoomEntity FileRoomEntity { get; set; }

		public CreateBinderRequestHandler(IContext entityContext, IFileAccessCommandFactory commandFactory, IFileAccessClient fileAccessClient)
		{
			_entityContext = entityContext;
			_commandFactory = commandFactory;
			_fileAccessClient = fileAccessClient;
		}

		/// <summary>
		/// The as cast turns a request of any other type into null, so it ends in the
		/// ArgumentNullException below rather than an InvalidCastException.
		/// </summary>
		public RequestResult Handle(object request)
		{
			return Handle(request as CreateBinderRequest);
		}

		public RequestResult Handle(CreateBinderRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			// On a central context the central id replaces FileRoomId before the lookup, so the
			// lookup, the folder path and the binder row's lfrguid all use the central id.
			if (DataContext.SingletonIsCentral)
			{
				request.FileRoomId = request.CentralFileRoomId;
			}
			if (LicenseTypeHelper.HasLimitedLicense())
			{
				throw new UnauthorizedAccessException("Your firm's license does not allow for using this feature.");
			}
			IFileRoomEntity localFileRoom = _entityContext.GetLocalFileRoom(request.FileRoomId);
			// A local file room is preferred and the central lookup is only a fallback. If both
			// return null, ValidateRequest throws once the annotation checks pass.
			FileRoomEntity = localFileRoom ?? _entityContext.GetCentralFileRoom(request.FileRoomId);
			ValidateRequest(request);
			// The folder step sits outside the try, so a failure while creating it skips the
			// cleanup below.
			bool binderDirectoryCreated = CreateBinderDirectory(request, FileRoomEntity);
			try
			{
				UpdateDatabase(request);
				UpdateEntity(request);
			}
			catch (Exception)
			{
				// Deletion is recursive, so anything already placed under the binder folder is
				// removed too; a folder that existed before this request and was reused is kept.
				if (binderDirectoryCreated)
				{
					DeleteBinderDirectory(request, FileRoomEntity);
				}
				throw;
			}
			return RequestResult.Handled;
		}

		private void ValidateRequest(CreateBinderRequest request)
		{
			List<ValidationResult> list = new List<ValidationResult>();
			// With validateAllProperties true, every validation attribute on the request is
			// checked, not only Required. The messages are joined one per line into the
			// ArgumentException.
			if (!Validator.TryValidateObject((object)request, new ValidationContext((object)request, null, null), (ICollection<ValidationResult>)list, true))
			{
				throw new ArgumentException(string.Join("\r\n", list));
			}
			if (FileRoomEntity == null)
			{
				throw new Exception("File room does not exist.");
			}
			// All returns true on an empty sequence, so with no central file rooms at all this
			// also throws.
			if (_entityContext.GetAllCentralFileRooms().All((ICentralFileRoomEntity cfr) => cfr.FileRoomGuid != request.CentralFileRoomId))
			{
				throw new Exception("Central File Room does not exist.");
			}
			if (_entityContext.GetClient(request.ClientId) == null)
			{
				throw new Exception("Client does not exist in Fileroom.");
			}
			// Both names are upper-cased, so the comparison ignores case. The file room must live
			// on the same computer as the SQL data context.
			if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
			{
				throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
			}
		}

		private string GetBinderDirectoryPath(CreateBinderRequest request, IFileRoomEntity fileRoom)
		{
			// The folder is named by the binder id under the file room's workpaper path; for
			// example, WorkpaperPath D:\WP gives D:\WP\ followed by the id's string form.
			return Path.Combine(fileRoom.WorkpaperPath, request.BinderId.ToString());
		}

		/// <summary>
		/// Returns true only when this call created the folder; an existing folder is reused.
		/// </summary>
		private bool CreateBinderDirectory(CreateBinderRequest request, IFileRoomEntity fileRoom)
		{
			string binderDirectoryPath = GetBinderDirectoryPath(request, fileRoom);
			DirectoryExistsRequest directoryExistsRequest = new DirectoryExistsRequest
			{
				MachineName = fileRoom.ComputerName,
				DirectoryPath = binderDirectoryPath
			};
			// The command writes its answer into directoryExistsRequest.Results, which is why the
			// request is kept in a local and read after Do returns.
			DirectoryExistsCommand directoryExistsCommand = _commandFactory.Create(directoryExistsRequest);
			_fileAccessClient.Do(fileRoom.ComputerName, delegate(IFileAccessLayer fal)
			{
				directoryExistsCommand.Execute(fal);
			});
			if (directoryExistsRequest.Results.Exists)
			{
				return false;
			}
			CreateDirectoryRequest createDirectoryRequest = new CreateDirectoryRequest
			{
				MachineName = fileRoom.ComputerName,
				DirectoryPath = binderDirectoryPath
			};
			CreateDirectoryCommand createDirectoryCommand = _commandFactory.Create(createDirectoryRequest);
			_fileAccessClient.Do(fileRoom.ComputerName, delegate(IFileAccessLayer fal)
			{
				createDirectoryCommand.Execute(fal);
			});
			return true;
		}

		private void DeleteBinderDirectory(CreateBinderRequest request, IFileRoomEntity fileRoom)
		{
			string binderDirectoryPath = GetBinderDirectoryPath(request, fileRoom);
			DirectoryExistsRequest directoryExistsRequest = new DirectoryExistsRequest
			{
				MachineName = fileRoom.ComputerName,
				DirectoryPath = binderDirectoryPath
			};
			DirectoryExistsCommand directoryExistsCommand = _commandFactory.Create(directoryExistsRequest);
			_fileAccessClient.Do(fileRoom.ComputerName, delegate(IFileAccessLayer fal)
			{
				directoryExistsCommand.Execute(fal);
			});
			// A folder that is already gone leaves nothing to delete, so cleanup does not fail on
			// it.
			if (!directoryExistsRequest.Results.Exists)
			{
				return;
			}
			DeleteDirectoryRequest deleteDirectoryRequest = new DeleteDirectoryRequest
			{
				MachineName = fileRoom.ComputerName,
				DirectoryPath = binderDirectoryPath,
				DeleteRecursivally = true
			};
			DeleteDirectoryCommand deleteDirectoryCommand = _commandFactory.Create(deleteDirectoryRequest);
			_fileAccessClient.Do(fileRoom.ComputerName, delegate(IFileAccessLayer fal)
			{
				deleteDirectoryCommand.Execute(fal);
			});
		}

		private void UpdateDatabase(CreateBinderRequest request)
		{
			// The binder type supplies the DCD and retention settings copied into the row below.
			IBinderTypeEntity binderType = _entityContext.GetBinderType(request.BinderType);
			// Most columns come from the request, the DCD and retention fields come from the
			// binder type, and the rest are fixed values. dtcreated, lastchangeddate and
			// DCDRLastChangedDate each read DateTime.UtcNow separately, and firmguid and location
			// get new Guids on each call.
			CreateBinderDataRequest createBinderDataRequest = new CreateBinderDataRequest
			{
				DataModel = new Galdalin.Engagement.Data.DataModels.WmAdmin.BinderDataModel
				{
					bid = (Guid)request.BinderId,
					lfrguid = (Guid)request.FileRoomId,
					pybid = Guid.Empty,
					clnt = (Guid)request.ClientId,
					rfbndguid = Guid.Empty,
					bndtemplateguid = Guid.Empty,
					cfrid = (Guid)request.CentralFileRoomId,
					bndindex = request.BinderIndex,
					name = request.BinderName,
					title = request.Description,
					bndtype = request.BinderType,
					periodseqtypeid = (short)request.PeriodSequenceTypeId,
					yedate = request.YearEndDate,
					begdate = request.BeginningDate,
					enddate = request.EndingDate,
					periodnum = request.PeriodNumber,
					chrgcode = request.ChargeCode,
					status = ((short)0),
					pwd = string.Empty,
					consolid = false,
					writeup = false,
					permbinder = false,
					leadpartner = (Guid)request.LeadPartner,
					dtcreated = DateTime.UtcNow,
					createdby = (Guid)request.LoggedInStaffGuid,
					dtdeliv = request.DueDate,
					dtarchived = new DateTime(1901, 2, 2, 6, 0, 0),
					archivedby = Guid.Empty,
					archivedlocation = string.Empty,
					archivedfilename = string.Empty,
					dtfinalized = new DateTime(1901, 2, 2, 6, 0, 0),
					finalizedby = Guid.Empty,
					dbflag = (short)8192,
					lastchangeddate = DateTime.UtcNow,
					firmguid = Guid.NewGuid(),
					location = Guid.NewGuid(),
					destCFR = Guid.Empty,
					finalizeversion = 0.0,
					converteddate = null,
					lastchangeddateDestCFR = new DateTime(1901, 2, 2, 12, 0, 0),
					lastchangeddateNewCFR = new DateTime(1901, 2, 2, 12, 0, 0),
					dbflagex = 0,
					FinancialStatmtsSubmitDate = new DateTime(1901, 2, 2, 12, 0, 0),
					DCDPeriodStartDateTypeID = (short)binderType.DCDPeriodStartDateTypeID,
					DCDPeriodDays = binderType.DCDPeriodDays,
					RetentionPeriodStartDateTypeID = (short)binderType.RetentionPeriodStartDateTypeID,
					RetentionPeriodYears = binderType.RetentionPeriodYears,
					DateOfReport = new DateTime(1901, 2, 2, 12, 0, 0),
					ReportReleaseDate = new DateTime(1901, 2, 2, 12, 0, 0),
					DCD = new DateTime(1901, 2, 2, 12, 0, 0),
					DCDOverridden = false,
					RetentionPeriodEndDate = new DateTime(1901, 2, 2, 12, 0, 0),
					RetentionOverridden = false,
					DCDRLastChangedDate = DateTime.UtcNow,
					CustomStatus = ((short)0)
				}
			};
			// The binder row is written before the file-room/client link, and each goes through
			// the sink as its own request.
			_entityContext.DataContext.RequestSink.Handle(createBinderDataRequest);
			CreateFileRoomClientDataRequest createFileRoomClientDataRequest = new CreateFileRoomClientDataRequest
			{
				ClientGuid = request.ClientId,
				FileRoomGuid = request.FileRoomId
			};
			_entityContext.DataContext.RequestSink.Handle(createFileRoomClientDataRequest);
		}

		private void UpdateEntity(CreateBinderRequest request)
		{
			// After the database writes, the client entity takes the same request so its in-memory
			// state matches them.
			_entityContext.GetClient(request.ClientId).Handle(request);
			// Clearing the binder cache makes later reads reload binders and include the new one.
			_entityContext.ClearCachedBinders();
		}
	}
}
