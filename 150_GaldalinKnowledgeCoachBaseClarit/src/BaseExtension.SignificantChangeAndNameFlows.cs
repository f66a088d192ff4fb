/*
 * Change handlers that take a loose parameter array, find the edited cell and push its effect into
 * other collections: program-step links for risks, specialist findings, prior-year significant
 * changes, shared header slots, and auditor, specialist and service-organization rows. Most
 * handlers start with GetObjectPropertyFromParams to get the edited property and its new value,
 * then build a row key and call a shared flow helper such as FlowData, FlowToMultipleInstanceData
 * or InsertSignificantChange. Several treat the property's stored Value as the value before the
 * edit and return early when the new value matches it. Every handler catches all exceptions and
 * writes them to GaldalinTrace, so no failure reaches the caller, but changes made before the
 * failure stay in place.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Linq;
using System.Windows.Forms;
using Interface = Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region IKnowledgeCoachTitleExtension Members
        /// <summary>
        /// Runs when the edited row's value changes. It reads the risk names listed in the row's
        /// "Risks" cell, flows program-step links for each named risk, and then records on the same
        /// row whether any of those risks carries assertions. Parameter 0 must be the edited
        /// IObjectProperty and parameter 1 the new value.
        /// </summary>
        public virtual void UpdateProgramStepsInRisk(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            RiskDetail riskDetailNow = null;
            string sRiskNames = string.Empty;
            // Starts false and is only ever set to true. If the loop finds no assertions, the
            // row's IsProgramStepRequired cell is written as "False".
            bool isProgramStepRequired = false;
            try
            {
                // With fewer than two parameters the handler does nothing at all. The flag cell is
                // then left as it was.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objectProperty = arrParameters[0] as IObjectProperty;
                    if (objectProperty != null && objectProperty.ParentPropertyList != null)
                    {
                        // A null second parameter leaves sNewValue empty, so clearing the cell
                        // counts as a change whenever the stored value is not blank.
                        if (arrParameters[1] != null)
                        {
                            sNewValue = arrParameters[1].ToString();
                        }
                        // Only the new value is upper-cased; the stored value is only trimmed. For
                        // example, stored "Yes" against new "yes" compares "Yes" with "YES", which
                        // differ, so the flow runs. Stored "YES" against new "yes" matches, so
                        // nothing happens.
                        if (!objectProperty.Value.Trim().ToString().Equals(sNewValue.Trim().ToUpper()))
                        {
                            // The risk list comes from the sibling "Risks" cell of the same row,
                            // not from the edited cell. The edit itself only acts as the trigger.
                            IDREData drperationRisks = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("Risks");
                            sRiskNames = drperationRisks.Value;
                            // An empty risk list skips all flows and leaves the
                            // IsProgramStepRequired cell unchanged, instead of writing "False".
                            if (!string.IsNullOrEmpty(sRiskNames))
                            {
                                List<string> riskNames = CommonFunctions.ConvertFloatieStringToList(sRiskNames).ToList();
                                
                                // Each name is handled on its own. A flow done for an earlier name
                                // stays in place even if a later name throws.
                                foreach (string riskName in riskNames)
                                {
                                    // This pseudo-risk has no risk detail to look up. It only
                                    // flows the row to the relevant-assertion target and checks
                                    // that target for assertions, and then continue skips the
                                    // per-risk link refresh below.
                                    if(riskName.IsStringEqual("Other Relevant Assertion"))
                                    {
                                        FlowPSToRelevatAssertion(objectProperty, null, objectProperty.ParentPropertyList.ParentRow);

                                        // Once one risk has shown assertions, the more costly
                                        // assertion checks are skipped for the remaining names.
                                        if (!isProgramStepRequired)
                                        {
                                            isProgramStepRequired = HasAssertionsInRelevantAssertion(objectProperty,objectProperty.ParentPropertyList.ParentRow);
                                        }
                                        continue;
                                    }
                                    // If this lookup returns null for an unknown name, the next
                                    // line throws. The catch then ends the loop before the flag
                                    // cell is written.
                                    riskDetailNow = GetRiskDetailByName(riskName, true);
                                    
                                    // References-type risks also feed the relevant-assertion
                                    // target, in addition to the per-row link refresh below.
                                    if (riskDetailNow.RiskLevelType == RiskType.References)
                                    {
                                        FlowPSToRelevatAssertion(objectProperty, null, objectProperty.ParentPropertyList.ParentRow);
                                    }

                                    // This resolves the workpaper store that owns the edited
                                    // collection. The result does not depend on the risk, so every
                                    // iteration gets the same store.
                                    WorkpaperDataStore mainWpdata = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);

                                    foreach (IObject rowRisk in riskDetailNow.RiskRows)
                                    {
                                        // Every row of a WholeWorkpaper risk is refreshed. A
                                        // References risk row is refreshed only when it lives in
                                        // the same container as the edited property. For example,
                                        // container keys "A" and "A" qualify, while "A" and "B"
                                        // are skipped.
                                        if ((riskDetailNow.RiskLevelType == RiskType.WholeWorkpaper) ||
                                            (riskDetailNow.RiskLevelType == RiskType.References &&
                                            objectProperty.MainObjectCollection.Container.Key.IsStringEqual(rowRisk.MainObjectCollection.Container.Key)))
                                        {
                                            // The program-step association is refreshed from the
                                            // risk row's "pslink" cell before the link is flowed
                                            // to the summary. The summary flow therefore works
                                            // from the refreshed association.
                                            RefreshProgramStepAssociation(mainWpdata, objectProperty.ParentPropertyList.ParentRow, rowRisk.SearchCellsBasedOnKey("pslink"), false);
                                            FlowRiskLinkToSummary(objectProperty, rowRisk, mainWpdata, false);
                                        }
                                    }

                                    if (!isProgramStepRequired)
                                    {
                                        isProgramStepRequired = HasAssertionsInRisk(riskDetailNow, objectProperty.ParentPropertyList.ParentRow);
                                    }
                                }

                                // The flag is written as bool.ToString(), so the cell receives
                                // "True" or "False".
                                objectProperty.ParentPropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = isProgramStepRequired.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are only logged. Risks processed before the failure keep their flows,
                // and the flag cell keeps its old value.
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flows a specialist-objectivity answer to the "SigFlowSpecialistsObjectivityList"
        /// collection. It runs only when the answer actually changes, and the entry is keyed by the
        /// row key joined to the container's ID suffix.
        /// </summary>
        public virtual void ChangeSpecialistObjectivity(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {
                    string strDaNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    string sPrevValue = string.Empty;
                    // A null or empty stored value is normalised to an empty string. The
                    // comparison and the condition checks below therefore never see null.
                    if (!string.IsNullOrEmpty(objectProperty.Value))
                    {
                        sPrevValue = objectProperty.Value;
                    }
                    // An unchanged answer ends the handler here, so re-entering the same value
                    // never triggers a flow.
                    if (sNewValue.IsStringEqual(sPrevValue))
                        return;
                    // The row index is the text after the last '-' of the container ID. For
                    // example, "WP-12" gives "12", and an ID with no '-' gives the whole ID.
                    string sDARowIndex = objectProperty.MainObjectCollection.Container.ID.Split('-').LastOrDefault();

                    if (sDARowIndex == null)
                    {
                        sDARowIndex = objectProperty.MainObjectCollection.Container.ID;
                    }
                    // The row key comes first. For example, row key "ROW5" with suffix "12" gives
                    // "ROW512", which TrimId then shortens.
                    sDARowIndex = strDaNewKey + sDARowIndex;
                    sDARowIndex = sDARowIndex.TrimId(true);

                    // The lambda delays the collection lookup until FlowData needs it. The boolean
                    // is computed from the previous answer, not the new one: it is true when the
                    // old answer was either "NOT Objective" choice. The same key is passed as both
                    // the source and the target row index.
                    this.FlowData(objectProperty, () =>
                    {
                        return this.BinderDataStore.GetCollection(objectProperty.TitleID(), objectProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowSpecialistsObjectivityList");
                    }, GetWorkPaperDS(objectProperty.MainObjectCollection), (this.CheckCondition(sPrevValue, "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work")) ||
                    (this.CheckCondition(sPrevValue, "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist")), sDARowIndex, sDARowIndex, "Specialist NOT Objective", this.GetUpdateSource(objectProperty, FlowType.Specialist));
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Same pattern as the objectivity handler, but for the form-and-content answer. It flows
        /// to "SigFlowAppropriateFindings", and the flag is set when the previous answer was "Form
        /// and Content is NOT Appropriate".
        /// </summary>
        public virtual void ChangeFormAndContent(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {
                    string strDaNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    string sPrevValue = string.Empty;
                    if (!string.IsNullOrEmpty(objectProperty.Value))
                    {
                        sPrevValue = objectProperty.Value;
                    }
                    if (sNewValue.IsStringEqual(sPrevValue))
                        return;
                    // The container-ID suffix is taken the same way as in the objectivity handler.
                    // Both handlers therefore produce matching key shapes for the same row.
                    string sDARowIndex = objectProperty.MainObjectCollection.Container.ID.Split('-').LastOrDefault();

                    if (sDARowIndex == null)
                    {
                        sDARowIndex = objectProperty.MainObjectCollection.Container.ID;
                    }
                    sDARowIndex = strDaNewKey + sDARowIndex;
                    sDARowIndex = sDARowIndex.TrimId(true);

                    // The collection is resolved lazily inside FlowData. The fixed label passed
                    // after the two keys names the finding being flowed.
                    this.FlowData(objectProperty, () =>
                    {
                        return this.BinderDataStore.GetCollection(objectProperty.TitleID(), objectProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowAppropriateFindings");
                    }
                    , GetWorkPaperDS(objectProperty.MainObjectCollection), this.CheckCondition(sPrevValue, "Form and Content is NOT Appropriate"), sDARowIndex, sDARowIndex, "Specialist Form and Content NOT appropriate", this.GetUpdateSource(objectProperty, FlowType.Specialist));
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

        }

        /// <summary>
        /// Guards row insertion into the revenue-stream summary table. It inserts only while the
        /// table's collection holds fewer than three rows; otherwise it shows a message and leaves
        /// the table as it is. Parameters are positional: 0 key, 1 major container, 2 workpaper
        /// type, 4 table, 6 clicked cell. The array therefore needs at least seven elements.
        /// </summary>
        public virtual void InsertProductOrServiceLineSummary(params object[] arrParameters)
        {
            try
            {
                // Calling ToString on each positional value makes a null entry throw at once. The
                // catch below then logs it and nothing is inserted.
                string strNewKey = arrParameters[0].ToString();
                string strMajorContainer = arrParameters[1].ToString();
                string strWorkpaperType = arrParameters[2].ToString();
                IWorkpaperTable baseTable = arrParameters[4] as IWorkpaperTable;
                ICellData baseTableCell = arrParameters[6] as ICellData;
                string strCollectionName = string.Empty;


                // A blank data-entry expression means the cell names no collection. The handler
                // traces this and returns without inserting and without a message.
                if (baseTableCell.CellTemplate.DataEntryExpression.Trim() == string.Empty)
                {
                    GaldalinTrace.WriteLine("No collection associated to insert row.");
                    return;
                }
                if (baseTableCell.CellTemplate != null)
                {
                    strCollectionName = baseTableCell.CellTemplate.DataEntryExpression;
                    // Index placeholders in the expression are replaced using the table's current
                    // position. The resolved name is then looked up in the active workpaper store.
                    strCollectionName = baseTable.ReplacewithIndex(strCollectionName, new List<string>());
                    ICollection tableObjects = this.BinderDataStore.DataReferenceEngine.GetCollection(strCollectionName, this.BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore);

                    // If the collection cannot be resolved, the handler does nothing: no insertion
                    // and no message.
                    if (tableObjects != null)
                    {
                        // The limit counts existing rows. With 2 rows the insert goes ahead and
                        // makes a third; with 3 rows the message is shown instead.
                        if (tableObjects.Count < 3)
                        {
                            // The full original parameter array is forwarded, so the insertion
                            // sees the same key, container and table.
                            this.InsertFromUserEntryRow(arrParameters);
                        }
                        else
                        {
                            MessageBox.Show("Up to three revenue streams and product or service lines can be documented in this workpaper. To document more revenue streams and product or service lines insert another AID-302 workpaper into your binder.", "Galdalin Knowledge Coach", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // After refusing the insert, the clicked cell's cached text is reset,
                            // so the cell does not keep the text typed for the rejected row.
                            baseTableCell.ResetCachedText();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Keeps the "PriorYearSignificantChange" table in step with the product-or-service-line
        /// table. Its rows come in pairs: a condition row (3, 7, 15, 21, 26, 42) and a detail row
        /// (4, 8, 16, 22, 27, 43). When a column of the condition row reads "SIGNIFICANT CHANGE
        /// FROM PREVIOUS YEAR", the detail cell in that column is inserted as a significant change;
        /// otherwise the matching entry is removed.
        /// </summary>
        public virtual void InsertSignificantChangeForProductServiceLine(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            string sDARowIndex = string.Empty;
            string strTargetId = string.Empty;
            IObject targetObject = null;
            IObject headerObject = null;
            // The phrase is compared against values that have been trimmed and upper-cased, so it
            // must stay in upper case to match.
            string condition = "SIGNIFICANT CHANGE FROM PREVIOUS YEAR";
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                // Only edits in the "productserviceline" table are handled. The key comparison
                // ignores case and surrounding spaces.
                if (objectProperty != null && objectProperty.ParentPropertyList.Table.Key.Trim().ToUpper() == "productserviceline".Trim().ToUpper())
                {
                    // First pass: the edited cell is in a detail row, and its condition row is the
                    // one listed just before it. Rows outside the listed pairs fall through with
                    // no effect.
                    if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_4")
                    {
                        // If the condition row is missing, neither branch runs and the prior-year
                        // table is not touched.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_3");
                        // The condition is read from the same column (property key) of the
                        // condition row. The detail row's own value is not tested.
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            // The entry key is "containerID-detailRowKey-columnIndex", hashed by
                            // Crc32. For example, container "C1", row ..._4 and column 2 give the
                            // CRC32 of "C1-OVERALLQS_INFOBYPRODUCTORSERVICELINE_4-2" as a decimal
                            // string.
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            // The detail row key, the hashed key and the original parameters are
                            // passed to the InsertSignificantChange overload that takes a row key
                            // and an entry key.
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            // The removal uses exactly the key the insert would have built, so
                            // toggling the condition away deletes the entry that was added
                            // earlier.
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_8")
                    {
                        // Same handling for the second row pair: detail row 8 with condition row
                        // 7.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_7");
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_16")
                    {
                        // Same handling for the third row pair: detail row 16 with condition row
                        // 15.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_15");
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_22")
                    {
                        // Same handling for the fourth row pair: detail row 22 with condition row
                        // 21.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_21");
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_27")
                    {
                        // Same handling for the fifth row pair: detail row 27 with condition row
                        // 26.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_26");
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }

                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_43")
                    {
                        // Same handling for the sixth row pair: detail row 43 with condition row
                        // 42.
                        targetObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_42");
                        if (targetObject != null && targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            this.InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, sDARowIndex, arrParameters);
                        }
                        else if (targetObject != null && !targetObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }


                    // Second pass: the edited cell is in a condition row, and the detail row is
                    // the one listed just after it. This branch runs independently of the first
                    // pass.
                    if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_3")
                    {
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_4");

                        // This reads the stored value of the edited cell in its own row, not
                        // sNewValue, and compares it with the phrase.
                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            // An empty detail cell is never inserted, even when the condition
                            // holds.
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                // The key is built from the detail row's key, so it matches the
                                // key the first pass builds for the same column. This holds as
                                // long as the column sits at the same position in both rows.
                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                // Here the detail cell itself and an empty string are passed,
                                // instead of the original parameter array.
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    } else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_7")
                    {
                        // Same handling for condition row 7 with detail row 8.
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_8");

                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    } else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_15")
                    {
                        // Same handling for condition row 15 with detail row 16.
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_16");

                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    } else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_21")
                    {
                        // Same handling for condition row 21 with detail row 22.
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_22");

                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    } else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_26")
                    {
                        // Same handling for condition row 26 with detail row 27.
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_27");

                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    } else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_42")
                    {
                        // Same handling for condition row 42 with detail row 43.
                        headerObject = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_43");

                        if (headerObject != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            if (!string.IsNullOrEmpty(headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value))
                            {

                                sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                                sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                                this.InsertSignificantChange(headerObject.Key, sDARowIndex, headerObject.SearchCellsBasedOnKey(objectProperty.Key), string.Empty);
                            }
                        }
                        else if (headerObject != null && !headerObject.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(condition))
                        {
                            sDARowIndex = objectProperty.MainObjectCollection.Container.ID + "-" + headerObject.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty);
                            sDARowIndex = Crc32.Compute(sDARowIndex).ToString();
                            BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", sDARowIndex);
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Copies the edited row's value into one of three header slots (text1/visible1 to
        /// text3/visible3) on a shared "header" row in the COMMON collection for this container. It
        /// picks the slot and records the choice in the row's "RowIndex" cell, so that a later edit
        /// of the row can reuse that slot.
        /// </summary>
        public virtual void FlowProductOrServiceLineHeader(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            string textValue = string.Empty;
            string sDARowIndex = string.Empty;
            IObject associateRow = null;
            IObjectCollection sharedColl = null;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {
                    string strAssocKey = objectProperty.MainObjectCollection.Container.Key;
                    IObjectCollection daColl = objectProperty.MainObjectCollection;
                    string strMajorContainer = string.Empty;
                    strMajorContainer = daColl.Container.DataBindingInfo.MajorContainerList;
                    // The stored Value is what gets written to the header, not sNewValue.
                    textValue = objectProperty.Value;


                    // The shared collection is looked up by major container, title, "COMMON",
                    // container key and "header". If none exists, nothing is written.
                    sharedColl = BinderDataStore.GetCollection(strMajorContainer, objectProperty.MainObjectCollection.Container.TitleID, "COMMON", strAssocKey, "header");
                    if (sharedColl != null)
                    {
                        // An empty shared collection gets a new blank row to hold the three slots.
                        // Otherwise the first row is used.
                        if (sharedColl.ObjectList != null && sharedColl.ObjectList.Count == 0)
                        {
                            associateRow = sharedColl.ObjectList.NewRow(string.Empty, string.Empty);
                        }
                        else
                        {
                            associateRow = sharedColl.ObjectList[0];
                        }
                        //check number of visible DREs
                        int visibleDREs = 0;
                        if (associateRow.SearchCellsBasedOnKey("visible1").Value == bool.TrueString)
                        {
                            visibleDREs++;
                        }
                        if (associateRow.SearchCellsBasedOnKey("visible2").Value == bool.TrueString)
                        {
                            visibleDREs++;
                        }
                        if (associateRow.SearchCellsBasedOnKey("visible3").Value == bool.TrueString)
                        {
                            visibleDREs++;
                        }
                        // The default slot is the edited row's position in its own collection: 0,
                        // 1 or 2.
                        int rowIndex = daColl.ObjectList.IndexOf(objectProperty.ParentPropertyList.ParentRow);
                        IObjectProperty indexProp = GetObjectProperty(daColl.ObjectList[rowIndex], "RowIndex");
                        // Fewer visible slots than rows means this row has no slot yet. It takes
                        // the lowest slot whose visible flag reads "False".
                        if (visibleDREs < daColl.ObjectList.Count)
                        {
                            //get next out of sequence visible DREs
                            int[] indexarray = new int[3] { -1, -1, -1 };
                            // Each row's RowIndex is parsed with Convert.ToInt16 into a
                            // three-entry array. Rows with an empty RowIndex stay at -1.
                            for (int index = 0; index < daColl.ObjectList.Count; index++)
                            {
                                IObjectProperty otherIndexProp = GetObjectProperty(daColl.ObjectList[index], "RowIndex");
                                if (!string.IsNullOrEmpty(otherIndexProp.Value))
                                {
                                    indexarray[index] = Convert.ToInt16(otherIndexProp.Value);
                                }
                            }

                            Array.Sort(indexarray);
                            // Example: visible1 "True" and visible2 "False" with three rows give
                            // visibleDREs = 1 < 3, so slot 1 (text2/visible2) is chosen. A flag
                            // that is empty rather than "False" is not chosen, and the
                            // row-position default then stands.
                            for (int intCount = 0; intCount < indexarray.Length; intCount++)
                            {
                                if (intCount == 0 && GetObjectPropertyValue(associateRow, "visible1").IsStringEqual(bool.FalseString))
                                {
                                    rowIndex = intCount;
                                    break;
                                }
                                else if (intCount == 1 && GetObjectPropertyValue(associateRow, "visible2").IsStringEqual(bool.FalseString))
                                {
                                    rowIndex = intCount;
                                    break;
                                }
                                else if (intCount == 2 && GetObjectPropertyValue(associateRow, "visible3").IsStringEqual(bool.FalseString))
                                {
                                    rowIndex = intCount;
                                    break;
                                }
                            }
                        }
                        else if (visibleDREs == daColl.ObjectList.Count)
                        {
                            rowIndex = Convert.ToInt16(indexProp.Value);
                        }

                        // The chosen slot is stored back on the row. A slot outside 0 to 2 is
                        // still stored, but no header cell is written below.
                        indexProp.Value = rowIndex.ToString();
                        IObjectProperty headerProp = null;
                        IObjectProperty visibleProp = null;

                        if (rowIndex == 0)
                        {
                            headerProp = GetObjectProperty(associateRow, "text1");
                            visibleProp = GetObjectProperty(associateRow, "visible1");
                        }
                        else if (rowIndex == 1)
                        {
                            headerProp = GetObjectProperty(associateRow, "text2");
                            visibleProp = GetObjectProperty(associateRow, "visible2");
                        }
                        else if (rowIndex == 2)
                        {
                            headerProp = GetObjectProperty(associateRow, "text3");
                            visibleProp = GetObjectProperty(associateRow, "visible3");
                        }
                        if (headerProp != null)
                        {
                            SetObjectPropertyValue(headerProp, textValue);
                        }
                        if (visibleProp != null)
                        {
                            // The chosen slot is marked visible, which raises the visible count
                            // seen by the next header edit.
                            SetObjectPropertyValue(visibleProp, bool.TrueString);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }


        /// <summary>
        /// Flows the edited value into column "text2" of the COMMON "specialistflow" instances,
        /// keyed by the edited row's key.
        /// </summary>
        public virtual void FlowTitle(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            string strNewKey = string.Empty;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {
                    strNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("COMMON", strNewKey, "specialistflow", "text2", FlowType.Multi, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Same flow as the title handler, but into column "text3" of "specialistflow".
        /// </summary>
        public virtual void FlowFirmEmployee(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            string strNewKey = string.Empty;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {
                    strNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("COMMON", strNewKey, "specialistflow", "text3", FlowType.Multi, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flows the auditor name to the "auditorName" column of "AuditorQualification" under
        /// OTHERAUDITORS. It passes no row key and sets the boolean flag to true, unlike the other
        /// multi-instance flows here.
        /// </summary>
        public virtual void FlowAuditorNameToAuditorQualification(params object[] arrParameters)
        {
            try
            {
                FlowToMultipleInstanceData("OTHERAUDITORS", string.Empty, "AuditorQualification", "auditorName", FlowType.Auditor, true, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

		/// <summary>
		/// Builds one unique ID from the container ID and the row key and uses it as both the row
		/// key and the entry key. Repeated edits of the same row therefore address the same
		/// significant-change entry.
		/// </summary>
		public virtual void InsertSignificantChange(params object[] arrParameters)
		{
			IObjectProperty objectProperty = null;
			string sNewValue = string.Empty;
			string key = string.Empty;

			try
			{
				GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);

				if (objectProperty != null)
				{
					key = BinderDataStore.GenerateUniqueID(objectProperty.MainObjectCollection.Container.ID, objectProperty.ParentPropertyList.ParentRow.Key);
					this.InsertSignificantChange(key, key, arrParameters);
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

        /// <summary>
        /// Pulls prior-year significant-change data for the edited property from
        /// "PriorYearSignificantChange" into "prioryearchange". The lookup uses the major container
        /// from the container's data-binding info.
        /// </summary>
        public virtual void FlowSignificantChangeFromPrioryear(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);

                if (objectProperty != null)
                {
                    #region ClarityV8
                    string strMajorContainer = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    BinderDataStore.FlowDataForMultipleInstanceSource(
                    strMajorContainer, "PriorYearSignificantChange", "prioryearchange", FlowType.Multi, true, objectProperty, string.Empty, false);
                    #endregion
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flows the prior-year data first and then notifies diagnostics, so the dispatch sees the
        /// flowed values. The flow catches its own exceptions, so the dispatch still runs after a
        /// failed flow.
        /// </summary>
        public virtual void FlowSignificantChangeFromPrioryearRefreshDiagnostics(params object[] arrParameters)
        {
            try
            {
                #region ClarityV8
                FlowSignificantChangeFromPrioryear(arrParameters);

                BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
                #endregion
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flows the auditor name into column "text2" of "otherauditorsinformationFlow" under
        /// OTHERAUDITORS, keyed by the edited row's key.
        /// </summary>
        public virtual void FlowAuditorsName(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string sNewValue = string.Empty;
            string strNewKey = string.Empty;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {

                    strNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("OTHERAUDITORS", strNewKey, "otherauditorsinformationFlow", "text2", FlowType.Auditor, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Makes sure association content exists for the other-auditors flow, flows the location
        /// into "wpref", and then re-flows the row's name.
        /// </summary>
        public virtual void FlowAuditorsLocation(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objectProperty = null;
                string sNewValue = string.Empty;
                string strNewKey = string.Empty;

                GetObjectPropertyFromParams(out objectProperty, out sNewValue, arrParameters);
                if (objectProperty != null)
                {

                    strNewKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    // Association content is created before the flow that writes into
                    // "otherauditorsinformationFlow".
                    CreateAssociationContent("OTHERAUDITORS", TitleDataBindingType.OtherAuditors, "otherauditorsinformationFlow", arrParameters);
                    FlowToMultipleInstanceData("OTHERAUDITORS", strNewKey, "otherauditorsinformationFlow", "wpref", FlowType.Auditor, false, arrParameters);
                }

                IObjectProperty prop = arrParameters[0] as IObjectProperty;
                if (prop != null)
                {
                    // Slot 0 of the array is replaced with the row's "text1" cell so that the name
                    // handler acts on the name. When the caller passed its own array, the caller
                    // sees this replacement too.
                    arrParameters[0] = prop.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("text1");
                    FlowAuditorsName(arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Creates service-organization association content, then flows the name from
        /// "ServiceOrgName" into "ServiceOrganization". The content creation comes first, in the
        /// same order as for auditor locations.
        /// </summary>
        public virtual void FlowServiceOrganizationName(params object[] arrParameters)
        {
            try
            {
                CreateAssociationContent("SERVICEORGANIZATION", TitleDataBindingType.ServiceOrganization, "ServiceOrgInfoSpecific", arrParameters);
                FlowToSingleRowToMultipleInstanceData("SERVICEORGANIZATION", "ServiceOrgName", "ServiceOrganization", FlowType.Auditor, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flows the report type from "ServiceOrgReportType" into "ReportType". Unlike the name
        /// handler, it creates no association content first.
        /// </summary>
        public virtual void FlowServiceOrganizationReportType(params object[] arrParameters)
        {
            try
            {
                FlowToSingleRowToMultipleInstanceData("SERVICEORGANIZATION", "ServiceOrgReportType", "ReportType", FlowType.Auditor, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion
    }
}
