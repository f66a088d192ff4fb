/*
 * Reads binders and their related records (tabs, workpapers, conflict workpapers, team and staff
 * assignments, alternate rights groups, last sync date) through injected data-query objects, and
 * turns data models into entities through the entity factory. Every member, the constructor
 * included, wraps its work in the same try/catch. The catch builds a PostSharp MethodExecutionArgs
 * carrying the exception, passes it to an exception attribute's OnException, and rethrows. Some
 * members report through OnEntityQueriesExceptionExceptionAttribute and others through
 * ReadEntityExceptionAttribute. The only state is the set of readonly dependencies assigned once
 * in the constructor.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Binder;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	public class BinderEntityQueries : IBinderEntityQueries
	{
		/// <summary>
		/// Binder-level data access. It is used by the GetAll overloads, GetAllKeys, GetPageKeys
		/// and GetDataModels.
		/// </summary>
		private readonly IBinderDataQueries _dataQueries;

		/// <summary>
		/// One data-query dependency for each kind of binder child record. Each is used by exactly
		/// one method below.
		/// </summary>
		private readonly ITabDataQueries _tabDataQueries;
		private readonly IWorkpaperDataQueries _workpaperDataQueries;
		private readonly IConflictWorkpaperDataQueries _conflictWorkpaperDataQueries;
		private readonly IBinderTeamDataQueries _binderTeamDataQueries;
		private readonly IBinderStaffDataQueries _binderStaffDataQueries;
		private readonly IBinderStaffAlternateRightsGroupDataQueries _binderStaffAlternateRightsGroupDataQueries;
		private readonly IBinderLastSyncDateDataQueries _binderLastSyncDateDataQueries;
		private readonly IEntityFactory _entityFactory;

		public BinderEntityQueries(IBinderDataQueries dataQueries, ITabDataQueries tabDataQueries, IWorkpaperDataQueries workpaperDataQueries
		, IConflictWorkpaperDataQueries conflictWorkpaperDataQueries
		, IBinderTeamDataQueries binderTeamDataQueries
		, IBinderStaffDataQueries binderStaffDataQueries
		, IBinderStaffAlternateRightsGroupDataQueries binderStaffAlternateRightsGroupDataQueries
		, IBinderLastSyncDateDataQueries binderLastSyncDateDataQueries
		, IEntityFactory entityFactory)
		{
            try
            {
                _dataQueries = dataQueries;
                _tabDataQueries = tabDataQueries;
                _workpaperDataQueries = workpaperDataQueries;
                _conflictWorkpaperDataQueries = conflictWorkpaperDataQueries;
                _binderTeamDataQueries = binderTeamDataQueries;
                _binderStaffDataQueries = binderStaffDataQueries;
                _binderStaffAlternateRightsGroupDataQueries = binderStaffAlternateRightsGroupDataQueries;
                _binderLastSyncDateDataQueries = binderLastSyncDateDataQueries;
                _entityFactory = entityFactory;
            }
			catch (Exception e)
			{
                // The args are built with null for both constructor arguments and only Exception
                // set, so the handler receives the exception but no method instance or arguments.
                MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
                OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
                attr.OnException(executionArgs);
				// A bare throw rethrows the caught exception with its original stack trace, after
				// the attribute has handled it.
				throw;
			}
        }

		public List<IBinderEntity> GetAll()
		{
			try
			{
				// ToList forces the deferred Select to run here, inside the try, so a failure in
				// CreateBinder is also caught and reported.
				return _dataQueries.GetAll().Select(dm => _entityFactory.CreateBinder(dm)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		/// <summary>
		/// Each key is a (file room, binder) pair, which is the composite identity of a binder used
		/// throughout this class.
		/// </summary>
		public List<IBinderEntity> GetAll(List<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)> keys)
		{
			try
			{
				return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateBinder(dm)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<IBinderEntity> GetAll(FileRoomGuid fileroomGuid)
		{
			try
			{
				return _dataQueries.GetAll(fileroomGuid).Select(dm => _entityFactory.CreateBinder(dm)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		/// <summary>
		/// Goes through GetDataModels, which has its own catch. A failure there is first reported
		/// through ReadEntityExceptionAttribute, then again through
		/// OnEntityQueriesExceptionExceptionAttribute when it reaches this catch.
		/// </summary>
		public IBinderEntity Get((FileRoomGuid FileRoomGuid, BinderGuid BinderGuid) key)
		{
			try
			{
				BinderDataModels dm = GetDataModels(key.FileRoomGuid, key.BinderGuid);

				return _entityFactory.CreateBinder(dm);
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		/// <summary>
		/// Returns keys only, with no entity creation. Failures are reported through
		/// ReadEntityExceptionAttribute, not the attribute used by the GetAll overloads.
		/// </summary>
		public List<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)> GetAllKeys()
		{
			try
			{
				return _dataQueries.GetAllKeys();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)> GetPageKeys(int pageNumber, int pageSize)
		{
			try
			{
                // Invalid paging arguments return an empty list without querying the data layer.
                // For example, GetPageKeys(0, 20) and GetPageKeys(1, 0) both give an empty list,
                // while GetPageKeys(1, 20) is passed through unchanged.
                if (pageNumber < 1) return new
                    List<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)>(); //they start at page 1 so zero is invalid
                if (pageSize < 1) return new
                    List<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)>(); //negative numbers or zero are invalid

				return _dataQueries.GetPageKeys(pageNumber, pageSize);

			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		/// <summary>
		/// Returns the raw BinderDataModels rather than an entity. Get builds its entity from this
		/// result.
		/// </summary>
		public BinderDataModels GetDataModels(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			try
			{
				return _dataQueries.Get(fileRoomGuid, binderGuid);
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<ITabEntity> GetTabs(IBinderEntity binder)
		{
			try
			{
				// The unfiled-workpapers tab is built in memory from the binder's own binder and
				// file-room Guids and is not read from storage. It is keyed by
				// Constants.UnfiledWorkpapersTab, is not deleted, has Guid.Empty as its parent tab
				// and has an empty tab index.
				var unfiledWorkpapersTab = new TabDataModel()
				{
					BID = binder.BinderGuid,
					LfrGuid = binder.FileRoom.FileRoomGuid,
					_Tab = Constants.UnfiledWorkpapersTab,
					DBFlag = false.ToShort(),
					deleted = false,
					ParentTab = Guid.Empty,
					TabIndex = "",
					Name = "Unfiled Workpapers",
					lastchangeddate = null
				};

				var tabDataModels = _tabDataQueries.GetAll(binder.FileRoom.FileRoomGuid, binder.BinderGuid);
				// The synthetic tab is appended to the list returned by the data query, so it
				// always comes after the stored tabs. A binder with no stored tabs still yields
				// one tab.
				tabDataModels.Add(unfiledWorkpapersTab);
				// The binder entity is passed to CreateTab together with each data model, so every
				// tab entity is created against this binder.
				return tabDataModels.Select(dataModel => _entityFactory.CreateTab(binder, dataModel)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<IWorkpaperEntity> GetWorkpapers(IBinderEntity binder)
		{
			try
			{
				// Workpapers are looked up by the binder's file room and binder Guids. Each one is
				// created through CreateWorkpaper with the binder passed along.
				return _workpaperDataQueries.GetAll(binder.FileRoom.FileRoomGuid, binder.BinderGuid).Select(dataModel => _entityFactory.CreateWorkpaper(binder, dataModel)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<IWorkpaperEntity> GetConflictWorkpapers(IBinderEntity binder)
		{
			try
			{
				// Conflict workpapers come from a separate data query and are built with
				// CreateConflictWorkpaper. They are still returned as IWorkpaperEntity.
				return _conflictWorkpaperDataQueries.GetAll(binder.FileRoom.FileRoomGuid, binder.BinderGuid).Select(dataModel => _entityFactory.CreateConflictWorkpaper(binder, dataModel)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				ReadEntityExceptionAttribute attr = new ReadEntityExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<Binder_TeamDataModel> GetTeamAssignedDataModels(IBinderEntity binder)
		{
			try
			{
				// Only the binder Guid is passed, not the file room. Rows whose dbflag has its
				// lowest bit set are dropped. For example, dbflag 3 (binary 11) is excluded, while
				// dbflag 2 (binary 10) and 0 are kept.
				return _binderTeamDataQueries.GetAll(binder.BinderGuid).Where(dm => (dm.dbflag & 1) != 1).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<Binder_Staff_AssignedDataModel> GetStaffAssignedDataModels(IBinderEntity binder)
		{
			try
			{
				// Same lowest-bit dbflag filter as the team assignments, applied to the binder's
				// staff assignment rows.
				return _binderStaffDataQueries.GetAll(binder.BinderGuid).Where(dm => (dm.dbflag & 1) != 1).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public List<Binder_Staff_AltRightsGroupDataModel> GetAlternateStaffRightsGroupDataModels(IBinderEntity binder)
		{
			try
			{
				// Same lowest-bit dbflag filter, applied to the binder's alternate rights group
				// rows.
				return _binderStaffAlternateRightsGroupDataQueries.GetAll(binder.BinderGuid).Where(dm => (dm.dbflag & 1) != 1).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

		public DateTime? GetLastSyncDate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
		{
			try
			{
				var binderLastSyncDate = _binderLastSyncDateDataQueries.Get(fileRoomGuid, binderGuid);
				// The null-conditional returns null when no sync record exists for this file room
				// and binder, instead of throwing.
				return binderLastSyncDate?.LastSyncDate;
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}

        /// <summary>
        /// Binders filtered by both file room and client. Each data model is mapped through
        /// CreateBinder as in the other GetAll overloads.
        /// </summary>
        public List<IBinderEntity> GetAll(FileRoomGuid fileRoomGuid, ClientGuid clientGuid)
        {
            try
            {
                return _dataQueries.GetAll(fileRoomGuid, clientGuid).Select(dm => _entityFactory.CreateBinder(dm)).ToList();
            }
            catch (Exception e)
            {
                MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
                OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
                attr.OnException(executionArgs);
                throw;
            }
        }

		/// <summary>
		/// Binders filtered by client alone, with no file room given, mapped the same way.
		/// </summary>
		public List<IBinderEntity> GetAll(ClientGuid clientGuid)
		{
			try
			{
				return _dataQueries.GetAll(clientGuid).Select(dm => _entityFactory.CreateBinder(dm)).ToList();
			}
			catch (Exception e)
			{
				MethodExecutionArgs executionArgs = new MethodExecutionArgs(null, null) { Exception = e };
				OnEntityQueriesExceptionExceptionAttribute attr = new OnEntityQueriesExceptionExceptionAttribute();
				attr.OnException(executionArgs);
				throw;
			}
		}
    }
}
