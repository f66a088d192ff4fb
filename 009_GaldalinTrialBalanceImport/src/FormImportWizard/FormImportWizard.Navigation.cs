/*
 * Drives the import wizard's Next and Back buttons. Each click is routed by the chosen import
 * source to a source-specific handler, which switches on the current page index of the tab that
 * source follows. Forward steps validate the current page, run an import where the step calls for
 * one, then select and load the next page. A false validation or import result returns early and
 * leaves the page where it was. Several sources show a page on one tab while also selecting a
 * hidden companion page on MainTab, so later clicks can switch on MainTab's index. Every click
 * ends in EndNavigation.
 */
namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    using Galdalin.TrialBalance.BL.Office;
    using Galdalin.TrialBalance.DAL.Import.Common;
    using Galdalin.TrialBalance.DAL.Import.GaldalinTb;
    using Galdalin.TrialBalance.Data.Import;
    using Galdalin.TrialBalance.Import.Syvofen;
    using Galdalin.TrialBalance.Import.Csa;
    using Galdalin.TrialBalance.Import.GaldalinTb;
    using System.Windows.Forms;

    internal partial class FormImportWizard : Form, IFormImportWizard
    {
        /// <summary>
        /// Tab stops and the column menu are cleared before any page change. EndNavigation, in the
        /// finally block, restores them and settles deferred pages even if a handler throws. The
        /// wait cursor covers the whole step.
        /// </summary>
        private void HandleNextButton()
        {
            using (new CommonLibrary.CommonUI.ScopeWaitCursor(this))
            {
                try
                {
                    this.ClearTabStops();

                    this.UnloadColumnMenu();

                    // The source page is validated only while MainTab shows page 0, before the
                    // source handler moves away from it. Its result is not used to stop the switch
                    // below.
                    if (this.MainTab.SelectedPageIndex == PageIndex_MainTab.ImportSourcePage_0)
                        this.ValidatePage_ImportSourcePage();

                    // An ImportSource value not listed here runs no handler but still reaches
                    // EndNavigation.
                    switch (this.ImportSource)
                    {
                        case Infrastructure.Enums.ImportSourceType.Syvofen:

                            this.HandleNextButton_Syvofen();

                            break;
                        case Infrastructure.Enums.ImportSourceType.Clipboard:

                            this.HandleNextButton_Clipboard();

                            break;
                        case Infrastructure.Enums.ImportSourceType.Csa:

                            this.HandleNextButton_Csa();

                            break;
                        case Infrastructure.Enums.ImportSourceType.GaldalinTb:

                            this.HandleNextButton_GaldalinTb();

                            break;
                        case Infrastructure.Enums.ImportSourceType.TextFile:

                            this.HandleNextButton_TextFile();

                            break;
                    }
                }
                finally
                {
                    this.EndNavigation();
                }
            }
        }

        private void HandleBackButton()
        {
            using (new CommonLibrary.CommonUI.ScopeWaitCursor(this))
            {
                try
                {
                    this.ClearTabStops();

                    this.UnloadColumnMenu();

                    // Back always asks the live editor to unload the shared TB for the current
                    // binder and workpaper, whichever source and page is active. Next never makes
                    // this call.
                    this._liveEditor.ProcessUnloadShareTB(this._binderGuid, this._workpaperGuid);

                    switch (this.ImportSource)
                    {
                        case Infrastructure.Enums.ImportSourceType.Syvofen:

                            this.HandleBackButton_Syvofen();

                            // Returning from inside the try still runs the finally block, so
                            // Syvofen, Csa and GaldalinTb behave the same as the break cases;
                            // EndNavigation always runs.
                            return;
                        case Infrastructure.Enums.ImportSourceType.Clipboard:

                            this.HandleBackButton_Clipboard();

                            break;
                        case Infrastructure.Enums.ImportSourceType.Csa:

                            this.HandleBackButton_Csa();

                            return;
                        case Infrastructure.Enums.ImportSourceType.GaldalinTb:

                            this.HandleBackButton_GaldalinTb();

                            return;
                        case Infrastructure.Enums.ImportSourceType.TextFile:

                            this.HandleBackButton_TextFile();

                            break;
                    }
                }
                finally
                {
                    this.EndNavigation();
                }
            }
        }

        /// <summary>
        /// The steps run in this order: SetTabStops runs after deferred pages are selected, so it
        /// sees the pages that finally end up selected. Activate comes last, once the layout is
        /// settled.
        /// </summary>
        private void EndNavigation()
        {
            this.HideProgressBar();

            this.SelectDeferredPages();

            this.SetTabStops();

            this.Activate();
        }

        /// <summary>
        /// Deferred visible pages on all three tabs are selected before deferred hidden ones. Each
        /// tab is checked for both kinds, so SelectDeferredPage can be called twice on one tab in a
        /// single pass.
        /// </summary>
        private void SelectDeferredPages()
        {
            if (this.MainTab.HasVisibleDeferredPage)
                this.MainTab.SelectDeferredPage();

            if (this.GaldalinTbTab.HasVisibleDeferredPage)
                this.GaldalinTbTab.SelectDeferredPage();

            if (this.ThirdPartyTab.HasVisibleDeferredPage)
                this.ThirdPartyTab.SelectDeferredPage();

            if (this.MainTab.HasHiddenDeferredPage)
                this.MainTab.SelectDeferredPage();

            if (this.GaldalinTbTab.HasHiddenDeferredPage)
                this.GaldalinTbTab.SelectDeferredPage();

            if (this.ThirdPartyTab.HasHiddenDeferredPage)
                this.ThirdPartyTab.SelectDeferredPage();
        }

        /// <summary>
        /// Only the accounts page reacts to Next here. Any false result returns before
        /// UnloadLiveEditor, so the editor stays loaded while the user corrects the page. It is
        /// unloaded only once the summary page is reached.
        /// </summary>
        private void HandleNextButton_Clipboard()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.AccountsPage_4:

                    if (!this.LoadLiveEditor()) return;

                    if (!this.ValidatePage_AccountsPage()) return;

                    if (!this.ExecuteAccountsPageImport()) return;

                    this.NavigateNext_AccountsPage_To_SummaryPage();

                    this.UnloadLiveEditor();

                    break;
            }
        }

        /// <summary>
        /// Clipboard Back adds nothing beyond the shared work in HandleBackButton.
        /// </summary>
        private void HandleBackButton_Clipboard()
        {
        }

        /// <summary>
        /// The text-file path has three steps: source page to text-file page, text-file page to
        /// accounts page, and accounts page to summary. The text-file page reuses MainTab's page 1
        /// index.
        /// </summary>
        private void HandleNextButton_TextFile()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.ImportSourcePage_0:

                    this.NavigateNext_ImportSourcePage_To_TextFilePage();

                    break;
                // For the text-file source this page index is reused as the text-file page, so
                // "Syvofen" in the name does not mean Syvofen data here.
                case PageIndex_MainTab.SyvofenPage_1_Hidden:

                    // If the live editor cannot be loaded, the step ends before the Next button
                    // state is recomputed.
                    if (!this.LoadLiveEditor()) return;

                    if (this.ValidatePage_TextFilePage())
                        this.NavigateNext_TextFilePage_To_AccountsPage();

                    // This runs whether or not validation passed and the accounts page was
                    // reached. Next stays enabled only when both fields hold text; an empty client
                    // file path, for example, leaves it disabled.
                    this._bottomPane_NextButton.Enabled = this._textFilePage_EngagementTrialBalanceComboBox.Text != string.Empty
                                                               && this._textFilePage_ClientFilePathTextBox.Text != string.Empty;

                    this.UnloadLiveEditor();

                    break;
                case PageIndex_MainTab.AccountsPage_4:

                    // On this text-file step the live editor is not loaded again before validation
                    // and import. It is still unloaded after the summary page is shown.
                    if (!this.ValidatePage_AccountsPage()) return;

                    if (!this.ExecuteAccountsPageImport()) return;

                    this.NavigateNext_AccountsPage_To_SummaryPage();

                    this.UnloadLiveEditor();

                    break;
            }
        }

        /// <summary>
        /// The accounts page is selected first so that LoadPage_AccountsPage works against it. If
        /// loading fails, the wizard goes straight back and reloads the text-file page, so the user
        /// never stays on a half-loaded accounts page.
        /// </summary>
        private void NavigateNext_TextFilePage_To_AccountsPage()
        {
            this.MainTab.SelectPage(PageIndex_MainTab.AccountsPage_4, true, false);

            if (!this.LoadPage_AccountsPage())
                this.NavigateBack_AccountsPage_To_TextFilePage();
        }

        private void NavigateNext_ImportSourcePage_To_TextFilePage()
        {
            // This passes true for the page 1 index because it is the page the user works on here.
            // The Csa, Syvofen and GaldalinTb paths pass false for the same index.
            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, true, false);

            this.LoadPage_TextFilePage();
        }

        private void NavigateNext_AccountsPage_To_SummaryPage()
        {
            // Clipboard, text-file and Csa all reach the same summary page through
            // LoadPage_SummaryPage.
            this.MainTab.SelectPage(PageIndex_MainTab.SummaryPage_5, true, false);

            this.LoadPage_SummaryPage();
        }

        /// <summary>
        /// Back is handled only from the text-file page and the accounts page. From any other index
        /// it does nothing beyond the shared work.
        /// </summary>
        private void HandleBackButton_TextFile()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.SyvofenPage_1_Hidden:

                    this.NavigateBack_TextFilePage_To_ImportSourcePage();

                    break;
                case PageIndex_MainTab.AccountsPage_4:

                    this.NavigateBack_AccountsPage_To_TextFilePage();

                    break;
            }
        }

        /// <summary>
        /// Going back reloads the text-file page with LoadPage_TextFilePage, just as the forward
        /// step does.
        /// </summary>
        private void NavigateBack_AccountsPage_To_TextFilePage()
        {
            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, true, false);

            this.LoadPage_TextFilePage();
        }

        private void NavigateBack_TextFilePage_To_ImportSourcePage()
        {
            this.MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);

            this.LoadPage_ImportSourcePage();
        }

        /// <summary>
        /// Next on the GaldalinTb summary page closes the form instead of moving to another page.
        /// </summary>
        private void HandleNextButton_GaldalinTb()
        {
            switch (this.GaldalinTbTab.SelectedPageIndex)
            {
                // GaldalinTb navigation follows GaldalinTbTab's page index, not MainTab's. MainTab
                // is moved only as a hidden companion so the two stay in step.
                case PageIndex_GaldalinTbTab.ImportSourcePage_0_Hidden:

                    this.NavigateNext_ImportSourcePage_To_GaldalinTbPage();

                    break;
                case PageIndex_GaldalinTbTab.GaldalinTbPage_1:

                    if (!this.ValidatePage_GaldalinTbPage()) return;

                    // After validation passes, the import result is kept in
                    // _galdalinTbImportResult and the summary page follows in the same click. This
                    // is a separate field from the _importResult used by Csa and Syvofen.
                    this._galdalinTbImportResult = this.ExecuteGaldalinTbImport();

                    this.NavigateNext_GaldalinTbPage_To_GaldalinTbSummaryPage();

                    break;
                case PageIndex_GaldalinTbTab.SummaryPage_5:

                    this.Close();

                    break;
            }
        }

        /// <summary>
        /// Back always returns to the source page, whichever GaldalinTb page is showing.
        /// </summary>
        private void HandleBackButton_GaldalinTb()
        {
            this.NavigateBack_GaldalinTbPage_To_ImportSourcePageIndex();
        }

        /// <summary>
        /// GaldalinTbTab shows the working page, while MainTab moves to its page 1 index without
        /// being shown. The true and false arguments mark which of the two selections is the
        /// visible one.
        /// </summary>
        private void NavigateNext_ImportSourcePage_To_GaldalinTbPage()
        {
            this.GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.GaldalinTbPage_1, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, false, false);

            this.LoadPage_GaldalinTbPage();
        }

        /// <summary>
        /// Both tabs move to their summary index; only GaldalinTbTab's is selected as the visible
        /// one.
        /// </summary>
        private void NavigateNext_GaldalinTbPage_To_GaldalinTbSummaryPage()
        {
            this.GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.SummaryPage_5, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SummaryPage_5, false, false);

            this.LoadPage_GaldalinTbSummaryPage();
        }

        /// <summary>
        /// Since the source page is the first page, Back is disabled and Next is re-enabled. Next's
        /// caption is reset to form text 3200, the same text that Csa Back restores.
        /// </summary>
        private void NavigateBack_GaldalinTbPage_To_ImportSourcePageIndex()
        {
            this.GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.ImportSourcePage_0_Hidden, false, false);

            this.MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);

            this.LoadPage_ImportSourcePage();

            this._bottomPane_NextButton.Text = Infrastructure.Localizer.GetFormText(FormImportWizard.FormId, 3200);
            this._bottomPane_NextButton.Enabled = true;

            this._bottomPane_BackButton.Enabled = false;
        }

        /// <summary>
        /// Csa steps follow MainTab's companion index: page 1 is the Csa page and page 2 is the
        /// groupings page. The Csa page itself lives on ThirdPartyTab.
        /// </summary>
        private void HandleNextButton_Csa()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.ImportSourcePage_0:

                    this.NavigateNext_ImportSourcePage_To_CsaPage();

                    break;
                case PageIndex_MainTab.SyvofenPage_1_Hidden:

                    if (!this.ValidatePage_CsaPage()) return;

                    this.NavigateNext_CsaPage_To_GroupingsPage();

                    break;
                case PageIndex_MainTab.GroupingsPage_2_Hidden:

                    // The grouping check uses the proxy for the selected source; Syvofen passes
                    // its own proxy in the same place.
                    if (!this.ValidatePage_GroupingsPage(this._csaImportProxy)) return;

                    // The request and result are built from the current form values. The importer
                    // fills the result, and a false return keeps the user on the groupings page.
                    var request = this.CreateCsaImportRequestFromForm();

                    var result = this.CreateCsaImportResultFromForm();

                    var importer = new CsaImporter();

                    if (!importer.Execute(request, result)) return;

                    // _importResult is shared with the Syvofen path and is set only after a
                    // successful Execute.
                    this._importResult = result;

                    this.NavigateNext_GroupingsPage_To_CsaSummaryPage();

                    break;
            }
        }

        /// <summary>
        /// ThirdPartyTab shows the Csa page. MainTab's page 1 index is selected silently so that
        /// the Csa Next and Back handlers know which step is active.
        /// </summary>
        private void NavigateNext_ImportSourcePage_To_CsaPage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.CsaPage_6, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, false, false);

            this.LoadPage_CsaPage();
        }

        private void NavigateNext_CsaPage_To_GroupingsPage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.GroupingsPage_2, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.GroupingsPage_2_Hidden, false, false);

            this.LoadPage_GroupingsPage();
        }

        /// <summary>
        /// At the summary step the roles swap: ThirdPartyTab moves to a hidden page, and MainTab
        /// shows the summary.
        /// </summary>
        private void NavigateNext_GroupingsPage_To_CsaSummaryPage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.SummaryPage_5_Hidden, false, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SummaryPage_5, true, false);

            this.LoadPage_SummaryPage();
        }

        /// <summary>
        /// Back from the summary page matches no case here, so only Next's caption is reset.
        /// </summary>
        private void HandleBackButton_Csa()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.SyvofenPage_1_Hidden:

                    this.NavigateBack_CsaPage_To_ImportSourcePage();

                    break;
                case PageIndex_MainTab.GroupingsPage_2_Hidden:

                    this.NavigateBack_GroupingsPage_To_CsaPage();

                    break;
            }

            // This reset runs after every Csa Back, whichever case was taken.
            this._bottomPane_NextButton.Text = Infrastructure.Localizer.GetFormText(FormImportWizard.FormId, 3200);
        }

        /// <summary>
        /// Going back re-selects the Csa page and re-enables Next, but does not call
        /// LoadPage_CsaPage as the forward step does.
        /// </summary>
        private void NavigateBack_GroupingsPage_To_CsaPage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.CsaPage_6, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, false, false);

            this._bottomPane_NextButton.Enabled = true;
        }

        /// <summary>
        /// Going back selects the source page and sets the buttons directly, without calling
        /// LoadPage_ImportSourcePage as the GaldalinTb Back path does.
        /// </summary>
        private void NavigateBack_CsaPage_To_ImportSourcePage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.ImportSourcePage_0_Hidden, false, false);

            this.MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);

            this._bottomPane_BackButton.Enabled = false;
            this._bottomPane_NextButton.Enabled = true;
        }

        /// <summary>
        /// The Syvofen steps mirror the Csa steps on the same MainTab indices, using the Syvofen
        /// proxy for the grouping check and SyvofenImporter for the import.
        /// </summary>
        private void HandleNextButton_Syvofen()
        {
            switch (this.MainTab.SelectedPageIndex)
            {
                case PageIndex_MainTab.ImportSourcePage_0:

                    this.NavigateNext_ImportSourcePage_To_SyvofenPage();

                    break;
                case PageIndex_MainTab.SyvofenPage_1_Hidden:

                    if (!this.ValidatePage_SyvofenPage()) return;

                    this.NavigateNext_SyvofenPage_To_GroupingsPage();

                    break;
                case PageIndex_MainTab.GroupingsPage_2_Hidden:

                    if (!this.ValidatePage_GroupingsPage(this._syvofenImportProxy)) return;

                    var request = this.CreateSyvofenImportRequestFromForm();

                    var result = this.CreateSyvofenImportResultFromForm();

                    var importer = new SyvofenImporter();

                    // A false Execute keeps the user on the groupings page, and _importResult is
                    // left as it was.
                    if (!importer.Execute(request, result)) return;

                    this._importResult = result;

                    this.NavigateNext_GroupingsPage_To_SyvofenSummaryPage();

                    break;
            }
        }

        /// <summary>
        /// ThirdPartyTab shows the Syvofen page, while MainTab's page 1 index is selected silently
        /// as the step marker read by HandleNextButton_Syvofen.
        /// </summary>
        private void NavigateNext_ImportSourcePage_To_SyvofenPage()
        {
            this.ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.SyvofenPage_1, true, false);

            this.MainTab.SelectPage(PageIndex_MainTab.SyvofenPage_1_Hidden, false, false);

            this.LoadPage_SyvofenPage();
        }
    }
}
