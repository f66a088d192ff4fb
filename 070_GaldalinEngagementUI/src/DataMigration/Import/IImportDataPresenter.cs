/*
 * Imports staff or clients, reporting progress as text through IProgress<string>.
 */
using System;

namespace Galdalin.Engagement.UI.DataMigration.Import
{
    public interface IImportDataPresenter
	{
		void ImportStaff(IProgress<string>progress);
		void ImportClients(IProgress<string> progress);
	}
}
