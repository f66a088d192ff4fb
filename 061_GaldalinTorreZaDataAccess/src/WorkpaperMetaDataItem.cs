/*
 * Static helpers that pair a named custom property with a local variable. Each method first
 * compares the property name with the requested name, ignoring case. The return value says only
 * whether the name matched, which lets a caller try one property against many names in turn. The
 * Populate overloads copy the value into the ref variable. The Save overloads write a new value
 * and set IsDirty only when the stored text differs.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for WorkpaperMetaDataItem.
	/// </summary>
	internal static class WorkpaperMetaDataItem
	{
		public static bool PopulateIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, ref string strVariableByRef)
		{    
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// Convert.ToString gives an empty string when PropertyValue is null.
				strVariableByRef = Convert.ToString(customPropValue.PropertyValue);
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool PopulateIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, ref int nVariableByRef)
		{    
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// A null PropertyValue converts to 0, and non-numeric text throws a
				// FormatException.
				nVariableByRef = Convert.ToInt32(customPropValue.PropertyValue);
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool PopulateIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, ref bool bVariableByRef)
		{    
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// Only the text "true", in any letter case, gives true. A value such as "1" or
				// "yes" gives false, and a null value throws.
				bVariableByRef = (String.Compare(customPropValue.PropertyValue.ToString(),"true",true) == 0 ? true : false);
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool PopulateIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, ref Guid guidVariableByRef)
		{    
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				try
				{
					// Text that is not a GUID yields Guid.Empty, but the match is still reported
					// as true.
					guidVariableByRef = new Guid(customPropValue.PropertyValue.ToString());
				}
				catch
				{
					guidVariableByRef = Guid.Empty;
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool SaveIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, string strCDPValue, string strSkipThisValue)
		{
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// When the new value equals the skip value, the property is left alone, though the
				// name still counts as matched.
				if(strCDPValue != strSkipThisValue)
				{
					if(customPropValue.PropertyValue == null || String.Compare(customPropValue.PropertyValue.ToString(), strCDPValue) != 0)
					{
						customPropValue.PropertyValue = strCDPValue;
						customPropValue.IsDirty = true;
					}
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool SaveIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, int nCDPValue)
		{
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				if(customPropValue.PropertyValue == null || String.Compare(customPropValue.PropertyValue.ToString(), nCDPValue.ToString()) != 0)
				{
					customPropValue.PropertyValue = nCDPValue;
					customPropValue.IsDirty = true;
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool SaveIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, bool bCDPValue)
		{
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// bool.ToString gives "True"/"False", and the comparison is case-sensitive. A
				// stored "true" string therefore counts as a change and is replaced by the bool
				// with IsDirty set.
				if(customPropValue.PropertyValue == null || String.Compare(customPropValue.PropertyValue.ToString(), bCDPValue.ToString()) != 0)
				{
					customPropValue.PropertyValue = bCDPValue;
					customPropValue.IsDirty = true;
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool SaveIfNameMatches(CustomPropertyValue customPropValue, string strCDPName, Guid guidCDPValue)
		{
			if(String.Compare(customPropValue.PropertyName, strCDPName, true) == 0)
			{
				// The "B" format wraps the GUID in braces. The value is stored as that text, so
				// later comparisons line up.
				if(customPropValue.PropertyValue == null || String.Compare(customPropValue.PropertyValue.ToString(), guidCDPValue.ToString("B")) != 0)
				{
					customPropValue.PropertyValue = guidCDPValue.ToString("B");
					customPropValue.IsDirty = true;
				}
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
