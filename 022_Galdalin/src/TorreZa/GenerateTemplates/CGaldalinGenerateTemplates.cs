/*
 * Both entry points parse a binder GUID string, open the template dialog modally for that binder
 * and path, and log any exception rather than throw it; repair only adds a flag before showing the
 * dialog.
 */
using System;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.GenerateTemplates
{
	/// <summary>
	/// Summary description for CGaldalinGenerateTemplates.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("6037951D-0987-1111-A1E8-F7311FA964B9")]
	public class CGaldalinGenerateTemplates : IGaldalinGenerateTemplates
	{
		public CGaldalinGenerateTemplates() {}
		public void RunGenTemplates(string strGuidBinder, string strWpPath)
		{
			using (new FunctionTimer())
			{
				try
				{
					// An invalid GUID string throws here and is only logged, so no dialog opens.
					Guid gBinder = new Guid(strGuidBinder);
					GenerateTemplatesForm frm = new GenerateTemplatesForm(gBinder, strWpPath);
					frm.ShowDialog();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		public void RunRepair(string strGuidBinder, string strWpPath)
		{
			using (new FunctionTimer())
			{
				try
				{
					Guid gBinder = new Guid(strGuidBinder);
					GenerateTemplatesForm frm = new GenerateTemplatesForm(gBinder, strWpPath);
					// Set before ShowDialog, which blocks until the dialog closes.
					frm.RepairWorkpapersOnly = true;
					frm.ShowDialog();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
	}
}
