/*
 * Wraps AppMessageBox so every message the Excel add-in shows carries Resources.ApplicationName as
 * its caption. Each method opens an ExcelScreenUpdating(true) scope, then a KTCriticalAction
 * scope, and returns the DialogResult from inside both. The two scopes are therefore disposed in
 * reverse order, only after the user closes the box.
 */
#region Using directives
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Excel.Helper.Resources;
#endregion

namespace Galdalin.TorreZa.Excel.Common
{
	/// <summary>
	/// This class provides methods for precise control over message box appearance
	/// and provides the correct UI context.
	/// </summary>
	/// <remarks>
	/// All UI features that are specific to the excel add-in, must use this 
	/// class.  It enables central control over icons, bitmaps, and other settings.
	/// </remarks>
	internal static class ExcelMessageBox
	{
		#region "ShowTokenText"
		/// <summary>
		/// This is the only method that takes the button set from the caller. The others fix the
		/// buttons by their name and pass only the text and icon.
		/// </summary>
		public static DialogResult Show(string strMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// This scope is opened outermost, so it is disposed last, after KTCriticalAction has
			// ended.
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.Show(strMessage, Resources.ApplicationName, buttons, icon);
				}
			}
		}

		public static DialogResult ShowError(string strMessage)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowError(strMessage, Resources.ApplicationName);
				}
			}
		}

		public static DialogResult ShowInfo(string strMessage)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowInfo(strMessage, Resources.ApplicationName);
				}
			}
		}

		public static DialogResult ShowOKCancel(string strMessage, MessageBoxIcon icon)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowOKCancel(strMessage, Resources.ApplicationName, icon);
				}
			}
		}

		public static DialogResult ShowOKHelp(string strMessage, MessageBoxIcon icon)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowOKHelp(strMessage, Resources.ApplicationName, icon);
				}
			}
		}

		public static DialogResult ShowYesNo(string strMessage, MessageBoxIcon icon)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowYesNo(strMessage, Resources.ApplicationName, icon);
				}
			}
		}

		/// <summary>
		/// Same as the two-argument ShowYesNo, but it also passes the caller's default button
		/// through to AppMessageBox.ShowYesNo.
		/// </summary>
		public static DialogResult ShowYesNo(string strMessage, 
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			using (new ExcelScreenUpdating(true))
			{
				using (new KTCriticalAction())
				{
					return AppMessageBox.ShowYesNo(strMessage, Resources.ApplicationName, 
						icon, defaultButton);
				}
			}
		}
		#endregion		
	}
}
