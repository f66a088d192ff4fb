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
				string str1 = "";
				string str2 = "";
				string filter = this.filter.ToString();
				if(filter.IndexOf(column)>-1)
				{
					// Skips the column name plus one character, the "=" written by AddFilter, so
					// the value starts at its opening quote.
					str1 = filter.Substring(filter.IndexOf(column) + column.Length +1);
					// The value ends at the next " and ", dropping the space in front of it; a
					// value whose own text holds " and " is cut short there.
					if(str1.IndexOf(" and ") > 0)
					{
						str2 = str1.Substring(0,str1.IndexOf(" and "));
						// Only the outer quotes are trimmed; doubled quotes inside the value stay
						// doubled.
						str2 = str2.Trim(new char[]{'\''});
					}
					else
					{
						str2 = str1.Trim(new char[]{'\''});
					}
				}
				return str2; 
			}
		}

		/// <summary>
		/// Returns the values of the first two occurrences of the column, e.g. "Year='2019' and
		/// Year='2020'" gives {"2019", "2020"}; a missing occurrence gives an empty string.
		/// </summary>
		public string[] GetGroupValues(string column)
		{
			string str1 = "";
			string str2 = "";
			string[] result = new string[2];
			string filter = this.filter.ToString();
			int pos = filter.IndexOf(column);
			if(pos>-1)
			{
				str1 = filter.Substring(filter.IndexOf(column) + column.Length +1);
				if(str1.IndexOf(" and ") > 0)
				{
					str2 = str1.Substring(0,str1.IndexOf(" and "));
					str2 = str2.Trim(new char[]{'\''});
				}
				else
				{
					str2 = str1.Trim(new char[]{'\''});
				}
			}
			result[0] = str2;
			// Searches on from the end of the first value so the second lookup finds the next
			// occurrence of the column.
			if(pos>-1)
			{
				pos = filter.IndexOf(str2,pos);
				pos = pos + str2.Length;
				pos = filter.IndexOf(column, pos);
			}
			if(pos>-1)
			{
				str1 = filter.Substring(pos + column.Length +1);
				if(str1.IndexOf(" and ") > 0)
				{
					str2 = str1.Substring(0,str1.IndexOf(" and "));
					str2 = str2.Trim(new char[]{'\''});
				}
				else
				{
					str2 = str1.Trim(new char[]{'\''});
				}
			}
			result[1] = str2;
			return result;
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue) 
		{
			// Single quotes are doubled so the value stays one quoted literal in the data view
			// expression, e.g. O'Neil becomes 'O''Neil'.
			string str1 = columnValue.Replace("'","''");
			if(filter.Length > 0)
			{
				filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(str1);
			filter.Append("'");
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, bool isOrExpression) 
		{
			string str1 = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				if(isOrExpression)
					filter.Append(" or ");
				else
					filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(str1);
			filter.Append("'");
		}

		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition, SFType type) 
		{
			string str1 = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				filter.Append(" ");
				filter.Append(this.GetFilterType(type));
				filter.Append(" ");
			}
			filter.Append(columnName);
			filter.Append(this.GetCondition(condition));
			filter.Append("'");
			filter.Append(str1);
			filter.Append("'");
		}
		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition) 
		{
			string str1 = columnValue.Replace("'","''");
			if(filter.Length > 0) 
			{
				filter.Append(" and ");
			}
			filter.Append(columnName);
			filter.Append(" ");
			filter.Append(this.GetCondition(condition));
			filter.Append(" ");
			filter.Append("'");
			filter.Append(str1);
			filter.Append("'");
		}
		/// <SUMMARY>
		/// Adds columnValue into a new indexed columnName 
		/// </SUMMARY>
		public void AddFilter(string columnName, string columnValue, SFConditionExpressionType condition, SFType type, bool end) 
		{
			// Unlike the other overloads this writes no connector before the term; it appends the
			// AND or OR after it unless end is true, so the next term can follow directly.
			string str1 = columnValue.Replace("'","''");
			filter.Append(columnName);
			filter.Append(this.GetCondition(condition));
			filter.Append("'");
			filter.Append(str1);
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
			string str1 = columnValue.Replace("'","''");
			filter.Append(columnName);
			filter.Append("='");
			filter.Append(str1);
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
			string str1 = string.Empty;
			// An unlisted condition yields an empty operator, leaving the column and value joined
			// with nothing between them.
			switch(condition)
			{
				case SFConditionExpressionType.EQ:
					str1 = "=";
					break;
				case SFConditionExpressionType.GT:
					str1 = ">";
					break;
				case SFConditionExpressionType.LT:
					str1 = "<";
					break;
				case SFConditionExpressionType.GE:
					str1 = ">=";
					break;
				case SFConditionExpressionType.LE:
					str1 = "<=";
					break;
				case SFConditionExpressionType.NE:
					str1 = "<>";
					break;
			}
			return str1;
		}

		#region GetFilterType()
		/// <SUMMARY>
		/// Gets the filter type 
		/// </SUMMARY>
		private string GetFilterType(SFType type) 
		{
			// Any type other than OR falls back to "AND".
			string str1 = "AND";
			switch(type)
			{
				case SFType.AND:
					str1 = "AND";
					break;
				case SFType.OR:
					str1 = "OR";
					break;
			}
			return str1;
		}
		#endregion

		#endregion

	}
}
