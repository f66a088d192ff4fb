/*
 * Standalone client information that loads sign-off settings when built, copies their three
 * display flags into SignoffOptions, inserts DOCVARIABLE fields for the client name and period
 * dates at the selection, refreshes document fields and opens topics of the standalone help file.
 * Each method traces its exceptions and does not rethrow them, so failures show only in the trace.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.StandAlone;
using Galdalin.TorreZa.Word.Helper.Resources;
using Microsoft.Office.Interop.Word;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	public partial class StandAloneInfo : ClientInfo
	{
		private SignOffSettings m_SignOffSettings;

		/// <summary>
		/// Names of the document variables whose values the inserted DOCVARIABLE fields display.
		/// </summary>
		private string KT_CLIENTNAME = "KT_CLIENTNAME";
		private string KT_BEGINDATE = "KT_CPBDATE";
		private string KT_ENDDATE = "KT_CPEDATE";

		public StandAloneInfo()
		{
			try
			{
				// Settings are loaded and applied during construction; a failure is only traced,
				// so the object is still created, possibly without the flags applied.
				m_SignOffSettings = new SignOffSettings();
				m_SignOffSettings.OnDisplayHelp += new Galdalin.TorreZa.Model.EventDisplayHelp(m_SignOffSettings_OnDisplayHelp);
				m_SignOffSettings.GetSignOffInfo();
				UpdateSignOffOptions();
			}
			catch(Exception ex)
			{	
				GaldalinTrace.WriteException(ex);
			}
		}

		#region "Need to be overridden"
		/// <summary>
		/// Answers the settings' help request with the SignOffSettings topic of the standalone help
		/// file, whereas DisplayHelp opens the StandAloneDocumentInfo topic of the same file.
		/// </summary>
		private void m_SignOffSettings_OnDisplayHelp()
		{
			try
			{
				string htmlFile = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, Resources.StandaloneHelpFileName);
				Galdalin.CommonLibrary.HelpFileManager help = new Galdalin.CommonLibrary.HelpFileManager(htmlFile);
				help.ShowHTMLHelp(Convert.ToInt32(Galdalin.CommonLibrary.HelpFileManager.KT_HH_HelpTopic.SignOffSettings), 0);
			}
			catch(Exception ex)
			{	
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Assigning a new object neither attaches the help handler nor calls UpdateSignOffOptions;
		/// call UpdateSignOffOptions afterwards for its flags to take effect.
		/// </summary>
		public SignOffSettings SignOffInfo
		{
			get
			{
				return m_SignOffSettings;
			}
			set
			{
				m_SignOffSettings = value;
			}
		}

		public void InsertClientName()	
		{
			try
			{
				// The field is inserted only when the selection passes IsSelectionValidTarget; the
				// two date inserts pass 2 to it instead of 1.
				if(Globals.ThisDocument.IsSelectionValidTarget(1, true))
					InsertField(WdFieldType.wdFieldDocVariable, KT_CLIENTNAME);
			}
			catch(Exception ex)
			{	
				GaldalinTrace.WriteException(ex);
			}
		}

		public void InsertClientBeginDate()	
		{
			try
			{
				if(Globals.ThisDocument.IsSelectionValidTarget(2, true))
					InsertField(WdFieldType.wdFieldDocVariable, KT_BEGINDATE);
			}
			catch(Exception ex)
			{	
				GaldalinTrace.WriteException(ex);
			}
		}

		public void InsertClientEndDate()	
		{
			try
			{
				if(Globals.ThisDocument.IsSelectionValidTarget(2, true))
					InsertField(WdFieldType.wdFieldDocVariable, KT_ENDDATE);
			}
			catch(Exception ex)
			{	
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This function updates all the fields in this document
		/// </summary>
		public void RefreshFields()
		{
			using (new FunctionTimer(3))
			{
				try
				{
					// Updating the active document's fields makes inserted DOCVARIABLE fields show
					// the variables' current values.
					Globals.ThisDocument.Application.ActiveDocument.Fields.Update();
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		public void UpdateSignOffOptions()
		{
			using (new FunctionTimer(3))
			{
				try
				{
					SignoffOptions.ShowDateWithNAMark = m_SignOffSettings.ShowDateWithNA;
					SignoffOptions.ShowDateWithUserInitials = m_SignOffSettings.ShowDateWithInitials;
					SignoffOptions.ShowUserInitialsWithNAMark = m_SignOffSettings.ShowInitialsWithNA;
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Adds a field of the given type at the selection's span with fieldText as its code, for
		/// example a DOCVARIABLE field naming KT_CLIENTNAME, then turns off field-code view so the
		/// result shows rather than the code.
		/// </summary>
		private void InsertField(object paramFieldType, string fieldText)
		{
			using (new FunctionTimer(5))
			{
				try
				{
					object fieldCode = fieldText;
					object preserveFormatting = "true";
					object fieldType = paramFieldType;

					object start = 0;
					object end = 0;
					start = Globals.ThisDocument.Application.Selection.Start;
					end = Globals.ThisDocument.Application.Selection.End;
	
					Microsoft.Office.Interop.Word.Range range = Globals.ThisDocument.Application.ActiveDocument.Range(ref start, ref end);

					Globals.ThisDocument.Application.ActiveDocument.Fields.Add(range, ref fieldType, ref fieldCode, ref preserveFormatting);

					// hide field codes
					Globals.ThisDocument.Application.ActiveWindow.View.ShowFieldCodes = false;
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Overrides the base class help hook to open the StandAloneDocumentInfo topic of the
		/// standalone help file.
		/// </summary>
		protected override void DisplayHelp()
		{
			using (new FunctionTimer(5))
			{
				try
				{
					string htmlFile = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, Resources.StandaloneHelpFileName);
					Galdalin.CommonLibrary.HelpFileManager help = new Galdalin.CommonLibrary.HelpFileManager(htmlFile);
					help.ShowHTMLHelp(Convert.ToInt32(Galdalin.CommonLibrary.HelpFileManager.KT_HH_HelpTopic.StandAloneDocumentInfo), 0);
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
				}
			}

		}
		#endregion
	}
}
