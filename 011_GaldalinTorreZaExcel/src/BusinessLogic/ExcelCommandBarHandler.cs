/*
 * Handles clicks on the workbook's Office command bar buttons and menus and routes each one to the
 * workbook's standalone info, the tickmark handler, the properties pane or dialog, or a browser
 * launch. AddEventHandlers decides which groups of handlers get attached, based on whether the
 * workbook is standalone. Every click path first checks that this workbook is the active one, so a
 * click while another workbook is active does nothing. All state is reached through
 * Globals.ThisWorkbook and the static button fields. Most handlers trace any exception inside a
 * FunctionTimer scope, and the properties and help handlers also show it to the user.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.RTF;
using Galdalin.CommonLibrary.Threading;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.Excel.Helper.Constants;
using Galdalin.TorreZa.Excel.Helper.Loggers;
using Galdalin.TorreZa.Excel.Helper.Messages;
using Galdalin.TorreZa.Excel.Helper.Resources;
using Galdalin.TickMarkModel;
#endregion

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
	internal partial class ExcelCommandBarHandler
	{
		#region Private variables

		// Main Menu Button
		static CommandBarButton m_WorkpaperPropertiesMenu;
		
		// Standalone Toolbar Buttons
		static CommandBarButton m_ClientName;
		static CommandBarButton m_ClientBeginDate;
		static CommandBarButton m_ClientEndDate;
		static CommandBarButton m_TickmarkDefination;
		static CommandBarButton m_Tickmark;
		
		// Standalone Menu
		static CommandBarButton m_ClientInfo;
		static CommandBarButton m_RefreshClientInfo;
		
		// Standalone Help Menu
		static CommandBarButton m_HelpKTGuidanceMenu;
		static CommandBarButton m_HelpAboutKTMenu;
		static CommandBarButton m_HelpARMMenu;

		static CommandBarButton m_ClientNameToolBar;
		static CommandBarButton m_BeginDateToolBar;
		static CommandBarButton m_EndDateToolBar;
		static CommandBarButton m_TickMarkToolBar;
		static CommandBarButton m_RefreshClientDataToolBar;

		// standalone popup menus
		static CommandBarButton m_ClientNamePopupMenu;
		static CommandBarButton m_BeginDatePopupMenu;
		static CommandBarButton m_EndDatePopupMenu;
		#endregion

		/// <summary>
		/// Both branches attach the menu and help handlers, and only the standalone branch adds the
		/// toolbar and popup handlers. Exceptions are traced and swallowed, so if one Add_ call
		/// fails, the handlers attached before it stay in place.
		/// </summary>
		public static void AddEventHandlers()
		{
         using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
					{
						Add_MenuHandlers();
						Add_HelpMenuHandlers();
						Add_StandAloneToolBarHandlers();
						Add_StandAlonePopupHandlers();
					}
					else
					{
						Add_MenuHandlers();
						Add_HelpMenuHandlers();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		private static void WorkpaperPropertiesMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// KTCriticalAction is a using scope, so it is disposed whichever branch runs
					// and even if the pane or dialog throws.
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
					   using (KTCriticalAction criticalAction = new KTCriticalAction())
					   {
						   // WorkingMode opens the properties pane, and every other mode falls
						   // back to the modal WorkpaperPropertiesDialog.
						   if (Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.WorkingMode)
						   {
							   Globals.ThisWorkbook.ShowWorkpaperPropertiesPane();
						   }
						   else
						   {
							   UserInterface.WorkpaperPropertiesDialog workpaperPropertiesDialog =
								   new UserInterface.WorkpaperPropertiesDialog();
							
							   workpaperPropertiesDialog.ShowDialog();
						   }
					   }
				   }
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					ExcelMessageBox.ShowError(ex.Message);
				}
			}
		}

		/// <summary>
		/// This handler and the next two have no try/catch, so an exception from the insert call
		/// leaves the handler instead of being traced.
		/// </summary>
		private static void ClientName_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			if (Globals.ThisWorkbook.IsActiveWorkbook == true)
			{
				Globals.ThisWorkbook.StandAloneInfo.InsertClientName();
			}
		}

		private static void ClientBeginDate_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			if (Globals.ThisWorkbook.IsActiveWorkbook == true)
			{
				Globals.ThisWorkbook.StandAloneInfo.InsertClientBeginDate();
			}
		}

		private static void ClientEndDate_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			if (Globals.ThisWorkbook.IsActiveWorkbook == true)
			{
				Globals.ThisWorkbook.StandAloneInfo.InsertClientEndDate();
			}
		}

		private static void TickmarkDefination_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			if (Globals.ThisWorkbook.IsActiveWorkbook == true)
			{
				Globals.ThisWorkbook.StandAloneTickMarkHandler.ShowUI();
			}
		}

		private static void Tickmark_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			TickmarkToolbarClick();
		}

		/// <summary>
		/// Toggles the stored toolbar state and saves it. For example, if the stored state is true,
		/// Visible is set to false, the state becomes false, and false is written to the registry.
		/// Tickmark_Click reaches this method.
		/// </summary>
		private static void TickmarkToolbarClick()
		{
			using (FunctionTimer functionTimer = new FunctionTimer(3))
			{
				try
				{
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
						// Visibility is set from the negated old state before the state flips, so
						// both end up holding the same new value.
						Globals.ThisWorkbook.StandAloneTickMarkHandler.TickMarkToolBar.Visible =
							!Galdalin.TorreZa.Common.KtRegistryCurrentUser.StandAloneExcelTickmarkToolbarState;

						Galdalin.TorreZa.Common.KtRegistryCurrentUser.StandAloneExcelTickmarkToolbarState =
							!Galdalin.TorreZa.Common.KtRegistryCurrentUser.StandAloneExcelTickmarkToolbarState;

						// The key is opened writable so SetValue can write to it. If the key is
						// absent, OpenSubKey returns null, the next line throws, and the catch
						// traces the error.
						RegistryKey kTRegistryKey = 
							Registry.CurrentUser.OpenSubKey(RegKeys.KT, true);

						kTRegistryKey.SetValue(Galdalin.TorreZa.Common.KtRegistryCurrentUser.REG_VALUE_KT_EXCELTICKMARKTOOLBARSTATE_STANDALONE, 
							Galdalin.TorreZa.Common.KtRegistryCurrentUser.StandAloneExcelTickmarkToolbarState);

						kTRegistryKey.Close();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		
		private static void ClientInfo_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(3))
			{
				try
				{
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
						// Trim throws if FolderName is null, and the outer catch traces that. A
						// blank folder name shows a message instead of the dialog.
						if (Globals.ThisWorkbook.StandAloneInfo.FolderName.Trim() != string.Empty)
						{
							if (Globals.ThisWorkbook.StandAloneInfo.ShowUI(false, Galdalin.TorreZa.Excel.Helper.Resources.Resources.StandAloneClientInfoText) == DialogResult.OK)
							{
								// Runs only when the dialog returns OK. It updates the variables
								// before RefreshFields, the same order used by
								// RefreshClientInfo_Click.
								Globals.ThisWorkbook.StandAloneInfo.UpdateStandAloneVariables();
								Globals.ThisWorkbook.StandAloneInfo.RefreshFields();
							}
						}
						else
						{
							MessageBox.Show(Galdalin_TorreZa_Excel_MessageResources.Msg_StandAlone_ClientInfoNotAvaliable);
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		private static void RefreshClientInfo_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer(3))
			{
				try
				{
					// The test ignores case through ToUpper, so "Book.xls" and "BOOK.XLS" pass but
					// "Book.xlsx" fails because it ends in "LSX".
					if (Globals.ThisWorkbook.IsActiveWorkbook == true &&
									Globals.ThisWorkbook.FullName.Trim().ToUpper().EndsWith(".XLS"))
					{
						// Client info is read again from the folder that holds this workbook, not
						// from the stored FolderName.
						Globals.ThisWorkbook.StandAloneInfo.ReadClientInfo(
							Path.GetDirectoryName(Globals.ThisWorkbook.FullName));

						Globals.ThisWorkbook.StandAloneInfo.UpdateStandAloneVariables();
						Globals.ThisWorkbook.StandAloneInfo.RefreshFields();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		private static void HelpKTGuidance_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
						using (new KTCriticalAction())
						{
							Globals.ThisWorkbook.ShowTitleHelp();
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					ExcelMessageBox.ShowError(ex.Message);
				}
			}
		}

		/// <summary>
		/// This handler and HelpARMMenu_Click start a separate browser process at a fixed address.
		/// A failure to start is traced and shown through ExcelMessageBox.
		/// </summary>
		private static void HelpAboutKT_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
						using (new KTCriticalAction())
						{
							Process process = new Process();
							process.StartInfo.FileName = "iexplore.exe";
							process.StartInfo.Arguments = 
								"http://support.example/guidance/default";
							process.Start();
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					ExcelMessageBox.ShowError(ex.Message);
				}
			}
		}

		private static void HelpARMMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					if (Globals.ThisWorkbook.IsActiveWorkbook == true)
					{
						using (new KTCriticalAction())
						{
							Process process = new Process();
							process.StartInfo.FileName = "iexplore.exe";
							process.StartInfo.Arguments = 
								"http://www.research.example";
							process.Start();
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					ExcelMessageBox.ShowError(ex.Message);
				}
			}
		}
	}

}
