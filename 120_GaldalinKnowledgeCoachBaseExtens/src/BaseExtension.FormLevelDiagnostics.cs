using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// Base implementation of Title Extension
    /// It has different diagnostics methods which are supported by Commercial, commercial 3 and Commercial 4
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3
    {
        #region FormlevelDiagnostics
        /// <summary>
        /// Creates the table diagnostics for the content when the Name and Title table has entries
        /// </summary>
        /// <param name="strContentKey">Key of the content to diagnose</param>
        /// <param name="arrParameters">Container and diagnostic list</param>
        public virtual void GenerateFormLevelDiagnosticsAID901(string strContentKey, params object[] arrParameters)
        {
            // All failures inside are traced and swallowed, so a diagnostics pass never throws to
            // the caller. A failure part way through can leave the list with removals done and
            // nothing added.
            try
            {
                //
                // Check to see if the Key Engagement Team Member grid has been cleared out
                // if so check to see if the diagnostic already exist in the collection, then delete
                // it.  Check to ensure that NameAndTitle is not blank, if it is continue with
                // diagnostic test
                IObjectCollection keQuestionCol = BinderDataStore.GetCollection(
                                                                TitleID,
                                                                "PRIMARYMAJORCONTAINERLIST",
                                                                ContentKey.NameAndTitle);
                // Diagnostic list
                DiagnosticDataList psDiag = arrParameters[1] as DiagnosticDataList;
                // Stays false when the NameAndTitle collection has no rows. An empty grid
                // therefore only clears diagnostics and never reaches the table check.
                Boolean tableHasEntries = false;
                foreach (IObject tmpObj in keQuestionCol.ObjectList)
                {
                    // Only the text1 cell decides whether a row counts. Any non-empty value, even
                    // whitespace, marks the table as filled.
                    IObjectProperty op = tmpObj.SearchCellsBasedOnKey("text1");

                    if (op != null && !String.IsNullOrEmpty(op.Value))
                    {
                        tableHasEntries = true;
                        // A single filled row is enough, so the scan stops at the first one.
                        break;
                    }
                }
                // This runs before the entries check and does not depend on it.
                // Unanswered-question entries are removed whether or not the table has entries.
                if (psDiag != null && psDiag.Count > 0)
                {
                    // clear out the unanswered question diagnostic errors...the table is filled in meaning
                    // there is someone in the table.
                    psDiag.RemoveByType(UnansweredQuestion);
                }
                if (tableHasEntries)
                {
                    // The original parameter array is passed on, so FormTableDiagnostics sees the
                    // same container at index 0 and diagnostic list at index 1.
                    FormTableDiagnostics("COMMON", strContentKey, arrParameters);
                }
            }
            catch (Exception ex)
            {
                // Tracing is the only trace of a failure. The caller gets no signal that
                // diagnostics were skipped.
                GaldalinTrace.WriteException(ex);
            }
        }

        // The following methods sets the table name and Container name for the 
        // corresponding Content Key 
        /// <summary>
        /// Matrisk Participant content diagnostics if tableColumn is empty
        /// Use <seealso cref="FormTableDiagnostics"/> method 
        /// </summary>
        public virtual void MatriskParticipantsTableDiagnostics(params object[] arrParameters)
        {
            // The container name passed here must match what FormTableDiagnostics expects for this
            // content key.
            FormTableDiagnostics("COMMON", ContentKey.MatRiskParticipants, arrParameters);
        }
        /// <summary>
        /// My creates cycle Affecting service organization diagnostics if tableColumn is empty
        /// Use <seealso cref="FormTableDiagnostics"/> method 
        /// </summary>
        public virtual void CycleAffectedByServiceOrgTableDiagnostics(params object[] arrParameters)
        {
            // This is the only wrapper that passes a container name other than "COMMON".
            FormTableDiagnostics("Serviceorganization", ContentKey.CycleAffectedByServiceOrg, arrParameters);
        }
        /// <summary>
        /// Creates Significant Issues and Resolution diagnostics if tableColumn is empty
        /// Use <seealso cref="FormTableDiagnostics"/> method 
        /// </summary>
        public virtual void SignificantIssueandResolutionTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", ContentKey.SignificantIssueandResolution, arrParameters);
        }
        /// <summary>
        /// Creates NaturalOfService content diagnostics if tableColumn is empty
        /// Use <seealso cref="FormTableDiagnostics"/> method 
        /// </summary>
        public virtual void NatureOfNonauditServiceTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", ContentKey.NatureOfNonauditService, arrParameters);
        }

        #endregion FormlevelDiagnostics
        /// <summary>
        /// Creates the scoping diagnostic when a scoping row that is not flagged has assertion level risks
        /// </summary>
        /// <param name="arrParameters">Container and diagnostic list</param>
        public virtual void ScopingTableDiagnostics(params object[] arrParameters)
        {
            // Exceptions are traced and swallowed, the same as in
            // GenerateFormLevelDiagnosticsAID901.
            try
            {
                // arrParameters must hold the container at index 0 and the DiagnosticDataList at
                // index 1. A wrong type gives null here and then fails on the next dereference,
                // which the catch absorbs.
                IObjectContainer container = arrParameters[0] as IObjectContainer;

                DiagnosticDataList psDiag = arrParameters[1] as DiagnosticDataList;

                WorkpaperDataStore ws = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                //if the parent content is hidden skip the diagnostics
                if (ws == null)
                {
                    // This returns before any removal, so diagnostics already in the list stay as
                    // they are while the parent content is hidden.
                    return;
                }

                Boolean isRiskExist = false;
                ContainerList pspLkoList = null;
                Container tmpCon = null;
                IObjectCollection assertionlevelRiskCollection = null;
                // if the diagnostic is already set, clear it out
                if (psDiag != null && psDiag.Count > 0)
                {
                    // Earlier PotentialError entries are cleared before the rescan. A run that
                    // finds no risk then leaves no stale scoping diagnostic behind.
                    psDiag.RemoveByType(PotentialError);
                }
                IObjectCollection scopingCol = ws.VolatileContainer.GetContent(ContentKey.Scoping);

                pspLkoList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");

                foreach (IObject tmpObj in scopingCol.ObjectList)
                {
                    // A row is checked only when neither column is marked. The comparison trims
                    // and upper-cases the value, so " x " counts as marked. A missing cell would
                    // throw here and end the whole pass.
                    if (tmpObj.SearchCellsBasedOnKey("SigFraudRisk").Value.Trim().ToUpper() != "X"
                        && tmpObj.SearchCellsBasedOnKey("substantivetesting").Value.Trim().ToUpper() != "X")
                    {
                        // locate the program step
                        tmpCon = pspLkoList.GetContainerByKey(TitleID, tmpObj.Key);

                        // collect the risk collection
                        if (tmpCon != null)
                        {
                            // The program step is looked up by the scoping row's key, so scoping
                            // rows and audit-program containers must share keys.
                            assertionlevelRiskCollection = tmpCon.GetContent(ContentKey.AssertionLevelRisk);

                            // An empty or absent risk collection counts as no risk for this row.
                            if (assertionlevelRiskCollection != null && assertionlevelRiskCollection.ObjectList.Count > 0)
                            {
                                isRiskExist = true;
                                // One qualifying row is enough, because at most one scoping
                                // diagnostic is added per run.
                                break;
                            }
                        }
                    }
                }

                // Only one diagnostic is added, however many rows qualify.
                if (isRiskExist)
                {
                    DiagnosticData tmpDD = BinderDataStore.CreateDiagnosticsData(TitleID, container as Container, "ScopingTableLevelDiagnostics");
                    // The ID is set to the Scoping key so that this diagnostic can be told apart
                    // from others in the list.
                    tmpDD.ID = ContentKey.Scoping;
                    psDiag.Add(tmpDD);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
