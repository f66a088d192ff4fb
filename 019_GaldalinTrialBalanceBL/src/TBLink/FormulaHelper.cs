/*
 * Pulls parameters out of link formulas and rewrites stored formula text. GetParameterAsInt and
 * GetParameterAsString read the text between the first "(" and the first ")", split on commas.
 * GetParameterUsingTokenizer instead indexes into Tokenize, which passes each formula through
 * three splitters in turn and then splits every piece on commas, tabs and line breaks.
 * ParseTBFundParameter splits a trial balance reference into name, fund level and fund index, and
 * UnfreezeFormulas turns "DISCLink(...)" formulas back into plain "=" formulas. All methods are
 * static and share no state.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.TBLink
{
	/// <summary>
	/// Summary description for FormulaHelper.
	/// </summary>
    public class FormulaHelper : IFormulaHelper
    {
		/// <summary>
		/// parameterNumber is 1-based: for "TBLINK(3,5)" and 2, the text "3,5" splits into
		/// ["3","5"] and 5 is returned. No "(", too few parameters or a blank parameter give 0, and
		/// non-numeric text makes Convert.ToInt32 throw.
		/// </summary>
		public static int GetParameterAsInt(string formula, int parameterNumber)
		{
			try
			{
				int openingParenIndex = formula.IndexOf("(");
				if (openingParenIndex != -1)
				{
					string[] firstParam = formula.Substring(openingParenIndex + 1, formula.IndexOf(")") - openingParenIndex - 1).Split(',');
					if (firstParam.Length >= parameterNumber && !string.IsNullOrWhiteSpace(firstParam[parameterNumber - 1]))
					{
						return Convert.ToInt32(firstParam[parameterNumber - 1]);
					}
				}
				return 0;
			}
			catch
			{
				throw;
			}
		}

        /// <summary>
        /// parameterNumber is 0-based here, unlike GetParameterAsInt: for "TBLINK(A, B)" and 1 the
        /// result is "B", trimmed. A missing parameter gives an empty string.
        /// </summary>
        public static string GetParameterAsString(string formula, int parameterNumber)
        {
            try
            {
                int openingParenIndex = formula.IndexOf("(");
                if (openingParenIndex != -1)
                {
                    string[] firstParam = formula.Substring(openingParenIndex + 1, formula.IndexOf(")") - openingParenIndex - 1).Split(',');
                    if (firstParam.Length > parameterNumber)
                    {
                        return firstParam[parameterNumber].Trim();
                    }
                }
                return string.Empty;
            }
            catch
            {
                throw;
            }
        }

        public static string GetParameterUsingTokenizer(string formula, int parameterNumber)
        {
            try
            {
                // parameterNumber is 1-based into the Tokenize list. An empty token throws at the
                // first quote check.
                string value = Tokenize(formula)[parameterNumber - 1].Trim();

                // trim quotes if they exist
                if (value[0] == '"')
                {
                    value = value.Substring(1);
                }
                if (value[value.Length - 1] == '"')
                {
                    value = value.Substring(0, value.Length - 1);
                }

                return value;
            }
            catch
            {
                throw;
            }
        }

        // Method added to be able to extract multiple parameters from NON ONLY PARENTHISIS
        // containing version V 8 formulas like 
        //    &TBMAP(TBCode) & "-,MIXED AVERAGE OF " & TBCode & " IN THE CURRENT PERIOD." &TBMAP(TBCode,"DESC")
        // and similar formulas
        public static List<string> Tokenize(string formula)
        {
			// For &TBMAP(TBCode,"DESC") this yields the tokens &TBMAP(TBCode, then "DESC" with its
			// quotes, then an empty last token. StringSplitOptions.None keeps empty entries, so
			// they still count as positions for callers indexing by parameter number.
			try
			{
				string[] filter = { ",", "\t", "\n", "\r" };
				List<string> tokens = new List<string>();

				foreach (string firstLevelToken in Tokenize_SplitOnUnquotedAmpersand(formula))
				{
					foreach (string secondLevelToken in Tokenize_SplitOnLeftParenthisesWithQuote(firstLevelToken))
					{
						foreach (string thirdLevelToken in Tokenize_SplitOnRightParenthisesWithQuote(secondLevelToken))
						{
							tokens.AddRange(thirdLevelToken.Split(filter, StringSplitOptions.None));
						}
					}
				}

				return tokens;
			}
			catch
			{
				throw;
			}
        }

        private static List<string> Tokenize_SplitOnUnquotedAmpersand(string token)
        {
			try
			{
				List<string> tokens = new List<string>();

				// The search starts at 1, so a leading "&" never splits. An "&" splits only if no
				// double quote sits on either side of it and it is not the last character. The "&"
				// itself is dropped and scanning restarts in the remainder.
				int splitter = token.IndexOf("&", 1);
				while (splitter != -1)
				{
					if (splitter > 0 && token[splitter - 1] != '\"' && token.Length > splitter + 1 && token[splitter + 1] != '\"')
					{
						tokens.Add(token.Substring(0, splitter));
						token = token.Substring(splitter + 1);
						splitter = token.IndexOf("&");
					}
					else
					{
						splitter = token.IndexOf("&", splitter + 1);
					}
				}
				tokens.Add(token);

				return tokens;
			}
			catch
			{
				throw;
			}
        }

        private static List<string> Tokenize_SplitOnLeftParenthisesWithQuote(string token)
        {
			try
			{
				List<string> tokens = new List<string>();

				int splitter = token.IndexOf("(");
				while (splitter != -1)
				{
					// Splits only before a "(" that is directly followed by a quote, dropping the
					// "(". Calls with unquoted arguments therefore stay whole.
					if (token.Length > splitter + 1 && token[splitter + 1] == '\"')
					{
						tokens.Add(token.Substring(0, splitter));
						token = token.Substring(splitter + 1);
						splitter = token.IndexOf("(");
					}
					else
					{
						splitter = token.IndexOf("(", splitter + 1);
					}
				}
				tokens.Add(token);

				return tokens;
			}
			catch
			{
				throw;
			}
        }

        private static List<string> Tokenize_SplitOnRightParenthisesWithQuote(string token)
        {
			try
			{
				List<string> tokens = new List<string>();

				int splitter = token.IndexOf(")", 1);
				while (splitter != -1)
				{
					// Splits at a ")" directly preceded by a quote and drops it. The rest becomes
					// the next piece, even if it is empty.
					if (splitter > 0 && token[splitter - 1] == '\"')
					{
						tokens.Add(token.Substring(0, splitter));
						token = token.Substring(splitter + 1);
						splitter = token.IndexOf(")");
					}
					else
					{
						splitter = token.IndexOf(")", splitter + 1);
					}
				}
				tokens.Add(token);

				return tokens;
			}
			catch
			{
				throw;
			}
        }

		public static void ParseTBFundParameter(string firstParam, out string trialbalanceName, out string fundLevel, out string fundIndex)
		{
			try
			{
				// Markers are tried in the order .FT[, .FS[, .FD[, and the first one found wins.
				// "TB1.FS[3]" gives name "TB1", level "FS" and index "3"; the index length assumes
				// "]" is the last character. Without a marker, the whole text is the name and the
				// other outputs are empty.
				int fundIndexPointIndex = firstParam.IndexOf(".FT[");
				if (fundIndexPointIndex == -1)
				{
					fundIndexPointIndex = firstParam.IndexOf(".FS[");
				}
				if (fundIndexPointIndex == -1)
				{
					fundIndexPointIndex = firstParam.IndexOf(".FD[");
				}
				if (fundIndexPointIndex != -1)
				{
					trialbalanceName = firstParam.Substring(0, fundIndexPointIndex);
					fundLevel = firstParam.Substring(fundIndexPointIndex + 1, 2);
					fundIndex = firstParam.Substring(fundIndexPointIndex + 4, firstParam.Length - (fundIndexPointIndex + 5));
				}
				else
				{
					trialbalanceName = firstParam;
					fundLevel = string.Empty;
					fundIndex = string.Empty;
				}
			}
			catch
			{
				throw;
			}
		}

        public static string UnfreezeFormulas(string formulas)
        {
			try
			{
				formulas = formulas.Replace("DTBLINK(", "TBLINK(");
				// The sequence "&" with its quotes is parked as ":&:" while every other double
				// quote is stripped, then restored. "·" becomes a quote only afterwards, so those
				// quotes survive.
				formulas = formulas.Replace("\"&\"", ":&:");
				formulas = formulas.Replace("\"", "");
				formulas = formulas.Replace(":&:", "\"&\"");
				formulas = formulas.Replace("·", "\"");

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// A piece between "=" signs is kept only when "DISCLink(" appears after its first
				// character. Its contents lose their last character, taken to be the closing ")".
				// For example, "@DISCLink(TBLINK(A,1))" becomes "=TBLINK(A,1)".
				List<string> formulaList = new List<string>(formulas.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries));
				foreach (string formula in formulaList)
				{
					int disclinkIndex = formula.IndexOf("DISCLink(");
					if (disclinkIndex > 0)
					{
						sb.Append("=" + formula.Substring(disclinkIndex + 9, formula.Length - disclinkIndex - 10));
					}
				}

				return sb.ToString();

			}
			catch
			{
				throw;
			}
        }

		#region IFormulaHelper Members
		/// <summary>
		/// Forwards to the static method, so callers holding IFormulaHelper get the same 1-based
		/// parsing.
		/// </summary>
		int IFormulaHelper.GetParameterAsInt(string formula, int parameterNumber)
		{
			return GetParameterAsInt(formula, parameterNumber);
		}
		#endregion

    }
}
