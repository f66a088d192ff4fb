using System;
using Microsoft.Office.Core;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    // The part of ExcelCommandBarHandler that AddEventHandlers calls and the tree lacks: each finds the button that
    // Menu built, by the tag Menu gave it (its second name part; Menu adds no unique suffix), keeps it in its field
    // (so that its events stay connected) and joins its Click to the handler. Buttons not built (the stand-alone
    // items of an engagement workbook) are skipped.
    internal partial class ExcelCommandBarHandler
    {
        private static void Hook(ref CommandBarButton button, string strTag, _CommandBarButtonEvents_ClickEventHandler handler)
        {
            button = Globals.ThisWorkbook.ThisApplication.CommandBars.FindControl(Type.Missing, Type.Missing, strTag, Type.Missing) as CommandBarButton;
            if (button != null)
            {
                button.Click += handler;
            }
        }

        private static void Add_MenuHandlers()
        {
            Hook(ref m_WorkpaperPropertiesMenu, "WorkpaperProperties", WorkpaperPropertiesMenu_Click);
            Hook(ref m_TickmarkDefination, "TickmarkDefination", TickmarkDefination_Click);
            Hook(ref m_Tickmark, "TickmarkToolBar", Tickmark_Click);
            Hook(ref m_ClientName, "ClientName", ClientName_Click);
            Hook(ref m_ClientBeginDate, "CurrentPeriodBeginDate", ClientBeginDate_Click);
            Hook(ref m_ClientEndDate, "CurrentPeriodEndDate", ClientEndDate_Click);
            Hook(ref m_ClientInfo, "EditSharedClientData", ClientInfo_Click);
            Hook(ref m_RefreshClientInfo, "RefreshClientInfo", RefreshClientInfo_Click);
        }

        private static void Add_HelpMenuHandlers()
        {
            Hook(ref m_HelpKTGuidanceMenu, "TorreZaGuidance", HelpKTGuidance_Click);
            Hook(ref m_HelpAboutKTMenu, "AboutTorreZa", HelpAboutKT_Click);
            Hook(ref m_HelpARMMenu, "AccountingResearchManager", HelpARMMenu_Click);
        }

        private static void Add_StandAloneToolBarHandlers()
        {
            Hook(ref m_ClientNameToolBar, "ClientNameToolbar", ClientName_Click);
            Hook(ref m_BeginDateToolBar, "CurrentPeriodBeginDateToolbar", ClientBeginDate_Click);
            Hook(ref m_EndDateToolBar, "CurrentPeriodEndDateToolbar", ClientEndDate_Click);
            Hook(ref m_TickMarkToolBar, "TickmarkToolBarToolbar", Tickmark_Click);
            Hook(ref m_RefreshClientDataToolBar, "RefreshClientDataLinksToolbar", RefreshClientInfo_Click);
        }

        private static void Add_StandAlonePopupHandlers()
        {
            Hook(ref m_ClientNamePopupMenu, "ClientNameCell", ClientName_Click);
            Hook(ref m_BeginDatePopupMenu, "CurrentPeriodBeginDateCell", ClientBeginDate_Click);
            Hook(ref m_EndDatePopupMenu, "CurrentPeriodEndDateCell", ClientEndDate_Click);
        }
    }
}
