using Microsoft.Office.Core;
using System;
using System.Linq;
using Tracer = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.CommonLibrary.Office
{
	/// <summary>
	/// Extension Functions that provide convenience operations on <see cref="Microsoft.Office.Core.DocumentProperty"/> objects.
	/// </summary>
	public static class ExtensionFunctions_Core_DocumentProperty
	{
		/// <summary>
		/// Attempts to delete the property. Swallows any exceptions otherwise.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="blacklist">List of custom document properties that will be ignored from removing.</param>
		public static void DeleteSafely(this Microsoft.Office.Core.DocumentProperty property, string[] blacklist = null)
		{
			try
			{
				// The blacklist check uses Contains, which compares names exactly and with case.
				// Any failure in Delete is swallowed, so callers cannot tell a deleted property
				// from a kept one.
				if (property != null && (blacklist == null || !blacklist.Contains(property.Name)))
				{
					property.Delete();
				}
			}
			catch (Exception)
			{
				//Do Nothing
			}
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static bool GetValueSafely(this Microsoft.Office.Core.DocumentProperty property, out object value)
		{
			value = null;
			try
			{
				try
				{
					value = property.Value;
					return true;
				}
				finally
				{
					// The finally block traces the name and value on both success and failure. For
					// a null property, the ?. operator lets this trace run before the outer catch
					// returns false.
					Tracer.WriteFunctionCall(5, property?.Name, value != null ? value.ToString() : string.Empty);
				}
			}
			catch (Exception)
			{
			}
			// This is reached only when reading Value threw, and value stays null in that case.
			return false;
		}

		/// <summary>
		/// Gets the value as a bool, or false if a value cannot be retrieved.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns></returns>
		public static bool GetValueAsBool(this Microsoft.Office.Core.DocumentProperty property)
		{
			try
			{
				// Convert.ToBoolean accepts only "True" or "False", ignoring case. A value like
				// "1" or an empty string throws, and the method returns false.
				return Convert.ToBoolean(GetValueAsString(property));
			}
			catch (Exception)
			{
				//Do Nothing, return false
			}

			return false;
		}

		/// <summary>
		/// Gets the value as a string. If the value cannot be retrieved, returns an empty string.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns></returns>
		public static string GetValueAsString(this Microsoft.Office.Core.DocumentProperty property)
		{
			try
			{
				if (!GetValueSafely(property, out object value)) return string.Empty;

				// GetValueSafely can return true with a null value. The resulting
				// NullReferenceException is caught, so an empty string comes back.
				return value.ToString();
			}
			catch (Exception)
			{
				//Do Nothing, return String.Empty
			}

			return string.Empty;
		}
	}
}
