/*
 * Holds report options and the description of one balance column as plain mutable objects, with no
 * logic beyond the defaults set in their constructors. SettingsInfo keeps seven tri-state
 * CheckState options. BalanceTypePeriodMappingInfo keeps names, short integer IDs, a formula
 * string, variance settings and links to two other mapping objects of its own type. Nothing here
 * checks values or keeps related properties in step, so callers set and read them directly.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Engagement;

namespace Galdalin.TrialBalance.Reports.UI
{
    /// <summary>
    /// Each option is a CheckState, so besides Checked and Unchecked it can also hold
    /// Indeterminate, and nothing here limits which of the three is assigned.
    /// </summary>
    public class SettingsInfo
    {
        /// <summary>
        /// A new instance starts with PrintBW and IncludeNetIncome checked and the other five
        /// options unchecked, so any code that compares against defaults must change together with
        /// these lines.
        /// </summary>
        public SettingsInfo()
        {
            this.HideEmpty = System.Windows.Forms.CheckState.Unchecked;
            this.HideAccounts = System.Windows.Forms.CheckState.Unchecked;
            this.PrintBW = System.Windows.Forms.CheckState.Checked;
            this.ShowWPRef = System.Windows.Forms.CheckState.Unchecked;
            this.IncludeSum = System.Windows.Forms.CheckState.Unchecked;
            this.IncludeNetIncome = System.Windows.Forms.CheckState.Checked;
            this.IncludeHeader = System.Windows.Forms.CheckState.Unchecked;
        }

        private System.Windows.Forms.CheckState _hideEmpty;
        public System.Windows.Forms.CheckState HideEmpty
        {
            get { return _hideEmpty; }
            set { _hideEmpty = value; }
        }
        private System.Windows.Forms.CheckState _hideAccounts;
        public System.Windows.Forms.CheckState HideAccounts
        {
            get { return _hideAccounts; }
            set { _hideAccounts = value; }
        }
        private System.Windows.Forms.CheckState _printbw;
        public System.Windows.Forms.CheckState PrintBW
        {
            get { return _printbw; }
            set { _printbw = value; }
        }
        private System.Windows.Forms.CheckState _showwpref;
        public System.Windows.Forms.CheckState ShowWPRef
        {
            get { return _showwpref; }
            set { _showwpref = value; }
        }
        private System.Windows.Forms.CheckState _includesum;
        public System.Windows.Forms.CheckState IncludeSum
        {
            get { return _includesum; }
            set { _includesum = value; }
        }
        private System.Windows.Forms.CheckState _includenetincome;
        public System.Windows.Forms.CheckState IncludeNetIncome
        {
            get { return _includenetincome; }
            set { _includenetincome = value; }
        }
        private System.Windows.Forms.CheckState _includeheader;
        public System.Windows.Forms.CheckState IncludeHeader
        {
            get { return _includeheader; }
            set { _includeheader = value; }
        }
    }  //end of class SettingsInfo

    /// <summary>
    /// Name, Abbrev, Period and Formula start null because the constructor leaves them unset, and
    /// the two WpRef links also start null until assigned.
    /// </summary>
    public class BalanceTypePeriodMappingInfo
    {
        /// <summary>
        /// Defaults mark the column as not a variance, with VariancePercent true and both variance
        /// column indexes at -1.
        /// </summary>
        public BalanceTypePeriodMappingInfo()
        {
            this.IsVariance = false;
            this.VariancePercent = true;
            this.VariancePT = "";
            this.VarianceDT = "";
            this.VarianceColumn1 = -1;
            this.VarianceColumn2 = -1;
            this.VarianceAbsolute = CheckState.Unchecked;
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _abbrev;
        public string Abbrev
        {
            get { return _abbrev; }
            set { _abbrev = value; }
        }
        private string _period;
        public string Period
        {
            get { return _period; }
            set { _period = value; }
        }
        /// <summary>
        /// The short-typed IDs and numbers in this class hold values from -32768 to 32767, and
        /// casting a larger int into them wraps silently in unchecked code.
        /// </summary>
        private short _prp;
        public short PriorPeriodNo
        {
            get { return _prp; }
            set { _prp = value; }
        }
        private short _btpmapintid;
        public short BalanceTypePeriodMappingIntID
        {
            get { return _btpmapintid; }
            set { _btpmapintid = value; }
        }
        private short _btintid;
        public short BalanceTypeIntID
        {
            get { return _btintid; }
            set { _btintid = value; }
        }
        private string _formula;
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }
        /// <summary>
        /// Both links point to other instances of this class, so mappings can be joined into
        /// chains, and code that walks them must expect null at any link.
        /// </summary>
        private BalanceTypePeriodMappingInfo _leftwp;
        public BalanceTypePeriodMappingInfo LeftWpRefInfo
        {
            get { return _leftwp; }
            set { _leftwp = value; }
        }
        private BalanceTypePeriodMappingInfo _rightwp;
        public BalanceTypePeriodMappingInfo RightWpRefInfo
        {
            get { return _rightwp; }
            set { _rightwp = value; }
        }
        private short _refmapintid;
        public short ReferencedMappingIntID
        {
            get { return _refmapintid; }
            set { _refmapintid = value; }
        }
        private short _seq;
        public short Sequence
        {
            get { return _seq; }
            set { _seq = value; }
        }
        private bool _isvariance;
        public bool IsVariance
        {
            get { return _isvariance; }
            set { _isvariance = value; }
        }
        private bool _varpercent;
        public bool VariancePercent
        {
            get { return _varpercent; }
            set { _varpercent = value; }
        }
        private string _pt;
        public string VariancePT
        {
            get { return _pt; }
            set { _pt = value; }
        }
        private string _dt;
        public string VarianceDT
        {
            get { return _dt; }
            set { _dt = value; }
        }
        /// <summary>
        /// This initializer of 0 runs before the constructor body, which then overwrites it with
        /// -1, so a new object reports -1 here and in VarianceColumn2.
        /// </summary>
        private short _varcol1 = 0;
        public short VarianceColumn1
        {
            get { return _varcol1; }
            set { _varcol1 = value; }
        }
        private short _varcol2 = 0;
        public short VarianceColumn2
        {
            get { return _varcol2; }
            set { _varcol2 = value; }
        }
        /// <summary>
        /// Unlike the bool flags IsVariance and VariancePercent, this flag is a CheckState, so it
        /// can also hold Indeterminate; the constructor sets it to Unchecked.
        /// </summary>
        private CheckState _varabs;
        public CheckState VarianceAbsolute
        {
            get { return _varabs; }
            set { _varabs = value; }
        }
    }  //end of class BalanceTypePeriodMappingInfo
}
