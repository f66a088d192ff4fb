using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Threading;
using Tracer = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.CommonLibrary.Office
{
	/// <summary>
	/// Extension Functions that provide convenience operations on <see cref="Microsoft.Office.Interop.Excel._Workbook"/> objects.
	/// </summary>
	public static class ExcelWorkbook
	{
		/// <summary>
		/// Waits for a workbook to be open in Excel.
		/// </summary>
		/// <param name="excelWorkbook">The excel workbook to be checked.</param>
		public static void WaitForWorkbook(this Microsoft.Office.Interop.Excel._Workbook excelWorkbook)
		{
			try
			{
				//repeat up to 10 seconds to check if workbook has been opened
				for (int i = 0; i++ < 10;)
				{
					try
					{
						// Reading Name is only a probe; a COM call on a workbook that is still
						// opening throws, and a successful read ends the loop.
						var a = excelWorkbook.Name;
						break; //no error, the workbook is ready
					}
					catch (Exception ex) //wait 1 second before trying again
					{
						// Every failed probe is traced, so a slow open leaves up to ten exception
						// entries.
						Tracer.WriteException(ex);
						try
						{
							Thread.Sleep(1000);
						}
						catch
						{ }
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Determines whether the active sheet of the <see cref="Microsoft.Office.Interop.Excel._Workbook"/> is protected.
		/// </summary>
		/// <param name="workbook">The workbook</param>
		/// <returns>
		/// <c>true</c> if the active sheet is protected; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsActiveSheetProtected(this Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// ActiveSheet is late bound; if it is null or has no ProtectContents, the call
				// throws and the method reports false.
				return workbook.ActiveSheet.ProtectContents;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Unshare the workbook if and only if it is not read only.
		/// In this way, we can perform self healing operations on workbook if needed.
		/// </summary>
		/// <param name="workbook">The <see cref="Microsoft.Office.Interop.Excel._Workbook"/> to be shared.</param>
		public static void Unshare(this Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// A read only copy cannot be taken into exclusive access, so only shared, writable
				// workbooks are changed.
				if (workbook.MultiUserEditing && !workbook.ReadOnly)
				{
					// Alerts are off only while ExclusiveAccess runs, which keeps Excel's
					// confirmation prompt from blocking automation; disposing the scope restores
					// them even if the call throws.
					using (var displayAlert = new Office.Excel.ScopeExcelDisplayAlerts(workbook.Application, false))
					{
						workbook.ExclusiveAccess();
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="Microsoft.Office.Interop.Excel._Workbook"/> is contain a dupication sheet name.
		/// </summary>
		/// <param name="workbook">The <see cref="Microsoft.Office.Interop.Excel._Workbook"/>.</param>
		/// <param name="sheetName">Name of the sheet.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="Microsoft.Office.Interop.Excel._Workbook"/> is duplicate sheet name; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDuplicateSheetName(this Microsoft.Office.Interop.Excel._Workbook workbook, string sheetName)
		{
			try
			{
				//If empty, the workbook is not a duplicate since a name needs to be provided.
				if (!String.IsNullOrEmpty(sheetName))
				{
					//Iterate the sheets explicitly. The built in Sheets.ContainsKey function will also return sheets that were previously removed. This has something
					//to do with how excel handles stored sheets.
					return workbook.Sheets.Cast<object>().Select(GetSheetName).Any(name => name != null && name.Trim().ToUpper() == sheetName.Trim().ToUpper());
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private static string GetSheetName(object sheet)
		{
			var worksheet = sheet as Worksheet;
			if (worksheet != null)
				return worksheet.Name;
			var chart = sheet as Chart;
			return chart != null ? chart.Name : null;
		}

		/// <summary>
		/// Gets the full name of the workbook (<see cref="Microsoft.Office.Interop.Excel._Workbook.FullName"/>).
		/// </summary>
		/// <param name="wb">The workbook.</param>
		/// <returns>If the workbook is not null, returns full path name of workbook; otherwise, an empty string.</returns>
		public static string GetFullName(this Microsoft.Office.Interop.Excel._Workbook wb)
		{
			try
			{
				if (wb != null)
				{
					try
					{
						return wb.FullName;
					}
					catch (Exception)
					{
						//This may have to do with the file being saved to network share instead of a local drive. Try re-constructing the full path.
						try
						{
							// This fallback runs only when FullName throws. If Path and Name also
							// fail, the error is traced and an empty string is returned, just as
							// for a null workbook.
							return System.IO.Path.Combine(wb.Path, wb.Name);
						}
						catch (Exception e)
						{
							Tracer.WriteException(e);
						}
					}
				}

				return string.Empty;
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Gets the value of a custom document property from an instation workbook.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns></returns>
		public static object GetCustomDocumentProperty(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName)
		{
			try
			{
				// The lookup ignores case. A null propertyName throws here. When nothing matches,
				// the result is null rather than an exception.
				var name = propertyName.ToUpper();

				var documentProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;

				var lof = from Microsoft.Office.Core.DocumentProperty property in documentProperties
						  where property.Name.ToUpper() == name
						  select property.Value;

				return lof.FirstOrDefault();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the value of a custom document property from an instation workbook.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		public static void SetCustomDocumentProperty(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, bool value)
		{
			try
			{
				// New properties are stored under the upper cased name, so "Flag" is added as
				// "FLAG". Existing properties keep their stored name and only get a new value.
				var name = propertyName.ToUpper();

				var documentProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;

				foreach (Microsoft.Office.Core.DocumentProperty property in documentProperties)
					if (property.Name.ToUpper() == name)
					{
						// This assigns the new value to an existing property whatever its current
						// type. Only when the property is missing is it created as a boolean.
						property.Value = value;
						return;
					}

				// The second argument false creates a plain stored value rather than one linked to
				// content.
				documentProperties.Add(name, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, value, System.Type.Missing);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Sets the value of a custom document property from an instation workbook.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		public static void SetCustomDocumentProperty(this Microsoft.Office.Interop.Excel._Workbook workbook, string propertyName, string value)
		{
			try
			{
				var name = propertyName.ToUpper();

				var documentProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;

				foreach (Microsoft.Office.Core.DocumentProperty property in documentProperties)
					if (property.Name.ToUpper() == name)
					{
						property.Value = value;
						return;
					}

				// A new string property is created under the upper cased name; matching of
				// existing names ignores case, as in the boolean overload.
				documentProperties.Add(name, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, value, System.Type.Missing);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Saves the workbook without excel converting workbook version after saved.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		public static void SaveWorkbookWithoutExcelConvert(this Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// Both flags are set before Save so that Excel neither runs the compatibility
				// checker nor asks to convert the file format. Without them, saving could stop on
				// a dialog.
				workbook.CheckCompatibility = false;
				workbook.DoNotPromptForConvert = true;
				workbook.Save();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Extension for unprotect a MS Excel WorkBook instance. The protection will not be resume when this method finished.
		/// </summary>
		/// <param name="workbook">Excel WorkBook instance.</param>
		public static void UnprotectEx(this Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// Passing Type.Missing leaves the password out, so this only removes protection
				// that has no password.
				workbook.Unprotect(System.Type.Missing);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Extension for unprotect a MS Excel WorkBook instance with password. The protection will not be resume when this method finished.
		/// </summary>
		/// <param name="workbook">Excel WorkBook instance.</param>
		/// <param name="password">Password.</param>
		public static void UnprotectEx(this Microsoft.Office.Interop.Excel._Workbook workbook, string password)
		{
			try
			{
				workbook.Unprotect(password);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Extension for protect a MS Excel WorkBook instance without password.
		/// </summary>
		/// <param name="workbook">Excel WorkBook instance.</param>
		public static void ProtectEx(this Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			try
			{
				// The password, structure and windows arguments are all left out, so Excel's
				// defaults apply.
				workbook.Protect(System.Type.Missing,
					System.Type.Missing,
					System.Type.Missing);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Extension for protect a MS Excel WorkBook instance with password.
		/// </summary>
		/// <param name="workbook">Excel WorkBook instance.</param>
		/// <param name="password">Password.</param>
		public static void ProtectEx(this Microsoft.Office.Interop.Excel._Workbook workbook, string password)
		{
			try
			{
				workbook.Protect(password,
					System.Type.Missing,
					System.Type.Missing);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
