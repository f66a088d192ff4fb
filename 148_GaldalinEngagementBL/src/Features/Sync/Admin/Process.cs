/*
 * Runs one admin sync between a local and a remote admin database. Execute connects all four
 * stores and validates them. It then creates a sync id and reads both office server guids,
 * stopping early if either server is offline. Otherwise it syncs each entry of _tablesToSync in
 * list order, syncs the knowledge coach content library, stamps last-sync times, and records
 * history and a log. On any failure inside that block it records history and a log with the
 * exception, reports "Failed" and rethrows. Progress goes to an optional status sink as a
 * percentage and a description.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;
using Constants = Galdalin.Engagement.BL.Features.Sync.Constants;

namespace Galdalin.Engagement.BL.Features.Sync.Admin
{
	[Trace]
	public class Process
	{
		protected readonly IWmAdminDataAccessLayer _localDataAccessLayer;
		protected readonly IWmAdminDataAccessLayer _remoteDataAccessLayer;
		protected readonly IFileAccessLayer _localFileAccessLayer;
		protected readonly IFileAccessLayer _remoteFileAccessLayer;
		protected readonly Galdalin.KnowledgeCoach.Sync.SyncProcess _kcSyncProcess;
		protected readonly Galdalin.TrialBalance.Sync.SyncProcess _tbSyncProcess;
		protected readonly IValidation _validation;
		protected readonly IPatternFactory _patternFactory;
		protected readonly IEventWirer _eventWirer;
		protected readonly IStatusSink _statusSink;
		/// <summary>
		/// Recorded in sync history and the log to mark the run as scheduled or manual.
		/// </summary>
		private readonly bool _scheduled;
		/// <summary>
		/// Set fresh on each Execute and shared by the history rows on both sides and the log
		/// header.
		/// </summary>
		protected Guid _syncId;
		protected OfficeServerGuid _localOfficeServerGuid;
		protected OfficeServerGuid _remoteOfficeServerGuid;

		/// <summary>
		/// Tables sync in this order. For an entry with a suffix such as "CFRServer:MainFlag", the
		/// table name is the first piece left by splitting on SubTableNameDelimiter, while the
		/// pattern factory receives the whole entry. This lets one table appear twice with
		/// different patterns.
		/// </summary>
		private readonly List<string> _tablesToSync =
			new List<string>
			{
				"CFR",
				"CFRServer",
				"CFRServer:MainFlag",
				"ClientGroup",
				"GlobalOption",
				"LU_BinderType",
				"LU_CustomBinderStatus",
				"LU_LicenseType",
				"LU_RightsGroup",
				"Staff",
				"Staff_RightsGroup",
				"Team",
				"TipOfTheDay",
				"License",
				"LFR",
				"StaffPhone",
				"StaffInfoHistory",
				"Staff_Team",
				"AD_Configuration",
				"AD_FieldMap",
				"AD_Staff",
				"Client",
				"ClientAddress",
				"ClientContact",
				"ClientContactPhone",
				"ClientPhone",
				"Client_ClientGroup",
				"CFR_Client",
				"BinderDeleted",
				"Binder",
				"Binder:DCDR",
			};

		/// <summary>
		/// Uses a default Validation and PatternFactory; the other constructor lets callers supply
		/// their own.
		/// </summary>
		public Process(
			IWmAdminDataAccessLayer localDataAccessLayer,
			IWmAdminDataAccessLayer remoteDataAccessLayer,
			IFileAccessLayer localFileAccessLayer,
			IFileAccessLayer remoteFileAccessLayer,
			Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
			Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
			IEventWirer eventWirer,
			IStatusSink statusSink,
			bool scheduled)
			: this(
			localDataAccessLayer,
			remoteDataAccessLayer,
			localFileAccessLayer,
			remoteFileAccessLayer,
			kcSyncProcess,
			tbSyncProcess,
			new Validation.Validation(),
			new PatternFactory(),
			eventWirer,
			statusSink,
			scheduled)
		{
		}

		public Process(
			IWmAdminDataAccessLayer localDataAccessLayer,
			IWmAdminDataAccessLayer remoteDataAccessLayer,
			IFileAccessLayer localFileAccessLayer,
			IFileAccessLayer remoteFileAccessLayer,
			Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
			Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
			IValidation validation,
			IPatternFactory patternFactory,
			IEventWirer eventWirer,
			IStatusSink statusSink,
			bool scheduled)
		{
			_localDataAccessLayer = localDataAccessLayer;
			_remoteDataAccessLayer = remoteDataAccessLayer;
			_localFileAccessLayer = localFileAccessLayer;
			_remoteFileAccessLayer = remoteFileAccessLayer;
			_kcSyncProcess = kcSyncProcess;
			_tbSyncProcess = tbSyncProcess;
			_validation = validation;
			_patternFactory = patternFactory;
			_eventWirer = eventWirer;
			_statusSink = statusSink;
			_scheduled = scheduled;
		}

		public virtual void Execute()
		{
			UpdateStatus(0, "Running");

			_localDataAccessLayer.Connect();
			_remoteDataAccessLayer.Connect();

			_kcSyncProcess.Connect();
			_tbSyncProcess.Connect();

			// Validation runs outside the try, so a validation failure propagates without a
			// history row, a log entry or a "Failed" status.
			Validate();

			try
			{
				_syncId = Guid.NewGuid();
				_localOfficeServerGuid = _localDataAccessLayer.GetLocalOfficeServerGuid();
				_remoteOfficeServerGuid = _remoteDataAccessLayer.GetLocalOfficeServerGuid();

				// An offline server ends the run without history, log or last-sync update;
				// IsEitherServerOffline has already reported the status with the offline flag.
				if (IsEitherServerOffline())
					return;

				SyncAdminInformation();
				_kcSyncProcess.SyncContentLibrary();
				UpdateLastSyncDate();
				InsertSyncHist();
				UpdateStatus(100, Resources.SyncComplete);
				WriteLog(true);
			}
			catch (Exception ex)
			{
				InsertSyncHist(false, ex);
				WriteLog(false, ex);
				UpdateStatus(100, "Failed");
				throw;
			}
		}

		protected virtual void Validate()
		{
			_validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);
			_validation.ValidateDatabaseVersion(_localDataAccessLayer);
			_validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
			_validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
			_validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer);
		}

		/// <summary>
		/// The local server is checked first, so when both are offline only the local message is
		/// reported.
		/// </summary>
		protected bool IsEitherServerOffline()
		{
			if (_localDataAccessLayer.IsOfficeServerOffline(_localOfficeServerGuid))
			{
				UpdateStatus(100, Resources.LocalServerDisabledForAdminSync, true);
				return true;
			}

			if (_remoteDataAccessLayer.IsOfficeServerOffline(_remoteOfficeServerGuid))
			{
				UpdateStatus(100, Resources.RemoteServerDisabledForAdminSync, true);
				return true;
			}

			return false;
		}

		protected void SyncAdminInformation()
		{
			// A retry restarts the whole table list from the first entry, so up to four passes run
			// in total.
			const int maxRetries = 3;
			var retryNumber = 0;

			while (true)
			{
				try
				{
					var count = -1;
					foreach (var tableToSync in _tablesToSync)
					{
						count++;
						var tableName =
							tableToSync.Split(Constants.TableName.SubTableNameDelimiter,
								StringSplitOptions.RemoveEmptyEntries).First();

						// Integer percentage over the 31 entries: count 0 gives 0 and the last
						// entry, count 30, gives 3000 / 31 = 96. Execute reports 100 only after
						// everything finishes.
						var percentComplete = count * 100 / _tablesToSync.Count;
						var description = Resources.Synchronizing + " " + tableName;
						UpdateStatus(percentComplete, description);

						var identifierPattern = _patternFactory.CreateIdentifierPattern(tableToSync);
						var preservePattern = _patternFactory.CreatePreservePattern(tableToSync);
						var mergePattern = _patternFactory.CreateComparisonPattern(tableToSync);
						var subsetPattern = _patternFactory.CreateSubsetPattern(tableToSync);

						_localDataAccessLayer.PrepareAdminTableForSync(tableName);
						_remoteDataAccessLayer.PrepareAdminTableForSync(tableName);

						// The same preserve pattern and subset pattern instances fill both of
						// their parameter pairs.
						var table = new Table(
							tableName,
							identifierPattern,
							mergePattern,
							preservePattern,
							preservePattern,
							subsetPattern,
							subsetPattern,
							_localDataAccessLayer,
							_remoteDataAccessLayer);

						// Events are wired before Sync so that handlers see this table's row
						// changes.
						_eventWirer.WireEvents(table);
						table.Sync(true, true, false, false);
					}

					break;
				}
				catch (SqlException e)
				{
					// Only key and constraint violations are retried. Any other SqlException, and
					// any non-SQL exception, leaves the loop at once.
					if (e.Errors.Cast<SqlError>().Any(
						traverseError => traverseError.Number == 547 // FK violation
							|| traverseError.Number == 2601  // PK violation
							|| traverseError.Number == 2627))  // Unique constraint violation
					{
						// Sql exception regarding a key or constraint violation
						if (retryNumber < maxRetries)
						{
							// The sync failed because of constraint validation.
							// Re-run the sync to help catch acknowledgement
							// of related rows in a prior pass.
							++retryNumber;
							var delay = 100;
							// The sleep is 100 ms times Random.Next(50), a value from 0 to 49, so
							// 0 to 4.9 seconds. The generator is seeded from the current ticks
							// truncated to int.
							Thread.Sleep(delay * (new Random((int) DateTime.Now.Ticks)).Next(50));
							GaldalinTrace.WriteLine("*****Retrying Admin Sync*****");
						}
						else
						{
							// We've retried as much as is reasonable; throw
							throw;
						}
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Each side records the other side's office server guid. The remark is the success text,
		/// the failure text alone, or the failure text plus " - " and the exception message. Any
		/// error while writing is swallowed, so it cannot replace the sync result or the exception
		/// being rethrown.
		/// </summary>
		protected virtual void InsertSyncHist(
			bool success = true,
			Exception e = null)
		{
			try
			{
				var remark = success
					? Resources.AdminSyncHistSuccess
					: e == null
						? Resources.AdminSyncHistFailure
						: Resources.AdminSyncHistFailure + " - " + e.Message;

				_localDataAccessLayer.InsertSyncHist(success, _syncId, _remoteOfficeServerGuid, _scheduled, remark);
				_remoteDataAccessLayer.InsertSyncHist(success, _syncId, _localOfficeServerGuid, _scheduled, remark);
			}
			catch
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Builds a header holding the sync id in braces ("B" format), the run type, the UTC time,
		/// this process's file version and the OS version. It then adds each server's computer name
		/// and version, followed by a success or failure section. Any exception here is swallowed.
		/// </summary>
		protected virtual void WriteLog(
			bool success,
			Exception e = null)
		{
			try
			{
				var log = new StringBuilder();
				log.AppendFormat(Resources.SyncLogAdminHeader, _syncId.ToString("B"),
					_scheduled ? Resources.SyncLogScheduledAdminSync : Resources.SyncLogManualAdminSync,
					DateTime.UtcNow.ToString("G"),
					System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion,
					Environment.OSVersion.VersionString);
				log.AppendFormat(Resources.SyncLogAdminFromInfo, _localDataAccessLayer.ComputerName,
					_localDataAccessLayer.GetServerVersion());
				log.AppendFormat(Resources.SyncLogAdminToInfo, _remoteDataAccessLayer.ComputerName,
					_remoteDataAccessLayer.GetServerVersion());

				if (success)
				{
					log.AppendLine(Resources.SyncLogSuccess);
				}
				else
				{
					log.AppendLine(Resources.SyncLogFailed);
					if (e != null)
						log.AppendFormat(Resources.SyncLogFailedInfo, e.Source, string.Format("{0} 0x{1:x8}", e.HResult, e.HResult), e.Message);
				}

				// The log is appended to AdminSyncDetail.html under the local computer's "Admin
				// Share" UNC path.
				_localFileAccessLayer.FileAppend($"\\\\{_localDataAccessLayer.ComputerName}\\Admin Share\\AdminSyncDetail.html", log.ToString());
			}
			catch
			{
				// Do nothing
			}
		}

		/// <summary>
		/// One timestamp is written for both office servers into both databases, four updates in
		/// all, so both sides hold identical last-sync times.
		/// </summary>
		protected void UpdateLastSyncDate()
		{
			var newOfficeServerLastSyncTime = DateTime.UtcNow;

			_localDataAccessLayer.UpdateOfficeServerLastSyncTime(_localOfficeServerGuid, newOfficeServerLastSyncTime);
			_localDataAccessLayer.UpdateOfficeServerLastSyncTime(_remoteOfficeServerGuid, newOfficeServerLastSyncTime);

			_remoteDataAccessLayer.UpdateOfficeServerLastSyncTime(_localOfficeServerGuid, newOfficeServerLastSyncTime);
			_remoteDataAccessLayer.UpdateOfficeServerLastSyncTime(_remoteOfficeServerGuid, newOfficeServerLastSyncTime);
		}

		protected void UpdateStatus(
			int percentComplete,
			string description,
			bool offline = false)
		{
			// Without a sink, all status reporting is skipped.
			if (_statusSink == null)
				return;

			_statusSink.PercentComplete = percentComplete;
			_statusSink.Description = description;
			_statusSink.Offline = offline;
			_statusSink.UpdateStatus();
		}
	}
}
