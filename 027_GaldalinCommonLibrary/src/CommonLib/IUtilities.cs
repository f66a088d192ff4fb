/*
 * Declares a COM-identified contract for removing OLE links from one file, from a list of files,
 * or from the files under a binder path chosen by extension filter or by Word and Excel type; each
 * method returns success as a bool and passes a message back through sError.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Security.Principal;
using Galdalin.CommonLibrary;

namespace CommonLib
{
	/// <summary>
	/// The fixed GUID keeps this interface's identity stable for COM callers.
	/// </summary>
	[Guid("8DE5EDC0-836E-42e5-B9DC-CC10ACFE3100")]
	public interface IUtilities
	{
		bool OLELinkCleanupForFile(string sFileName, string sTargetPath, ref string sError);
		bool OLELinkCleanupForFiles(string sFileList, string sTargetPath, ref string sError);
		bool OLELinkCleanupWithFilterForBinder(string sBinderPath, string sExtensionFilter, ref string sError);
		bool OLELinkCleanup2007WordExcelForBinder(string sBinderPath, ref string sError);
		bool OLELinkCleanup2007WordForBinder(string sBinderPath, ref string sError);
		bool OLELinkCleanup2007ExcelForBinder(string sBinderPath, ref string sError);
	}
}
