/*
 * Two plain data holders: one carries a tax record's codes, description and numeric attributes,
 * and the other carries an option code with five independent yes/no flags. Neither class has
 * behaviour beyond storing and returning values. Callers run the empty constructors and then fill
 * the instances through setters. The two relate only through matching OptionCodeId strings, and
 * nothing in either class looks that match up or enforces it.
 */
namespace Galdalin.TrialBalance.BL.Tax
{
    using System;
    
    public class MELRILIXTaxDataModel
    {
	    /// <summary>
	    /// This field is not nullable, so a new instance reports 0 here until set, and that cannot
	    /// be told apart from a 0 a caller assigned on purpose.
	    /// </summary>
	    private int clientTypeUid;
	    
	    private string aoCode;
	    
	    private string taxCode;
	    
	    private string quiklinkTaxCode;
	    
	    /// <summary>
	    /// Nullable value fields such as this one start as null, so a caller can tell "never set"
	    /// from an explicit 0 or false. Readers must check HasValue first, because reading .Value
	    /// on null throws InvalidOperationException.
	    /// </summary>
	    private System.Nullable<int> propertyNumber;
	    
	    private string description;
	    
	    private string type;
	    
	    private System.Nullable<bool> detail;
	    
	    /// <summary>
	    /// Any short value is accepted, including negatives, because no check limits it to a
	    /// particular set of codes.
	    /// </summary>
	    private System.Nullable<short> balanceOrIncome;
	    
	    private System.Nullable<short> recordFormat;
	    
	    private System.Nullable<int> accountClassId;
	    
	    private string groupType;
	    
	    private System.Nullable<int> m3OptionDefault;
	    
	    private System.Nullable<int> sequence;
	    
	    /// <summary>
	    /// Nothing here resolves this string to an OptionCodeDataModel, so a null, empty or
	    /// unmatched value is stored without complaint and any mismatch only shows up wherever a
	    /// caller does the lookup.
	    /// </summary>
	    private string optionCodeId;
	    
        /// <summary>
        /// Like every property in this file, the getter returns the backing field as is, and the
        /// setter stores value with no validation, trimming or change notification.
        /// </summary>
        public int ClientTypeUid
        {
		    get
            {
		        return this.clientTypeUid;
            }

		    set
            {
		        this.clientTypeUid = value;
            }
	    }
	    
        public string AOCode
        {
		    get
            {
		        return this.aoCode;
            }

		    set
            {
		        this.aoCode = value;
            }
	    }
	    
        public string TaxCode
        {
		    get
            {
		        return this.taxCode;
            }

		    set
            {
		        this.taxCode = value;
            }
	    }
	    
        public string QuiklinkTaxCode
        {
		    get
            {
		        return this.quiklinkTaxCode;
            }

		    set
            {
		        this.quiklinkTaxCode = value;
            }
	    }
	    
        public System.Nullable<int> PropertyNumber
        {
		    get
            {
		        return this.propertyNumber;
            }

		    set
            {
		        this.propertyNumber = value;
            }
	    }
	    
        public string Description
        {
		    get
            {
		        return this.description;
            }

		    set
            {
		        this.description = value;
            }
	    }
	    
        public string Type
        {
		    get
            {
		        return this.type;
            }

		    set
            {
		        this.type = value;
            }
	    }
	    
        public System.Nullable<bool> Detail
        {
		    get
            {
		        return this.detail;
            }

		    set
            {
		        this.detail = value;
            }
	    }
	    
        public System.Nullable<short> BalanceOrIncome
        {
		    get
            {
		        return this.balanceOrIncome;
            }

		    set
            {
		        this.balanceOrIncome = value;
            }
	    }
	    
        public System.Nullable<short> RecordFormat
        {
		    get
            {
		        return this.recordFormat;
            }

		    set
            {
		        this.recordFormat = value;
            }
	    }
	    
        public System.Nullable<int> AccountClassId
        {
		    get
            {
		        return this.accountClassId;
            }

		    set
            {
		        this.accountClassId = value;
            }
	    }
	    
        public string GroupType
        {
		    get
            {
		        return this.groupType;
            }

		    set
            {
		        this.groupType = value;
            }
	    }
	    
        public System.Nullable<int> M3OptionDefault
        {
		    get
            {
		        return this.m3OptionDefault;
            }

		    set
            {
		        this.m3OptionDefault = value;
            }
	    }
	    
        public System.Nullable<int> Sequence
        {
		    get
            {
		        return this.sequence;
            }

		    set
            {
		        this.sequence = value;
            }
	    }
	    
        public string OptionCodeId
        {
		    get
            {
		        return this.optionCodeId;
            }

		    set
            {
		        this.optionCodeId = value;
            }
	    }

        /// <summary>
        /// Sets nothing, so every string and nullable field starts as null and ClientTypeUid starts
        /// at 0.
        /// </summary>
        public MELRILIXTaxDataModel()
        {
        }
    }
    
    public class OptionCodeDataModel
    {
	    /// <summary>
	    /// Instances do not override Equals or GetHashCode, so two objects holding the same
	    /// OptionCodeId still compare unequal. Lookups need to key on this string rather than on
	    /// the instance.
	    /// </summary>
	    private string optionCodeId;
	    
	    private string optionCode;
	    
	    private string optionCodeDescription;
	    
	    /// <summary>
	    /// These five flags are separate booleans that each default to false. The class does not
	    /// require exactly one of them, or any, to be true, so a fresh instance has all five false
	    /// and combinations such as CCorp and Individual both true are stored as given.
	    /// </summary>
	    private bool cCorp;
	    
	    private bool sCorp;
	    
	    private bool partnership;
	    
	    private bool exempt;
	    
	    private bool individual;

        /// <summary>
        /// Key shared with MELRILIXTaxDataModel.OptionCodeId; stored as given, with no trimming or case
        /// folding.
        /// </summary>
        public string OptionCodeId
        {
		    get
            {
		        return this.optionCodeId;
            }

		    set
            {
		        this.optionCodeId = value;
            }
	    }
	    
        public string OptionCode
        {
		    get
            {
		        return this.optionCode;
            }

		    set
            {
		        this.optionCode = value;
            }
	    }
	    
        public string OptionCodeDescription
        {
		    get
            {
		        return this.optionCodeDescription;
            }

		    set
            {
		        this.optionCodeDescription = value;
            }
	    }
	    
        public bool CCorp
        {
		    get
            {
		        return this.cCorp;
            }

		    set
            {
		        this.cCorp = value;
            }
	    }
	    
        public bool SCorp
        {
		    get
            {
		        return this.sCorp;
            }

		    set
            {
		        this.sCorp = value;
            }
	    }
	    
        public bool Partnership
        {
		    get
            {
		        return this.partnership;
            }

		    set
            {
		        this.partnership = value;
            }
	    }
	    
        public bool Exempt
        {
		    get
            {
		        return this.exempt;
            }

		    set
            {
		        this.exempt = value;
            }
	    }
	    
        public bool Individual
        {
		    get
            {
		        return this.individual;
            }

		    set
            {
		        this.individual = value;
            }
	    }

        /// <summary>
        /// Sets nothing, so OptionCodeId, OptionCode and OptionCodeDescription start as null until
        /// a caller assigns them.
        /// </summary>
        public OptionCodeDataModel()
        {
        }
    }
}
