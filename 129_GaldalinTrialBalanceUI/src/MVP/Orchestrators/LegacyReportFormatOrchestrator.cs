/*
 * Runs the same legacy report columns dialog as LegacyReportColumnsOrchestrator, in the same
 * steps, but its base type is given the concrete LegacyReportColumnsView in place of the view
 * interface. The properties path marks the view as called from a leadsheet property and hands over
 * the re-entry flag and the current columns. The create path does neither. Both then load and show
 * the dialog modally and copy the view's column collection back through the ref parameter.
 */
using System.Collections.Specialized;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public class LegacyReportFormatOrchestrator :
    Orchestrator<LegacyReportColumnsModel, LegacyReportColumnsView, LegacyReportColumnsPresenter>
{
    #region Constructors

    [Trace]
    public LegacyReportFormatOrchestrator(ICommandContext commandContext) : base(commandContext)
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
        // The view reads the incoming flag before it is forced to true on the next line. Only the
        // first call that shares the caller's variable sees the original value.
        view.SetbIsReEntry(formatReEntry, parentColumnCollection);
        formatReEntry = true;
        view.Form_Load();
        view.ShowDialog();
        // The collection is read after ShowDialog returns but before the using declaration
        // disposes the view.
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
        // Here false marks the new-report path, and SetbIsReEntry is never called.
        view.SetbCalledByLeadsheetProperty(false);
        view.IncludeDetails = includeDetails;
        view.ParentColumnCollection = parentColumnCollection;
        view.Form_Load();
        view.ShowDialog();
        parentColumnCollection = view.ParentColumnCollection;
    }
    #endregion
}
