/*
 * Answers queries about the workpapers in a binder: it builds workpaper entities through an
 * injected factory, loads data models through injected data queries, and formats sign-off text for
 * preparers and reviewers. Preparer text, prepared dates and reviewed dates come from the string
 * arrays that AutoAppProxy.GetSignOffCollection returns. Reviewer text comes instead from sign-off
 * and staff requests sent through the request sink of a context taken from Context.Instance, which
 * is disposed when its using block ends. The static helpers open that same context to reach a
 * workpaper property, or call AutoAppProxy for a unique name.
 */
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.Queries.WmBin;
using Galdalin.TrialBalance.Data.Requests.WM.Staff;
using Galdalin.TrialBalance.Data.Requests.WM.Workpapers;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.Infrastructure.Security;
using Galdalin.TrialBalance.ServiceLibrary;
using Galdalin.Common.UpgradeHelpers.VB6;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Queries
{
	public class WorkpaperEntityQueries : IWorkpaperEntityQueries
	{
		private readonly IWorkpaperDataQueries _dataQueries;
		private readonly IEntityFactory _entityFactory;

		public WorkpaperEntityQueries(IWorkpaperDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_dataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

		public IWorkpaperEntity GetWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
		{
			return _entityFactory.CreateWorkpaper(binder, workpaperGuid);
		}

		public WorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid)
		{
			// Callers never receive null: a missing record surfaces as an
			// ArgumentOutOfRangeException with no message.
			var result = _dataQueries.Get(fileRoomGuid, binderGuid, guid);

			if (result == null)
				throw new ArgumentOutOfRangeException();

			return result;
		}

		public TrialBalanceDataModel GetDataModel(TrialBalanceGuid trialBalanceGuid)
		{
			var result = _dataQueries.Get(trialBalanceGuid);

			if (result == null)
			{
				throw new ArgumentOutOfRangeException();
			}

			return result;
		}

		public List<IWorkpaperEntity> GetAll(BinderEntity binderEntity)
		{
			// Keys the lookup by the binder's local file room guid and binder guid, and ties every
			// created entity to the same binderEntity; no rows give an empty list.
			return
				_dataQueries.GetAll(binderEntity.LocalFileRoom.LocalFileRoomGuid, binderEntity.BinderGuid)
					.Select(dataModel => _entityFactory.CreateWorkpaper(binderEntity, dataModel)).ToList();
		}

		public string GetPreparer(IWorkpaperEntity workpaper)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Each row of the array is one sign-off, and column 0 is read here. Each value is
			// appended after a single space, so rows "A" and "B" give " A B". A null array gives
			// an empty string.
			string[,] result = AutoAppProxy.GetSignOffCollection(workpaper.BinderGuid, workpaper.WorkpaperGuid, SignOffPerson.PreparedBy);
			if (result != null)
			{
				// GetUpperBound(0) is the last row index, so a two-row array gives 1 and the loop
				// runs twice.
				for (int i = 0; i <= result.GetUpperBound(0); i++)
				{
					stringBuilder.Append(new string(' ', 1) + result[i, 0]);
				}
			}
			return stringBuilder.ToString();
		}

		public string GetPreparedDate(IWorkpaperEntity workpaper)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Same collection as GetPreparer, but column 1 is read.
			string[,] result = AutoAppProxy.GetSignOffCollection(workpaper.BinderGuid, workpaper.WorkpaperGuid, SignOffPerson.PreparedBy);
			if (result != null)
			{
				for (int i = 0; i <= result.GetUpperBound(0); i++)
				{
					stringBuilder.Append(new string(' ', 1) + result[i, 1]);
				}
			}
			return stringBuilder.ToString();
		}

		public string GetReviewer(IWorkpaperEntity workpaper)
		{
            using (var context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                var request = new GetWorkpaperSignOffsDataRequest()
                {
                    FileRoomGuid = workpaper.Binder.LocalFileRoom.LocalFileRoomGuid,
                    BinderGuid = workpaper.BinderGuid,
                    WorkpaperGuid = workpaper.WorkpaperGuid
                };

                context.TBDataContext.RequestSink.Handle(request);

                // A failed sign-off request yields an empty string rather than an exception.
                if (!request.Results.Succeeded)
                    return string.Empty;

                StringBuilder stringBuilder = new StringBuilder();

                // Null and disabled sign-offs are dropped, only ReviewedBy and ReviewedBy2 types
                // are kept, and the rest are ordered by last-changed date. IsReviewed throws on a
                // type id outside SignOffPerson, which aborts the whole call.
                var reviewedSignOffDataModels = request.Results.SignOffs
                    .Where(s => s != null)
                    .Where(s => !s.disabled)
                    .Where(s => IsReviewed(s.signofftypeid))
                    .OrderBy(s => s.lastchangeddate);

                foreach (DocSignOffDataModel signOff in reviewedSignOffDataModels.ToList())
                {
                    var staffRequest = new GetStaffDataRequest() { StaffGuid = signOff.signoffby };

                    context.TBDataContext.RequestSink.Handle(staffRequest);

                    // Unlike a failed sign-off request, a missing staff record throws.
                    if (!staffRequest.Results.Succeeded || staffRequest.Results.DataModel == null)
                    {
                        throw new Exception("sign off by staff not found");
                    }

                    // A separator goes before every entry except the first, so entries read
                    // "initials date, initials date".
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(", ");
                    }
                    StaffDataModel staffDataModel = staffRequest.Results.DataModel;
                    // The date is written as a two-digit month, day and year separated by slashes.
                    stringBuilder.AppendFormat("{0} {1:MM/dd/yy}", staffDataModel.staffinitial, signOff.dtsignoff); 
                }

                var result = stringBuilder.ToString();
                // The text has already been copied into result, so clearing the builder does not
                // change what is returned.
                stringBuilder.Clear();
                stringBuilder.Length = 0;

                return result;
            }
		}

		private bool IsReviewed(int signoffType)
		{
			// A cast alone would accept any int, so undefined values are rejected first.
			if (!Enum.IsDefined(typeof(SignOffPerson), signoffType))
				throw new ArgumentOutOfRangeException("signoffType");

			SignOffPerson value = (SignOffPerson)signoffType;

			if (SignOffPerson.ReviewedBy == value)
				return true;

			if (SignOffPerson.ReviewedBy2 == value)
				return true;

			return false;
		}

		public string GetReviewedDate(IWorkpaperEntity workpaper)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool foundReviewer = false;
			// The ReviewedBy collection is used if it is non-empty. Only when it is null or empty
			// is ReviewedBy2 fetched, so the two are never combined. Dates are read from column 1
			// of each row.
			string[,] result = AutoAppProxy.GetSignOffCollection(workpaper.BinderGuid, workpaper.WorkpaperGuid, SignOffPerson.ReviewedBy);
			if (result != null && result.Length > 0)
			{
				foundReviewer = true;
			}
			else
			{
				result = AutoAppProxy.GetSignOffCollection(workpaper.BinderGuid, workpaper.WorkpaperGuid, SignOffPerson.ReviewedBy2);
				if (result != null && result.Length > 0)
				{
					foundReviewer = true;
				}
			}
			if (foundReviewer)
			{
				for (int i = 0; i <= result.GetUpperBound(0); i++)
				{
					stringBuilder.Append(new string(' ', 1) + result[i, 1]);
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The explicit interface member forwards to the static GetUniqueName, so both paths share
		/// the same error handling.
		/// </summary>
		string IWorkpaperEntityQueries.GetUniqueName(BinderGuid binderGuid, string sName)
		{
			return GetUniqueName(binderGuid, sName);
		}

		[Obsolete("try to use entity graph")]
		public static string GetIndex(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
            // Each call opens and disposes its own context and walks binder to workpaper to read
            // one property.
            using (var context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                return context.GetBinder(binderGuid).GetWorkpaper(workpaperGuid).Index;
            }
		}

		[Obsolete("try to use entity graph")]
		public static string GetName(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
            using (var context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                return context.GetBinder(binderGuid).GetWorkpaper(workpaperGuid).Name;
            }
		}

		[Obsolete("try to use entity graph")]
		public static string GetFilePath(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
            using (var context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                return context.GetBinder(binderGuid).GetWorkpaper(workpaperGuid).FilePath;
            }
		}

		[Obsolete("try to use entity graph")]
		public static bool IsCarbon(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
            using (var context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                // Carbon status is reported as the workpaper's IsReadOnly flag.
                return context.GetBinder(binderGuid).GetWorkpaper(workpaperGuid).IsReadOnly;
            }
		}

		public static bool IsShadowWorkpaper(string wpFullPath)
		{
			try
			{
				// A file counts as a shadow when its name contains "TMP", matched
				// case-sensitively. A null path gives a null name and so false, and any exception
				// also gives false.
				string fileName = Path.GetFileName(wpFullPath);
				if (fileName != null) return fileName.Contains("TMP");
				return false;
			}
			catch
			{
				return false;
			}
		}

		public static bool IsCarbonOrShadow(WorkpaperType wpType, string wpFullPath, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
			try
			{
				// Trial balance workpapers and non-shadow files fall back to the read-only lookup.
				// A shadow workpaper of any other type returns true without opening a context. Any
				// exception, including one from the lookup, gives false.
				if (Helpers.WorkpaperTypeHelper.IsTrialBalance(wpType) || !IsShadowWorkpaper(wpFullPath))
					return IsCarbon(binderGuid, workpaperGuid);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static string GetUniqueName(BinderGuid binderGuid, string sName)
		{
			try
			{
				return AutoAppProxy.GetUniqueName(binderGuid, sName);
			}
			catch (Exception ex)
			{
				// Every failure is traced. The message box is skipped only for a COMException
				// whose error code has a lower word of 3075, and every failure returns an empty
				// string.
				GaldalinTrace.WriteException(ex);
                if (!(ex is COMException ex2) || ex2.GetLowerWordOfErrorCode() != 3075)
				{
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
			return string.Empty;
		}
	}
}
