/*
 * Loads menu and command-bar captions into static string properties of the nested
 * Localizer.MenuItem class, fetching each one by passing a MenuIdentifier value to
 * GetMenuItemText. The runtime runs the static constructor once, before the first read of any
 * MenuItem member, so every property is filled in a single pass and then served unchanged. If any
 * lookup throws, type initialization fails and every later access to MenuItem raises
 * TypeInitializationException rather than returning partial results. Private setters keep the
 * values writable only from inside MenuItem. English and French captions come from separate
 * identifiers and are held side by side as distinct properties.
 */
using Galdalin.TrialBalance.Contracts.Misc;

namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer
    {
        public static partial class MenuItem {
            /// <summary>
            /// Filled from MenuIdentifier.ViewAndGrouping, not from an identifier whose name ends
            /// in CommandBar, so search by the identifier rather than the property name when
            /// tracing where this caption comes from.
            /// </summary>
            public static string ViewAndGroupingCommandBar {get;private set;}
            /// <summary>
            /// Filled from MenuIdentifier.Engagement, while the property named Engagement is filled
            /// from MenuIdentifier.EngagementCommandBar; the names run crosswise to their
            /// identifiers, so check both when editing either.
            /// </summary>
            public static string EngagementToolsCommandBar {get;private set;}
            /// <summary>
            /// English caption for the File menu; FileFrench below is loaded from its own
            /// identifier, so neither value is derived from the other and each can be changed
            /// independently.
            /// </summary>
            public static string File {get; private set;} 
            public static string FileFrench {get; private set;}
            public static string SaveAsWeb {get; private set;}
            public static string SaveAsWebFrench {get; private set;}
            public static string PrintPreview {get; private set;}
            public static string PrintPreviewFrench {get; private set;}
            public static string ShareWorkbook {get; private set;}
            public static string ShareWorkbookFrench {get; private set;}
            public static string Help {get; private set;}
            public static string HelpFrench {get; private set;}
            public static string Print {get; private set;}
            public static string PrintFrench {get; private set;}
            /// <summary>
            /// Print and Print2 ask for two different identifiers, MenuIdentifier.Print and
            /// MenuIdentifier.Print2, so two print captions are kept, each paired with its own
            /// French property.
            /// </summary>
            public static string Print2 {get; private set;}
            public static string Print2French {get; private set;}
            public static string Window {get; private set;}
            public static string WindowFrench {get; private set;}
            public static string Fill {get; private set;}
            public static string FillFrench {get; private set;}

            /// <summary>
            /// Runs once per application domain, triggered by the first access to any MenuItem
            /// static member; each assignment is one GetMenuItemText call with no fallback, so
            /// whatever comes back, null included, is stored as is. For example, reading
            /// Localizer.MenuItem.Help first performs every lookup in this body and then returns
            /// the value stored from MenuIdentifier.Help.
            /// </summary>
            static MenuItem() {
                ViewAndGroupingCommandBar = GetMenuItemText(MenuIdentifier.ViewAndGrouping);
                EngagementToolsCommandBar = GetMenuItemText(MenuIdentifier.Engagement);
                Edit = GetMenuItemText(MenuIdentifier.Edit);
                EditFrench = GetMenuItemText(MenuIdentifier.EditFrench);
                View = GetMenuItemText(MenuIdentifier.View);
                // Engagement reads MenuIdentifier.EngagementCommandBar, the reverse of the pairing
                // used for EngagementToolsCommandBar above.
                Engagement = GetMenuItemText(MenuIdentifier.EngagementCommandBar);
                CopyTbLink = GetMenuItemText(MenuIdentifier.CopyTbLink);
                PasteTbLink = GetMenuItemText(MenuIdentifier.PasteTbLink);
                InsertTbLink = GetMenuItemText(MenuIdentifier.InsertTbLink);
                DrillDownTbLink = GetMenuItemText(MenuIdentifier.DrillDownTbLink);
                PasteTbImport = GetMenuItemText(MenuIdentifier.PasteTbImport);
                // PasteTbImportFund maps to the identifier spelled PasteTbImport_Fund, with an
                // underscore the property name drops.
                PasteTbImportFund = GetMenuItemText(MenuIdentifier.PasteTbImport_Fund);
                // AccountGroupings and AccountGroup both request MenuIdentifier.AccountGroup, two
                // separate lookups of one identifier, so they carry the same caption under two
                // names.
                AccountGroupings = GetMenuItemText(MenuIdentifier.AccountGroup);
                AccountGroup = GetMenuItemText(MenuIdentifier.AccountGroup);
                TbColumnSetup = GetMenuItemText(MenuIdentifier.TbColumnSetup);
                CreateReport = GetMenuItemText(MenuIdentifier.CreateReport);
                CreateTbReport = GetMenuItemText(MenuIdentifier.CreateTbReport);
                CreateLeadSheet = GetMenuItemText(MenuIdentifier.CreateLeadSheet);
                JournalEntry = GetMenuItemText(MenuIdentifier.JournalEntry);
                AddJournalEntry = GetMenuItemText(MenuIdentifier.AddJournalEntry);
                JournalEntrySummary = GetMenuItemText(MenuIdentifier.JournalEntrySummary);
                CreateJournalEntryReport = GetMenuItemText(MenuIdentifier.CreateJournalEntryReport);
                WriteupJournalEntry = GetMenuItemText(MenuIdentifier.WriteupJournalEntry);
                CreateWriteupReport = GetMenuItemText(MenuIdentifier.CreateWriteupReport);
                WriteupDetailReport = GetMenuItemText(MenuIdentifier.WriteupDetailReport);
                GlCurrentReport = GetMenuItemText(MenuIdentifier.GlCurrentReport);
                GlYtdReport = GetMenuItemText(MenuIdentifier.GlYtdReport);
                // Refresh and RefreshMenu are both loaded from MenuIdentifier.Refresh; renaming or
                // removing the identifier affects both properties.
                Refresh = GetMenuItemText(MenuIdentifier.Refresh);
                RefreshMenu = GetMenuItemText(MenuIdentifier.Refresh);
                ReplaceTbLinkName = GetMenuItemText(MenuIdentifier.ReplaceTbLinkName);
                HeaderFooter = GetMenuItemText(MenuIdentifier.HeaderFooter);
                Properties = GetMenuItemText(MenuIdentifier.Properties);
                ChartOfAccounts = GetMenuItemText(MenuIdentifier.ChartOfAccounts);
                // FreezeWorkpaper and FreezeLink share MenuIdentifier.FreezeWorkpaper, so the two
                // names give the same caption.
                FreezeWorkpaper = GetMenuItemText(MenuIdentifier.FreezeWorkpaper);
                FreezeLink = GetMenuItemText(MenuIdentifier.FreezeWorkpaper);
                // UnFreezeWorkpaper and UnfreezeLink share MenuIdentifier.UnFreezeWorkpaper; note
                // the differing capitalization of the two property names.
                UnFreezeWorkpaper = GetMenuItemText(MenuIdentifier.UnFreezeWorkpaper);
                UnfreezeLink = GetMenuItemText(MenuIdentifier.UnFreezeWorkpaper);
                CreateWorkpaperNote = GetMenuItemText(MenuIdentifier.CreateWorkpaperNote);
                TbEditMode = GetMenuItemText(MenuIdentifier.TbEditMode);
                ImportConversionWizard = GetMenuItemText(MenuIdentifier.ImportConversionWizard);
                ConsolidateTb = GetMenuItemText(MenuIdentifier.ConsolidateTb);
                CreateConsolidateReport = GetMenuItemText(MenuIdentifier.CreateConsolidateReport);
                QuickView = GetMenuItemText(MenuIdentifier.QuickView);
                Name = GetMenuItemText(MenuIdentifier.Name);
                Date = GetMenuItemText(MenuIdentifier.Date);
                Tickmark = GetMenuItemText(MenuIdentifier.Tickmark);
                TickmarkDefinition = GetMenuItemText(MenuIdentifier.TickmarkDefinition);
                TickmarkToolbar = GetMenuItemText(MenuIdentifier.TickmarkToolbar);
                TickmarkToolbarName = GetMenuItemText(MenuIdentifier.TickmarkToolbarName);
                WorkpaperReference = GetMenuItemText(MenuIdentifier.WorkpaperReference);
                OpenWorkpaperReference = GetMenuItemText(MenuIdentifier.OpenWorkpaperReference);
                InsertWorkpaperReference = GetMenuItemText(MenuIdentifier.InsertWorkpaperReference);
                ExcelHeaderFooter = GetMenuItemText(MenuIdentifier.ExcelHeaderFooter);
                QuickLinkJumpToTaxByGroup = GetMenuItemText(MenuIdentifier.QuickLinkJumpToTaxByGroup);
                QuickLinkActivateUpdates = GetMenuItemText(MenuIdentifier.QuickLinkActivateUpdates);
                Classifications = GetMenuItemText(MenuIdentifier.Classifications);
                FensatiaHelp = GetMenuItemText(MenuIdentifier.FensatiaHelp);
                CurrentYearBegin = GetMenuItemText(MenuIdentifier.CurrentYearBegin);
                CurrentYearEnd = GetMenuItemText(MenuIdentifier.CurrentYearEnd);
                CurrentPeriodBegin = GetMenuItemText(MenuIdentifier.CurrentPeriodBegin);
                CurrentPeriodEnd = GetMenuItemText(MenuIdentifier.CurrentPeriodEnd);
                CurrentYear = GetMenuItemText(MenuIdentifier.CurrentYear);
                PriorYear = GetMenuItemText(MenuIdentifier.PriorYear);
                PriorYearEnd = GetMenuItemText(MenuIdentifier.PriorYearEnd);
                // Short identifiers are used as they stand: Pye feeds PriorYearEndBalance here,
                // Ppb feeds PriorPeriodBalance, Ppe feeds PriorPeriodEndDate and Py further down
                // feeds PriorYearBalance, while PriorYearEnd and PriorPeriodEnd read their
                // full-named identifiers.
                PriorYearEndBalance = GetMenuItemText(MenuIdentifier.Pye);
                PriorPeriodBegin = GetMenuItemText(MenuIdentifier.PriorPeriodBegin);
                PriorPeriodBalance = GetMenuItemText(MenuIdentifier.Ppb);
                PriorPeriodEnd = GetMenuItemText(MenuIdentifier.PriorPeriodEnd);
                PriorPeriodEndDate = GetMenuItemText(MenuIdentifier.Ppe);
                PeriodSequence = GetMenuItemText(MenuIdentifier.PeriodSequence);
                InsertMillerFootnote = GetMenuItemText(MenuIdentifier.InsertMillerFootnote);
                EngagementHelp = GetMenuItemText(MenuIdentifier.EngagementHelp);
                Frozen = GetMenuItemText(MenuIdentifier.Frozen);
                // The binder, client and firm field captions that follow each map one-to-one to a
                // same-named identifier, so adding a field means adding both a property and a
                // matching line here.
                BinderDateOfReport = GetMenuItemText(MenuIdentifier.BinderDateOfReport);
                BinderReportReleaseDate = GetMenuItemText(MenuIdentifier.BinderReportReleaseDate);
                EngagementInfo = GetMenuItemText(MenuIdentifier.EngagementInfo);
                BinderName = GetMenuItemText(MenuIdentifier.BinderName);
                BinderIndex = GetMenuItemText(MenuIdentifier.BinderIndex);
                BinderDescription = GetMenuItemText(MenuIdentifier.BinderDescription);
                BinderDueDate = GetMenuItemText(MenuIdentifier.BinderDueDate);
                BinderType = GetMenuItemText(MenuIdentifier.BinderType);
                BinderChargeCode = GetMenuItemText(MenuIdentifier.BinderChargeCode);
                LeadPartner = GetMenuItemText(MenuIdentifier.LeadPartner);
                WorkpaperName = GetMenuItemText(MenuIdentifier.WorkpaperName);
                WorkPaperIndex = GetMenuItemText(MenuIdentifier.WorkPaperIndex);
                ClientInfo = GetMenuItemText(MenuIdentifier.ClientInfo);
                ClientName1 = GetMenuItemText(MenuIdentifier.ClientName1);
                ClientName2 = GetMenuItemText(MenuIdentifier.ClientName2);
                ClientIndex = GetMenuItemText(MenuIdentifier.ClientIndex);
                ClientAddress1 = GetMenuItemText(MenuIdentifier.ClientAddress1);
                ClientAddress2 = GetMenuItemText(MenuIdentifier.ClientAddress2);
                ClientCity = GetMenuItemText(MenuIdentifier.ClientCity);
                ClientState = GetMenuItemText(MenuIdentifier.ClientState);
                ClientZip = GetMenuItemText(MenuIdentifier.ClientZip);
                ClientCountry = GetMenuItemText(MenuIdentifier.ClientCountry);
                ClientPhone = GetMenuItemText(MenuIdentifier.ClientPhone);
                ClientFax = GetMenuItemText(MenuIdentifier.ClientFax);
                ClientUrl = GetMenuItemText(MenuIdentifier.ClientUrl);
                PrimaryEmail = GetMenuItemText(MenuIdentifier.PrimaryEmail);
                SecondaryEmail = GetMenuItemText(MenuIdentifier.SecondaryEmail);
                ClientEntityType = GetMenuItemText(MenuIdentifier.ClientEntityType);
                ClientIndustry = GetMenuItemText(MenuIdentifier.ClientIndustry);
                ClientFederalId = GetMenuItemText(MenuIdentifier.ClientFederalId);
                ClientStateId = GetMenuItemText(MenuIdentifier.ClientStateId);
                // Property and identifier are both spelled ClientAternateTaxId, so a lookup by the
                // expected spelling will not find either.
                ClientAternateTaxId = GetMenuItemText(MenuIdentifier.ClientAternateTaxId);
                FirmInfo = GetMenuItemText(MenuIdentifier.FirmInfo);
                FirmName = GetMenuItemText(MenuIdentifier.FirmName);
                FirmAddress1 = GetMenuItemText(MenuIdentifier.FirmAddress1);
                FirmAddress2 = GetMenuItemText(MenuIdentifier.FirmAddress2);
                FirmCity = GetMenuItemText(MenuIdentifier.FirmCity);
                FirmState = GetMenuItemText(MenuIdentifier.FirmState);
                FirmZip = GetMenuItemText(MenuIdentifier.FirmZip);
                FirmCountry = GetMenuItemText(MenuIdentifier.FirmCountry);
                FirmPhone = GetMenuItemText(MenuIdentifier.FirmPhone);
                FirmFax = GetMenuItemText(MenuIdentifier.FirmFax);
                FirmUrl = GetMenuItemText(MenuIdentifier.FirmUrl);
                // PriorYearBalance is set from MenuIdentifier.Py, far from the other prior-year
                // captions, so search this whole body when changing prior-year text.
                PriorYearBalance = GetMenuItemText(MenuIdentifier.Py);
                ChangeSheetName = GetMenuItemText(MenuIdentifier.ChangeSheetName);
                ImportTb = GetMenuItemText(MenuIdentifier.ImportTb);
                // File, SaveAsWeb, PrintPreview, ShareWorkbook, Help, Print, Print2, Window, Fill
                // and Save form the English group whose French partners are assigned in the
                // closing block.
                File = GetMenuItemText(MenuIdentifier.File);
                SaveToEngagementBinder = GetMenuItemText(MenuIdentifier.SaveToEngagementBinder);
                CheckSourceTb = GetMenuItemText(MenuIdentifier.CheckSourceTb);
                Addin = GetMenuItemText(MenuIdentifier.Addin);
                SaveAsWeb = GetMenuItemText(MenuIdentifier.SaveAsWeb);
                PrintPreview = GetMenuItemText(MenuIdentifier.PrintPreview);
                ShareWorkbook = GetMenuItemText(MenuIdentifier.ShareWorkbook);
                Help = GetMenuItemText(MenuIdentifier.Help);
                Print = GetMenuItemText(MenuIdentifier.Print);
                Print2 = GetMenuItemText(MenuIdentifier.Print2);
                Window = GetMenuItemText(MenuIdentifier.Window);
                Fill = GetMenuItemText(MenuIdentifier.Fill);
                Save = GetMenuItemText(MenuIdentifier.Save);
                // ImportExcelQuickBooksData and CopyQuickBooksToClipBoard read identifiers with
                // the same names as the properties, so renaming one side needs the other renamed
                // to keep compiling.
                ImportExcelQuickBooksData = GetMenuItemText(MenuIdentifier.ImportExcelQuickBooksData);
                AddJeWithLinks = GetMenuItemText(MenuIdentifier.AddJeWithLinks);
                AddLinksToExistingJe = GetMenuItemText(MenuIdentifier.AddLinksToExistingJe);
                RefreshAllJeLinks = GetMenuItemText(MenuIdentifier.RefreshAllJeLinks);
                FundsSetup = GetMenuItemText(MenuIdentifier.FundsSetup);
                CopyQuickBooksToClipBoard = GetMenuItemText(MenuIdentifier.CopyQuickBooksToClipBoard);
                
                // French captions, one identifier each, paired by name with the English group
                // above; this constructor does not choose between languages by culture, so callers
                // decide which of the two properties to read.
                FileFrench = GetMenuItemText(MenuIdentifier.FileFrench);
                SaveAsWebFrench = GetMenuItemText(MenuIdentifier.SaveAsWebFrench);
                PrintPreviewFrench = GetMenuItemText(MenuIdentifier.PrintPreviewFrench);
                ShareWorkbookFrench = GetMenuItemText(MenuIdentifier.ShareWorkbookFrench);
                HelpFrench = GetMenuItemText(MenuIdentifier.HelpFrench);
                PrintFrench = GetMenuItemText(MenuIdentifier.PrintFrench);
                // Print2French pairs with Print2 and PrintFrench with Print, keeping the two print
                // captions distinct in French as in English.
                Print2French = GetMenuItemText(MenuIdentifier.Print2French);
                WindowFrench = GetMenuItemText(MenuIdentifier.WindowFrench);
                FillFrench = GetMenuItemText(MenuIdentifier.FillFrench);
                // SaveFrench closes the French group and pairs with Save, set earlier from
                // MenuIdentifier.Save.
                SaveFrench = GetMenuItemText(MenuIdentifier.SaveFrench);
                // SpellCheck is set last and has no French partner in this constructor, so only
                // its single caption is loaded.
                SpellCheck = GetMenuItemText(MenuIdentifier.SpellCheck);

            }
        }
    }
}
