/*
 * Exposes central and binder synchronization to COM callers by turning plain strings, booleans and
 * COM interfaces into the typed values that static sync commands expect. String identifiers are
 * cast to typed Guid wrappers, and each COM status sink is cast to IStatusSink before the command
 * runs. Binder operations first copy an IComSyncBinderParameters into a business-layer parameter
 * object through Translate; package-based operations also pass through TranslatePackageParameters.
 * One operation queue container is built per instance and handed to every binder command on that
 * instance, and Dispose releases it.
 */
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Admin.Package;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Commands.Sync;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.Facade.Com.Sync
{
	/// <summary>
	/// Exposes access to central/binder synchronization
	/// </summary>
	[ComVisible( true )]
	[ComDefaultInterface( typeof( ISync ) )]
	[Guid( "CC0B35EC-3C27-42D8-8A39-C0C24C90CF40" )]
	public class Sync : ISync
	{
		#region Fields
		/// <summary>
		/// Shared by all binder commands called on this instance, so their queued operations go
		/// through one container until Dispose releases it.
		/// </summary>
		private IOperationQueueContainer _operationQueueContainer;
		#endregion

		#region Ctors
		/// <summary>
		/// Constructor
		/// </summary>
		public Sync()
		{
			// Each Sync object builds its own container, so separate COM instances do not share
			// queues.
			_operationQueueContainer = new OperationQueueContainer( new OperationAccessLayerFactory() );
		}

		#endregion

		#region ISync Members

		/// <summary>
		/// Login sync between the local and the remote system
		/// </summary>
		public bool LoginSync( string localComputerName, string remoteComputerName, bool skipKcContentLibrary, bool shortConnectionTimeout, bool ignoreError )
		{
			// The boolean result comes straight from the command, with no translation or default
			// here.
			return LoginSyncCommand.Invoke( localComputerName, remoteComputerName, skipKcContentLibrary, shortConnectionTimeout, ignoreError );
		}

		/// <summary>
		/// Sync a client between the local and the remote system
		/// </summary>
		public bool ClientSync( string localComputerName, string remoteComputerName,
			string clientGuid )
		{
			// The client identifier arrives as a string and becomes a ClientGuid through that
			// type's explicit conversion, so malformed input is handled by that conversion.
			return ClientSyncCommand.Invoke( localComputerName, remoteComputerName, ( ClientGuid )clientGuid );
		}

		/// <summary>
		/// Sync remote central to local user system
		/// </summary>
		public bool FirmSyncOfficeServerToUser( string localComputerName, string remoteComputerName,
			string localFileRoomGuid )
		{
			// Only the local file room identifier is passed, converted to FileRoomGuid; the remote
			// side is identified by computer name alone.
			return FirmSyncCommand.InvokeOfficeServerToUser( localComputerName, remoteComputerName, ( FileRoomGuid )localFileRoomGuid );
		}

		/// <summary>
		/// Sync remote office server to local office server
		/// </summary>
		public bool FirmSyncOfficeServerToOfficeServer( string localComputerName, string remoteComputerName )
		{
			return FirmSyncCommand.InvokeOfficeServerToOfficeServer( localComputerName, remoteComputerName );
		}

		/// <summary>
		/// Performs a synchronization of Admin data between office servers.
		/// </summary>
		/// <param name="localComputerName">local computer name</param>
		/// <param name="remoteComputerName">remote computer name</param>
		/// <param name="statusSink">status callback</param>
		/// <returns>true if successful</returns>
		public bool AdminSyncOfficeServerToOfficeServer( string localComputerName, string remoteComputerName, IComStatusSink statusSink, bool scheduled )
		{
			// The COM sink object must also implement IStatusSink, or this cast throws
			// InvalidCastException before the command starts.
			return AdminSyncCommand.Invoke( localComputerName, remoteComputerName, ( IStatusSink )statusSink, scheduled );
		}

		/// <summary>
		/// Create an admin data package
		/// </summary>
		public bool CreateAdminPackage( string localComputerName, string packagePath, IComStatusSink statusSink )
		{
			// CreateOrReceive set to true selects creation, and ReceiveOnly is cleared explicitly.
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Admin.Package.Parameters() { CreateOrReceive = true, PackagePath = packagePath, ReceiveOnly = false };
			return AdminPackageCommand.InvokeCreateAdminPackage( localComputerName, parameters, ( IStatusSink )statusSink );
		}

		/// <summary>
		/// Receive an admin data package
		/// </summary>
		public bool ReceiveAdminPackage( string localComputerName, string packagePath, IComStatusSink statusSink )
		{
			// CreateOrReceive set to false selects receiving; ReceiveOnly keeps whatever value the
			// Parameters class gives it.
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Admin.Package.Parameters() { CreateOrReceive = false, PackagePath = packagePath };
			return AdminPackageCommand.InvokeReceiveBinderPackage( localComputerName, parameters, ( IStatusSink )statusSink );
		}

		/// <summary>
		/// Sync to/from local binder to/from remote
		/// </summary>
		public bool BinderSync( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			// The plain binder Parameters type is used here because a live sync needs no package
			// path.
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Parameters();
			Translate( parameters, comParameters );

			return BinderSyncCommand.InvokeBinderSync( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Create an binder data package
		/// </summary>
		public bool CreateBinderPackage( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			// Package.Parameters is accepted by Translate, which takes Binder.Parameters, so one
			// object carries both the common binder fields and the package fields.
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			// Translate has already called Sanitize at this point, so Sanitize runs before
			// PackagePath and SampleBinderPackage are set.
			TranslatePackageParameters( parameters, comParameters );

			BinderPackageSyncCommand.InvokeCreateBinderPackage( parameters, ( IStatusSink )statusSink, _operationQueueContainer );

			// The command's outcome is not inspected, so this method reports true whenever the
			// command returns without throwing.
			return true;
		}

		/// <summary>
		/// Receive an binder data package
		/// </summary>
		public bool ReceiveBinderPackage( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			BinderPackageSyncCommand.InvokeReceiveBinderPackage( parameters, ( IStatusSink )statusSink, _operationQueueContainer );

			// As with package creation, true is returned whenever the receive command returns
			// normally.
			return true;
		}

		/// <summary>
		/// Create a binder backup package
		/// </summary>
		public bool BackupBinderToFile( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			BinderBackupSyncCommand.InvokeBackupBinderToFile( parameters, ( IStatusSink )statusSink, _operationQueueContainer );

			// The backup result is reported as true whenever the command completes without an
			// exception.
			return true;
		}

		/// <summary>
		/// Restore a binder from a backup package
		/// </summary>
		public bool RestoreBinderFromFile( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			BinderBackupSyncCommand.InvokeRestoreBinderFromFile( parameters, ( IStatusSink )statusSink, _operationQueueContainer );

			// The restore result is reported as true whenever the command completes without an
			// exception.
			return true;
		}

		/// <summary>
		/// Move a binder and everything in it
		/// </summary>
		public bool MoveBinder( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Parameters();
			Translate( parameters, comParameters );

			// Moving a binder directly uses the non-package parameters, so no package path is
			// copied.
			return MoveBinderCommand.InvokeMoveBinder( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Create a move binder package
		/// </summary>
		public bool CreateMoveBinderPackage( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			// Unlike the create, receive, backup and restore methods, this returns the command's
			// own result.
			return MoveBinderPackageCommand.InvokeCreateMoveBinderPackage( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Receive a move binder package
		/// </summary>
		public bool ReceiveMoveBinderPackage( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			return MoveBinderPackageCommand.InvokeReceiveMoveBinderPackage( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Archive a binder
		/// </summary>
		public bool ArchiveBinder( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			return BinderArchiveCommand.InvokeArchiveBinder( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Unarchive a binder
		/// </summary>
		public bool UnarchiveBinder( IComSyncBinderParameters comParameters, IComStatusSink statusSink )
		{
			var parameters = new Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters();
			Translate( parameters, comParameters );
			TranslatePackageParameters( parameters, comParameters );

			return BinderArchiveCommand.InvokeUnarchiveBinder( parameters, ( IStatusSink )statusSink, _operationQueueContainer );
		}

		/// <summary>
		/// Gets whether any binders are sync'ing
		/// </summary>
		public bool IsAnyBinderSyncRunning()
		{
			// Queries the command's running state across all binders; no binder parameters are
			// involved.
			return BinderSyncCommand.InvokeIsAnyBinderSyncRunning();
		}

		/// <summary>
		/// Gets whether a given binder is sync'ing
		/// </summary>
		public bool IsBinderSyncRunning( string binderGuid )
		{
			// Queries one binder, identified by the string converted to BinderGuid.
			return BinderSyncCommand.InvokeIsBinderSyncRunning( ( BinderGuid )binderGuid );
		}

		/// <summary>
		/// Stop a binder sync
		/// </summary>
		public void StopBinderSync( string binderGuid )
		{
			// Asks the command to stop the sync of the given binder.
			BinderSyncCommand.InvokeStopBinderSync( ( BinderGuid )binderGuid );
		}

		/// <summary>
		/// Make a workpaper a priority for checkin
		/// </summary>
		public void PrioritizeWorkpaper( string binderGuid, string workpaperGuid )
		{
			// Both identifiers are converted from strings before the command receives them.
			BinderSyncCommand.InvokePrioritizeWorkpaper( ( BinderGuid )binderGuid, ( WorkpaperGuid )workpaperGuid );
		}

		/// <summary>
		/// Gets information for the progress of a workpaper sync
		/// </summary>
		public int GetWorkpaperProgress( string binderGuid, string workpaperGuid )
		{
			// The integer progress value is passed through unchanged from the command.
			return BinderSyncCommand.InvokeGetWorkpaperProgress( ( BinderGuid )binderGuid, ( WorkpaperGuid )workpaperGuid );
		}

		#endregion

		#region Private Members
		/// <summary>
		/// Mutates the object passed in and returns that same object; callers ignore the return
		/// value. Guid.Parse throws FormatException for a SyncGuid that is not a Guid and
		/// ArgumentNullException for null, before any other field is copied.
		/// </summary>
		private Galdalin.Engagement.BL.Features.Sync.Binder.Parameters Translate(
			Galdalin.Engagement.BL.Features.Sync.Binder.Parameters parameters, IComSyncBinderParameters comParameters )
		{
			// COM interface doesn't handle Guids
			parameters.SyncGuid = System.Guid.Parse( comParameters.SyncGuid );

			parameters.LocalComputerName = comParameters.LocalComputerName;
			parameters.RemoteComputerName = comParameters.RemoteComputerName;
			// File room and binder identifiers are strings on the COM side and are converted to
			// their typed wrappers here.
			parameters.LocalFileRoomGuid = ( FileRoomGuid )comParameters.LocalFileRoomGuid;
			parameters.RemoteFileRoomGuid = ( FileRoomGuid )comParameters.RemoteFileRoomGuid;
			parameters.LocalIsLocalFileRoom = comParameters.LocalIsLocalFileRoom;
			parameters.RemoteIsLocalFileRoom = comParameters.RemoteIsLocalFileRoom;
			parameters.BinderGuid = ( BinderGuid )comParameters.BinderGuid;
			parameters.IsExpressSync = comParameters.IsExpressSync;
			parameters.ExecutedInThread = comParameters.ExecutedInThread;
			parameters.IsAllWorkpapersSelected = comParameters.IsAllWorkpapersSelected;
			// Each of the four workpaper lists arrives as one comma-separated string, and
			// GetWorkpaperGuids splits it into a list.
			parameters.SelectedWorkpapers = GetWorkpaperGuids( comParameters.SelectedWorkpapers );
			parameters.CheckInWorkpapers = GetWorkpaperGuids( comParameters.CheckInWorkpapers );
			parameters.CheckOutWorkpapers = GetWorkpaperGuids( comParameters.CheckOutWorkpapers );
			parameters.LockOnlyWorkpapers = GetWorkpaperGuids( comParameters.LockOnlyWorkpapers );

			// Sanitize runs only after every common field has been copied, so it sees the full set
			// of values.
			parameters.Sanitize();

			return parameters;
		}

		/// <summary>
		/// Returns the argument as its base binder type. Callers ignore the result because the
		/// object is changed in place.
		/// </summary>
		private Galdalin.Engagement.BL.Features.Sync.Binder.Parameters TranslatePackageParameters(
			Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters parameters, IComSyncBinderParameters comParameters )
		{
			// Only these two package fields come from the COM parameters; all other fields are set
			// by Translate.
			parameters.PackagePath = comParameters.PackagePath;
			parameters.SampleBinderPackage = comParameters.SampleBinderPackage;

			return parameters;
		}

		/// <summary>
		/// Always returns a list and never null; a null input gives an empty list. For example,
		/// "a,,b,a" splits into "a", "b" and "a", because empty entries are removed. Distinct then
		/// keeps one entry for each value that WorkpaperGuid's equality treats as the same. Entries
		/// are not trimmed, so " b" keeps its leading space.
		/// </summary>
		private List<WorkpaperGuid> GetWorkpaperGuids( string workpaperGuids )
		{
			if( workpaperGuids != null )
			{
				return workpaperGuids.Split( new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries ).Select( w => ( WorkpaperGuid )w ).Distinct().ToList();
			}
			else
			{
				return new List<WorkpaperGuid>();
			}
		}

		/// <summary>
		/// The explicit IDisposable cast calls the container's disposal even if it implements
		/// IDisposable explicitly, and throws InvalidCastException if the container does not
		/// implement it.
		/// </summary>
		public void Dispose()
		{
			( ( System.IDisposable )_operationQueueContainer ).Dispose();
		}
		#endregion

	}
}
