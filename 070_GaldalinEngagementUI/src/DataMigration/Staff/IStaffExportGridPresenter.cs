/*
 * One staff export grid source: its name, the loaded staff entities, a default export file name, a
 * refresh, and building the export request from that state.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.DataMigration.StaffExport;
using Galdalin.Engagement.BL.Modules.DataMigration.Staff;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
	public interface IStaffExportGridPresenter
	{
		List<IStaffEntity>Staff { get; }
		string Name { get; }
		string DefaultExportFileName();
		void RefreshStaff();

		ExportStaffRequest BuildExportStaffRequest();
	}
}
