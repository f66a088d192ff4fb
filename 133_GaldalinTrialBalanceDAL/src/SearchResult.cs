/*
 * Holds one flat search-result record and a string-keyed collection of such records.
 * TBSearchResult is a plain property bag: each property reads and writes its own private field
 * with no checks or side effects, and the constructor seeds every string property with an empty
 * string. TBSearchResultDictionary passes its constructor arguments straight to Dictionary<string,
 * TBSearchResult>. Key matching therefore follows the comparer given, which is ordinal and
 * case-sensitive by default. Add with an existing key throws, while the indexer overwrites. The
 * dictionary also carries one extra int alongside its entries.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.DAL
{
    /// <summary>
    /// Search Result
    /// </summary>
    public partial class TBSearchResult
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TBSearchResult()
        {
            // Only the string-backed properties are seeded here. The int, double and bool fields
            // keep their language defaults (0, 0.0, false), so a fresh instance reads as UID 0,
            // Balance 0.0 and EOF false. Starting strings as empty lets readers use members such
            // as Length on Name without a null check, until a caller assigns null, which the
            // setters store unchanged.
            Name = string.Empty;
            Abbrev = string.Empty;
            Formula = string.Empty;
            Note = string.Empty;
            Account = string.Empty;
            Description = string.Empty;
            // RootID1 and RootID2 are two independent string slots; nothing here links them to
            // each other or checks either against Account.
            RootID1 = string.Empty;
            RootID2 = string.Empty;
            // FundIndex and FundDescription start empty while FundIntID starts at 0, so a result
            // with no fund data assigned reads as fund 0 with blank text.
            FundIndex = string.Empty;
            FundDescription = string.Empty;
        }

        /// <summary>
        /// Backing field for UID; it stays zero until set, and no property in this class validates
        /// range, sign or uniqueness.
        /// </summary>
        private int _uid;

        /// <summary>
        /// UID
        /// </summary>
        public int UID
        {
            get
            {
                return _uid;
            }
            set
            {

                _uid = value;
            }
        }

        private string _name;

        /// <summary>
        /// Object name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {

                _name = value;
            }
        }

        private string _abbrev;

        /// <summary>
        /// Object abbrev
        /// </summary>
        public string Abbrev
        {
            get
            {
                return _abbrev;
            }
            set
            {

                _abbrev = value;
            }
        }

        /// <summary>
        /// Type is a plain int; this class defines no named values for it, so any integer is stored
        /// as given.
        /// </summary>
        private int _type;

        /// <summary>
        /// Type
        /// </summary>
        public int Type
        {
            get
            {
                return _type;
            }
            set
            {

                _type = value;
            }
        }

        /// <summary>
        /// CurrentColID and ColumnID are separate fields; setting one never changes the other.
        /// </summary>
        private int _currentColID;

        /// <summary>
        /// CurrentColID
        /// </summary>
        public int CurrentColID
        {
            get
            {
                return _currentColID;
            }
            set
            {

                _currentColID = value;
            }
        }

        /// <summary>
        /// Formula is held as text only; nothing in this class parses or evaluates it.
        /// </summary>
        private string _formula;

        /// <summary>
        /// Formula
        /// </summary>
        public string Formula
        {
            get
            {
                return _formula;
            }
            set
            {

                _formula = value;
            }
        }

        /// <summary>
        /// Sequence is stored as given; this class does not sort or renumber results by it.
        /// </summary>
        private int _sequence;

        /// <summary>
        /// Sequence
        /// </summary>
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {

                _sequence = value;
            }
        }

        /// <summary>
        /// EOF is a stored flag only; no property here derives it from the other fields, so it
        /// stays false unless a caller assigns true.
        /// </summary>
        private bool _EOF;

        /// <summary>
        /// EOF
        /// </summary>
        public bool EOF
        {
            get
            {
                return _EOF;
            }
            set
            {

                _EOF = value;
            }
        }

        /// <summary>
        /// ViewID defaults to 0 like the other int fields, since the constructor does not set it.
        /// </summary>
        private int _viewID;

        /// <summary>
        /// ViewID
        /// </summary>
        public int ViewID
        {
            get
            {
                return _viewID;
            }
            set
            {
                _viewID = value;
            }
        }

        private int _columnID;

        /// <summary>
        /// ColumnID
        /// </summary>
        public int ColumnID
        {
            get
            {
                return _columnID;
            }
            set
            {
                _columnID = value;
            }
        }

        private string _note;

        /// <summary>
        /// Note
        /// </summary>
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }
        }

        private string _account;

        /// <summary>
        /// Account
        /// </summary>
        public string Account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }

        private string _description;

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        private string _rootID1;

        /// <summary>
        /// RootID 1
        /// </summary>
        public string RootID1
        {
            get
            {
                return _rootID1;
            }
            set
            {
                _rootID1 = value;
            }
        }

        private string _rootID2;

        /// <summary>
        /// Root ID 2
        /// </summary>
        public string RootID2
        {
            get
            {
                return _rootID2;
            }
            set
            {
                _rootID2 = value;
            }
        }

        /// <summary>
        /// Balance keeps the double exactly as assigned, with no rounding or sign check, and
        /// defaults to 0.0.
        /// </summary>
        private double _balance;

        /// <summary>
        /// Balance
        /// </summary>
        public double Balance
        {
            get
            {
                return _balance;
            }
            set
            {
                _balance = value;
            }
        }

        private int _fundIntID;

        /// <summary>
        /// Fund ID
        /// </summary>
        public int FundIntID
        {
            get
            {
                return _fundIntID;
            }
            set
            {
                _fundIntID = value;
            }
        }

        private string _fundIndex;

        /// <summary>
        /// Fund Index
        /// </summary>
        public string FundIndex
        {
            get
            {
                return _fundIndex;
            }
            set
            {
                _fundIndex = value;
            }
        }

        private string _fundDescription;

        /// <summary>
        /// Fund Description
        /// </summary>
        public string FundDescription
        {
            get
            {
                return _fundDescription;
            }
            set
            {
                _fundDescription = value;
            }
        }
    }

    ///<summary>
    ///SearchResultDictionary
    /// </summary> 
    public class TBSearchResultDictionary : Dictionary<string, TBSearchResult>
    {
        /// <summary>
        /// Constuctor
        /// </summary>
        public TBSearchResultDictionary()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="comparer">Equality Comparer</param>
        public TBSearchResultDictionary(IEqualityComparer<string> comparer)
            : base(comparer)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="capacity">Capacity</param>
        public TBSearchResultDictionary(Int32 capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="capacity">Capacity</param>
        /// <param name="comparer">Equality Comparer</param>
        public TBSearchResultDictionary(Int32 capacity, IEqualityComparer<string> comparer)
            : base(capacity, comparer)
        {
        }

        /// <summary>
        /// This value is independent of the dictionary's keys and values. Clearing or filling the
        /// dictionary leaves it unchanged, and it is 0 after any of the four constructors.
        /// </summary>
        private int _trailBalanceIntID;

        /// <summary>
        /// TrialBalanceIntID
        /// </summary>
        public int TrailBalanceIntID
        {
            get
            {
                return _trailBalanceIntID;
            }
            // The setter stores any int, including 0 or negative values, without checks.
            set
            {
                _trailBalanceIntID = value;
            }
        }
    }
}
