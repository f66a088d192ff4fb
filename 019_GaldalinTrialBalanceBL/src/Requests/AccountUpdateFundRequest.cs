/*
 * Holds the inputs for one request: an integer trial balance id, four identifiers of the
 * Guid-named types, an account character number, a fund index, a target machine name and a lock
 * owner name. Each public property reads and writes its own private field with no validation,
 * conversion or defaulting, so callers set every value they need before handing the object on. The
 * COM attributes expose these properties to COM clients as well as to .NET code.
 */
namespace Galdalin.TrialBalance.BL.Requests
{
    using Galdalin.TrialBalance.Infrastructure;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AutoDual generates a dual class interface whose vtable slots follow member declaration
    /// order, so reordering, inserting or removing properties shifts the slots that early-bound COM
    /// clients compiled against.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class AccountUpdateFundRequest
    {
        /// <summary>
        /// A long field starts at 0 until it is set, so nothing here can tell an unset id from a
        /// real id of 0.
        /// </summary>
        private long _TrialBalanceIntId;
        private TrialBalanceGuid _TrialBalanceGuid;
        private WorkpaperGuid _WorkpaperGuid;
        private BinderGuid _BinderGuid;
        private FileRoomGuid _FileRoomGuid;
        /// <summary>
        /// The string fields start as null, and their setters store null, empty or any other value
        /// exactly as given.
        /// </summary>
        private string _AccountCharNumber;
        private string _FundIndex;
        private string _TargetMachineName;
        private string _LockOwnerName;
        
        public long TrialBalanceIntId
        {
            get
            {
                return this._TrialBalanceIntId;
            }
            set
            {
                this._TrialBalanceIntId = value;
            }
        }
        
        public TrialBalanceGuid TrialBalanceGuid
        {
            get
            {
                return this._TrialBalanceGuid;
            }
            set
            {
                this._TrialBalanceGuid = value;
            }
        }
        
        public WorkpaperGuid WorkpaperGuid
        {
            get
            {
                return this._WorkpaperGuid;
            }
            set
            {
                this._WorkpaperGuid = value;
            }
        }
        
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
        
        public FileRoomGuid FileRoomGuid
        {
            get
            {
                return this._FileRoomGuid;
            }
            set
            {
                this._FileRoomGuid = value;
            }
        }
        
        public string AccountCharNumber
        {
            get
            {
                return this._AccountCharNumber;
            }
            set
            {
                this._AccountCharNumber = value;
            }
        }
        
        public string FundIndex
        {
            get
            {
                return this._FundIndex;
            }
            set
            {
                this._FundIndex = value;
            }
        }
        
        public string TargetMachineName
        {
            get
            {
                return this._TargetMachineName;
            }
            set
            {
                this._TargetMachineName = value;
            }
        }
        
        public string LockOwnerName
        {
            get
            {
                return this._LockOwnerName;
            }
            set
            {
                this._LockOwnerName = value;
            }
        }
    }
}
