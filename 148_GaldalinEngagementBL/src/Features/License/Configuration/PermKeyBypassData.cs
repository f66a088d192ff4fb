using System;

namespace Galdalin.Engagement.BL.Features.License.Configuration
{
    /// <summary>
    /// Pairs an account number with when its bypass stops applying.
    /// </summary>
    public class PermKeyBypassData
    {
        private int _accountNo;
        private DateTime _expirationDate;

        public int AccountNo { get => _accountNo; set => _accountNo = value; }
        public DateTime ExpirationDate { get => _expirationDate; set => _expirationDate = value; }
    }
}
