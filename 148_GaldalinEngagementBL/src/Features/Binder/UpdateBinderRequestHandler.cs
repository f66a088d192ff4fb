#region Using Directives

using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;

#endregion Using Directives

namespace Galdalin.Engagement.BL.Features.Binder
{
	/// <summary>
	/// Handles requests to UpdateBinderRequest.
	/// </summary>
	public class UpdateBinderRequestHandler : IRequestHandler<UpdateBinderRequest>
	{
		private readonly IContext _entityContext;

		/// <summary>
		/// Initializes a new instance of <see cref="UpdateBinderRequestHandler" />.
		/// </summary>
		/// <param name="entityContext">The IContext to use.</param>
		public UpdateBinderRequestHandler(IContext entityContext)
		{
			_entityContext = entityContext;
		}

		/// <summary>
		/// Handles a request.
		/// </summary>
		/// <param name="request">The request to handle.</param>
		/// <returns>Returns the request result.</returns>
		/// <exception cref="System.ArgumentException">There are validation errors on the request.</exception>
		public RequestResult Handle(object request)
		{
			return Handle(request as UpdateBinderRequest);
		}

		/// <summary>
		/// Updates the Binder specified in the request with the newly inputted values.
		/// </summary>
		/// <returns>Returns request result Completed</returns>
		/// <exception cref="System.ArgumentNullException">The request is null.</exception>
		/// <exception cref="System.ArgumentException">There are validation errors on the request.</exception>
		/// <exception cref="System.Exception">
		/// <para>An error is encountered while updating the database.</para>
		/// <para>- or -</para>
		/// <para>An error is encountered while updating the entity.</para>
		/// </exception>
		public RequestResult Handle(UpdateBinderRequest request)
		{
			// The request's own attributes are checked before any lookup, so a missing binder type
			// or file room surfaces as a validation or existence error rather than a later cast
			// failure.
			if (request == null) throw new ArgumentNullException("request");

			ValidateRequest(request);

			IBinderTypeEntity binderType = _entityContext.GetBinderType(request.BinderType);

			// Dates are derived before the lock is taken so a NotSupportedException for an unknown
			// period type leaves nothing locked or written.
			PrepareRequest(request, binderType);

			using (ResourceLock resourceLock = new ResourceLock())
			{
				IStaffEntity staff = _entityContext.GetStaff(request.LoggedInStaffGuid);
				string staffName = staff.FirstName + " " + staff.LastName;
				// FileRoomId, BinderId and LeadPartner are cast from nullable, so a null in any of
				// them throws InvalidCastException here; validation is expected to have rejected
				// that.
				if (!resourceLock.LockBinder(((ISqlDataContext)_entityContext.DataContext).SqlComputerName, (System.Guid)request.FileRoomId, (System.Guid)request.BinderId, staffName,(int) ProcessGuid.Create, (int) ProcessGuid.Update))
				{
					throw new Exception("Could not get Binder lock.");
				}
				// The database is written before the in-memory binder, so a failed write leaves
				// the entity unchanged; both happen while the lock is held and the lock is
				// disposed even if either throws.
				UpdateDatabase(request, binderType);
				UpdateEntity(request);
			}

			return RequestResult.Completed;
		}

		/// <summary>
		/// Validates that the request is valid.
		/// </summary>
		/// <param name="request">The request to validate.</param>
		/// <exception cref="System.ArgumentException">There are validation errors on the request.</exception>
		/// <exception cref="System.Exception"><para>The fileroom does not exist.</para><para>- or -</para><para>The DataContext computer name is not the same as the fileroom's computer name.</para><para>- or -</para><para>THe Binder does not exist.</para></exception>
		private void ValidateRequest(UpdateBinderRequest request)
		{
			List<ValidationResult> results = new List<ValidationResult>();

			if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true))
			{
				throw new ArgumentException(string.Join("\r\n", results));
			}

			IFileRoomEntity fileRoom = (IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomId) ?? _entityContext.GetCentralFileRoom(request.FileRoomId);

			if (fileRoom == null)
			{
				throw new Exception("File room does not exist.");
			}

			// Comparison ignores case only through ToUpper, so names that differ only in letter
			// case still match; a null computer name on either side throws.
			if (fileRoom.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
			{
				throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
			}

			IBinderEntity binder = _entityContext.GetBinder(fileRoom.FileRoomGuid, request.BinderId);

			// A binder that cannot be found is recognised by its DataModels being null, which
			// assumes GetBinder returns an object rather than null.
			if (binder.DataModels == null)
			{
				throw new Exception("Binder does not exist.");
			}
		}

		/// <summary>
		/// Prepares the request before updating the database and entity.
		/// </summary>
		/// <param name="request">The request to prepare.</param>
		/// <param name="binderType">The Binder Type the Binder will be updated to.</param>
		/// <exception cref="System.NotSupportedException"><para>The DCDPeriodStartDateType is not supported.</para><para>- or -</para><para>The RetentionPeriodStartDateType is not supported.</para></exception>
		private void PrepareRequest(UpdateBinderRequest request, IBinderTypeEntity binderType)
		{
			// A null override flag leaves DCD exactly as supplied and is later stored as not
			// overridden; only an explicit false recalculates it.
			if (request.DCDOverridden != null)
			{
				if (!(bool)request.DCDOverridden)
				{
					switch (binderType.DCDPeriodStartDateTypeID)
					{
						case PeriodStartType.NA:
							// 2 Feb 1901 is the value used throughout for "no date"; any start
							// date before 1902 is treated as unset and yields this value instead
							// of a shifted date.
							request.DCD = new DateTime(1901, 2, 2);
							break;
						case PeriodStartType.DateOfReport:
							// For example, a report dated 10 Mar 2023 with DCDPeriodDays of 60
							// gives a DCD of 9 May 2023.
							request.DCD = request.DateOfReport.Year < 1902 ? new DateTime(1901, 2, 2) : request.DateOfReport.AddDays(binderType.DCDPeriodDays);
							break;
						case PeriodStartType.ReportReleaseDate:
							request.DCD = request.ReportReleaseDate.Year < 1902 ? new DateTime(1901, 2, 2) : request.ReportReleaseDate.AddDays(binderType.DCDPeriodDays);
							break;
						default:
							throw new NotSupportedException("Invalid DCD Period Start Date Type ID");
					}
				}
			}

			// DCD is settled above first because the DocumentCompletionDate case below starts the
			// retention period from it, whether calculated or supplied.
			if (request.RetentionOverridden != null)
			{
				if (!(bool)request.RetentionOverridden)
				{
					switch (binderType.RetentionPeriodStartDateTypeID)
					{
						case PeriodStartType.NA:
							request.RetentionPeriodEndDate = new DateTime(1901, 2, 2);
							break;
						case PeriodStartType.DateOfReport:
							request.RetentionPeriodEndDate = request.DateOfReport.Year < 1902 ? new DateTime(1901, 2, 2) : request.DateOfReport.AddYears(binderType.RetentionPeriodYears);
							break;
						case PeriodStartType.ReportReleaseDate:
							request.RetentionPeriodEndDate = request.ReportReleaseDate.Year < 1902 ? new DateTime(1901, 2, 2) : request.ReportReleaseDate.AddYears(binderType.RetentionPeriodYears);
							break;
						case PeriodStartType.DocumentCompletionDate:
							// For example, a DCD of 9 May 2023 with RetentionPeriodYears of 7
							// gives a retention end date of 9 May 2030; an unset DCD keeps the
							// retention date unset.
							request.RetentionPeriodEndDate = request.DCD.Year < 1902 ? new DateTime(1901, 2, 2) : request.DCD.AddYears(binderType.RetentionPeriodYears);
							break;
						default:
							throw new NotSupportedException("Invalid Retention Period Start Date Type ID");
					}
				}
			}
		}

		/// <summary>
		/// Updates the database with the request.
		/// </summary>
		/// <param name="request">The request to update the database with.</param>
		/// <param name="binderType">The binder type to update to.</param>
		/// <exception cref="Galdalin.Engagement.Data.Exceptions.SqlException">There was an error executing the SQl commands.</exception>
		private void UpdateDatabase(UpdateBinderRequest request, IBinderTypeEntity binderType)
		{
			IBinderEntity binder = _entityContext.GetBinder(request.FileRoomId, request.BinderId);

			// The binder's existing AdminBinder model is edited in place, so every field not
			// assigned below keeps its stored value.
			UpdateBinderDataRequest updateBinderDataRequest = new UpdateBinderDataRequest
																  {
																	  DataModel = binder.DataModels.AdminBinder
																  };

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
			updateBinderDataRequest.DataModel.leadpartner = (System.Guid)request.LeadPartner;
			// Period rules are copied from the binder type, not the request, so changing the type
			// also replaces how dates are derived for this binder.
			updateBinderDataRequest.DataModel.DCDPeriodStartDateTypeID = (short)binderType.DCDPeriodStartDateTypeID;
			updateBinderDataRequest.DataModel.DCDPeriodDays = binderType.DCDPeriodDays;
			updateBinderDataRequest.DataModel.RetentionPeriodStartDateTypeID = (short)binderType.RetentionPeriodStartDateTypeID;
			updateBinderDataRequest.DataModel.RetentionPeriodYears = binderType.RetentionPeriodYears;
			updateBinderDataRequest.DataModel.dtdeliv = request.DueDate;
			updateBinderDataRequest.DataModel.DateOfReport = request.DateOfReport;
			updateBinderDataRequest.DataModel.ReportReleaseDate = request.ReportReleaseDate;
			updateBinderDataRequest.DataModel.DCD = request.DCD;
			// A null override flag is persisted as false.
			updateBinderDataRequest.DataModel.DCDOverridden = request.DCDOverridden ?? false;
			updateBinderDataRequest.DataModel.RetentionPeriodEndDate = request.RetentionPeriodEndDate;
			updateBinderDataRequest.DataModel.RetentionOverridden = request.RetentionOverridden ?? false;
			updateBinderDataRequest.DataModel.CustomStatus = request.CustomStatus;

			_entityContext.DataContext.RequestSink.Handle(updateBinderDataRequest);
		}

		/// <summary>
		/// Updates the entity with the request.
		/// </summary>
		/// <param name="request">The request to update the entity with.</param>
		private void UpdateEntity(UpdateBinderRequest request)
		{
			_entityContext.GetBinder(request.FileRoomId, request.BinderId).Handle(request);
		}
	}
}
