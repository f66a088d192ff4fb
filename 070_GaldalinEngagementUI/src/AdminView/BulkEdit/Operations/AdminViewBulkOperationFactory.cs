/*
 * Turns a chosen bulk-edit action and the selected admin-view rows into an IAdminViewBulkOperation
 * that is ready to run. For the three unassign actions, the injected translator first turns the
 * rows into pairs, and pairs without a usable guid are dropped. The staff-email and client-id
 * actions take no rows. Each operation gets the caller's context and a new MessageHelper of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Admin;
using Galdalin.Engagement.UI.Helpers;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
    public class AdminViewBulkOperationFactory
    {
        private readonly IAdminViewTranslator _adminViewTranslator;

        public AdminViewBulkOperationFactory(IAdminViewTranslator adminViewTranslator)
        {
            _adminViewTranslator = adminViewTranslator;
        }

        /// <summary>
        /// Returns null for any action value without a case, so callers must check the result
        /// before executing it.
        /// </summary>
        public IAdminViewBulkOperation CreateViewOperation(DoBulkOperation typeEditAction, IContext context, List<object> adminViewRows)
        {
            switch (typeEditAction)
            {
                case DoBulkOperation.UnAssignTeams:
                {
                    // Pairs whose second item is null or holds Guid.Empty are filtered out, so a
                    // row with no assigned team never reaches the operation. If every row is
                    // dropped, the operation still gets an empty list.
                    var binderTeams = _adminViewTranslator.GetBinderTeamsFromAdminBinderTeamView(adminViewRows)
                        .Where(t => t.Item2 != null && t.Item2.TeamGuid != Guid.Empty)
                        .ToList();
                    return new BinderTeamUnassignmentAdminViewBulkOperation(context, new MessageHelper(), binderTeams);
                }
                case DoBulkOperation.UnAssignStaff:
                {
                    var binderStaff = _adminViewTranslator.GetBinderStaffFromAdminBinderStaffView(adminViewRows)
                        .Where(t => t.Item2 != null && t.Item2.StaffGuid != Guid.Empty)
                        .ToList();
                    return new BinderStaffUnassignmentAdminViewBulkOperation(context, new MessageHelper(), binderStaff);
                }
                case DoBulkOperation.UnAssignLicense:
                {
                    // Here the second item is itself the staff guid, so it is compared directly
                    // with Guid.Empty rather than through a property.
                    var staffLicenses = _adminViewTranslator.GetStaffLicensesFromAdminLicenseByStaffView(adminViewRows)
                        .Where(t => t.Item2 != null && t.Item2 != Guid.Empty)
                        .ToList();
                    return new StaffLicenseUnassignmentAdminViewBulkOperation(context, new MessageHelper(),
                        staffLicenses);
                }
                case DoBulkOperation.AssignStaffEmail:
                {
                    // This operation and the client-id operation below are built without the
                    // selected rows.
                    return new StaffEmailAssignmentAdminViewBulkOperation(context, new MessageHelper());
                }
                case DoBulkOperation.UpdateClientIdName:
                {
                    return new ClientIdAndNameUpdateAdminViewBulkOperation(context, new MessageHelper());
                }
            }

            return null;
        }
    }
}
