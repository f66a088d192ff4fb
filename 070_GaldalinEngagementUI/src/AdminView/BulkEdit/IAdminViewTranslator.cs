/*
 * Declares how admin-view grid rows, passed in as untyped object lists, become business data:
 * binders, binder-team pairs, binder-staff pairs, staff identifiers, and license-type and staff
 * pairs.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Factories;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Environment;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
	public interface IAdminViewTranslator
	{
		/// <summary>
		/// Rows arrive as object, so each implementation decides which row types it accepts.
		/// </summary>
		List<IBinderEntity>GetBindersFromAdminView(List<object> adminViewRows);

		List<(IBinderEntity binder, ITeamEntity team)>GetBinderTeamsFromAdminBinderTeamView(List<object> adminViewRows);

		List<(IBinderEntity binder, IStaffEntity staff)>GetBinderStaffFromAdminBinderStaffView(List<object> adminViewRows);

		List<StaffGuid>GetStaffFromLicenseByStaffView(List<object> adminViewRows);

		List<(ILicenseTypeEntity license, StaffGuid staffGuid)>GetStaffLicensesFromAdminLicenseByStaffView(List<object> adminViewRows);
	}
}
