/*
 * Decides whether a staff member may access a binder. Do loads the binder and the staff from a
 * context. IsAssignedToBinder then looks for the staff's StaffGuid among the binder's own staff,
 * and then among the staff of each of the binder's teams that is not deleted. Every outcome,
 * including an exception, comes back as an AuthorizationResult, so callers get a failed result
 * with a reason instead of an exception.
 */
using System;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.DataContracts;
using Galdalin.Engagement.Infrastructure.Enums;

using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class AccessSecurityChecker : IAccessSecurityChecker
    {
        public AuthorizationResult Do(CheckBinderStaffAccess checkBinderStaffAccess)
        {
            try
            {
                // The context is disposed when the using block ends, on the early returns as well.
                using(IContext context = Context.Instance)
                {
                    // The binder is looked up before the staff, so when both are missing the
                    // reason given is "binder not found".
                    IBinderEntity binder = context.GetBinder(checkBinderStaffAccess.FileRoomId, checkBinderStaffAccess.BinderId);

                    if(binder == null)
                    {
                        return AuthorizationResult.CreateFailed("binder not found");
                    }

                    IStaffEntity staff = context.GetStaff(checkBinderStaffAccess.StaffId);

                    if(staff == null)
                    {
                        return AuthorizationResult.CreateFailed("staff not found");
                    }

                    if(IsAssignedToBinder(binder, staff))
                    {
                        return AuthorizationResult.CreateIsAuthorized();
                    }

                    return AuthorizationResult.CreateFailed("not assigned to binder");
                }
            }
            catch(Exception ex)
            {
                // Any exception from the lookups or the membership check, including one rethrown
                // by IsAssignedToBinder, is traced here and turned into a failed result.
                GaldalinTrace.WriteException(ex);
                return AuthorizationResult.CreateFailed("System Failure");
            }
        }

        // ReSharper disable PossibleMultipleEnumeration
        private bool IsAssignedToBinder(IBinderEntity binder, IStaffEntity staff)
        {
            try
            {
                // Direct assignment wins: a match here returns true without looking at any team.
                if(binder.Staff.Any(s => s.StaffGuid == staff.StaffGuid))
                {
                    return true;
                }

                foreach(ITeamEntity team in binder.Teams)
                {
                    // Deleted teams are skipped, so membership only in a deleted team does not
                    // grant access.
                    if(!team.Deleted)
                    {
                        if(team.Staff.Any(s => s.StaffGuid == staff.StaffGuid))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Rethrows after tracing; Do catches the exception and reports "System Failure".
                throw;
            }
        }
        // ReSharper restore PossibleMultipleEnumeration
    }
}
