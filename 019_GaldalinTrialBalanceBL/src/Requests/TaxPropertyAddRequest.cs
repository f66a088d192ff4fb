/*
 * Holds the values for adding a tax property: a property number, a trial balance identifier, a
 * grouping list id, a basis property number, a property type and a description. Each property
 * passes straight through to a private field with no validation, and the class is exposed to COM
 * with a dual class interface.
 */
namespace Galdalin.TrialBalance.BL.Requests
{
    using Galdalin.TrialBalance.Infrastructure;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Under AutoDual, the vtable order follows the property declaration order below, so moving a
    /// member changes its slot for early-bound COM callers.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class TaxPropertyAddRequest
    {
        /// <summary>
        /// The field is named for a tax property number, but it is read and written through the
        /// public property PropertyNum, and that is the name COM clients and .NET callers see.
        /// </summary>
        private int _TaxPropertyNum;
        private TrialBalanceGuid _TrialBalanceGuid;
        private int _GroupingListId;
        /// <summary>
        /// A short field, so the basis number is limited to -32768 through 32767; callers holding
        /// an int must cast it and keep it in that range.
        /// </summary>
        private short _BasisPropertyNum;
        private string _PropertyType;
        private string _Description;

        public int PropertyNum
        {
            get
            {
                return this._TaxPropertyNum;
            }
            set
            {
                this._TaxPropertyNum = value;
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
        
        public int GroupingListId
        {
            get
            {
                return this._GroupingListId;
            }
            set
            {
                this._GroupingListId = value;
            }
        }
        
        public short BasisPropertyNum
        {
            get
            {
                return this._BasisPropertyNum;
            }
            set
            {
                this._BasisPropertyNum = value;
            }
        }
        
        public string PropertyType
        {
            get
            {
                return this._PropertyType;
            }
            set
            {
                this._PropertyType = value;
            }
        }
        
        /// <summary>
        /// This property declares its setter before its getter and stores any string as given, null
        /// included.
        /// </summary>
        public string Description
        {
            set
            {
                this._Description = value;
            }
            get
            {
                return this._Description;
            }
        }
    }
}
