/*
 * Opens the legacy report columns dialog modally and hands an OrderedDictionary of columns in and
 * back out through a ref parameter. RunFromReportProperties marks the view as called from a
 * leadsheet property and passes the caller's re-entry flag. RunFromReportCreate clears that mark
 * and makes no re-entry call. Both set every input on the view, call Form_Load explicitly and then
 * ShowDialog. After the dialog closes, each reads the view's collection back. No model or
 * presenter is built here.
 */
using System.Collections.Specialized;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class LegacyReportColumnsOrchestrator :
    Orchestrator<LegacyReportColumnsModel, ILegacyReportColumnsView, LegacyReportColumnsPresenter>
{
    #region Constructors

    [Trace]
    public LegacyReportColumnsOrchestrator(ICommandContext commandContext) : base(commandContext)
    {
    }
    #endregion
        
    #region Public Methods

    [Trace]
    public void RunFromReportProperties(
        string binderGuid,
        bool includeDetails,
        ref OrderedDictionary parentColumnCollection,
        ref bool formatReEntry)
    {
        using var view = new LegacyReportColumnsView();
        view.SetBinderGuid(binderGuid);
        view.SetbCalledByLeadsheetProperty(true);
        view.IncludeDetails = includeDetails;
        view.ParentColumnCollection = parentColumnCollection;
        // The collection is passed again with the flag, so the view gets both the old re-entry
        // state and the columns it applies to.
        view.SetbIsReEntry(formatReEntry, parentColumnCollection);
        // The flag is set only after SetbIsReEntry has read it. A first call passes the caller's
        // value; a later call with the same variable passes true.
        formatReEntry = true;
        // Form_Load runs after all the setters, so loading sees the binder, the mode, the details
        // flag and the collection.
        view.Form_Load();
        view.ShowDialog();
        // The caller's reference is replaced with whatever the view holds after the dialog closes.
        parentColumnCollection = view.ParentColumnCollection;
    }

    /// <summary>
    /// This is only called for a new legacy report when setting
    /// up the report columns.
    /// </summary>
    [Trace]
    public void RunFromReportCreate(
        string binderGuid,
        bool includeDetails,
        ref OrderedDictionary parentColumnCollection)
    {
        using var view = new LegacyReportColumnsView();
        view.SetBinderGuid(binderGuid);
        // The value false selects the new-report path, which skips the re-entry setup.
        view.SetbCalledByLeadsheetProperty(false);
        view.IncludeDetails = includeDetails;
        view.ParentColumnCollection = parentColumnCollection;
        view.Form_Load();
        view.ShowDialog();
        parentColumnCollection = view.ParentColumnCollection;
    }
    #endregion
}
