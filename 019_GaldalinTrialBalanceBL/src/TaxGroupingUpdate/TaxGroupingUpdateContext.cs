/*
 * Holds the state for one tax grouping update run. It exposes the request's values, resolves the
 * trial balance and its bin database name, and opens one SQL Server connection plus two OLE DB
 * connections to writable temporary copies of two MDB files. Initialize must run before the
 * connection, entity, vendor and TaxGroupingUpdateMdb properties are used; until then they are
 * null or zero. Dispose releases the shared context, closes the connections and only then disposes
 * the temp-file objects whose paths those connections opened, and the _disposed flag makes it run
 * once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
	internal class TaxGroupingUpdateContext: IDisposable
	{

		private readonly TaxGroupingUpdateRequest _request;
		/// <summary>
		/// Temp-file objects are kept in fields so the copies live as long as the OLE DB
		/// connections that open them.
		/// </summary>
		private SelfDeletingTempFile _aoptxCloneMdbTempFile;
		private SelfDeletingTempFile _tguwCloneMdbTempFile;
		/// <summary>
		/// Set by ObtainAdminInfo and read by OpenConnections, so Initialize must call them in that
		/// order.
		/// </summary>
		private string _binDatabaseName;
		private IContext _context;
		private bool _disposed;

		public TaxGroupingUpdateContext(TaxGroupingUpdateRequest request)
		{
			_request = request;
		}

		private OleDbConnection _tguMdbConnection;
		public OleDbConnection TguMdbConnection
		{
			get { return _tguMdbConnection; }
			private set { _tguMdbConnection = value; }
		}

		public string AoptxMdbPath
		{
			get { return _request.AoptxMdbPath; }
		}

		public string TaxGroupingUpdateMdbPath
		{
			get { return _request.TaxGroupingUpdateMdbPath; }
		}

		private OleDbConnection _aoptxMdbConnection;
		public OleDbConnection AoptxMdbConnection
		{
			get { return _aoptxMdbConnection; }
			private set { _aoptxMdbConnection = value; }
		}

		private TaxGroupingUpdateMdb _taxGroupingUpdateMdb;
		public TaxGroupingUpdateMdb TaxGroupingUpdateMdb
		{
			get { return _taxGroupingUpdateMdb; }
			private set { _taxGroupingUpdateMdb = value; }
		}

		private long _trialBalanceIntId;
		public long TrialBalanceIntId
		{
			get { return _trialBalanceIntId; }
			private set { _trialBalanceIntId = value; }
		}

		private ITrialBalanceEntity _trialBalance;
		public ITrialBalanceEntity TrialBalance
		{
			get { return _trialBalance; }
			private set { _trialBalance = value; }
		}

		private SqlConnection _trialBalanceConnection;
		public SqlConnection TrialBalanceConnection
		{
			get { return _trialBalanceConnection; }
			private set { _trialBalanceConnection = value; }
		}

		public TrialBalanceGuid TrialBalanceGuid
		{
			get { return _request.TrialBalanceGuid; }
		}

		public string SqlComputerName
		{
			get { return _request.SqlComputerName; }
		}

		public bool IsLocalFileRoom
		{
			get { return _request.IsLocalFileRoom; }
		}

		public TaxCountry TaxCountry
		{
			get { return _request.TaxCountry; }
		}

		public int TaxYear
		{
			get { return _request.TaxYear; }
		}

		public TaxGroupingUpdateAccountClassOption AccountClassOption
		{
			get { return _request.AccountClassOption; }
		}

		public TaxVendorType VendorType
		{

			get
			{
				// Any country other than US, not only Canada, maps to CanadaFederal.
				if (TaxCountry == TaxCountry.US)
				{
					return TaxVendorType.UsFederal;
				}
				else
				{
					return TaxVendorType.CanadaFederal;
				}
			}
		}

		public int VendorTypeIntId
		{
			get { return (int)VendorType; }
		}

		public Int16 AoptxVendorType
		{
			get
			{
				// US uses the numeric value of UsFederal; every other country returns the literal
				// 1, which is not taken from TaxVendorType.
				if (TaxCountry == TaxCountry.US)
				{
					return (short)(TaxVendorType.UsFederal);
				}
				else
				{
					return 1;
				}
			}
		}

		public ITaxVendorEntity AoptxVendorEntity
		{
			get
			{
				// Queries the context on every read, so this throws NullReferenceException before
				// Initialize or after Dispose, when _context is null.
				return _context.GetTaxVendor(AoptxVendorType);
			}
		}

		private TaxType _taxEntityType;
		public TaxType TaxEntityType
		{
			get { return _taxEntityType; }
			set { _taxEntityType = value; }
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Steps run in dependency order: trial balance lookup, data model check, bin name lookup,
		/// connections, then the MDB wrapper built on the open TguMdbConnection, and last the
		/// session options on the SQL connection.
		/// </summary>
		public void Initialize()
		{
			_context = Context.Instance;
			TrialBalance = _context.GetTrialBalance(_request.TrialBalanceGuid);
			if (TrialBalance.DataModel == null)
			{
				// Thrown before any connection is opened, so only the context needs releasing on
				// this path.
				throw new ApplicationException("no data model for " + (string)(EntityGuid)_request.TrialBalanceGuid);
			}
			TrialBalanceIntId = TrialBalance.DataModel.TrialBalanceIntId;
			ObtainAdminInfo();
			OpenConnections();

			TaxGroupingUpdateMdb = new TaxGroupingUpdateMdb(TguMdbConnection);
			// These SET options stay in effect for the rest of the bin connection's session, so
			// every later command on it runs with them.
			SqlCommandHelper.ExecuteNonQuery("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", TrialBalanceConnection);
		}

		private void ObtainAdminInfo()
		{
			// The admin connection is used only to read the bin database name and is closed when
			// the using block ends.
			using (var adminCn = TrialBalanceSqlConnectionFactory.OpenAdminConnection(SqlComputerName, "PROFXENGAGEMENT", this.IsLocalFileRoom))
			{
				this._binDatabaseName = TrialBalanceSqlConnectionFactory.GetBinName(TrialBalanceGuid, adminCn);
			}
		}

		private void OpenConnections()
		{
			TrialBalanceConnection = TrialBalanceSqlConnectionFactory.OpenBinConnection(SqlComputerName, "PROFXENGAGEMENT", this._binDatabaseName);
			// make a temp copy of the mdb to make it recognized even read only
			_aoptxCloneMdbTempFile = new SelfDeletingTempFile();
			// Overwrite is true so the copy succeeds even if a file already exists at the temp
			// path.
			File.Copy(AoptxMdbPath, _aoptxCloneMdbTempFile.Path, true);
			// Normal clears any read-only attribute copied from the source, so the copy can be
			// opened for writing.
			File.SetAttributes(_aoptxCloneMdbTempFile.Path, FileAttributes.Normal);

			AoptxMdbConnection = new OleDbConnection();
			JetDBHelper.OpenJetDB(_aoptxCloneMdbTempFile.Path, AoptxMdbConnection);

			// make a temp copy of the mdb to make it recognized even read only
			_tguwCloneMdbTempFile = new SelfDeletingTempFile();
			File.Copy(TaxGroupingUpdateMdbPath, _tguwCloneMdbTempFile.Path, true);
			File.SetAttributes(_tguwCloneMdbTempFile.Path, FileAttributes.Normal);

			TguMdbConnection = new OleDbConnection();
			JetDBHelper.OpenJetDB(_tguwCloneMdbTempFile.Path, TguMdbConnection);

		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				// Free other state (managed objects).
				if (this._context != null)
				{
					this._context.Dispose();
					this._context = null;
				}
				// Connections are closed before the temp files are disposed so no open connection
				// still holds them.
				CloseConnections();

				// Free your own state (unmanaged objects).
				if (_aoptxCloneMdbTempFile != null)
				{
					_aoptxCloneMdbTempFile.Dispose();
					_aoptxCloneMdbTempFile = null;
				}

				if (_tguwCloneMdbTempFile != null)
				{
					_tguwCloneMdbTempFile.Dispose();
					_tguwCloneMdbTempFile = null;
				}

				_disposed = true;
			}


		}

		/// <summary>
		/// Each connection is closed only if not already closed, then disposed and set to null, so
		/// a connection Initialize never opened is skipped and a repeat call does nothing.
		/// </summary>
		private void CloseConnections()
		{
			if (TrialBalanceConnection != null)
			{
				if (TrialBalanceConnection.State != ConnectionState.Closed)
				{
					TrialBalanceConnection.Close();
				}
				TrialBalanceConnection.Dispose();
				TrialBalanceConnection = null;
			}
			if (AoptxMdbConnection != null)
			{
				if (AoptxMdbConnection.State != ConnectionState.Closed)
				{
					AoptxMdbConnection.Close();
				}
				AoptxMdbConnection.Dispose();
				AoptxMdbConnection = null;
			}
			if (TguMdbConnection != null)
			{
				if (TguMdbConnection.State != ConnectionState.Closed)
				{
					TguMdbConnection.Close();
				}
				TguMdbConnection.Dispose();
				TguMdbConnection = null;
			}

		}

	}
}
