/*
 * Answers whether a staff member holds one functional right on a binder. It looks up the binder,
 * then the staff member, then the staff member's rights group on that binder, and asks the group's
 * rights to check the requested category and right. Each missing step returns a failed result with
 * its own reason, and any exception becomes a generic failure.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class FunctionalSecurityChecker : IFunctionalSecurityChecker
    {
        public AuthorizationResult Do(CheckFunctionalRight checkFunctionalRight)
        {
            try
            {
                // The using block disposes the context on every return path, including the early
                // failures below.
                using (var context = Context.Instance)
                {
                    var binder = context.GetBinder(checkFunctionalRight.FileRoomId, checkFunctionalRight.BinderId);
                    // The binder is found by file room and binder id together, and it must exist
                    // before the staff lookup runs, because the rights group is read from the
                    // binder.
                    if (binder == null)
                    {
                        return AuthorizationResult.CreateFailed("binder does not exist");
                    }

                    var staff = context.GetStaff(checkFunctionalRight.StaffId);
                    if (staff == null)
                    {
                        return AuthorizationResult.CreateFailed("staff does not exist");
                    }

                    var srg = binder.GetStaffRightsGroup(staff);
                    if (srg == null)
                    {
                        return AuthorizationResult.CreateFailed("Staff Rights Group does not exist");
                    }

                    // GroupRights.Check returns false when the category is absent, so a missing
                    // category also gives "missing right".
                    return srg.GroupRights.Check(checkFunctionalRight.Category, checkFunctionalRight.Right) ?
                           AuthorizationResult.CreateIsAuthorized() :
                           AuthorizationResult.CreateFailed("missing right");
                }
            }
            catch (Exception ex)
            {
                // The exception is traced before it is turned into a result, so its details appear
                // only in the trace and the caller sees just "System Failure".
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                return AuthorizationResult.CreateFailed("System Failure");
            }
        }
    }
}
