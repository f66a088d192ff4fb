/*
 * Decides whether a staff member's password must be migrated from the old storage and, if so,
 * fetches the old plaintext. A user needs migration when their password history is missing or
 * holds no password. Any exception, including the one raised for a missing staff record, becomes a
 * Fail result instead of propagating.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Data.Requests;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    using System;
    using Galdalin.Engagement.BL.Entities;
    
    public class PasswordUpgradeSage : IPasswordUpgradeSage
    {
        public PasswordUpgradeResult ShouldUpgradeOldStylePassword(string userId)
        {
            try
            {
                using (var context = this.GetContext())
                {
                    var staff = context.GetStaffByUserId(userId);

                    return this.ShouldUpgrade(staff)
                        ? PasswordUpgradeResult.Pass(this.GetOldPassword(staff, context))
                        : PasswordUpgradeResult.NotRequired();
                }
            }
            catch (Exception e)
            {
                return PasswordUpgradeResult.Fail(e);
            }
        }

        private string GetOldPassword(IStaffEntity staff, IContext context)
        {
            var request = new GetOldStylePasswordDataRequest {StaffGuid = staff.StaffGuid};
            // The sink fills request.Results while handling, so Results is read only after Handle
            // returns.
            context.DataContext.RequestSink.Handle(request);
            return request.Results.Password;
        }

        private bool ShouldUpgrade(IStaffEntity staff)
        {
            if (staff == null)
            {
                throw new ArgumentNullException("staff");
            }

            // A null history is treated like an empty one: it is traced and then reported as
            // needing an upgrade.
            if (staff.PasswordHistory == null)
            {
                GaldalinTrace.WriteLine("Password History was null");
                return true;
            }

            return staff.PasswordHistory.HasNoPassword;
        }

        public virtual IContext GetContext()
        {
            return Context.Instance;
        }
    }
}
