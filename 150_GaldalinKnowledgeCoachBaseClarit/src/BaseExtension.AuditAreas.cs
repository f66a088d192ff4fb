/*
 * Handles triggers raised when risk rows, program-step risk links and audit area names or
 * assertions change, and builds the pipe-delimited audit area and industry name lists. Each event
 * handler receives a params array whose index 0 is the changed property and index 1, where used,
 * is that property's previous value. The handlers copy values between the BinderDataStore
 * collections of the title identified by TitleID, creating or removing rows in finding,
 * per-audit-area risk and relevant-assertion collections, and register data flows back to their
 * source rows. UpdateAuditArea stores the audit area name on the program container, and
 * FlowRiskData later reads it when tagging specific-risk findings. Each method catches every
 * exception and writes it to the trace, so a failure stops the rest of that handler without
 * reaching the caller.
 */
#region Namespaces

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

#endregion

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension: IKnowledgeCoachTitleExtension4
    {
        #region Event Methods

        /// <summary>
        /// This method is triggered when ever user create a new risk entry
        /// </summary>
        /// <param name="arrParameters">'0' - trigger parameter index, '1' - old value of the trigger parameter index</param>
        /// <returns>void</returns>
        public virtual void FlowRiskData(params Object[] arrParameters)
        {
            // Working references reused across the branches below. oObjectProperty,
            // oObjectCollection and oObject are reassigned in several branches, so each branch
            // must look them up again rather than rely on an earlier value.
            IObjectProperty oObjectProperty = null;
            IObjectCollection oObjectCollection = null;
            IObject oObject = null;
            IObjectProperty iopWorkpaperIdentified;
            string strOldWorkpaperID;
            WorkpaperDataStore wdsToWorkpaperDataStore = null;
            IObjectContainer oObjectContainer = null;

            try
            {
                // Index 0 is the cell whose change fired the trigger. Its Key decides which branch
                // below runs, such as "name", "description", "wpidentified", "cshrcpt" or
                // "riskname".
                iopWorkpaperIdentified = arrParameters[0] as IObjectProperty;

                // A null previous value becomes an empty string, so the later IsNullOrEmpty and
                // IsStringEqual checks treat "no previous value" the same way. A non-string entry
                // also yields null through the as cast.
                strOldWorkpaperID = arrParameters[1] != null ? (arrParameters[1] as String) : string.Empty;

                // The workpaper that owns the FinancialLevelRisks collection is passed to every
                // flow registration below as the source workpaper, including for rows of other
                // risk collections.
                IObjectCollection iocFinancialLevelRisks = this.BinderDataStore.GetCollection( this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks" );
                WorkpaperDataStore wdsAtAssertionLevelWorkpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection( iocFinancialLevelRisks );

                // Work is done only while the changed row is still in its own object list. A row
                // that has already been removed from the list skips every update, so no findings
                // or copies are created for it.
                if( iopWorkpaperIdentified.ParentPropertyList.ParentRow.ParentObjectList.Contains( iopWorkpaperIdentified.ParentPropertyList.ParentRow ) )
                {
                    // A change to either the name or the type refreshes the risk assessment line.
                    // Only a name change also rebuilds the combined riskname cell and renames the
                    // risk in program steps.
                    if( iopWorkpaperIdentified.Key.IsStringEqual( "name" ) || iopWorkpaperIdentified.Key.IsStringEqual( "type" ) )
                    {
                        if( iopWorkpaperIdentified.Key.IsStringEqual( "name" ) )
                        {
                            // riskname holds the name and the description joined by a newline. For
                            // example, name "Fraud" with description "Revenue cut-off" gives
                            // "Fraud", a newline, then "Revenue cut-off".
                            oObjectProperty = iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey("riskname");
                            if( oObjectProperty != null )
                                oObjectProperty.Value = ((IDREData)iopWorkpaperIdentified).Value + Environment.NewLine + (iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey("description")).Value;
                        }

                        //Create Risk Assessment Line
                        FlowRiskSpecificInfo( iopWorkpaperIdentified, wdsAtAssertionLevelWorkpaper );

                        //Update Identified Workpaper with this specific Risk
                        if( iopWorkpaperIdentified.Key.IsStringEqual( "name" ) && !strOldWorkpaperID.IsStringEqual( iopWorkpaperIdentified.Value ) )
                        {
                            // In this branch strOldWorkpaperID holds the previous name. The risk
                            // detail for the row key is passed with it so that program steps that
                            // still show the old name can be updated to the risk's current one.
                            RiskDetail rdUpdatedRisk = this.GetRiskDetail( iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key ) as RiskDetail;
                            if( !strOldWorkpaperID.IsStringEqual( iopWorkpaperIdentified.Value ) )
                            {
                                UpDateRiskNameinProgramStep( strOldWorkpaperID, rdUpdatedRisk );
                            }
                        }
                    }
                    else if( iopWorkpaperIdentified.Key.IsStringEqual( "description" ) )
                    {
                        //Update Risk combo
                        oObjectProperty = iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey("riskname");
                        // A description change rebuilds riskname in the same name, newline,
                        // description form that a name change uses, so both edits keep that cell
                        // consistent.
                        if( oObjectProperty != null )
                            oObjectProperty.Value = iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey( "name" ).Value + Environment.NewLine + ((IDREData)iopWorkpaperIdentified).Value;

                        //Create Risk Assessment Line
                        FlowRiskSpecificInfo( iopWorkpaperIdentified, wdsAtAssertionLevelWorkpaper );

                        //Create/Edit Finding
                        RiskDetail rdFinding = this.GetRiskDetail( iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key, false );
                        // The finding and the significant matter both receive the same risk
                        // detail, fetched with false as its second argument, so both reflect the
                        // row as it is after this change.
                        FlowRiskFinding( iopWorkpaperIdentified, wdsAtAssertionLevelWorkpaper, rdFinding );

                        //Create/GetActive Matter
                        FlowRiskSigMatter( iopWorkpaperIdentified, wdsAtAssertionLevelWorkpaper, rdFinding );

                    }
                    else if( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentified" ) ||
                             iopWorkpaperIdentified.Key.IsStringEqual( "wpidentifiedinfo" ) )
                    {
                        //Workpaper IDs
                        if( ( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentified" ) ) &&
                             ( iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey( "wpidentifiedinfo" ) != null ) &&
                             ( !string.IsNullOrEmpty( iopWorkpaperIdentified.ParentPropertyList.SearchBasedOnKey( "wpidentifiedinfo" ).Value ) ) )
                        {
                            // When "wpidentified" changes but the row already has a non-empty
                            // "wpidentifiedinfo", the info value is left to place the finding, so
                            // the plain ID change is ignored here.
                            return;
                        }

                        WorkpaperIdentifiedInRisk wiirIdentifiedWorkpaper = null;

                        // The risk detail's Id is the row key used for the finding in every
                        // FindingsFlow collection, both for removing the old finding and for
                        // adding the new one.
                        RiskDetail rdFinding = this.GetRiskDetail( iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key, false );

                        //Remove the corresponding finding
                        if( !string.IsNullOrEmpty( strOldWorkpaperID ) && !strOldWorkpaperID.IsStringEqual( iopWorkpaperIdentified.Value ) )
                        {
                            // For "wpidentified" the previous value is a workpaper key and is
                            // looked up directly in WorkpaperDataStores.
                            if( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentified" ) )
                            {
                                wdsToWorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores[strOldWorkpaperID];
                            }
                            else if( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentifiedinfo" ) )
                            {
                                // For "wpidentifiedinfo" the previous value is a serialized
                                // WorkpaperIdentifiedInRisk. Its binding info, made up of the
                                // major container list and the binding key, locates the workpaper.
                                wiirIdentifiedWorkpaper = new WorkpaperIdentifiedInRisk();
                                wiirIdentifiedWorkpaper.Deserialize( strOldWorkpaperID );
                                wdsToWorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey( this.TitleID, wiirIdentifiedWorkpaper.DataBindingInfo.MajorContainerList, wiirIdentifiedWorkpaper.DataBindingInfo.DataBindingKey );
                            }

                            // Findings live in the FindingsFlow content of the workpaper's
                            // volatile container. If the old workpaper can't be found, nothing is
                            // removed.
                            oObjectCollection = ( wdsToWorkpaperDataStore != null ) ? wdsToWorkpaperDataStore.VolatileContainer.GetContent("FindingsFlow") : null;
                            if( oObjectCollection != null )
                            {
                                // The finding that was created for this risk in the previously
                                // identified workpaper is removed, so moving a risk to another
                                // workpaper doesn't leave a finding behind in the old one.
                                oObject = oObjectCollection.ObjectList.SearchBasedOnKey( rdFinding.Id );
                                if( oObject != null )
                                    oObjectCollection.ObjectList.Remove( oObject );
                            }
                        }


                        //Create finding
                        wdsToWorkpaperDataStore = null;
                        // Clearing the value creates nothing, so the net effect of a cleared
                        // workpaper is that the old finding is removed.
                        if( !string.IsNullOrEmpty( ( (IDREData)iopWorkpaperIdentified ).Value ) )
                        {
                            if( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentified") )
                            {
                                // The new value is a workpaper key in this case and is used
                                // directly as the index into WorkpaperDataStores.
                                wdsToWorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores[((IDREData)iopWorkpaperIdentified).Value];
                            }
                            else if( iopWorkpaperIdentified.Key.IsStringEqual( "wpidentifiedinfo" ))
                            {
                                wiirIdentifiedWorkpaper = new WorkpaperIdentifiedInRisk();
                                wiirIdentifiedWorkpaper.Deserialize( ( (IDREData)iopWorkpaperIdentified ).Value );
                                wdsToWorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey( this.TitleID, wiirIdentifiedWorkpaper.DataBindingInfo.MajorContainerList, wiirIdentifiedWorkpaper.DataBindingInfo.DataBindingKey);
                                // When no workpaper store matches the binding info, the container
                                // is taken straight from the binder with GetContainerNoCreate.
                                // That call can return null, and in that case no finding is
                                // written.
                                if(wdsToWorkpaperDataStore == null)
                                {
                                    oObjectContainer = this.BinderDataStore.GetContainerNoCreate(wiirIdentifiedWorkpaper.DataBindingInfo, this.TitleID);
                                }
                            }
                        }

                        // oObjectContainer is set only in the "wpidentifiedinfo" fallback. In
                        // every other case the volatile container of the located workpaper is
                        // used.
                        if(oObjectContainer == null)
                        {
                            oObjectContainer = (wdsToWorkpaperDataStore != null) ? wdsToWorkpaperDataStore.VolatileContainer : null;
                        }

                        if(oObjectContainer != null)
                        {
                            // The row keyed by the risk Id is reused when it exists, so picking
                            // the same workpaper again updates the existing finding instead of
                            // adding a second one.
                            oObjectCollection = oObjectContainer.GetContent("FindingsFlow");
                            //Validate for existing recreated entry and update the rowid
                            oObject = oObjectCollection.ObjectList.SearchBasedOnKey(rdFinding.Id);
                            if(oObject == null)
                            {
                                // A new finding row is marked as a user entry and its rules are
                                // built after it is added to the list.
                                oObject = oObjectCollection.NewObject( rdFinding.Id, rdFinding.Id );
                                oObject.IsUserEntry = true;
                                oObjectCollection.ObjectList.Add( oObject );
                                oObject.BuildRule();
                            }

                            oObjectProperty = oObject.SearchCellsBasedOnKey("Description");
                            if(oObjectProperty != null)
                                ((IDREData)oObjectProperty).Value = rdFinding.Description;

                            oObjectProperty = oObject.SearchCellsBasedOnKey("FindingType");
                            // Only RiskType.FinancialLevel gives "Financial Statement Level Risk".
                            // Every other risk level type is labelled "Specific Risk".
                            if(oObjectProperty != null)
                                ((IDREData)oObjectProperty).Value = rdFinding.RiskLevelType == RiskType.FinancialLevel ? "Financial Statement Level Risk" : "Specific Risk";

                            // Specific-risk findings also record the audit area and take their
                            // description from the risk's first row, while all other risks use the
                            // changed row's riskname.
                            if( rdFinding.RiskLevelType == RiskType.SpecificRisk ) //Only if Spcefic risk is added or updated
                            {
                                oObjectProperty=oObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if(oObjectProperty != null)
                                {
                                    // The audit area name is the one that UpdateAuditArea stored
                                    // on the audit program container owning the changed property's
                                    // collection.
                                    string strAuditArea = ((IObjectAuditProgramContainer)iopWorkpaperIdentified.MainObjectCollection.Container).AuditAreaName;
                                    if(string.IsNullOrEmpty(((IDREData)oObjectProperty).Value))
                                    {
                                        ((IDREData)oObjectProperty).Value = strAuditArea;
                                    }
                                    else
                                    {
                                        // The check matches whole listed names, so an audit area
                                        // is appended unless it is already one of them. For
                                        // example, "Cash" followed by "Revenue" becomes "Cash",
                                        // the separator, then "Revenue".
                                        if(!ContainsValue(strAuditArea, ((IDREData)oObjectProperty).Value.Split(Constants.FloatieSeparator)))
                                        {
                                            ((IDREData)oObjectProperty).Value = ((IDREData)oObjectProperty).Value + Constants.FloatieSeparator + strAuditArea;
                                        }
                                    }
                                }
                                // This registers a one-way flow from riskname on the first risk
                                // row to the finding's Description. It depends on RiskRows holding
                                // at least one row.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(oObject, "Description", wdsAtAssertionLevelWorkpaper, rdFinding.RiskRows[0].SearchCellsBasedOnKey("riskname"), "riskname", FlowType.OneWay, true);
                                // The finding Description cell is also linked to the first risk
                                // row as assertion-level source data.
                                SetAssertionRiskSourceData( oObject.SearchCellsBasedOnKey( "Description" ), rdFinding.RiskRows[0] );

                            }
                            else
                            {
                                // For non-specific risks, the flow source is the riskname cell of
                                // the row that changed.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(oObject, "Description", wdsAtAssertionLevelWorkpaper, iopWorkpaperIdentified.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.OneWay, true);
                            }
                        }
                    }
                    else if( iopWorkpaperIdentified.Key.IsStringEqual( "cshrcpt" ) || iopWorkpaperIdentified.Key.IsStringEqual( "cshdrb" ) )
                    {
                        //Create Risk Assessment Line
                        FlowRiskTransactionSpecificInfo( iopWorkpaperIdentified, wdsAtAssertionLevelWorkpaper );
                    }

                    // A change on a financial-level risk row is mirrored into the
                    // AuditFinancialLevelRisks collection of every audit area listed in
                    // OverallAuditAreas.
                    if(((IBaseObjectCollection)iopWorkpaperIdentified.MainObjectCollection).Key.IsStringEqual("FinancialLevelRisks"))
                    {
                        IObjectCollection iocOverallAuditAreas = this.BinderDataStore.GetCollection(TitleID,
                                                                                                      "PRIMARYMAJORCONTAINERLIST",
                                                                                                      "OverallAuditAreas");

                        foreach(IObject ioFinancialRiskAuditArea in iocOverallAuditAreas.ObjectList)
                        {
                            // Each audit area row's Key selects its "AUDITAREA" container under
                            // the same major container list and title as the overall list.
                            oObjectCollection = this.BinderDataStore.GetCollection( iocOverallAuditAreas.Container.MajorContainerList,
                                                                                      ( (IWorkpaperInfo)iocOverallAuditAreas.Container ).TitleID,
                                                                                      "AUDITAREA",
                                                                                      ioFinancialRiskAuditArea.Key,
                                                                                      "AuditFinancialLevelRisks" );

                            // The copy uses the source row's key. It is created as a user entry
                            // when it is missing, so every audit area ends up with one row per
                            // financial-level risk.
                            oObject = oObjectCollection.ObjectList.SearchBasedOnKey(iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key);
                            if( oObject == null )
                            {
                                oObject = oObjectCollection.NewObject( iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key, iopWorkpaperIdentified.ParentPropertyList.ParentRow.Key );
                                oObject.IsUserEntry = true;
                                oObjectCollection.ObjectList.Add(oObject);
                            }
                            // Only cells that exist in the copy with the same key are written.
                            // After setting the value, the rules are rebuilt and a two-way flow
                            // ties the copy to the source cell.
                            if( oObject.SearchCellsBasedOnKey( iopWorkpaperIdentified.Key ) != null )
                            {
                                ( (IDREData)oObject.SearchCellsBasedOnKey( iopWorkpaperIdentified.Key ) ).Value = ( (IDREData)iopWorkpaperIdentified ).Value;
                                oObject.BuildRule();
                                this.BinderDataStore.UpdateSourceDataFlowInformation( oObject, iopWorkpaperIdentified.Key, wdsAtAssertionLevelWorkpaper, iopWorkpaperIdentified, iopWorkpaperIdentified.Key, FlowType.TwoWay, true );
                            }
                        }
                    }

                    // For these keys the source row itself gets a two-way flow on the changed
                    // cell. Rows of the AssertionLevelRisk collection are additionally linked as
                    // assertion risk source data.
                    if( iopWorkpaperIdentified.Key.IsStringEqual( "riskname" ) || iopWorkpaperIdentified.Key.IsStringEqual( "type" ) || iopWorkpaperIdentified.Key.IsStringEqual( "control" ) ||
                        iopWorkpaperIdentified.Key.IsStringEqual("plannedauditapproach") || iopWorkpaperIdentified.Key.IsStringEqual("relevantassertion") )
                    {
                        this.BinderDataStore.UpdateSourceDataFlowInformation(iopWorkpaperIdentified.ParentPropertyList.ParentRow, iopWorkpaperIdentified.Key, wdsAtAssertionLevelWorkpaper, iopWorkpaperIdentified, iopWorkpaperIdentified.Key, FlowType.TwoWay, true);
                        if( ((IBaseObjectCollection)iopWorkpaperIdentified.MainObjectCollection).Key.IsStringEqual( "AssertionLevelRisk" ) )
                        {
                            this.SetAssertionRiskSourceData(iopWorkpaperIdentified, iopWorkpaperIdentified.ParentPropertyList.ParentRow);
                        }
                    }
                }

            }
            catch (Exception err)
            {
                // The exception is only traced. Any rows or values changed before the failure stay
                // as they are.
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// This method is triggered when ever user adds a risk to any one of his program steps OR removes risk from a program step
        /// </summary>
        /// <param name="arrParameters">'0' - trigger parameter index, '1' - old value of the trigger parameter index</param>
        /// <returns>void</returns>
        public virtual void LinkRisk(params Object[] arrParameters)
        {
            IObjectProperty objRiskLinkCoumnIndex = null;
            string oldValue = string.Empty;
            List<string> lstNewRisks = null;
            List<string> lstUnchangedRisks = null;
            List<string> lstDeleteRisks = null;
            IObjectAuditProgramContainer objPS = null;
            RiskDetail objRD = null;
            // Starts false and becomes true only through the assertion checks or the final
            // blAssertionNeeded rule. Its final value is written as text to the row's
            // IsProgramStepRequired cell.
            bool blIsProgramStepeRequired = false;
            WorkpaperDataStore wdsAuditProgram = null;
            // Starts true and is overwritten by each removed or unchanged risk that is found, so
            // the last such risk processed decides its final value.
            bool blAssertionNeeded = true;
            try
            {
                // Both the changed cell and its previous value are expected. With fewer entries
                // the handler does nothing at all, including not writing IsProgramStepRequired.
                if (arrParameters != null && arrParameters.Length > 1)
                {

                    objRiskLinkCoumnIndex = arrParameters[0] as IObjectProperty;
                    if (arrParameters[1] != null)
                    {
                        // The previous link value is turned into a string with ToString, so any
                        // non-null object is accepted here.
                        oldValue = arrParameters[1].ToString();
                    }

                    // The new and old link values are compared and split into three lists of risk
                    // names, which are walked below in order: added, removed, then unchanged.
                    UpdateRiskLink(objRiskLinkCoumnIndex.Value, oldValue, out lstNewRisks, out lstDeleteRisks, out lstUnchangedRisks);
                    // Only a link value that equals "Other Relevant Assertion" as a whole turns
                    // off blAssertionNeeded at this point.
                    if (objRiskLinkCoumnIndex.Value.IsStringEqual("Other Relevant Assertion"))
                    {
                        blAssertionNeeded = false;
                    }
                    // When the container isn't an audit program container, all three lists are
                    // skipped and IsProgramStepRequired is written as "False".
                    objPS = objRiskLinkCoumnIndex.MainObjectCollection.Container as IObjectAuditProgramContainer;
                    if (objPS != null)
                    {
                        wdsAuditProgram = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(objPS.TitleID, objPS.DataBindingInfo.MajorContainerList, objPS.Key);

                        foreach (string sRiskName in lstNewRisks)
                        {
                            // Linking "Other Relevant Assertion" calls RemovePSToRelevatAssertion
                            // for this program step.
                            if (sRiskName.IsStringEqual("Other Relevant Assertion"))
                            {
                                this.RemovePSToRelevatAssertion(objRiskLinkCoumnIndex);
                            }

                            else
                            {
                                objRD = this.GetRiskDetailByName(sRiskName, true);

                                // An unknown risk name, or a specific risk, also calls
                                // RemovePSToRelevatAssertion for this program step. A
                                // financial-level risk leaves it alone.
                                if (objRD == null || objRD.RiskLevelType == RiskType.SpecificRisk)
                                {
                                    this.RemovePSToRelevatAssertion(objRiskLinkCoumnIndex);
                                }
                                if (objRD != null)
                                {

                                    foreach (IObject ioRow in objRD.RiskRows)
                                    {
                                        // Financial-level risk rows are always linked.
                                        // Specific-risk rows are linked only when their container
                                        // key equals the program step's container key, so a
                                        // specific risk affects only its own audit area program.
                                        if (objRD.RiskLevelType == RiskType.FinancialLevel || (objRD.RiskLevelType == RiskType.SpecificRisk && objRiskLinkCoumnIndex.MainObjectCollection.Container.Key.IsStringEqual(ioRow.MainObjectCollection.Container.Key)))
                                        {
                                            // true links the step to the risk's "pslink" cell and
                                            // the summary. The removed-risk loop below passes
                                            // false for the same two calls.
                                            RefreshProgramStepAssociation(wdsAuditProgram, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow, ioRow.SearchCellsBasedOnKey("pslink"), true);
                                            FlowRiskLinkToSummary(objRiskLinkCoumnIndex, ioRow, wdsAuditProgram, true);
                                        }
                                    }
                                }
                                // This runs even when the name didn't resolve to a risk, in which
                                // case objRD is null.
                                UpdateSpecificRiskrefferedAssertion( objRD );
                            }
                        }
                        foreach (string sRiskName in lstDeleteRisks)
                        {
                            if (sRiskName.IsStringEqual("Other Relevant Assertion"))
                            {
                                // Unlinking "Other Relevant Assertion" flows the program step back
                                // to the relevant assertions and then checks whether any
                                // assertions still require the step.
                                FlowPSToRelevatAssertion(objRiskLinkCoumnIndex, null, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                // Once the flag is true it stays true, and the remaining assertion
                                // checks are skipped.
                                if (!blIsProgramStepeRequired)
                                {
                                    blIsProgramStepeRequired = this.HasAssertionsInRelevantAssertion(objRiskLinkCoumnIndex, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                }
                            }
                            else
                            {
                                objRD = this.GetRiskDetailByName(sRiskName, true);
                                if (objRD != null)
                                {
                                    if (objRD.RiskLevelType == RiskType.SpecificRisk)
                                    {
                                        // Removing a specific risk also flows the program step
                                        // back to the relevant assertions. Financial-level risks
                                        // skip this step.
                                        FlowPSToRelevatAssertion(objRiskLinkCoumnIndex, null, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                    }

                                    foreach (IObject ioRow in objRD.RiskRows)
                                    {
                                        if (objRD.RiskLevelType == RiskType.FinancialLevel || (objRD.RiskLevelType == RiskType.SpecificRisk && objRiskLinkCoumnIndex.MainObjectCollection.Container.Key.IsStringEqual(ioRow.MainObjectCollection.Container.Key)))
                                        {
                                            RefreshProgramStepAssociation(wdsAuditProgram, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow, ioRow.SearchCellsBasedOnKey("pslink"), false);
                                            FlowRiskLinkToSummary(objRiskLinkCoumnIndex, ioRow, wdsAuditProgram, false);
                                        }
                                    }

                                    //when specific risk is removed
                                    blAssertionNeeded = (objRD.RiskLevelType != RiskType.SpecificRisk);

                                    if (!blIsProgramStepeRequired && objRD.RiskLevelType == RiskType.SpecificRisk)
                                    {
                                        // Only specific risks can make the step required here,
                                        // when the risk still has assertions for this program step
                                        // row.
                                        blIsProgramStepeRequired = HasAssertionsInRisk(objRD, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                    }
                                }
                                UpdateSpecificRiskrefferedAssertion( objRD );
                            }



                        }

                        // Unchanged risks repeat the assertion checks without relinking, so the
                        // required flag reflects every risk still attached to the step.
                        foreach (string sRiskName in lstUnchangedRisks)
                        {
                            if (sRiskName.IsStringEqual("Other Relevant Assertion"))
                            {
                                FlowPSToRelevatAssertion(objRiskLinkCoumnIndex, null, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                if (!blIsProgramStepeRequired)
                                {
                                    blIsProgramStepeRequired = this.HasAssertionsInRelevantAssertion(objRiskLinkCoumnIndex, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                }
                            }
                            else
                            {
                                objRD = this.GetRiskDetailByName(sRiskName, true);
                                if (objRD != null)
                                {
                                    if (objRD.RiskLevelType == RiskType.SpecificRisk)
                                    {
                                        FlowPSToRelevatAssertion(objRiskLinkCoumnIndex, null, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                    }

                                    blAssertionNeeded = (objRD.RiskLevelType != RiskType.SpecificRisk);

                                    if (!blIsProgramStepeRequired && objRD.RiskLevelType == RiskType.SpecificRisk)
                                    {
                                        blIsProgramStepeRequired = HasAssertionsInRisk(objRD, objRiskLinkCoumnIndex.ParentPropertyList.ParentRow);
                                    }
                                    UpdateSpecificRiskrefferedAssertion(objRD);
                                }
                            }
                        }
                        // When assertions are still needed the step is always required. For
                        // example, a step whose only removed risk was specific and had no
                        // assertions left ends with both values false and is saved as "False".
                        if (blAssertionNeeded == true && blIsProgramStepeRequired != true)
                        {
                            blIsProgramStepeRequired = true;
                        }
                    }

                    ((IDREData)objRiskLinkCoumnIndex.ParentPropertyList.SearchBasedOnKey("IsProgramStepRequired")).Value = blIsProgramStepeRequired.ToString();

                }
            }
            catch (Exception err)
            {
                // The exception is only traced. If it happens before the final write,
                // IsProgramStepRequired keeps its previous value.
                GaldalinTrace.WriteException(err);
            }
        }
        /// <summary>
        /// This method is triggered when ever user populate the audit area & Assertion
        /// </summary>
        /// <param name="arrParameters">'0' - trigger parameter index, '1' - old value of the trigger parameter index</param>
        /// <returns>void</returns>
        public virtual void FlowAuditAreaRelevantAssertions(params Object[] arrParameters)
        {
            IObjectProperty iopLinkedAuditArea;
            string[] arrValuesAuditArea;
            IObjectContainer ocContainer;
            IObjectCollection icAssertion;
            bool blIsFound = false;
            string targetNodeKey = string.Empty;
            WorkpaperDataStore wdsWorkpaperDataStore;
            IObjectProperty iopProperty;

            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    iopLinkedAuditArea = arrParameters[0] as IObjectProperty;

                    // An empty audit area value, or a row that is no longer in its collection,
                    // leaves the relevant assertions untouched.
                    if (iopLinkedAuditArea != null && !string.IsNullOrEmpty(iopLinkedAuditArea.Value)
                        && iopLinkedAuditArea.MainObjectCollection.ObjectList.Contains(iopLinkedAuditArea.ParentPropertyList.ParentRow))
                    {
                        targetNodeKey = iopLinkedAuditArea.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                        // The program container for this row is found by the title ID and the row
                        // key within the audit program container list of the row's major container
                        // list.
                        ocContainer = this.BinderDataStore.GetAuditProgramContainerList(targetNodeKey)
                                                          .GetContainerByKey(iopLinkedAuditArea.MainObjectCollection.Container.TitleID,
                                                                            iopLinkedAuditArea.ParentPropertyList.ParentRow.Key);

                        // The workpaper owning the changed property's collection becomes the flow
                        // source for every assertion row.
                        wdsWorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(iopLinkedAuditArea
                            .MainObjectCollection);

                        if (ocContainer != null)
                        {
                            icAssertion = ocContainer.GetContent("RelevantAssertion");
                            // The selected values are trimmed as a whole and then split on the
                            // floatie separator. Each part is trimmed again during the comparison
                            // below.
                            arrValuesAuditArea = ((IDREData)iopLinkedAuditArea).Value.Trim().Split(Constants.FloatieSeparator);
                            // arrValues - array of assertions picked from audit area property

                            // starting a foreach loop to iterate thorough the RA
                            foreach (IObject ioAssertion in icAssertion.ObjectList)
                            {
                                // Each assertion's Description is compared with every selected
                                // value. The comparison ignores case and surrounding spaces, and
                                // the loop stops at the first match.
                                iopProperty = ioAssertion.SearchCellsBasedOnKey("Description");
                                blIsFound = false;

                                foreach (string item in arrValuesAuditArea)
                                {
                                    if (((IDREData)iopProperty).Value.Trim().ToUpper() == item.Trim().ToUpper())
                                    {
                                        //set as visible
                                        ((IDREData)ioAssertion.SearchCellsBasedOnKey("visible")).Value = bool.TrueString;
                                        blIsFound = true;
                                        break;
                                    }
                                }

                                // Every assertion row is rewritten on each call. For example,
                                // selecting "Existence" and "valuation " shows the Existence and
                                // Valuation rows and hides Completeness.
                                if (!blIsFound)
                                {
                                    //hide it
                                    ((IDREData)ioAssertion.SearchCellsBasedOnKey("visible")).Value = bool.FalseString;
                                }

                                // Each assertion row, whether shown or hidden, gets a two-way flow
                                // with the audit area property.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(ioAssertion, wdsWorkpaperDataStore, iopLinkedAuditArea,
                                    FlowType.TwoWay);
                            }
                            // The original trigger parameters are passed on after every
                            // assertion's visibility has been set.
                            this.SetRelAssertionContentKBA503(arrParameters);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }
        //Default event
        public virtual void ChangeAuditAreaIndex(params Object[] arrParameters)
        {
         
        }
        public virtual void CheckForNA(params Object[] arrParameters)
        {
         
        }

        /// <summary>
        /// This method is triggered when user open existing workpapers to assign unique ID for each audit area created and updated
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns>void</returns>
        public virtual void UpdateAuditAreaID(params Object[] arrParameters)
        {
            try
            {
                // Two entries are required, following the same trigger convention as the other
                // handlers, although only index 0 is read.
                if( arrParameters != null && arrParameters.Length > 1 )
                {
                    IObjectProperty iopAuditArea = arrParameters[0] as IObjectProperty;
                    if( iopAuditArea != null )
                    {
                        // Only a property cell is accepted. Any other object at index 0 is
                        // ignored.
                        SetAuditAreaID( iopAuditArea );
                    }
                }
            }
            catch( Exception err )
            {
                GaldalinTrace.WriteException( err );
            }
        }

        /// <summary>
        /// This method is triggered when ever user changes audit area name in Planning & Risk Assessment Tab 
        /// </summary>
        /// <param name="arrParameters">'0' - trigger parameter index</param>
        /// <returns>void</returns>
        public virtual void UpdateAuditArea(params Object[] arrParameters)
        {
            IObjectProperty iopName = null;
            string strAuditAreaName = string.Empty;
            string strProgramStepKey = string.Empty;
            string strAuditAreaContainerListKey = string.Empty;
            try
            {
                // The program step key, the new name and the major container list all come from
                // the changed name cell and its row.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    iopName = arrParameters[0] as IObjectProperty;

                    if (iopName != null)
                    {
                        strProgramStepKey = iopName.ParentPropertyList.ParentRow.Key;
                        strAuditAreaName = ((IDREData)iopName).Value;
                        strAuditAreaContainerListKey = iopName.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    }
                }
                // An empty name, a missing property or too few parameters all leave the name
                // empty, and the handler then changes nothing.
                if (!string.IsNullOrEmpty(strAuditAreaName))
                {
                    IObjectCollection iocAuditArea;
                    if (this.BinderDataStore.GetAuditProgramContainerList(strAuditAreaContainerListKey) != null)
                    {
                        // Storing the name on the audit program container is what FlowRiskData
                        // later reads as the audit area of a specific-risk finding.
                        IObjectAuditProgramContainer iopsContainer = this.BinderDataStore.GetAuditProgramContainerList(strAuditAreaContainerListKey).GetContainerByKey(iopName.MainObjectCollection.Container.TitleID, strProgramStepKey) as IObjectAuditProgramContainer;
                        if (iopsContainer != null)
                        {
                            iopsContainer.AuditAreaName = strAuditAreaName;
                        }
                    }

                    // The new name is passed on with the program step key so other places that
                    // show it can be refreshed.
                    this.FlowAuditAreaName(strProgramStepKey, strAuditAreaName);

                    // The overall tailoring question that lists the audit areas is refreshed from
                    // the OverallAuditAreas collection, so its answer follows the renamed area.
                    iocAuditArea = this.BinderDataStore.GetCollection(this.TitleID, strAuditAreaContainerListKey, "OverAllTailoringQuestions");
                    if (iocAuditArea != null)
                    {
                        IObject ioOverall_TQ_AuditAreas = iocAuditArea.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AUDITAREAS");
                        if (ioOverall_TQ_AuditAreas != null)
                        {
                            IObjectProperty iopAnswer = ioOverall_TQ_AuditAreas.SearchCellsBasedOnKey("Answer");
                            IObjectProperty iopAuditAreaID = ioOverall_TQ_AuditAreas.SearchCellsBasedOnKey("AuditAreaID");
                            this.UpdateAuditAreaName(iopAnswer, iopAuditAreaID, this.BinderDataStore.GetCollection(this.TitleID, strAuditAreaContainerListKey, "OverallAuditAreas"));
                        }
                    }

                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #endregion

        #region IKnowledgeCoachTitleExtension Members

        /// <summary>
        /// This method gets the all audit area name as delimited by '|'
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns>IDREData</returns>
        public virtual IDREData AuditAreaName(params String[] arrParameters)
        {
            string strName = string.Empty;
            IDREData idRetData = new BaseDREData();
            string strcontainername = string.Empty;
            try
            {
                // Only rows that aren't deleted and that have both an Index and a Name cell
                // contribute their Name, kept in list order.
                List<string> lstContainerNames = new List<string>();
                IObjectCollection ioOverAll = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                IObjectProperty iopIndex = null;
                IObjectProperty iopName = null;
                if (ioOverAll != null)
                {
                    foreach (IObject io in ioOverAll.ObjectList)
                    {
                        if (!io.IsDeleted)
                        {
                            iopIndex = io.SearchCellsBasedOnKey("Index");
                            iopName = io.SearchCellsBasedOnKey("Name");
                            if (iopIndex != null && iopName != null)
                            {
                                lstContainerNames.Add(((IDREData)iopName).Value);
                            }
                        }
                    }
                }
                // Names are joined with "|". For example, "Cash" and "Revenue" give
                // "Cash|Revenue", and an empty or missing list gives an empty string.
                for (int liCount = 0; liCount < lstContainerNames.Count; liCount++)
                {
                    strcontainername = lstContainerNames[liCount];
                    if (strName == string.Empty)
                    {
                        strName = strcontainername;
                    }
                    else
                    {
                        strName = strName + "|" + strcontainername;
                    }
                }
                idRetData.Value = strName;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
            // On an exception the returned object still exists, holding whatever value was set
            // before the failure.
            return idRetData;
        }

        /// <summary>
        /// This method gets the all audit area name as delimited by '|'
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns>IDREData</returns>
        public virtual IDREData AuditAreaNameShowModifyList(params String[] arrParameters)
        {
            try
            {
                {
                    BaseDREData baseDREData = new BaseDREData();
                    // A "#Customize audit areas" entry is put in front of the names. For example,
                    // areas "Cash" and "Revenue" give "#Customize audit areas|Cash|Revenue", and
                    // no areas give "#Customize audit areas|".
                    baseDREData.Value = "#Customize audit areas";
                    baseDREData.Value = baseDREData.Value + "|" + this.AuditAreaName(arrParameters).Value;
                    return baseDREData;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
            // Null is returned only when building the list threw an exception.
            return null;
        }

        /// <summary>
        /// This Method Returns the Industry name Populated in the Title Builder
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns>IDREData</returns>
        public virtual IDREData IndustryName(params String[] arrParameters)
        {
            string strName = string.Empty;
            IDREData idRetData = new BaseDREData();
            try
            {
                // The names of the title versions in the data model are joined with "|" in the
                // order they are enumerated.
                IEnumerable<BaseTitleVersionData> btvdTitleVersions = this.BinderDataStore.GetTitleVersionsFromDataModel();

                foreach( BaseTitleVersionData tvv in btvdTitleVersions )
                {
                    if( strName == string.Empty )
                    {
                        strName = tvv.Name;
                    }
                    else
                    {
                        strName = strName + "|" + tvv.Name;
                    }
                }

                idRetData.Value = strName;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
            // The result is empty when there are no title versions, and it keeps any partial value
            // if an exception interrupts the loop.
            return idRetData;
        }

        #endregion
    }
}
