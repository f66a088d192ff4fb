/*
 * Brings stored binder data for the current title up to the current layout, and offers entry
 * points that refresh data flows. SupportBackwardCompatibility walks
 * BinderDataStore.UserCustomizeDataList and, for each container whose TitleID matches this title,
 * does several things: it rewrites finding types, clears risk fields, empties retired collections,
 * and copies or moves Analysis, Review, estimate and other-matter rows into their KBA106 or KBA103
 * targets. After that loop it refreshes specialist expertise cells from the DocumentSpecialistUse
 * collection it kept, then re-keys KBA104 control deficiency rows from one CRC32-based key to
 * another. The four Refresh methods unpack their parameters through GetParamValues and pass them
 * to LookUpSourceAndRefreshTarget with fixed trailing arguments. Each method logs exceptions
 * through GaldalinTrace instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.ComponentModel;
using Container = Galdalin.KnowledgeCoach.Interface.Container;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region IKnowledgeCoachTitleRiskExtension Members

        #region AppInventor Utility Methods

        /// <summary>
        /// Runs a one-pass migration over the user data of this title. All edits are made in place
        /// on the stored collections. The first exception ends the pass, and any edits made before
        /// it are kept.
        /// </summary>
        protected virtual void SupportBackwardCompatibility()
        {
            // The single try spans every step, so a failure in one container also skips all later
            // containers, the specialist step and the control deficiency step.
            try
            {
                // Reused as the out target of every ContentList lookup and later for each
                // persisted collection lookup. Its value only matters right after the call that
                // set it.
                IObjectCollection majorContainerCollection = null;
                IObjectProperty propertyObject = null;
                // Set inside the container loop and read after it. If several matching containers
                // hold DocumentSpecialistUse, the last one found is the one processed.
                IObjectCollection specialistsUseCollection = null;
                // Reused as the destination collection for the Analysis, Review,
                // SignificantEstimates and OthMatUserEntry transfers in turn.
                IObjectCollection primaryAnalysisCollection = null;
                IObjectProperty cellObj = null;
                IObjectProperty newProperty = null;
                FlowInfo sourceData;
                // Collects KBA104 rows that are removed only after the foreach over the same list
                // has finished.
                List<IObject> idsToRemoveObjects = new List<IObject>();

                //Fix to handle KBA and naming changes in final.
                //1. Change the findingstype from "Other Matter" to "Significant Matter"
                ///2. Remove financial level risk and assertion level risk from significant matters
                // also Remove sigmatter findings of assertion of specific risk from specific risk container
                foreach (Container cont in BinderDataStore.UserCustomizeDataList)
                {
                    // Titles match case-insensitively and ignoring surrounding spaces. For
                    // example, " abc " and "ABC" are treated as the same title.
                    if (cont.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper())
                    {
                        // TryGetValue overwrites the out value anyway. The reset makes sure no
                        // collection from the previous container is read by mistake.
                        majorContainerCollection = null;
                        // ContentList keys are looked up in upper case, so "findingsUserEntry" is
                        // searched as "FINDINGSUSERENTRY". The Count check runs only after a
                        // successful lookup, so a missing key never reaches ObjectList.
                        if (cont.ContentList.TryGetValue("findingsUserEntry".Trim().ToUpper(), out majorContainerCollection) && majorContainerCollection.ObjectList.Count > 0)
                        {
                            // The loop walks backwards so that removing row i does not shift the
                            // rows still to be visited.
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                            {
                                propertyObject = majorContainerCollection.ObjectList[i].SearchCellsBasedOnKey("FindingType");
                                if (propertyObject != null && !string.IsNullOrEmpty(propertyObject.Value))
                                {
                                    // A FindingType of " other matter " trims and upper-cases to
                                    // "OTHER MATTER", matches, and becomes "Significant Matter".
                                    // Rows whose type is Financial Statement Level Risk or
                                    // Specific Risk are deleted from the collection instead.
                                    if (propertyObject.Value.Trim().ToUpper() == "Other Matter".Trim().ToUpper())
                                        propertyObject.Value = "Significant Matter";
                                    else if (propertyObject.Value.Trim().ToUpper() == "Financial Statement Level Risk".Trim().ToUpper() || propertyObject.Value.Trim().ToUpper() == "Specific Risk".Trim().ToUpper())
                                        majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                                }
                            }
                        }
                        // There is no Count check here. An empty collection simply runs the loop
                        // zero times.
                        if (cont.ContentList.TryGetValue("SignificantMattersUserEntry".Trim().ToUpper(), out majorContainerCollection))
                        {
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                            {
                                propertyObject = majorContainerCollection.ObjectList[i].SearchCellsBasedOnKey("RiskLevelType");
                                if (propertyObject != null && !string.IsNullOrEmpty(propertyObject.Value))
                                {
                                    // Only these two RiskLevelType values are blanked; any other
                                    // value is left as it is. The text compared here is "Financial
                                    // Statement Risk", not the "Financial Statement Level Risk"
                                    // used for FindingType above.
                                    if (propertyObject.Value.Trim().ToUpper() == "Financial Statement Risk".Trim().ToUpper() ||
                                        propertyObject.Value.Trim().ToUpper() == "Assertion Level Risk".Trim().ToUpper())
                                        propertyObject.Value = string.Empty;
                                }
                                // The SpecificRiskAuditarea cell is cleared for every row that has
                                // a non-empty value, whatever its RiskLevelType is.
                                propertyObject = majorContainerCollection.ObjectList[i].SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if (propertyObject != null && !string.IsNullOrEmpty(propertyObject.Value))
                                    propertyObject.Value = string.Empty;
                            }
                        }

                        // Both RiskRelatedControls collections are emptied completely. The loop
                        // removes every row from last to first.
                        if (cont.ContentList.TryGetValue("RiskRelatedControls".Trim().ToUpper(), out majorContainerCollection))
                        {
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                                majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                        }
                        if (cont.ContentList.TryGetValue("RiskRelatedControlsUserEntry".Trim().ToUpper(), out majorContainerCollection))
                        {
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                                majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                        }

                        //Clear the sourceData from the containers and check the workpaper identified fields for KBA202
                        if (cont.ContentList.TryGetValue("FinancialLevelRisks".Trim().ToUpper(), out majorContainerCollection))
                        {
                            // Only cell values change here, not list membership, so a plain
                            // foreach is enough.
                            foreach (IObject entry in majorContainerCollection.ObjectList)
                            {
                                // Any stored sourcedata on these rows is cleared.
                                if (entry.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("sourcedata").Value))
                                    entry.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;

                                // Only non-empty workpaper cells are passed on for the KBA202
                                // check.
                                if (entry.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("wpidentified").Value))
                                {
                                    CheckForKBA202InRiskWorkpaperIdentified(entry.SearchCellsBasedOnKey("wpidentified"));
                                }
                                if (entry.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                                {
                                    CheckForKBA202InRiskWorkpaperIdentified(entry.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                }
                            }
                        }
                        //Clear the sourceData from the containers and check the workpaper identified fields for KBA202
                        if (cont.ContentList.TryGetValue("AssertionLevelRisk".Trim().ToUpper(), out majorContainerCollection))
                        {
                            // The same clearing and KBA202 checks as for FinancialLevelRisks,
                            // applied to the assertion-level collection.
                            foreach (IObject entry in majorContainerCollection.ObjectList)
                            {
                                if (entry.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("sourcedata").Value))
                                    entry.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;

                                if (entry.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("wpidentified").Value))
                                {
                                    CheckForKBA202InRiskWorkpaperIdentified(entry.SearchCellsBasedOnKey("wpidentified"));
                                }
                                if (entry.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(entry.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
                                {
                                    CheckForKBA202InRiskWorkpaperIdentified(entry.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                }
                            }
                        }

                        // The collection is kept for the specialist step, which runs after all
                        // containers have been visited.
                        if (cont.ContentList.TryGetValue("DocumentSpecialistUse".Trim().ToUpper(), out majorContainerCollection))
                            specialistsUseCollection = majorContainerCollection;

                        //Convert the Analysis entries of Container KBA103 into Container KBA106
                        if (cont.ContentList.TryGetValue("Analysis".Trim().ToUpper(), out majorContainerCollection) && cont.Key == "KBA103")
                        {
                            // The target is the persisted KBA106 Analysis collection. If none is
                            // persisted, the code falls back to BinderDataStore.GetCollection for
                            // this title.
                            primaryAnalysisCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", this.TitleID, "Analysis");
                            if (primaryAnalysisCollection == null)
                                primaryAnalysisCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Analysis");

                            // This repeats the persisted lookup, so dpCollection is null whenever
                            // the fallback collection was used.
                            IObjectCollection dpCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", this.TitleID, "Analysis");
                            foreach (IObject obj in majorContainerCollection.ObjectList)
                            {

                                // A description is copied only when the persisted KBA106 data
                                // lacks this row or lacks its description cell. When the persisted
                                // row already has a description cell, that value takes precedence
                                // and nothing is copied.
                                if (dpCollection == null || dpCollection.ObjectList.Count <= 0 || dpCollection.ObjectList.SearchBasedOnKey(obj.Key) == null || dpCollection.ObjectList.SearchBasedOnKey(obj.Key).SearchCellsBasedOnKey("description") == null)
                                {
                                    // A target row with no such key or no description cell is
                                    // skipped.
                                    IObject analysisObj = primaryAnalysisCollection.ObjectList.SearchBasedOnKey(obj.Key);

                                    // The source description fills only an existing, empty
                                    // description cell on the target. A value already in the
                                    // target is never overwritten.
                                    if (analysisObj != null && analysisObj.SearchCellsBasedOnKey("description") != null && string.IsNullOrEmpty(analysisObj.SearchCellsBasedOnKey("description").Value))
                                        analysisObj.SearchCellsBasedOnKey("description").Value = obj.SearchCellsBasedOnKey("description").Value;
                                }
                            }

                            // Once the copy is done, the KBA103 Analysis rows are all removed, so
                            // the transfer happens only once.
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                                majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                        }
                        //Convert the KBA307-Review and Evaluation A650 & 540 into Review and Evaluatioin of Samples-ProcedDescr+Conclusion-KBA106  & other areas
                        if (cont.ContentList.TryGetValue("Review".Trim().ToUpper(), out majorContainerCollection) && cont.Key == "KBA103")
                        {
                            // Same persisted-then-fallback lookup as for Analysis, this time for
                            // the KBA106 Review collection.
                            primaryAnalysisCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", this.TitleID, "Review");
                            if (primaryAnalysisCollection == null)
                                primaryAnalysisCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Review");

                            IObjectCollection dpCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", this.TitleID, "Review");
                            foreach (IObject obj in majorContainerCollection.ObjectList)
                            {
                                // The test mirrors the Analysis step, but for the yesno cell.
                                if (dpCollection == null || dpCollection.ObjectList.Count <= 0 || dpCollection.ObjectList.SearchBasedOnKey(obj.Key) == null || dpCollection.ObjectList.SearchBasedOnKey(obj.Key).SearchCellsBasedOnKey("yesno") == null)
                                {
                                    IObject reviewObj = primaryAnalysisCollection.ObjectList.SearchBasedOnKey(obj.Key);
                                    // Unlike the description copy, yesno is written even when the
                                    // target cell already has a value.
                                    if (reviewObj != null && reviewObj.SearchCellsBasedOnKey("yesno") != null)
                                        reviewObj.SearchCellsBasedOnKey("yesno").Value = obj.SearchCellsBasedOnKey("yesno").Value;
                                }
                            }

                            // The KBA103 Review rows are removed after the transfer.
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                                majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                        }

                        //If user adds a new significant entries in container KBA103-Risk Assessment, transfer the entries to Container KBA106
                        if (cont.ContentList.TryGetValue("SignificantEstimates".Trim().ToUpper(), out majorContainerCollection) && cont.Key == "KBA103")
                        {
                            // Target is KBA106 SignificantEstimates, either persisted or taken
                            // from the fallback.
                            primaryAnalysisCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", this.TitleID, "SignificantEstimates");
                            if (primaryAnalysisCollection == null)
                                primaryAnalysisCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantEstimates");

                            // Each KBA103 estimate row is matched to a target row by key. Unlike
                            // Analysis and Review, the source rows are not removed afterwards, so
                            // this step runs again on later calls.
                            foreach (IObject obj in majorContainerCollection.ObjectList)
                            {
                                IObject estimatesObj = primaryAnalysisCollection.ObjectList.SearchBasedOnKey(obj.Key);
                                if (estimatesObj == null)
                                {
                                    // The new row uses the source key as both of its keys. It is
                                    // marked as a user entry with status N. Its cells are written
                                    // only after BuildRule and Add, and the lookups below expect
                                    // all seven cells to exist on the row at that point.
                                    estimatesObj = primaryAnalysisCollection.NewObject(obj.Key, obj.Key);
                                    estimatesObj.IsUserEntry = true;
                                    estimatesObj.CustomizationStatus = CustomizeStatus.N;
                                    estimatesObj.BuildRule();
                                    primaryAnalysisCollection.ObjectList.Add(estimatesObj);
                                    estimatesObj.SearchCellsBasedOnKey("description").Value = obj.SearchCellsBasedOnKey("description").Value;
                                    estimatesObj.SearchCellsBasedOnKey("workpaperreference").Value = obj.SearchCellsBasedOnKey("workpaperreference").Value;
                                    estimatesObj.SearchCellsBasedOnKey("reviewperformed").Value = obj.SearchCellsBasedOnKey("reviewperformed").Value;
                                    estimatesObj.SearchCellsBasedOnKey("amountcurrentyear").Value = obj.SearchCellsBasedOnKey("amountcurrentyear").Value;
                                    estimatesObj.SearchCellsBasedOnKey("auditevidence").Value = obj.SearchCellsBasedOnKey("auditevidence").Value;
                                    estimatesObj.SearchCellsBasedOnKey("amountprioryear").Value = obj.SearchCellsBasedOnKey("amountprioryear").Value;
                                    estimatesObj.SearchCellsBasedOnKey("rangeprioryear").Value = obj.SearchCellsBasedOnKey("rangeprioryear").Value;
                                }
                                else
                                {
                                    // On an existing row, cells that are already present keep
                                    // their values. Only missing cells are appended, each seeded
                                    // with the source value.
                                    estimatesObj.IsUserEntry = true;
                                    if (estimatesObj.SearchCellsBasedOnKey("description") == null)
                                    {
                                        // newProperty is one shared variable reused for each
                                        // appended cell, and each cell is a fresh object from
                                        // CreateObject.
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "description";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("description").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("workpaperreference") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "workpaperreference";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("workpaperreference").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("reviewperformed") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "reviewperformed";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("reviewperformed").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("amountcurrentyear") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "amountcurrentyear";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("amountcurrentyear").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("auditevidence") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "auditevidence";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("auditevidence").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("amountprioryear") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "amountprioryear";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("amountprioryear").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                    if (estimatesObj.SearchCellsBasedOnKey("rangeprioryear") == null)
                                    {
                                        newProperty = estimatesObj.PropertyList.CreateObject();
                                        newProperty.Key = "rangeprioryear";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("rangeprioryear").Value;
                                        estimatesObj.PropertyList.Add(newProperty);
                                    }
                                }
                            }
                        }

                        //If user adds new other matters entries, transfer the entries to the significant matters user entries of Container KBA103
                        if (cont.ContentList.TryGetValue("OthMatUserEntry".Trim().ToUpper(), out majorContainerCollection))
                        {
                            // The target is the persisted KBA103 significant matters collection,
                            // or the fallback when none is persisted.
                            primaryAnalysisCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", this.TitleID, "SignificantMattersUserEntry");
                            if (primaryAnalysisCollection == null)
                                primaryAnalysisCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantMattersUserEntry");

                            foreach (IObject obj in majorContainerCollection.ObjectList)
                            {
                                IObject otheMatObj = primaryAnalysisCollection.ObjectList.SearchBasedOnKey(obj.Key);
                                if (otheMatObj == null)
                                {
                                    // A new target row is built the same way as an estimate row,
                                    // but only its description is copied.
                                    otheMatObj = primaryAnalysisCollection.NewObject(obj.Key, obj.Key);
                                    otheMatObj.IsUserEntry = true;
                                    otheMatObj.CustomizationStatus = CustomizeStatus.N;
                                    otheMatObj.BuildRule();
                                    primaryAnalysisCollection.ObjectList.Add(otheMatObj);
                                    otheMatObj.SearchCellsBasedOnKey("description").Value = obj.SearchCellsBasedOnKey("description").Value;
                                }
                                else
                                {
                                    // An existing row gains a description cell only if it has
                                    // none. An existing description is left unchanged.
                                    otheMatObj.IsUserEntry = true;
                                    if (otheMatObj.SearchCellsBasedOnKey("description") == null)
                                    {
                                        newProperty = otheMatObj.PropertyList.CreateObject();
                                        newProperty.Key = "description";
                                        newProperty.Value = obj.SearchCellsBasedOnKey("description").Value;
                                        otheMatObj.PropertyList.Add(newProperty);
                                    }
                                }
                            }

                            // The source other-matter rows are all removed once transferred.
                            for (int i = majorContainerCollection.ObjectList.Count - 1; i >= 0; i--)
                                majorContainerCollection.ObjectList.Remove(majorContainerCollection.ObjectList[i]);
                        }
                        // This runs only when the collection has at least one row, so
                        // ObjectList[0] below exists.
                        if (cont.ContentList.TryGetValue("IAAccessObjSigChange".Trim().ToUpper(), out majorContainerCollection) && majorContainerCollection.ObjectList.Count > 0)
                        {
                            // The first entry must carry the canonical key produced by TrimId. When
                            // no entry carries it yet, a first entry with any other key is renamed to it.
                            string tempKey = CommonFunctions.TrimId("IAAccessObjSigChange-1", true);
                            // For example, if the first row's key is "abc" and no row carries
                            // tempKey, the first row is renamed. If any row already has tempKey,
                            // nothing changes, even when that row is not first.
                            if (majorContainerCollection.ObjectList[0].Key.Trim().ToUpper() != tempKey.Trim().ToUpper() && majorContainerCollection.ObjectList.SearchBasedOnKey(tempKey) == null)
                            {
                                // The row is removed from index 0 and added back through Add after
                                // being renamed. Its final position therefore depends on where Add
                                // places it.
                                IObject tempObj = majorContainerCollection.ObjectList[0];
                                majorContainerCollection.ObjectList.RemoveAt(0);
                                // Identifier and Key get the same value, and an id cell, when
                                // present, is kept in step with them.
                                tempObj.Identifier = tempObj.Key = tempKey;
                                if (tempObj.SearchCellsBasedOnKey("id") != null)
                                    tempObj.SearchCellsBasedOnKey("id").Value = tempObj.Identifier;

                                majorContainerCollection.ObjectList.Add(tempObj);
                            }
                        }
                    }
                }
                // The specialist step runs once, after the container loop, on the collection kept
                // from the last matching container.
                if (specialistsUseCollection != null && specialistsUseCollection.ObjectList.Count > 0)
                {
                    foreach (IObject specialistObject in specialistsUseCollection.ObjectList)
                    {
                        // text4 is overwritten for every specialist row. It gets the
                        // areaofexpertise of the first row in that specialist's persisted
                        // SpecialistAreaOfExpertise collection, or an empty string when there is
                        // no such row or cell.
                        cellObj = specialistObject.SearchCellsBasedOnKey("text4");
                        // The specialist row's key is used as the container key of the persisted
                        // expertise collection.
                        majorContainerCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", specialistObject.Key, TitleID, "SpecialistAreaOfExpertise");
                        if (majorContainerCollection != null && majorContainerCollection.ObjectList.Count > 0 && majorContainerCollection.ObjectList[0].SearchCellsBasedOnKey("areaofexpertise") != null)
                            cellObj.Value = majorContainerCollection.ObjectList[0].SearchCellsBasedOnKey("areaofexpertise").Value;
                        else
                            cellObj.Value = string.Empty;

                        // A text5 cell is added only when missing, and it starts with the same
                        // value just written to text4. An existing text5 is not touched.
                        if (specialistObject.SearchCellsBasedOnKey("text5") == null)
                        {
                            newProperty = specialistObject.PropertyList.CreateObject();
                            newProperty.Key = "text5";
                            newProperty.Value = cellObj.Value;
                            specialistObject.PropertyList.Add(newProperty);
                        }
                    }
                }

                //IT general control deficiency container names are changed.
                majorContainerCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", this.TitleID, "InternalControlDeficiencies");
                if (majorContainerCollection != null)
                {
                    foreach (IObject obj in majorContainerCollection.ObjectList)
                    {
                        // A fresh flow list is made for each row, so data deserialized for one row
                        // never carries over to the next.
                        DataFlowInformationList objDataFlowInfoList = new DataFlowInformationList();
                        IObjectProperty sourceDataObj = obj.SearchCellsBasedOnKey("sourcedata");
                        if (sourceDataObj != null && !string.IsNullOrEmpty(sourceDataObj.Value))
                        {
                            // Only the first flow entry's SourceData is used to work out the keys.
                            objDataFlowInfoList.DeSerialize(sourceDataObj.Value);
                            sourceData = objDataFlowInfoList[0].SourceData;
                            // The key is the CRC32 of RowID followed by ContainerKey, as a decimal
                            // string. For RowID "r1" and ContainerKey "KBA104", the input is
                            // "r1KBA104". Only rows whose current key equals this value are
                            // migrated.
                            string expectedKey = Crc32.ComputeCRC(sourceData.RowID + sourceData.ContainerKey).ToString();
                            if (obj.Key.IsStringEqual(expectedKey))
                            {
                                // The row is looked up by RowKey in the source container's
                                // persisted collection. That container shares the list and title
                                // of the current collection, and the collection key comes from the
                                // flow data.
                                IObject oldIT_GeneralControlDeficiencyObj = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent(majorContainerCollection.Container.MajorContainerList, sourceData.ContainerKey, majorContainerCollection.Container.TitleID, sourceData.CollectionKey).ObjectList.SearchBasedOnKey(sourceData.RowKey);
                                if (oldIT_GeneralControlDeficiencyObj != null)
                                {
                                    // The new key uses RowKey in place of RowID, with the same
                                    // ContainerKey suffix.
                                    expectedKey = Crc32.ComputeCRC(sourceData.RowKey + sourceData.ContainerKey).ToString();
                                    IObject newIT_GeneralControlDeficiencyObj = majorContainerCollection.ObjectList.SearchBasedOnKey(expectedKey);
                                    if (newIT_GeneralControlDeficiencyObj != null)
                                    {
                                        // When a row with the new key already exists, each of its
                                        // property values is written onto the cell with the same
                                        // key on the row found in the source collection.
                                        foreach (IObjectProperty property in newIT_GeneralControlDeficiencyObj.PropertyList)
                                        {
                                            oldIT_GeneralControlDeficiencyObj.SearchCellsBasedOnKey(property.Key).Value = property.Value;
                                        }
                                        // The row that already had the new key is queued for
                                        // removal. The current row then takes over its key.
                                        idsToRemoveObjects.Add(newIT_GeneralControlDeficiencyObj);
                                    }
                                    // The current row gets the new key as both Key and Identifier,
                                    // and its id cell, when present, is updated to match.
                                    obj.Identifier = obj.Key = expectedKey;
                                    sourceDataObj = obj.SearchCellsBasedOnKey("id");
                                    if (sourceDataObj != null)
                                        sourceDataObj.Value = obj.Key;
                                }
                            }
                        }
                    }
                    // Removal is deferred to this point so the list is not changed while the
                    // foreach over it is still running.
                    if (idsToRemoveObjects.Count > 0)
                    {
                        foreach (IObject obj in idsToRemoveObjects)
                        {
                            majorContainerCollection.ObjectList.Remove(obj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion AppInventor Utility Methods

        #region AppInventor Methods

        /// <summary>
        /// Unpacks the binding call's parameters and refreshes the control deficiency target,
        /// passing null for the flow name and "No" as the last argument.
        /// </summary>
        public virtual void RefreshControlDeficiencyFlow(params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string rowKey = string.Empty;
                IDataBindingInfo dataBinding = null;
                // GetParamValues fills containerKey, rowKey and dataBinding from the raw parameter
                // array. The binding supplies the container list and binding type used next.
                GetParamValues(out containerKey, out rowKey, out dataBinding, arrParameters);
                LookUpSourceAndRefreshTarget(dataBinding.MajorContainerList, TitleID, containerKey, rowKey, dataBinding.DataBindingTypeID, null, "No");
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller gets no sign that the
                // refresh failed.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as RefreshControlDeficiencyFlow, except that it passes "BasicITcontrolsFlow"
        /// as the flow name.
        /// </summary>
        public virtual void RefreshBasicITcontrolsFlow(params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string rowKey = string.Empty;
                IDataBindingInfo dataBinding = null;
                GetParamValues(out containerKey, out rowKey, out dataBinding, arrParameters);
                LookUpSourceAndRefreshTarget(dataBinding.MajorContainerList, TitleID, containerKey, rowKey, dataBinding.DataBindingTypeID, "BasicITcontrolsFlow", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as RefreshControlDeficiencyFlow, except that it passes "ProgDevandChange" as
        /// the flow name.
        /// </summary>
        public virtual void RefreshFlowProgDevandChange(params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string rowKey = string.Empty;
                IDataBindingInfo dataBinding = null;
                GetParamValues(out containerKey, out rowKey, out dataBinding, arrParameters);
                LookUpSourceAndRefreshTarget(dataBinding.MajorContainerList, TitleID, containerKey, rowKey, dataBinding.DataBindingTypeID, "ProgDevandChange", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as RefreshControlDeficiencyFlow with a null flow name, but it passes "Form and
        /// Content is NOT Appropriate" instead of "No" as the last argument.
        /// </summary>
        public virtual void RefreshAppropriateFindings(params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string rowKey = string.Empty;
                IDataBindingInfo dataBinding = null;
                GetParamValues(out containerKey, out rowKey, out dataBinding, arrParameters);
                LookUpSourceAndRefreshTarget(dataBinding.MajorContainerList, 
                    TitleID, 
                    containerKey, 
                    rowKey, 
                    dataBinding.DataBindingTypeID,
                    null,
                    "Form and Content is NOT Appropriate");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion AppInventor Methods

        #endregion IKnowledgeCoachTitleRiskExtension Members
    }
}
