/*
 * Keeps one lazily opened OLE DB connection per Jet database file, one class pair for each of two
 * files, and hands callers that connection through a shared singleton. Each context class reads
 * its file path from a static field, opens the connection on the first GetConnection call, and
 * reuses it until Dispose. The static holder exposes the instance through the interface, and the
 * handle classes forward GetConnection to their base's Instance. The path setter must run before
 * the first GetConnection, because a connection that is already open is not reopened.
 */
using System;
using System.Data.OleDb;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data
{
	public class AoConvertDataContext : IAoConvertDataContext, IDisposable
	{
		static readonly IDisposableSingletonHolder<IAoConvertDataContext, AoConvertDataContextHandle>		Holder	= new DisposableSingletonHolder<IAoConvertDataContext, AoConvertDataContext, AoConvertDataContextHandle>();
		/// <summary>
		/// Static and shared by every instance; it starts from GlobalPaths and can be replaced
		/// through the write-only AoConvertMdbPath setter.
		/// </summary>
		static string														_aoConvertMdbPath	= GlobalPaths.AoConvertMdbPath;
		OleDbConnection														_connection	= null;

		public static IAoConvertDataContext Instance {
			get {
				return Holder.Instance;
			}
		}

		public void Dispose()
		{
			if ( _connection != null ) {
				_connection.Dispose();
				// Clearing the field lets a later GetConnection open a fresh connection instead of
				// returning the disposed one.
				_connection	= null;
			}
			GC.SuppressFinalize( this );
		}

		public static string AoConvertMdbPath	{ set { _aoConvertMdbPath = value; } }

		public OleDbConnection GetConnection()
		{
			if ( _connection == null ) {
				OleDbConnection	connection	= new OleDbConnection();
				// The field is set only after OpenJetDB returns, so if opening throws, the next
				// call tries again.
				JetDBHelper.OpenJetDB( _aoConvertMdbPath, connection );
				_connection	= connection;
			}
			return _connection;
		}
	}

	internal class AoConvertDataContextHandle : DisposableSingletonHandle<IAoConvertDataContext>, IAoConvertDataContext, IDisposable
	{
		public OleDbConnection GetConnection()
		{
			return Instance.GetConnection();
		}
	}

	public class AoptxDataContext : IAoptxDataContext, IDisposable
	{
		static readonly IDisposableSingletonHolder<IAoptxDataContext, AoptxDataContextHandle>	Holder	= new DisposableSingletonHolder<IAoptxDataContext, AoptxDataContext, AoptxDataContextHandle>();
		/// <summary>
		/// Shared by every instance and replaceable only through the write-only AoptxMdbPath
		/// setter, in the same way as the AoConvert path.
		/// </summary>
		static string														_aoptxMdbPath	= GlobalPaths.AoptxMdbPath;
		OleDbConnection														_connection	= null;

		public static IAoptxDataContext Instance {
			get {
				return Holder.Instance;
			}
		}

		public void Dispose()
		{
			if ( _connection != null ) {
				_connection.Dispose();
				_connection	= null;
			}
			GC.SuppressFinalize( this );
		}

		public static string AoptxMdbPath	{ set { _aoptxMdbPath = value; } }

		public OleDbConnection GetConnection()
		{

			if ( _connection == null ) {
				OleDbConnection	connection	= new OleDbConnection();
				JetDBHelper.OpenJetDB( _aoptxMdbPath, connection );
				_connection	= connection;
			}
			return _connection;
		}
	}

	internal class AoptxDataContextHandle : DisposableSingletonHandle<IAoptxDataContext>, IAoptxDataContext, IDisposable
	{
		public OleDbConnection GetConnection()
		{
			return Instance.GetConnection();
		}
	}

}
