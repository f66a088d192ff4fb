using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Sync.DataAccessLayer;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;

namespace Galdalin.KnowledgeCoach.Sync
{
	internal class SyncContentLibrary
	{
		#region Private fields

		private readonly IKcContentDataAccessLayer _sourceContentDal;
		private readonly IKcContentDataAccessLayer _destinationContentDal;

		[NonSerialized] private SyncProcess _syncProcess;

		[NonSerialized] private int _phasePercentMin = 0;
		[NonSerialized] private int _phasePercentMax = 0;
		[NonSerialized] private int _percentReported;

		[NonSerialized] private bool _titleVersionPackage = false;

		[NonSerialized] private ProgressBarUserControl _progress;
		[NonSerialized] private BackgroundWorker _backgroundWorker = null;

		private readonly List<Guid> _titlesAddSourceToDestination = new List<Guid>();
		private readonly List<Guid> _titlesAddDestinationToSource = new List<Guid>();
		private readonly List<Guid> _titlesFinished = new List<Guid>();
		private readonly List<Guid> _titlesDeleted = new List<Guid>();

		#endregion

		#region Properties

		private SyncProcess Process
		{
			get { return _syncProcess; }
			set { _syncProcess = value; }
		}

		private int PhasePercentMin
		{
			get { return _phasePercentMin; }
			set { _phasePercentMin = value; }
		}

		private int PhasePercentMax
		{
			get { return _phasePercentMax; }
			set { _phasePercentMax = value; }
		}

		private int PercentReported
		{
			get { return _percentReported; }
			set { _percentReported = value; }
		}

		/// <summary>
		/// Indicates whether only one title version (= content package) should be transferred; if false then all content will be transferred
		/// </summary>
		public bool TitleVersionPackage
		{
			get { return _titleVersionPackage; }
			set { _titleVersionPackage = value; }
		}

		public ProgressBarUserControl ProgressBar
		{
			get { return _progress; }
			set { _progress = value; }
		}

		public BackgroundWorker BackgroundWorker
		{
			get { return _backgroundWorker; }
			set { _backgroundWorker = value; }
		}

		#endregion

		#region Constructor

		public SyncContentLibrary(IKcContentDataAccessLayer sourceContentDal, IKcContentDataAccessLayer destinationContentDal, SyncProcess syncProcess)
		{
			_sourceContentDal = sourceContentDal;
			_destinationContentDal = destinationContentDal;
			Process = syncProcess;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns true if there are new or updated rows of content to be transferred
		/// </summary>
		public bool DoesNewContentExist()
		{
			var returnValue = false;

			// Read the list of tables, skipping global tables

			var tabledt = _sourceContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null,
				new List<string> {"HierarchyLevel"}) ??
			              _destinationContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null,
				              new List<string> {"HierarchyLevel"});
			// The table list is read from the source first and from the destination only when the
			// source returns null. It is ordered by HierarchyLevel so that tables are synced
			// parent-first.
			if (tabledt == null) throw new NotSupportedException("NX synchronization between empty ContentLibrary.ContentLibraryTable data sets");

			// Phase 1
			ExecutePhase(new SyncContentLibraryPhase(Phase.SyncListOfTables1, TitleVersionPackage), tabledt);

			// When the table list is empty only phase 1 runs, and no title lists are filled.
			if (tabledt.Rows.Count > 0)
			{
				// Phase 2
				ExecutePhase(new SyncContentLibraryPhase(Phase.SyncGlobalTables2, TitleVersionPackage), tabledt);

				// Phase 3
				ExecutePhase(new SyncContentLibraryPhase(Phase.UpdateExistingTitleVersions3, TitleVersionPackage), tabledt);

				// Phase 4
				ExecutePhase(new SyncContentLibraryPhase(Phase.FindNewTitleVersions4, TitleVersionPackage), tabledt);
			}

			// See if new content exists

			if (_titlesAddSourceToDestination.Count > 0 || _titlesAddDestinationToSource.Count > 0)
			{
				returnValue = true;
			}

			return returnValue;
		}

		public void Execute()
		{
			// Read the list of tables, skipping global tables

			var tabledt = _sourceContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null,
				new List<string> {"HierarchyLevel"}) ??
			              _destinationContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null,
				              new List<string> {"HierarchyLevel"});
			if (tabledt == null) throw new NotSupportedException("NX synchronization between empty ContentLibrary.ContentLibraryTable data sets");

			// Phase 1
			ExecutePhase(new SyncContentLibraryPhase(Phase.SyncListOfTables1, TitleVersionPackage), tabledt);

			if (tabledt.Rows.Count > 0)
			{
				// Phase 2
				ExecutePhase(new SyncContentLibraryPhase(Phase.SyncGlobalTables2, TitleVersionPackage), tabledt);

				// Phase 3
				ExecutePhase(new SyncContentLibraryPhase(Phase.UpdateExistingTitleVersions3, TitleVersionPackage), tabledt);

				// Phase 4
				ExecutePhase(new SyncContentLibraryPhase(Phase.FindNewTitleVersions4, TitleVersionPackage), tabledt);

				// Phase 5
				ExecutePhase(new SyncContentLibraryPhase(Phase.DeleteTitleVersions5, TitleVersionPackage), tabledt);

				// Phases 6 and 7
				if (TitleVersionPackage && _titlesAddSourceToDestination.Count == 0)
				{
					throw new ApplicationException("Title version is already present.");
				}

				foreach (var titleVersionId in _titlesAddSourceToDestination)
				{
					// If not seen before and not deleted, process this title version. Process base first.
					if (_titlesFinished.Contains(titleVersionId) == false && _titlesDeleted.Contains(titleVersionId) == false)
					{
						// Before processing this title version, check to see if this title version has a base title id, which also needs to be processed and is a title that needs to be moved.
						var baseTitleId = _sourceContentDal.GetBaseTitle(titleVersionId);
						// The base title is copied before the title version that depends on it,
						// and is marked finished so the outer loop skips it when it reaches it.
						// The deleted check tests the dependent title version, not the base title.
						if (baseTitleId != Guid.Empty && _titlesAddSourceToDestination.Contains(baseTitleId) && _titlesFinished.Contains(baseTitleId) == false && _titlesDeleted.Contains(titleVersionId) == false)
						{
							// Phase 6
							ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToDest6, TitleVersionPackage), tabledt, baseTitleId);
							_titlesFinished.Add(baseTitleId);
						}

						// Phase 6
						ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToDest6, TitleVersionPackage), tabledt, titleVersionId);
						_titlesFinished.Add(titleVersionId);
					}
				}

				foreach (var titleVersionId in _titlesAddDestinationToSource)
				{
					// If not seen before and not deleted, process this title version. Process base first.
					if (_titlesFinished.Contains(titleVersionId) == false && _titlesDeleted.Contains(titleVersionId) == false)
					{
						// Before processing this title version, check to see if this title version has a base title id, which also needs to be processed and is a title that needs to be moved.
						var baseTitleId = _destinationContentDal.GetBaseTitle(titleVersionId);
						// Same ordering as the source-to-destination loop: a base title that is
						// also waiting to move is copied first and then marked finished, so it is
						// never copied twice.
						if (baseTitleId != Guid.Empty && _titlesAddDestinationToSource.Contains(baseTitleId) && _titlesFinished.Contains(baseTitleId) == false && _titlesDeleted.Contains(titleVersionId) == false)
						{
							// Phase 7
							ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToSource7, TitleVersionPackage), tabledt, baseTitleId);
							_titlesFinished.Add(baseTitleId);
						}

						// Phase 7
						ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToSource7, TitleVersionPackage), tabledt, titleVersionId);
						_titlesFinished.Add(titleVersionId);
					}
				}

			}
		}

		#region Binder Methods

		/// <summary>
		/// Works like Execute, but only title versions listed for the local or remote binder are
		/// copied. A null bin data access layer contributes no titles. In package mode, unlike
		/// Execute, an empty move list does not throw.
		/// </summary>
		public void ExecuteForBinder(Guid localBinder, IKcBinDataAccessLayer localBinDal, Guid remoteBinder, IKcBinDataAccessLayer remoteBinDal)
		{
			// Read the list of tables, skipping global tables
			DataTable tabledt = _sourceContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null, new List<string>() { "HierarchyLevel" }) ??
			                    _destinationContentDal.GetData("ContentLibrary.ContentLibraryTable", new SubsetPattern(), null, new List<string>() { "HierarchyLevel" });
			if (tabledt == null) throw new NotSupportedException("NX synchronization between empty ContentLibrary.ContentLibraryTable data sets");

			// Phase 1
			ExecutePhase(new SyncContentLibraryPhase(Phase.SyncListOfTables1, TitleVersionPackage), tabledt);

			if (tabledt.Rows.Count > 0)
			{
				// Phase 2
				ExecutePhase(new SyncContentLibraryPhase(Phase.SyncGlobalTables2, TitleVersionPackage), tabledt);

				// Phase 3
				ExecutePhase(new SyncContentLibraryPhase(Phase.UpdateExistingTitleVersions3, TitleVersionPackage), tabledt);

				// Phase 4
				ExecutePhase(new SyncContentLibraryPhase(Phase.FindNewTitleVersions4, TitleVersionPackage), tabledt);

				// Phase 5
				ExecutePhase(new SyncContentLibraryPhase(Phase.DeleteTitleVersions5, TitleVersionPackage), tabledt);

				// Phases 6 and 7
				if (_titlesAddSourceToDestination.Count > 0 || _titlesAddDestinationToSource.Count > 0)
				{
					var bindedTitles = new List<Guid>();

					// Get the list of titles for this binder

					if (localBinDal != null)
					{
						var titles = localBinDal.GetBinderTitles(localBinder);
						foreach (var title in titles)
						{
							bindedTitles.Add(title);
						}
					}

					if (remoteBinDal != null)
					{
						var titles = remoteBinDal.GetBinderTitles(remoteBinder);
						foreach (var title in titles)
						{
							if (bindedTitles.Contains(title) == false)
							{
								bindedTitles.Add(title);
							}
						}
					}

					foreach (var titleVersionId in _titlesAddSourceToDestination)
					{
						// If this title version is defined for this binder and not seen before then process this title version
						if (bindedTitles.Contains(titleVersionId) && _titlesFinished.Contains(titleVersionId) == false && _titlesDeleted.Contains(titleVersionId) == false)
						{
							// Before processing this title version, check to see if this title version has a base title id, which also needs to be processed and is a title that needs to be moved.
							var baseTitleId = _sourceContentDal.GetBaseTitle(titleVersionId);
							if (baseTitleId != Guid.Empty && _titlesAddSourceToDestination.Contains(baseTitleId) && _titlesFinished.Contains(baseTitleId) == false && _titlesDeleted.Contains(titleVersionId) == false)
							{
								// Phase 6
								ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToDest6, TitleVersionPackage), tabledt, baseTitleId);
								_titlesFinished.Add(baseTitleId);
							}

							// Phase 6
							ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToDest6, TitleVersionPackage), tabledt, titleVersionId);
							_titlesFinished.Add(titleVersionId);
						}
					}

					foreach (var titleVersionId in _titlesAddDestinationToSource)
					{
						// If this title version is defined for this binder and not seen before then process this title version
						if (bindedTitles.Contains(titleVersionId) && _titlesFinished.Contains(titleVersionId) == false && _titlesDeleted.Contains(titleVersionId) == false)
						{
							// Before processing this title version, check to see if this title version has a base title id, which also needs to be processed and is a title that needs to be moved.
							var baseTitleId = _destinationContentDal.GetBaseTitle(titleVersionId);
							if (baseTitleId != Guid.Empty && _titlesAddDestinationToSource.Contains(baseTitleId) && _titlesFinished.Contains(baseTitleId) == false && _titlesDeleted.Contains(titleVersionId) == false)
							{
								// Phase 7
								ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToSource7, TitleVersionPackage), tabledt, baseTitleId);
								_titlesFinished.Add(baseTitleId);
							}

							// Phase 7
							ExecutePhase(new SyncContentLibraryPhase(Phase.AddNewTitleVersionsToSource7, TitleVersionPackage), tabledt, titleVersionId);
							_titlesFinished.Add(titleVersionId);
						}
					}

				}
			}
		}

		#endregion

		#endregion

		#region Private methods

		internal enum Phase
		{
			SyncListOfTables1,
			SyncGlobalTables2,
			UpdateExistingTitleVersions3,
			FindNewTitleVersions4,
			DeleteTitleVersions5,
			AddNewTitleVersionsToDest6,
			AddNewTitleVersionsToSource7
		}

		private void ExecutePhase(SyncContentLibraryPhase phase, DataTable tables)
		{
			// Guid.Empty means the phase is not limited to a single title version.
			ExecutePhase(phase, tables, Guid.Empty);
		}

		private void ExecutePhase(SyncContentLibraryPhase phase, DataTable tables, Guid titleVersionId)
		{
			try
			{
				// Each phase, and each single title version copied in phases 6 and 7, runs in its
				// own transaction. A failure therefore undoes only that unit, while earlier phases
				// stay committed.
				Process.BeginTransaction();

				// Set the progress bar percentage step

				SetPhasePercentRange(phase);

				// Phase 5?  Then delete the existing title versions first

				if (phase.PhaseId == Phase.DeleteTitleVersions5)
				{
					// Before any phase 5 tables are synced, every title version queued for a move
					// is removed from the side it is moving to. Phases 6 and 7 can then re-add it
					// whole instead of merging it with the stale copy.
					foreach (var titleVersionId2 in _titlesAddSourceToDestination)
					{
						if (_destinationContentDal.IsTitleVersionExists(titleVersionId2))
						{
							_destinationContentDal.DeleteTitle(titleVersionId2);
						}
					}

					foreach (var titleVersionId2 in _titlesAddDestinationToSource)
					{
						if (_sourceContentDal.IsTitleVersionExists(titleVersionId2))
						{
							_sourceContentDal.DeleteTitle(titleVersionId2);
						}
					}
				}

				// Run this phase

				var completed = 0;
				var count = tables.Rows.Count;
				foreach (DataRow tableRow in tables.Rows)
				{
					// Sync the table
					if (phase.IsTableIncluded(tableRow["TableName"].ToString(),
					                          tableRow["HierarchyLevel"].ToString()))
					{
						DoSyncTable(phase, tableRow["TableName"].ToString(), titleVersionId);
					}

					// Report progress
					ReportProgress((float) (++completed*100)/count);
				}

				// Valid title version?  TV1718
				if (TitleVersionPackage && phase.PhaseId == Phase.AddNewTitleVersionsToDest6 && RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "ValidateTitle", false) && !_destinationContentDal.IsTitleVersionValid(titleVersionId))
				{
					// The spec says include the title name if possible, otherwise send a generic message
					string titleName;
					// The title name is looked up only for a real id. For Guid.Empty the message
					// is formatted with an empty name.
					if (titleVersionId != Guid.Empty)
					{
						_destinationContentDal.GetTitleInformation(titleVersionId, out titleName, out string groupName);
					}
					else
					{
						titleName = string.Empty;
					}

					var exceptionText = string.Format(phase.InvalidTitleVersionExceptionText, titleName);
					throw new ApplicationException(exceptionText);
				}

				// All ok so far
				if (phase.NeverCommit == false)
				{
					Process.CommitTransaction();
				}
				else
				{
					RollbackTransaction();
				}
			}
			catch (Exception)
			{
				RollbackTransaction();
				throw;
			}

		}

		/// <summary>
		/// A failed rollback is swallowed, so that the exception from the phase itself is the one
		/// that reaches the caller.
		/// </summary>
		private void RollbackTransaction()
		{
			try
			{
				Process.RollbackTransaction();
			}
			catch (Exception)
			{
				// If the rollback action generates an exception
				// (the connection is broken)
				return;
			}
		}

		private void DoSyncTable(SyncContentLibraryPhase phase, string tableName, Guid titleVersionId)
		{
			var addRows = phase.AddRows;
			var updateRows = phase.UpdateRows;

			// Determine the direction
			var fromDal = phase.ReverseDirection ? _destinationContentDal : _sourceContentDal;
			var toDal = phase.ReverseDirection ? _sourceContentDal : _destinationContentDal;

			// Determine the subset patterns
			var fromSubsetPattern = phase.BuildSubsetPattern(tableName, titleVersionId, fromDal, false);
			var toSubsetPattern = phase.BuildSubsetPattern(tableName, titleVersionId, toDal, false);

			var tbl = new Table(tableName, phase.BuildComparisonPattern(tableName), new PreservePatternNone(),
									new PreservePatternNone(), fromSubsetPattern, toSubsetPattern, fromDal, toDal);
			phase.AddEvents(tbl, this);

			if (phase.BulkCopyRequired)
			{
				try
				{
					// Copy rows from the source to the destination only. Only one call to each table.
					tbl.CopyBulk(true);
				}
				catch (SqlException ex)
				{
					GaldalinTrace.WriteException(ex);

					// SQL Server error 2627 is a primary key or unique constraint violation; bulk
					// copy cannot skip rows that already exist, so the table is rebuilt with a
					// destination subset built with the last argument true and falls back to a
					// row-by-row Sync. Any other SqlException is rethrown.
					if (ex.Number == 2627)
					{
						toSubsetPattern = phase.BuildSubsetPattern(tableName, titleVersionId, toDal, true);

						// Table may contain duplicate rows
						tbl = new Table(tableName, phase.BuildComparisonPattern(tableName), new PreservePatternNone(),
									new PreservePatternNone(), fromSubsetPattern, toSubsetPattern, fromDal, toDal);
						phase.AddEvents(tbl, this);

						// Copy rows from the source to the destination only.
						tbl.Sync(addRows, updateRows, false, phase.OneWay);
					}
					else
					{
						throw;
					}
				}
			}
			else
			{
				// Copy rows from the source to the destination only.
				tbl.Sync(addRows, updateRows, false, phase.OneWay);
			}

			AfterSyncTable(tableName);
		}

		public void TitleVersion_RowAddedUpdated(object sender, RowChangeEventArgs e)
		{
			DataRow row;
			Guid titleVersionId;

			string tableName = ((Table)sender).Name;

			// Is the row in the source or destination database?

			if (e.Source)
			{
				row = e.RowSource;
				titleVersionId = new Guid(row["TitleVersionID"].ToString());

				if (!_titlesAddSourceToDestination.Contains(titleVersionId))
				{
					// Only the Ecosystem.TitleVersion table can determine whether a title version will be moved or replaced
					if (tableName == "Ecosystem.TitleVersion" || (int) row["DBFlag"] == 1)
					{
						_titlesAddSourceToDestination.Add(titleVersionId);
					}
				}
			}
			else
			{
				row = e.RowDestination;
				titleVersionId = new Guid(row["TitleVersionID"].ToString());

				if (!_titlesAddDestinationToSource.Contains(titleVersionId))
				{
					// Only the Ecosystem.TitleVersion table can determine whether a title version will be moved or replaced
					if (tableName == "Ecosystem.TitleVersion" || (int)row["DBFlag"] == 1)
					{
						_titlesAddDestinationToSource.Add(titleVersionId);
					}
				}
			}

			// Need to handle changes when the title has been deleted
			if (tableName == "Ecosystem.TitleVersionDeleted" && (int)row["DBFlag"] == 1)
			{
				if (!_titlesDeleted.Contains(titleVersionId))
				{
					_titlesDeleted.Add(titleVersionId);
				}
			}
		}

		private void AfterSyncTable(string tableName)
		{
			if (TitleVersionPackage && tableName == "Ecosystem.TitleVersion")
			{
				using (new FunctionTimer(tableName))
				{
					// Note: At this point we can only have one title version in the correct database
					var tbl = _sourceContentDal.GetData(tableName, new SubsetPattern(), null, new List<string> {"TitleVersionID"});

					if (tbl != null && tbl.Rows.Count > 0)
					{
						var titleVersionId = tbl.Rows[0]["TitleVersionID"].ToString();

						var subsetPattern = new SubsetPattern();
						subsetPattern.AddColumnValue("TitleVersionID", titleVersionId);

						var destinationTbl = _destinationContentDal.GetData(tableName, subsetPattern, null, new List<string>());

						if (destinationTbl != null && destinationTbl.Rows.Count > 0)
						{
							var row = destinationTbl.Rows[0];
							row["DateCreated"] = DateTime.Now.ToUniversalTime().ToString();

							_destinationContentDal.SaveChanges(tableName, destinationTbl);
						}
					}
				}
			}
		}

		/// <summary>
		/// A table is global when its HierarchyLevel is "1", or when its name contains both
		/// "Ecosystem." and "Ancestry".
		/// </summary>
		public static bool IsTableGlobal(string hierarchyLevel, string tableName)
		{
			return (hierarchyLevel == "1" || (tableName.Contains("Ecosystem.") && tableName.Contains("Ancestry")));
		}

		private void ReportProgress(float percentOfPhase)
		{
			if (BackgroundWorker == null || !BackgroundWorker.WorkerReportsProgress || BackgroundWorker.CancellationPending)
			{
				return;
			}

			// Calculate the % done

			var percent = PhasePercentMin + Convert.ToInt32(percentOfPhase * (PhasePercentMax - PhasePercentMin) / 100);

			// Has the percent changed?
			if (percent == PercentReported)
			{
				return;
			}

			using (new ScopeTimer("BackgroundWorker.ReportProgress()"))
			{
				BackgroundWorker.ReportProgress(percent);
				PercentReported = percent;
			}
		}

		private void SetPhasePercentRange(SyncContentLibraryPhase phase)
		{
			// Phase ranges are set only in package mode. Otherwise min and max stay at 0, so every
			// computed percent is 0 and it is never reported, because PercentReported also starts
			// at 0.
			if (BackgroundWorker == null || (!BackgroundWorker.WorkerReportsProgress || !TitleVersionPackage))
			{
				return;
			}

			switch (phase.PhaseId)
			{
				case Phase.SyncListOfTables1:
					PhasePercentMin = 10;
					PhasePercentMax = 12;
					break;

				case Phase.SyncGlobalTables2:
					PhasePercentMin = 12;
					PhasePercentMax = 20;
					break;

				case Phase.UpdateExistingTitleVersions3:
					PhasePercentMin = 20;
					PhasePercentMax = 25;
					break;

				case Phase.FindNewTitleVersions4:
					PhasePercentMin = 25;
					PhasePercentMax = 30;
					break;

				case Phase.DeleteTitleVersions5:
					// Note: this step is quick
					PhasePercentMin = 30;
					PhasePercentMax = 30;
					break;

				// Phase 6 gets most of the bar, 30 to 98, because it copies the whole title
				// version. Phase 5 has zero width, so it always reports 30.
				case Phase.AddNewTitleVersionsToDest6:
					PhasePercentMin = 30;
					PhasePercentMax = 98;
					break;

				case Phase.AddNewTitleVersionsToSource7:
					PhasePercentMin = 98;
					PhasePercentMax = 99;
					break;
			}
		}

		#endregion
	}
}
