using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Galdalin.TrialBalance.DataAccess.Interfaces;

namespace Galdalin.TrialBalance.BL {

    public class InvalidCharacters : IInvalidCharacters
    {
        // Characters that are invalid for account numbers.
        private const char Apostrophe = '\'';
        private const string DoubleQuote = "\"";
        private const string BackSlash = "\\";
        private const string Underscore = "_";

        // Characters that invalid or reserved by fensaTia:
        private const string InvalidAccountNumberCharacters = @"':*?,|()""";
        private const string InvalidAccountDescriptionCharacters = @"*?";
        private const string InvalidColumnCharacters = @"':,|[]()""";
        private const string InvalidFilenameCharacters = @":/*?<>|""\";
        private const string InvalidGroupIndexCharacters = @"':,|()""";
        private const string InvalidSheetNameCharacters = @":*?/[]\";
        private const string InvalidTrialBalanceNameCharacters = @"':,|()""";

        // Reserved characters in TB SSRS Reports that cause problems with ePac Financials exe based on testing
        //Excel: : * ? / [ ] \ - not allowed at all 
        //Financials: < > : , ' and | break.  No test been done for "[ ]( ) but possible - " use for Inches formatting causes error in SSRS reports since we concat the value into template expression.
        private const string FensaTiaReservedCharacters = @"':*?,/<>|[]()""\";

        /// <summary>
        /// Determine if the input string contains any of the characters
        /// specified in searchCharacters.
        /// </summary>
        /// <param name="searchCharacters">The list of individual characters to search for</param>
        /// <param name="input">The inputs string to search.</param>
        /// <returns>The 1 based index of the first match of any character in the input,
        /// or zero if no match was found.</returns>
        public static int IndexAny(string searchCharacters, string input )
        {
            //Parameter Validations
            if (string.IsNullOrWhiteSpace(searchCharacters))
            {
                // Whitespace-only search sets are rejected as well as empty ones, so a set made
                // only of spaces cannot be used.
                throw new ArgumentOutOfRangeException("searchCharacters");
            }

            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Search characters are tried in the order of the set, not in input order, so the
            // index returned is for the first listed character found. For "a(b'" with "':" it
            // returns 4, even though "(" at 2 comes earlier.
            foreach (char iChar in searchCharacters)
            {
                int iCharIndex = input.IndexOf(iChar);
                if (iCharIndex >= 0)
                {
                    // Shift to 1 based so that zero can mean no match.
                    return iCharIndex + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Determines if the searchCharacters contain any of the individual characters in the input.
        /// </summary>
        /// <param name="searchCharacters">The characters to search for</param>
        /// <param name="input">The input string to search in.</param>
        /// <returns>True if any character in the input is found</returns>
        public static bool ContainsAny(string searchCharacters, string input)
        {
            // Any positive 1 based index counts as a match.
            return (IndexAny(searchCharacters, input)> 0);
        }

        /// <summary>
        /// Every occurrence of every listed character is replaced. With an empty replacement the
        /// characters are removed, which shortens the string. Null input gives an empty result
        /// instead of an error.
        /// </summary>
        public static string ReplaceChars(string searchCharacters, string input, string replacement)
        {
            var output = new System.Text.StringBuilder(input);
            foreach (var iChar in searchCharacters)
            {
                output.Replace(iChar.ToString(), replacement);
            }
            return output.ToString();
        }

        /// <summary>
        /// Verify that no Invalid characters are found in the column string.  See
        /// the document: New Feature Audit Trial Balance Phase 1 Requirements.Doc
        /// for the list of invalid characters.
        ///
        /// Invalid Characters :[]()':,|"     
        /// </summary>
        /// <param name="column">The value to check for invalid characters</param>
        /// <returns>Zero if no characters were found, otherwise the 1 based
        /// character index that is invalid.</returns>
        public static int IsInvalidColumn(string column)
        {
            return IndexAny(InvalidColumnCharacters, column);
        }
        /// <summary>
        /// Verify that no Invalid characters are found in the sheetName string.  Per
        /// MS Excel the invalid characters are :*?/\][
        /// </summary>
        /// <param name="sheetName">The value to check for invalid characters</param>
        /// <returns>Zero if no characters were found, otherwise the 1 based
        /// character index that is invalid.</returns>
        public static int IsInvalidSheetName(string sheetName)
        {
            return IndexAny(InvalidSheetNameCharacters, sheetName);
        }

        /// <summary>
        /// Ensures that no invalid path characters from the fileName.  Illegal path characters are: / : * ? " < > | \
        /// </summary>
        /// <param name="sIn">The path to check for invalid charaters.</param>
        /// <returns>Zero if no characters were found, otherwise the 1 based
        /// character index that is invalid.</returns>
        public static int IsInvalidFileName(string sIn)
        {
            return IndexAny(InvalidFilenameCharacters, sIn);
        }


        /// <summary>
        /// Only this check rejects null or blank names; the IsInvalid... methods throw on null.
        /// </summary>
        public static bool IsValidSheetName(string sheetName)
        {
            if (string.IsNullOrWhiteSpace(sheetName))
            {
                return false;
            }

            //The name cannot have more than 31 characters
            if (sheetName.Length > 31)
            {
                return false;
            }

            //Cannot begin with single quote
            if (sheetName.First() == Apostrophe)
            {
                return false;
            }

            //Cannot end with single quote
            if (sheetName.Last() == Apostrophe)
            {
                return false;
            }

            //CAnnot contain :\/?*[] characters
            if (IsInvalidSheetName(sheetName) > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ensures that no invalid characters are found in the TB name.  Invalid TB name characters are ()':,|"
        /// </summary>
        /// <param name="name">The string to check for invalid characters.</param>
        /// <returns>Zero if no characters were found, otherwise the 1 based
        /// character index that is invalid.</returns>
        public static int IsInvalidTBName(string name)
        {
            return IndexAny(InvalidTrialBalanceNameCharacters, name);
        }

        #region Group Index with double quotes

        /// <summary>
        /// Ensures that no invalid characters are found in the group index.
        /// </summary>
        /// <param name="groupIndex">The string to check for invalid characters.</param>
        /// <returns>Zero if no characters were found, otherwise the 1 based
        /// character index that is invalid.</returns>
        public static int IsInvalidGroupIndex(string groupIndex)
        {
            return IndexAny(InvalidGroupIndexCharacters, groupIndex);
        }

        #endregion

        /// <summary>
        /// Tests that the account number does not contain one of the invalid
        /// account number characters.
        /// </summary>
        /// <param name="accountNumber">the account number to test.</param>
        /// <returns>Zero if no invalid characters found, otherwise a 1 based index of the first
        /// found invalid character.</returns>
        public static int IsInvalidAccountNumber(string accountNumber)
        {
            return IndexAny(InvalidAccountNumberCharacters, accountNumber);
        }

        /// <summary>
        /// Tests that the account description does not contain one of the invalid
        /// account description characters.
        /// </summary>
        /// <param name="description">the account description to test.</param>
        /// <returns>Zero if no invalid characters found, otherwise a 1 based index of the first
        /// found invalid character.</returns>
        public static int IsInvalidAccountDescription(string description)
        {
            return IndexAny(InvalidAccountDescriptionCharacters, description );
        }

        public static string UnderScoreInvalidAccDesc(string sAccDesc)
        {
            // Each invalid character becomes one underscore, so the length is unchanged: "A*B?"
            // becomes "A_B_".
            return InvalidCharacters.ReplaceChars(InvalidAccountDescriptionCharacters, sAccDesc, Underscore);
        }

        public static string UnderScoreInvalidAccNum(string sAccNum) {
            return InvalidCharacters.ReplaceChars(InvalidAccountNumberCharacters, sAccNum, Underscore);
        }

        public static string UnderScoreInvalidGroupCode(string code)
        {
            return InvalidCharacters.ReplaceChars(InvalidGroupIndexCharacters, code, Underscore);
        }

        /// <summary>
        /// Used to Determine if any fensaTia Executable reserved characters are included in a string.
        /// </summary>
        /// <param name="input">Input String that is checked for invalid characters</param>
        /// <returns>Zero if no invalid characters found, otherwise a 1 based index of the first
        /// found invalid character.</returns>
        public static int IsePaceExeReserveChars(string input)
        {
            return IndexAny(FensaTiaReservedCharacters, input);
        }

        /// <summary>
        /// Used to remove fensaTia reserved characters
        /// </summary>
        /// <param name="input">input string to replace for reserved characters</param>
        /// <returns>input string with out the fensaTia characters.</returns>
        public static string RemoveInvalidChar(string input)
        {
            // Reserved characters are deleted instead of replaced, so the result can be shorter or
            // empty: "(a)" becomes "a".
            return InvalidCharacters.ReplaceChars(FensaTiaReservedCharacters, input, string.Empty);
        }


        #region IInvalidCharacters methods.
        /// <summary>
        /// Explicit interface members forward to the static checks so that the interface and static
        /// callers use the same character sets.
        /// </summary>
        int IInvalidCharacters.IsInvalidColumn(string sCol)
        {
            return IsInvalidColumn(sCol);
        }

        int IInvalidCharacters.IsInvalidSheetName(string sheetName)
        {
            return IsInvalidSheetName(sheetName);
        }


        #endregion

        public enum TBField
        {
            AccountNumber,
            AccountDescription,
            BalanceTypeName,
            BalanceTypeAbbreviation,
            AccountGroupIndex,

            FundTypeIndex,
            FundSubTypeIndex,
            FundIndex,

            FundTypeDescription,
            FundSubTypeDescription,
            FundDescription,
            // Aliases by which 129's fund import checks name the fund fields.
            TrialBalanceFundIndex = FundIndex,
            TrialBalanceFundDescription = FundDescription,
            TrialBalanceFundTypeIndex = FundTypeIndex,
            TrialBalanceFundTypeDescriptionAlt = FundTypeDescription,
            TrialBalanceFundSubTypeIndex = FundSubTypeIndex,
            TrialBalanceFundSubTypeDescription = FundSubTypeDescription,
            // Aliases by which 129's fund grids name the fund index (its display id), the subtype and the type descriptions.
            FundDisplayID = FundIndex,
            FundSubtypeDescription = FundSubTypeDescription,
            Description = FundTypeDescription
        }

        // Configurable character set for account Number and description
        private static Dictionary<TBField, string> _allInvalidCharacters;
        /// <summary>
        /// Built lazily on first access with no locking, so two threads touching it first at once
        /// could both build it, or one could add a duplicate key and throw.
        /// </summary>
        public static Dictionary<TBField, string> AllInvalidCharacters
        {
            get
            {
                // Fund entries are added in a different order from the enum; callers look entries
                // up by key, so the order does not matter.
                if (_allInvalidCharacters == null)
                {
                    _allInvalidCharacters = new Dictionary<TBField, string>();
                    _allInvalidCharacters.Add(TBField.AccountNumber, GetCharacterSet(TBField.AccountNumber));
                    _allInvalidCharacters.Add(TBField.AccountDescription, GetCharacterSet(TBField.AccountDescription));
                    _allInvalidCharacters.Add(TBField.BalanceTypeName, GetCharacterSet(TBField.BalanceTypeName));
                    _allInvalidCharacters.Add(TBField.BalanceTypeAbbreviation, GetCharacterSet(TBField.BalanceTypeAbbreviation));
                    _allInvalidCharacters.Add(TBField.AccountGroupIndex, GetCharacterSet(TBField.AccountGroupIndex));

                    _allInvalidCharacters.Add(TBField.FundDescription, GetCharacterSet(TBField.FundDescription));
                    _allInvalidCharacters.Add(TBField.FundIndex, GetCharacterSet(TBField.FundIndex));

                    _allInvalidCharacters.Add(TBField.FundSubTypeDescription, GetCharacterSet(TBField.FundSubTypeDescription));
                    _allInvalidCharacters.Add(TBField.FundSubTypeIndex, GetCharacterSet(TBField.FundSubTypeIndex));

                    _allInvalidCharacters.Add(TBField.FundTypeDescription, GetCharacterSet(TBField.FundTypeDescription));
                    _allInvalidCharacters.Add(TBField.FundTypeIndex, GetCharacterSet(TBField.FundTypeIndex));
                }
                return _allInvalidCharacters;
            }
        }

        //Invalid character sets are defined here
        private static string GetCharacterSet(TBField charSetNum)
        {
            switch (charSetNum)
            {
                case TBField.AccountNumber:
                    // These strings are regular expression character classes for
                    // IsContainInvalidCharacters, not plain lists like the constants above. The
                    // brackets are regex syntax and not characters being searched for.
                    return @"['|:"",()*?]";

                case TBField.AccountDescription:
                    return @"[*?]";

                case TBField.BalanceTypeName:
                    return @"['|:"",()[]";

                case TBField.BalanceTypeAbbreviation:
                    return @"['|:"",()[]";

                case TBField.AccountGroupIndex:
                    // Like the others, this is a character class, so any single listed character
                    // matches.
                    return @"['|:"",()]";

                case TBField.FundTypeIndex:
                case TBField.FundSubTypeIndex:
                case TBField.FundIndex:
                    return @"['|:"",()*?]";

                case TBField.FundTypeDescription:
                case TBField.FundSubTypeDescription:
                case TBField.FundDescription:
                    return @"[*?]";

                default:
                    // An empty pattern matches every string, so an unmapped field would always
                    // test as invalid.
                    return "";
            }
        }

        /// <summary>
        /// This method returs true if the strToFind is having invalid character.
        /// for eg: the below code returns true. 
        ///     strToFind = Check ' Group Code
        ///     strInvalidCharactersRegex = @"[']"
        /// </summary>
        /// <param name="strToFind">String to find</param>
        /// <param name="strInvalidCharactersRegex">Regex of the invalid characters</param>
        /// <returns>True if the regex matches the string.</returns>
        public static bool IsContainInvalidCharacters(string strToFind, string strInvalidCharactersRegex)
        {
            // The second argument is used as a regex pattern. Characters such as "[" or "*" must
            // be escaped or sit inside a character class to be treated literally.
            return Regex.IsMatch(strToFind, strInvalidCharactersRegex);
        }
    }
}
