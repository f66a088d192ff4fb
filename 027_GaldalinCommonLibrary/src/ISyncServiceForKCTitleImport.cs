/*
 * Sync process contract: CreateSyncProcess returns another instance of this same interface, and
 * SyncContentLibrary takes a BackgroundWorker and a progress bar control alongside its flag.
 */
using System.ComponentModel;
using Galdalin.CommonControls;

namespace Galdalin.CommonLibrary;

public interface ISyncServiceForKCTitleImport
{
	ISyncServiceForKCTitleImport CreateSyncProcess();

	void Connect();

	void CreateLocalDataAccessLayer(string computerName, bool isLocalOrCentral);

	void CreateRemoteDataAccessLayerXml(string xmlPath);

	void SyncContentLibrary(bool bTitleVersionPackage, BackgroundWorker bgw, ProgressBarUserControl progressBar);
}
