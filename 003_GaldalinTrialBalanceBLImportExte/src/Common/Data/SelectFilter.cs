using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common.Data
{
    /// <SUMMARY>
    /// Summary description for SelectFilter.
    /// </SUMMARY>
    internal class SelectFilter
	{
		private readonly System.Text.StringBuilder filter;
		private int groupCount;

		#region "Constructors"

        /// <summary>
        /// Creates a new Filter object
        /// </summary>
        public SelectFilter()
        {
            filter = new System.Text.StringBuilder();
            groupCount = 0;
        }

        /// <summary>
        /// Creates a new Filter object with an initial filter
        /// </summary>
        public SelectFilter(string filter)
        {
            this.filter = new System.Text.StringBuilder(filter);
            groupCount = 0;
        }
        #endregion

		#region "Public methods and properties"

		/// <SUMMARY>
		/// Gets / Sets the current dataview filter 
		/// </SUMMARY>
		public string Filter 
		{
			get 
			{
				// Reading the filter is refused while a BeginGroup has no matching EndGroup, so a
				// half-built expression with an open parenthesis is never returned.
				if(groupCount != 0) 
				{
					throw new InvalidOperationException("Groups begin end do not match");
				}
				return filter.ToString(); 
			}
			set 
			{
                // Clearing by length keeps the same builder; groupCount is left as it was.
                filter.Length = 0;
                filter.Append(value);
			}
		}

		/// <SUMMARY>
		/// Gets the value of the indexed column 
		/// </SUMMARY>
		public string this[string column] 
		{
			get 
			{
				string remainder = "";
				string columnValue = "";
				string filter = this.filter.ToString();
				if(filter.IndexOf(column)>-1)
				{
					// Skips the column name plus one character, the "=" written by AddFilter, so
					// the value starts at its opening quote.
					remainder = filter.Substring(filter.IndexOf(column) + column.Length +1);
					// The value ends at the next " and ", dropping the space in front of it; a
					// value whose own text holds " and " is cut short there.
					if(remainder.IndexOf(" and ") > 0)
					{
						columnValue = remainder.Substring(0,remainder.IndexOf(" and "));
						// Only the outer quotes are trimmed; doubled quotes inside the value stay
						// doubled.
						columnValue = columnValue.Trim(new char[]{'\''});
					}
					else
					{
						columnValue = remainder.Trim(new char[]{'\''});
					}
				}
				return columnValue; 
			}
		}

		/// <summary>
		/// Returns the values of the first two occurrences of the column, e.g. "Year='2019' and
		/// Year='2020'" gives {"2019", "2020"}; a missing occurrence gives an empty string.
		/// </summary>
		public string[] GetGroupValues(string column)
		{
			string remainder = "";
			string columnValue = "";
			string[] result = new string[2];
			string filter = this.filter.ToString();
			int pos = filter.IndexOf(column);
			if(pos>-1)
			{
				remainder = filter.Substring(filter.IndexOf(column) + column.Length +1);
				if(remainder.IndexOf(" and ") > 0)
				{
					columnValue = remainder.Substring(0,remainder.IndexOf(" and "));
					columnValue = columnValue.Trim(new char[]{'\''});
				}
				else
				{
					columnValue = remainder.Trim(new char[]{'\''});
				}
			}
			result[0] = columnValue;
			// Searches on from the end of the first value so the second lookup finds the next
			// occurrence of the column.
			if(pos>-1)
			{
				pos = filter.IndexOf(columnValue,pos);
				pos = pos + columnValue.Length;
				pos = filter.IndexOf(column, pos);
			}
			if(pos>-1)
			{
				remainder = filter.Substring(pos + column.Length +1);
				if(remainder.IndexOf(" and ") > 0)
				{
					columnValue = remainder.Substring(0,remainder.IndexOf(" and "));
					columnValue = columnValue.Trim(new char[]{'\''});
				}
				else
				{
					columnValue = remainder.Trim(new char[]{'\''});
				}
			}
			result[1] = columnValue;
			return result;
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue) 
		{
			// Single quotes are doubled so the value stays one quoted literal in the data view
			// expression, e.g. O'Neil becomes 'O''Neil'.
			string escapedValue = columnValue.Replace("'","''");
			if(filter.Length > 0)
			{
				filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(escapedValue);
			filter.Append("'");
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, bool isOrExpression) 
		{
			string escapedValue = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				if(isOrExpression)
					filter.Append(" or ");
				else
					filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(escapedValue);
			filter.Append("'");
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition, SFType type) 
		{
			string escapedValue = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				filter.Append(" ");
				filter.Append(this.GetFilterType(type));
				filter.Append(" ");
			}
			filter.Append(columnName);
			filter.Append(this.GetCondition(condition));
			filter.Append("'");
			filter.Append(escapedValue);
			filter.Append("'");
		}
		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition) 
		{
			string escapedValue = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append(" ");
			filter.Append(this.GetCondition(condition));
			filter.Append(" ");
			filter.Append("'");
			filter.Append(escapedValue);
			filter.Append("'");
		}
		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition, SFType type, bool end) 
		{
			// Unlike the other overloads this writes no connector before the term; it appends the
			// AND or OR after it unless end is true, so the next term can follow directly.
			string escapedValue = columnValue.Replace("'","''");
			filter.Append(columnName);
			filter.Append(this.GetCondition(condition));
			filter.Append("'");
			filter.Append(escapedValue);
			filter.Append("'");
			if(!end)
			{
				filter.Append(" ");
				filter.Append(this.GetFilterType(type));
				filter.Append(" ");
			}
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddORFilter(string columnName, string columnValue, bool endOR) 
		{
			string escapedValue = columnValue.Replace("'","''");
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(escapedValue);
			filter.Append("'");
			// The connector is written after the term, so the last term of an OR chain must pass
			// false or the expression ends with a dangling "or".
			if(endOR)
			{
				filter.Append(" or ");
			}
		}

		/// <SUMMARY>
		/// Starts a group 
		/// </SUMMARY>
		public void BeginGroup() 
		{
			// Every BeginGroup needs a matching EndGroup before Filter or ToString is read, or
			// reading throws.
			groupCount++;
			filter.Append("(");
		}

		/// <SUMMARY>
		/// Ends a group 
		/// </SUMMARY>
		public void EndGroup() 
		{
			groupCount--;
			filter.Append(")");
		}

		/// <SUMMARY>
		/// Adds a link between groups and single filters
		/// </SUMMARY>
		public void AddFilterLink(SFType type) 
		{
			filter.Append(" ");
			filter.Append(this.GetFilterType(type));
			filter.Append(" ");
		}

		/// <SUMMARY>
		/// Adds a link between groups and single filters
		/// </SUMMARY>
		public void AddSingleGroup(SFType type, string cGroup) 
		{
			filter.Append(" ");
			filter.Append(this.GetFilterType(type));
			filter.Append(" ");
			AddSingleGroup(cGroup);
		}

		/// <SUMMARY>
		/// Adds a foll Group with expression
		/// </SUMMARY>
		public void AddSingleGroup(string cGroup) 
		{
			// The group text is wrapped as given, with no quoting and no change to groupCount.
			filter.Append("(");
			filter.Append(cGroup);
			filter.Append(")");
			filter.Append(" ");
		}


		/// <SUMMARY>
		/// Remove all filters 
		/// </SUMMARY>
		public void RemoveAllFilters() 
		{
			int len = filter.Length;
			if(len > 0)
			{
				this.filter.Remove(0,len);
			}
		}
		#endregion

		#region public override string ToString()
		/// <SUMMARY>
		/// Override for ToString() 
		/// </SUMMARY>
		public override string ToString() 
		{
			// Goes through Filter, so this throws while groups are still open.
			return Filter;
		}
		#endregion

		#region "Private Methods"

		/// <SUMMARY>
		/// Gets the condition operator 
		/// </SUMMARY>
		private string GetCondition(SFConditionExpressionType condition) 
		{
			string operatorText = string.Empty;
			// An unlisted condition yields an empty operator, leaving the column and value joined
			// with nothing between them.
			switch(condition)
			{
				case SFConditionExpressionType.EQ:
					operatorText = "=";
					break;
				case SFConditionExpressionType.GT:
					operatorText = ">";
					break;
				case SFConditionExpressionType.LT:
					operatorText = "<";
					break;
				case SFConditionExpressionType.GE:
					operatorText = ">=";
					break;
				case SFConditionExpressionType.LE:
					operatorText = "<=";
					break;
				case SFConditionExpressionType.NE:
					operatorText = "<>";
					break;
			}
			return operatorText;
		}

		#region GetFilterType()
		/// <SUMMARY>
		/// Gets the filter type 
		/// </SUMMARY>
		private string GetFilterType(SFType type) 
		{
			// Any type other than OR falls back to "AND".
			string filterType = "AND";
			switch(type)
			{
				case SFType.AND:
					filterType = "AND";
					break;
				case SFType.OR:
					filterType = "OR";
					break;
			}
			return filterType;
		}
		#endregion

		#endregion

	}
}
