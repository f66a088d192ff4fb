/*
 * Holds a trial balance identifier, an integer account id, a short column id and a note string for
 * one request. Each property reads and writes its own field with no checks, and the class is
 * exposed to COM through an AutoDual class interface.
 */
namespace Galdalin.TrialBalance.BL.Requests
{
    using Galdalin.TrialBalance.Infrastructure;
    using System.Runtime.InteropServices;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class WpRefAddUpdateorDeleteRequest
    {
        private TrialBalanceGuid _TrialBalanceGuid;
        private int _AccountId;
        /// <summary>
        /// The column id is a 16-bit short, so only values from -32768 through 32767 fit, and
        /// callers holding an int must cast it.
        /// </summary>
        private short _ColumnId;
        /// <summary>
        /// The note starts as null and is stored exactly as set, null or empty text included.
        /// </summary>
        private string _Note;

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
        
        public int AccountId
        {
            get
            {
                return this._AccountId;
            }
            set
            {
                this._AccountId = value;
            }
        }
        
        public short ColumnId
        {
            get
            {
                return this._ColumnId;
            }
            set
            {
                this._ColumnId = value;
            }
        }
        
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                this._Note = value;
            }
        }
    }
}
