namespace Galdalin.TrialBalance.BL.Requests
{
    using Galdalin.TrialBalance.Infrastructure;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM-visible with an auto-dual interface; the binder reference is the only input this request
    /// carries.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class WriteupTrialBalancesAccountsUpdate
    {
        private BinderGuid _BinderGuid;
        
        public BinderGuid BinderGuid
        {
            get
            {
                return this._BinderGuid;
            }
            set
            {
                this._BinderGuid = value;
            }
        }
    }
}
