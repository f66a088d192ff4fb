/*
 * Converts loosely typed values to bool, int, short or double, reads and writes custom properties
 * in spreadsheet packages through the Open XML SDK, builds sidecar file paths next to a workbook,
 * finds the installed Excel version from the registry and normalizes locale-dependent number and
 * parameter strings. All members are static and keep no state of their own; the locale-aware ones
 * read RegionalSetting.Settings on each call. The file-path overloads of the custom property
 * methods open the package and hand it to the document overloads, which do the work.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using Microsoft.Win32;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using DC=Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public class CommonFunctions
    {
        /// <summary>
        /// Returns defaultValue unless value's text parses as a bool, so "True" gives true while
        /// "yes" or null give the default.
        /// </summary>
        public static bool GetBoolSafely(object value, bool defaultValue)
        {
            try
            {
                bool result = false;
                if (value != null && Boolean.TryParse(value.ToString(), out result))
                {
                    defaultValue = result;
                }
                return defaultValue;
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
		/// <summary>
		/// Returns defaultValue unless value's text parses as an int; for example "12.5" fails the
		/// parse and yields the default.
		/// </summary>
		public static int GetIntSafely(object value, int defaultValue = 0)
		{
			try
			{
				int result = 0;
				if (value != null && int.TryParse(value.ToString(), out result))
				{
					defaultValue = result;
				}
				return defaultValue;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		/// <summary>
		/// Values outside the short range, such as "40000", fail the parse and yield defaultValue.
		/// </summary>
		public static short GetShortSafely(object value, short defaultValue)
		{
			try
			{
				short result = 0;
				if (value != null && short.TryParse(value.ToString(), out result))
				{
					defaultValue = result;
				}
				return defaultValue;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
        public static double GetDoubleSafely(object value, int defaultValue)
        {
            // When value is null or its text does not parse, the result stays 0.
            double result = 0;
            if (value != null)
            {
                if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.CanadaFrench)
                {
                    // In the Canadian French setting a dot-separated number such as "1.5" becomes
                    // "1,5" before Double.TryParse reads it with the current culture.
                    value = value.ToString().Replace(".", ",");
                }
                Double.TryParse(value.ToString(), out result); 
                return result;
            }
            return result;
        }

        /// <summary>
        /// Sets extended (custom) document properties
        /// </summary>
        /// <param name="fileName">Excel file path</param>
        /// <param name="propertyName">Custom property name</param>
        /// <param name="propertyValue">Custom property value</param>
        /// <param name="propertyType">Type of property: can be date, double, float, bool and string</param>
		public static void SetCustomProperty(string fileName, string propertyName, object propertyValue, PropertyTypes propertyType)
		{
			// The package is opened for editing, and disposing it at the end of the using block
			// saves the change to the file.
			using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, true))
			{
				try
				{
					SetCustomProperty(propertyName, propertyValue, propertyType, document);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
		/// <summary>
		/// Sets extended (custom) document properties
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="propertyValue"></param>
		/// <param name="propertyType"></param>
		/// <param name="document"></param>
		public static void SetCustomProperty(string propertyName, object propertyValue, PropertyTypes propertyType, SpreadsheetDocument document)
		{
			try
			{
				var property = new CustomDocumentProperty();

				bool valueFound = false;
				// A value is written only when its runtime type matches the requested property
				// type; Text accepts any object through ToString.
				switch (propertyType)
				{
					case PropertyTypes.DateTime:
						if (propertyValue is DateTime)
						{
							// The sortable format gives yyyy-MM-ddTHH:mm:ss, and Z is appended to
							// it as is, without converting the time.
							property.VTFileTime = new VTFileTime(string.Format("{0:s}Z", Convert.ToDateTime(propertyValue)));
							valueFound = true;
						}
						break;
					case PropertyTypes.NumberInteger:
						if (propertyValue is int)
						{
							property.VTInt32 = new VTInt32(propertyValue.ToString());
							valueFound = true;
						}
						break;
					case PropertyTypes.NumberDouble:
						if (propertyValue is double)
						{
							// Uses the invariant culture, so the decimal separator does not
							// depend on regional settings.
							property.VTFloat = new VTFloat(((double)propertyValue).ToString(System.Globalization.CultureInfo.InvariantCulture));
							valueFound = true;
						}
						break;
					case PropertyTypes.Text:
						property.VTLPWSTR = new VTLPWSTR(propertyValue.ToString());
						valueFound = true;
						break;
					case PropertyTypes.YesNo:
						if (propertyValue is bool)
						{
							// Lowercases the text, so the stored value is "true" or "false".
							property.VTBool = new VTBool(Convert.ToBoolean(propertyValue).ToString().ToLower());
							valueFound = true;
						}
						break;
				}
				// On a type mismatch nothing is written and no error is raised.
				if (valueFound)
				{
					// This format id is the one used for user-defined custom properties.
					property.FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
					property.Name = propertyName;
					var customFilePropertiesPart = document.CustomFilePropertiesPart;
					if (customFilePropertiesPart == null)
					{
						customFilePropertiesPart = document.AddCustomFilePropertiesPart();
						
						// A new part gets an empty Properties root that declares the vt and op
						// namespaces the property elements use.
						customFilePropertiesPart.Properties =
								new DocumentFormat.OpenXml.CustomProperties.Properties();
						customFilePropertiesPart.Properties.AddNamespaceDeclaration(
								"vt",
								"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
						customFilePropertiesPart.Properties.AddNamespaceDeclaration(
								"op",
								"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");
					}
					var props = customFilePropertiesPart.Properties;
					if (props != null)
					{
						// Removing an old property of the same name before appending means a
						// replaced property moves to the end of the list.
						var existing = props.Where(p => ((CustomDocumentProperty)p).Name.Value == propertyName).FirstOrDefault();
						if (existing != null)
						{
							existing.Remove();
						}

						props.AppendChild(property);

						// must each have a pid (multiple null property ids stop Word from opening)
						var pid = 2;
						foreach (CustomDocumentProperty prop in props)
						{
							// Renumbers every property in document order, so three properties get
							// ids 2, 3 and 4.
							prop.PropertyId = pid++;
						}

						// Writes the edited Properties root back into its part.
						props.Save();
					}
					
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		/// <summary>
		/// Gets extended (custom) document properties
		/// </summary>
		/// <param name="fileName">Excel file path</param>
		/// <param name="propertyName">Custom property name</param>
		/// <param name="propertyType">Type of property: can be date, double, float, bool and string</param>
		[Obsolete("Should use Galdalin.CommonLibrary")]
		public static object GetCustomProperty(string fileName, string propertyName,
				PropertyTypes propertyType = PropertyTypes.YesNo)
		{
			// Opened read-only, so the file is never changed here.
			using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, false))
			{
				try
				{
					return GetCustomProperty(propertyName, propertyType, document);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
		/// <summary>
		/// Gets extended (custom) document properties
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="propertyType"></param>
		/// <param name="document"></param>
		/// <returns></returns>
		public static object GetCustomProperty(string propertyName, PropertyTypes propertyType, SpreadsheetDocument document)
		{
			try
			{
				var customFilePropertiesPart = document.CustomFilePropertiesPart;
				if (customFilePropertiesPart != null)
				{
					var props = customFilePropertiesPart.Properties;
					if (props != null)
					{
						// Finds the first property with this exact name; returns null when the
						// part, its root or the property is missing.
						var prop = props.Where(p => ((CustomDocumentProperty)p).Name.Value == propertyName).FirstOrDefault() as CustomDocumentProperty;
						if (prop != null)
						{
						    // Returns the raw text of the value element for the requested type; if
						    // the stored value has another type, that element is null, and the
						    // resulting exception is traced and rethrown.
						    if (propertyType == PropertyTypes.Text)
							{
								return prop.VTLPWSTR.Text;
							}
						    if (propertyType == PropertyTypes.DateTime)
							{
								return prop.VTFileTime.Text;
							}
						    if (propertyType == PropertyTypes.NumberDouble)
							{
								return prop.VTFloat.Text;
							}
						    if (propertyType == PropertyTypes.NumberInteger)
							{
								return prop.VTInt32.Text;
							}
						    if (propertyType == PropertyTypes.YesNo)
							{
								return prop.VTBool.Text;
							}
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

        public static string GetFolderPath(string filePath)
        {
            // Strips the file name from the full path and keeps the trailing separator, so
            // "C:\Data\tb.xlsx" gives "C:\Data\".
            return Path.GetFullPath(filePath).Replace(Path.GetFileName(filePath), string.Empty);
        }

		public static string GetNotificationFileName(string filePath)
		{
            // For "C:\Data\tb.xlsx" this gives "C:\Data\tb_notification.xml".
            return Path.Combine(GetFolderPath(filePath), Path.GetFileNameWithoutExtension(filePath) + "_notification.xml");
		}
		public static string GetCustomXMLFileName(string filePath)
		{
            // For "C:\Data\tb.xlsx" this gives "C:\Data\tb_CustomPart.txt".
            return Path.Combine(GetFolderPath(filePath), Path.GetFileNameWithoutExtension(filePath) + "_CustomPart.txt");
		}

		/// <summary>
		/// Checks if the excel version is office 2003 version
		/// </summary>
        /// <param name="version"></param>
		/// <returns></returns>
		public static bool IsOffice2003Version(string version)
		{
            // The major version is parsed with GetDoubleSafely, so "11" gives true, "12" or "16"
            // give false, and unparseable text, read as 0, gives true.
            if (GetDoubleSafely(version, 12) < 12)//11.0
            {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true only when excel.exe is registered, exists on disk and reports a major file
		/// version below 12; otherwise false.
		/// </summary>
		public static bool IsOffice2003Version()
		{
            string excelPath = string.Empty;
			bool excelInstalled = false;

            //Get the installed excel version
            RegistryKey key = Registry.CurrentUser;
			try
			{
				// The default value of the App Paths key holds the path to excel.exe; registry
				// errors are swallowed and leave the path empty.
				key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\excel.exe", false);
				if (key?.GetValue(string.Empty) != null)
				{
					excelPath = key.GetValue(string.Empty).ToString();
				}
			}
			catch { }

			key = Registry.LocalMachine;
			// The machine-wide key is read only when the current user has no entry.
			if (string.IsNullOrEmpty(excelPath))
			{
				try
				{
					key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\excel.exe", false);
					if (key?.GetValue(string.Empty) != null)
					{
						excelPath = key.GetValue(string.Empty).ToString();
					}
				}
				catch { }
			}
			key?.Close();

			// An empty or missing path fails File.Exists, so the result stays false.
			if (File.Exists(excelPath))
			{
				try
				{
					var version2Str = FileVersionInfo.GetVersionInfo(excelPath).FileMajorPart;
                    excelInstalled = IsOffice2003Version(version2Str.ToString());//if the version is 2003 version
				}
				catch { }
			}

			return excelInstalled;
		}

	    /// <summary>
	    /// Gets the version of office installed.office2007,2010 etc
	    /// </summary>
	    /// <returns></returns>
	    public static ExcelVersion InstalledOfficeVersion()
	    {
            string excelPath = string.Empty;
	        // Office2007 is kept when Excel is not found or its version cannot be read.
	        var officeVersion = ExcelVersion.Office2007;

	        //Get the installed excel version
	        RegistryKey key = Registry.CurrentUser;
	        try
	        {
                key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\excel.exe", false);
	            if (key?.GetValue(string.Empty) != null)
	            {
	                excelPath = key.GetValue(string.Empty).ToString();
	            }
	        }
	        catch { }

	        key = Registry.LocalMachine;
			if (string.IsNullOrEmpty(excelPath))
	        {
	            try
	            {
	                key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\excel.exe", false);
	                if (key?.GetValue(string.Empty) != null)
	                {
	                    excelPath = key.GetValue(string.Empty).ToString();
	                }
	            }
	            catch { }
	        }
			key?.Close();

			if (File.Exists(excelPath))
	        {
	            try
	            {
	                var v = FileVersionInfo.GetVersionInfo(excelPath);
	                // Major 12 or lower maps to Office2007, 14 to Office2010 and 15 or higher to
	                // Office2013AndAbove; major 13 matches no branch and keeps Office2007.
	                if (v.FileMajorPart <= 12)
	                {
	                    officeVersion = ExcelVersion.Office2007;
	                }
	                else if (v.FileMajorPart == 14)
	                {
	                    officeVersion = ExcelVersion.Office2010;
	                }
	                else if (v.FileMajorPart >= 15)
	                {
	                    officeVersion = ExcelVersion.Office2013AndAbove;
	                }
	            }
	            catch { }
	        }

	        return officeVersion;
	    }

		public static bool IsReport(string wpType)
		{
			try
			{
				// True when wpType matches either report type name as compared by IsStringEqual.
				if (wpType.IsStringEqual("TBReport") || wpType.IsStringEqual("ConsolidatedReport"))
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw ex;
			}
		}
		public static string ConvertValue(string value)
		{
			try
			{
				// Null or empty input is returned unchanged; in the Canadian French setting "10.5"
				// becomes "10,5".
				if (!string.IsNullOrEmpty(value) && RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.CanadaFrench)
				{
					value = value.Replace(".", ",");
				}
				return value;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		public static string ConvertOldParameterString(string param)
		{
			try
			{
				// In these three locales every comma is replaced, so "A,B" becomes "A<>B".
				if ((RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.Portugese) ||
								(RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.EnglishAUS) ||
								(RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.EngilshCanada))
				{
                    //previously in these locales , was used instead of <> to separate the items. convert them in to new format
                    if (param.Contains(","))
					{
						return param.Replace(",", "<>");
					}
				}
                else if (RegionalSetting.Settings.RegionalLocaleSetting == LocaleSetting.CanadaFrench)
                {
                    //notification files saved earlier in this locale may still hold the old format. Else it will be "},BOLD" in the notification. so replacing it to "}<>BOLD"
                    if (param.Contains("},"))
                    {
                        return param.Replace("},", "}<>");
                    }
                }

				// Strings in other locales, or with no separator to convert, are returned
				// unchanged.
				return param;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
    }
}
