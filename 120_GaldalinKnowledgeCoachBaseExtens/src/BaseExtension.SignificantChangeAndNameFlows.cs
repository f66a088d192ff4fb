/*
 * Event handlers of the partial BaseExtension class react to an edited cell, which
 * GetObjectPropertyFromParams resolves from the params array, and carry its value or its row key
 * into other tables held by BinderDataStore. One group keeps the PriorYearSignificantChange table
 * in step with paired product or service line rows. It inserts, updates or removes entries under
 * CRC32 or generated keys through the protected InsertSignificantChange overload. Another handler
 * fills one of three text and visibility slots of a shared header row. The rest pass fixed
 * container, table and cell names to FlowToMultipleInstanceData,
 * FlowToSingleRowToMultipleInstanceData or FlowDataForMultipleInstanceSource. Every method catches
 * all exceptions and writes them to GaldalinTrace, so a failure reaches the caller only as a trace
 * entry and any step already done stays in place.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Runtime.Program.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleRiskExtension
    {
        #region InsertSignificantChangeForProductServiceLine
        /// <summary>
        /// Reacts to a cell edit in a table keyed productserviceline. Six pairs of rows are linked:
        /// keys ending _3 and _4, _7 and _8, _15 and _16, _21 and _22, _26 and _27, _42 and _43. An
        /// edit in the higher row of a pair looks at the lower row's cell in the same column. An
        /// edit in the lower row looks at the higher row's cell. Rows outside these twelve keys
        /// leave both partners null, so none of the four branches runs and nothing changes.
        /// </summary>
        public virtual void InsertSignificantChangeForProductServiceLine(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strFlowCell = string.Empty;
            string strProductServiceLineKey = string.Empty;
            IObject objSignificantChangeChanged = null;
            IObject objSignificantChangeConsistency = null;
            // Marker that is compared against trimmed, upper-cased cell text, so it must stay in
            // upper case for any match to succeed.
            string strSignificantChange = "SIGNIFICANT CHANGE FROM PRIOR YEAR";
            try
            {
                //Get ObjectProperty
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);
                // Both sides are trimmed and upper-cased, so the table key matches in any letter
                // case; a null property skips all work.
                if (objectProperty != null && objectProperty.ParentPropertyList.Table.Key.Trim().ToUpper() == "productserviceline".Trim().ToUpper())
                {
                    #region Setting objSignificantChangeChanged and objSignificantChangeConsistency

                    // Row keys are compared after Trim only, so their letter case must match
                    // exactly, unlike the table key above.
                    if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_4")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_3");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_8")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_7");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_16")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_15");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_22")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_21");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_27")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_26");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_43")
                    {
                        objSignificantChangeChanged = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_42");
                    }

                    // This chain and the one above test disjoint key sets, so at most one of the
                    // two partner variables is set for any row.
                    if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_3")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_4");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_7")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_8");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_15")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_16");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_21")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_22");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_26")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_27");
                    }
                    else if (objectProperty.ParentPropertyList.ParentRow.Key.Trim() == "OVERALLQS_INFOBYPRODUCTORSERVICELINE_42")
                    {
                        objSignificantChangeConsistency = objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_INFOBYPRODUCTORSERVICELINE_43");
                    }
                    #endregion

                    // First branch: the edited row is the higher of a pair and its lower partner's
                    // cell in the same column holds the marker, so the edited value itself is
                    // stored as a significant change.
                    if (objSignificantChangeChanged != null && objSignificantChangeChanged.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(strSignificantChange))
                    {
                        // The entry key joins container ID, row key and the property's position in
                        // its row with hyphens; for container ID 9, row
                        // OVERALLQS_INFOBYPRODUCTORSERVICELINE_4 and position 2 the string is
                        // 9-OVERALLQS_INFOBYPRODUCTORSERVICELINE_4-2.
                        strProductServiceLineKey = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty).ToString();
                        // The CRC32 of that string, turned to text by ToString, becomes the rowId
                        // under which the PriorYearSignificantChange row is found or created.
                        strProductServiceLineKey = Crc32.Compute(strProductServiceLineKey).ToString();
                        // Two strings followed by the array bind to the protected overload, which
                        // reads the edited property from arrParameters and removes the row instead
                        // when that value is empty.
                        InsertSignificantChange(objectProperty.ParentPropertyList.ParentRow.Key, strProductServiceLineKey, arrParameters);
                    }
                    else if (objSignificantChangeChanged != null && !objSignificantChangeChanged.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(strSignificantChange))
                    {
                        // Second branch: the lower partner no longer holds the marker, so the
                        // entry for this cell is dropped from the table; it is keyed exactly as in
                        // the first branch.
                        strProductServiceLineKey = objectProperty.MainObjectCollection.Container.ID + "-" + objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty).ToString();
                        strProductServiceLineKey = Crc32.Compute(strProductServiceLineKey).ToString();
                        BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", strProductServiceLineKey);
                    }
                    else if (objSignificantChangeConsistency != null && objectProperty.ParentPropertyList.SearchBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(strSignificantChange))
                    {
                        // Third branch: the edited lower row itself holds the marker, so the
                        // higher row's value in this column is stored. If that cell is empty
                        // nothing is inserted, and because this branch was taken the removal
                        // branch below does not run either.
                        if (!string.IsNullOrEmpty(objSignificantChangeConsistency.SearchCellsBasedOnKey(objectProperty.Key).Value))
                        {
                            // The key is built from the higher row's key, not the edited row's. It
                            // therefore equals the key the first branch builds when that higher
                            // cell is edited, provided the column sits at the same position in
                            // both rows, and both paths then address one entry.
                            strProductServiceLineKey = objectProperty.MainObjectCollection.Container.ID + "-" + objSignificantChangeConsistency.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty).ToString();
                            strProductServiceLineKey = Crc32.Compute(strProductServiceLineKey).ToString();
                            // The partner cell and an empty string form the new params array, so
                            // the protected overload takes its value from the higher row's cell
                            // rather than from the edited one.
                            InsertSignificantChange(objSignificantChangeConsistency.Key, strProductServiceLineKey, objSignificantChangeConsistency.SearchCellsBasedOnKey(objectProperty.Key), "");
                        }
                    }
                    else if (objSignificantChangeConsistency != null && !objSignificantChangeConsistency.SearchCellsBasedOnKey(objectProperty.Key).Value.Trim().ToUpper().Equals(strSignificantChange))
                    {
                        // Fourth branch: reached when the edited lower cell does not hold the
                        // marker. Its condition reads the higher row's cell, and when that cell
                        // lacks the marker the entry keyed by the higher row is removed.
                        strProductServiceLineKey = objectProperty.MainObjectCollection.Container.ID + "-" + objSignificantChangeConsistency.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty).ToString();
                        strProductServiceLineKey = Crc32.Compute(strProductServiceLineKey).ToString();
                        BinderDataStore.RemoveEntryFromTable(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange", strProductServiceLineKey);
                    }
                }
            }
            catch (Exception exception)
            {
                // The caller receives no exception; only the trace shows that a lookup or store
                // call failed.
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowProductOrServiceLineHeader
        /// <summary>
        /// Places the edited value into one of three slots (text1 to text3) of the first row of a
        /// shared header table and sets the matching visible slot to True. It also records the
        /// chosen slot in the edited row's RowIndex cell, so later edits of that row reuse it.
        /// </summary>
        public virtual void FlowProductOrServiceLineHeader(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            string strFlowCell = string.Empty;
            IObject objSourceObject = null;
            IObjectCollection objCollection = null;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);


                if (objectProperty != null)
                {
                    // The container's key selects this container's header table inside the Common
                    // group.
                    string strKey = objectProperty.MainObjectCollection.Container.Key;

                    IObjectCollection objCollectionMain = objectProperty.MainObjectCollection;
                    string strMajorContainerKey = string.Empty;
                    strMajorContainerKey = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                    strContent = objectProperty.Value;
                    // The header table is looked up by major container list, title ID, the Common
                    // group, this container's key and the name header; a null result skips
                    // everything below.
                    objCollection = BinderDataStore.GetCollection(strMajorContainerKey, objectProperty.MainObjectCollection.Container.TitleID, "Common", strKey, "header");
                    if (objCollection != null)
                    {

                        // An empty header table gets a row from NewRow; otherwise its first row is
                        // used, so every row of this container writes into the same header row.
                        if (objCollection.ObjectList != null && objCollection.ObjectList.Count == 0)
                        {
                            objSourceObject = objCollection.ObjectList.NewRow(string.Empty, string.Empty);
                        }
                        else
                        {
                            objSourceObject = objCollection.ObjectList[0];
                        }



                        // Counts slots whose visible cell equals bool.TrueString, the text True,
                        // with a case-sensitive comparison; true, False or an empty value all
                        // count as hidden.
                        int nVisibilty = 0;
                        if (objSourceObject.SearchCellsBasedOnKey("visible1").Value == bool.TrueString) nVisibilty++;

                        if (objSourceObject.SearchCellsBasedOnKey("visible2").Value == bool.TrueString)
                            nVisibilty++;

                        if (objSourceObject.SearchCellsBasedOnKey("visible3").Value == bool.TrueString) nVisibilty++;

                        // Starts as the edited row's position in the main collection, and stays
                        // the slot when no rule below picks another one.
                        int strIndex = objCollectionMain.ObjectList.IndexOf(objectProperty.ParentPropertyList.ParentRow);
                        // RowIndex cell of the edited row, which remembers the slot the row was
                        // given.
                        IObjectProperty objectPropertyToUpdateIndex = GetObjectProperty(objCollectionMain.ObjectList[strIndex], "RowIndex");

                        // There are fewer visible slots than rows in the main collection, so a
                        // hidden slot is searched for.
                        if (nVisibilty < objCollectionMain.ObjectList.Count)
                        {
                            // There is one entry per header slot. The fill loop writes entry n for
                            // row n, so a fourth row in the main collection would throw
                            // IndexOutOfRangeException and end in the catch.
                            int[] nSelectedIndexes = { -1, -1, -1 };
                            for (int nLoopCounter = 0; nLoopCounter < objCollectionMain.ObjectList.Count; nLoopCounter++)
                            {
                                IObjectProperty otherIndexProperty = GetObjectProperty(objCollectionMain.ObjectList[nLoopCounter], "RowIndex");
                                if (!string.IsNullOrEmpty(otherIndexProperty.Value))
                                {
                                    nSelectedIndexes[nLoopCounter] = Convert.ToInt16(otherIndexProperty.Value);
                                }
                            }

                            Array.Sort(nSelectedIndexes);

                            // Takes the first slot, in the order 1, 2, 3, whose visible cell
                            // matches False through IsStringEqual. Example: two rows with visible1
                            // True, visible2 False and visible3 False give a count of 1, below 2,
                            // so slot index 1 is taken and text2 receives the value. An empty
                            // visible cell is not matched, and with no match the row's own
                            // position stays.
                            for (int nLoopCounter = 0; nLoopCounter < nSelectedIndexes.Length; nLoopCounter++)
                            {
                                if (nLoopCounter == 0)
                                {
                                    if (GetObjectPropertyValue(objSourceObject, "visible1").IsStringEqual(bool.FalseString))
                                    {
                                        strIndex = nLoopCounter;
                                        break;
                                    }
                                }

                                if (nLoopCounter == 1)
                                {
                                    if (GetObjectPropertyValue(objSourceObject, "visible2").IsStringEqual(bool.FalseString))
                                    {
                                        strIndex = nLoopCounter;
                                        break;
                                    }
                                }

                                if (nLoopCounter == 2)
                                {
                                    if (GetObjectPropertyValue(objSourceObject, "visible3").IsStringEqual(bool.FalseString))
                                    {
                                        strIndex = nLoopCounter;
                                        break;
                                    }
                                }
                            }

                        }
                        else if (nVisibilty == objCollectionMain.ObjectList.Count)
                        {
                            // Every row already has a visible slot, so the row keeps the slot
                            // stored in RowIndex; in the example, a second edit of the same row
                            // finds a count of 2 equal to 2 rows and reuses index 1. A count above
                            // the row total keeps the row's position.
                            strIndex = Convert.ToInt16(objectPropertyToUpdateIndex.Value);
                        }

                        // Written back in every case, so the next call can read the slot again.
                        objectPropertyToUpdateIndex.Value = strIndex.ToString();

                        IObjectProperty objTextProperty = null;
                        IObjectProperty objVisibleProperty = null;
                        // Only values 0 to 2 map to a slot; any other value still lands in
                        // RowIndex but updates no header cell.
                        if (strIndex == 0)
                        {
                            objTextProperty = GetObjectProperty(objSourceObject, "text1");
                            objVisibleProperty = GetObjectProperty(objSourceObject, "visible1");
                        }
                        else if (strIndex == 1)
                        {
                            objTextProperty = GetObjectProperty(objSourceObject, "text2");
                            objVisibleProperty = GetObjectProperty(objSourceObject, "visible2");
                        }
                        else if (strIndex == 2)
                        {
                            objTextProperty = GetObjectProperty(objSourceObject, "text3");
                            objVisibleProperty = GetObjectProperty(objSourceObject, "visible3");
                        }

                        if (objTextProperty != null)
                        {
                            SetObjectPropertyValue(objTextProperty, strContent);
                        }

                        if (objVisibleProperty != null)
                        {
                            // Marking the slot visible raises the visible count seen by the next
                            // call.
                            SetObjectPropertyValue(objVisibleProperty, bool.TrueString);
                        }


                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowTitle
        /// <summary>
        /// Hands the edited row's key as content to FlowToMultipleInstanceData, naming the
        /// SPECIALIST container, the specialistflow table, the text2 cell, FlowType.List and a
        /// false last flag.
        /// </summary>
        public virtual void FlowTitle(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("SPECIALIST", strContent, "specialistflow", "text2", FlowType.List, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region This Method is used to Flow Specialist Type, Firms and Specialist Expertise
        /// <summary>
        /// Same call as FlowTitle with text3 as the cell; FlowSpecialistsFirmName makes this call
        /// with the last flag true, after creating association content.
        /// </summary>
        public virtual void FlowFirmEmployee(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("SPECIALIST", strContent, "specialistflow", "text3", FlowType.List, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowExpertise
        /// <summary>
        /// Same pattern as FlowTitle, naming the wpref cell of specialistflow.
        /// </summary>
        public virtual void FlowExpertise(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("SPECIALIST", strContent, "specialistflow", "wpref", FlowType.List, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowSpecialistsFirmName
        /// <summary>
        /// Creates SPECIALIST association content of type Specialist under SpecialistSpecific, and
        /// only then flows the row key to text3 with the last flag set to true.
        /// </summary>
        public virtual void FlowSpecialistsFirmName(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    CreateAssociationContent("SPECIALIST", TitleDataBindingType.Specialist, "SpecialistSpecific", arrParameters);
                    FlowToMultipleInstanceData("SPECIALIST", strContent, "specialistflow", "text3", FlowType.List, true, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowServiceOrganizationName
        /// <summary>
        /// First creates ServiceOrgInfoSpecific association content. The helper then writes the
        /// edited value into the ServiceOrganization cell of the first row found under
        /// SERVICEORGANIZATION, the edited row's key and the content key ServiceOrgName.
        /// </summary>
        public virtual void FlowServiceOrganizationName(params object[] arrParameters)
        {
            try
            {
                CreateAssociationContent("SERVICEORGANIZATION", TitleDataBindingType.ServiceOrganization, "ServiceOrgInfoSpecific", arrParameters);
                FlowToSingleRowToMultipleInstanceData("SERVICEORGANIZATION", "ServiceOrgName", "ServiceOrganization", FlowType.OneToMultiple, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowServiceOrganizationReportType
        /// <summary>
        /// Same helper without association content: the value goes into the ReportType cell of the
        /// row found under the content key ServiceOrgReportType.
        /// </summary>
        public virtual void FlowServiceOrganizationReportType(params object[] arrParameters)
        {
            try
            {
                FlowToSingleRowToMultipleInstanceData("SERVICEORGANIZATION", "ServiceOrgReportType", "ReportType", FlowType.OneToMultiple, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowSpecialistName
        /// <summary>
        /// Passes an empty content string, where the handlers above pass the edited row's key, with
        /// specialistqualificationFlow as table, SpecialistName as cell, FlowType.OneToMultiple and
        /// the last flag true.
        /// </summary>
        public virtual void FlowSpecialistName(params object[] arrParameters)
        {
            try
            {
                FlowToMultipleInstanceData("SPECIALIST", string.Empty, "specialistqualificationFlow", "SpecialistName", FlowType.OneToMultiple, true, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowAuditorsName
        /// <summary>
        /// Same shape for the AFFILIATE container, with the affiliateauditorqualification table and
        /// the auditorName cell.
        /// </summary>
        public virtual void FlowAuditorsName(params object[] arrParameters)
        {
            try
            {
                FlowToMultipleInstanceData("AFFILIATE", string.Empty, "affiliateauditorqualification", "auditorName", FlowType.OneToMultiple, true, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowAuditorNameToAuditorQualification
        /// <summary>
        /// Same shape for OTHERAUDITORS with the AuditorQualification table; only the container and
        /// table differ from FlowAuditorsName.
        /// </summary>
        public virtual void FlowAuditorNameToAuditorQualification(params object[] arrParameters)
        {
            try
            {
                FlowToMultipleInstanceData("OTHERAUDITORS", string.Empty, "AuditorQualification", "auditorName", FlowType.OneToMultiple, true, arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowOtherMatter
        /// <summary>
        /// Flows into the description cell of OthMatFlowothermatterConclusion through
        /// FlowDataForMultipleInstanceSource, keyed by this container's major container list.
        /// </summary>
        public virtual void FlowOtherMatter(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    string strContainerListKey = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The source passed on is the raw first parameter cast with as, not the
                    // resolved objectProperty, so a first argument that is not an IObjectProperty
                    // arrives as null.
                    BinderDataStore.FlowDataForMultipleInstanceSource(strContainerListKey, "OthMatFlowothermatterConclusion", "description", FlowType.OneToMultiple, true, arrParameters[0] as IObjectProperty, string.Empty, false);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region InsertSignificantChange
        /// <summary>
        /// Public entry for a significant change on any row: GenerateUniqueID builds the key from
        /// the container ID and the row key, and that key serves as both row key and rowId.
        /// </summary>
        public virtual void InsertSignificantChange(params object[] arrParameters)
        {
            string strProductServiceLineKey = string.Empty;
            IObjectProperty objectProperty = null;
            string strNewValue = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strNewValue, arrParameters);

                if (objectProperty != null)
                {
                    strProductServiceLineKey = BinderDataStore.GenerateUniqueID(objectProperty.MainObjectCollection.Container.ID, objectProperty.ParentPropertyList.ParentRow.Key);
                    // Two strings plus the array bind to the protected overload below, not back to
                    // this method, and that overload stores or removes the
                    // PriorYearSignificantChange row.
                    InsertSignificantChange(strProductServiceLineKey, strProductServiceLineKey, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowAffiliate
        /// <summary>
        /// Flows the edited row's key to the wpref cell of otherofficeinformationFlow under
        /// AFFILIATE with FlowType.OneToMultiple.
        /// </summary>
        public virtual void FlowAffiliate(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("AFFILIATE", strContent, "otherofficeinformationFlow", "wpref", FlowType.OneToMultiple, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region Flowfirmname
        /// <summary>
        /// Creates AffiliateSpecific association content of type Affiliate, then flows the row key
        /// to text2 of otherofficeinformationFlow with the last flag false.
        /// </summary>
        public virtual void Flowfirmname(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    CreateAssociationContent("AFFILIATE", TitleDataBindingType.Affiliate, "AffiliateSpecific", arrParameters);
                    FlowToMultipleInstanceData("AFFILIATE", strContent, "otherofficeinformationFlow", "text2", FlowType.OneToMultiple, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowAuditors
        /// <summary>
        /// Flows the row key to the wpref cell of otherauditorsinformationFlow under OTHERAUDITORS.
        /// </summary>
        public virtual void FlowAuditors(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    FlowToMultipleInstanceData("OTHERAUDITORS", strContent, "otherauditorsinformationFlow", "wpref", FlowType.OneToMultiple, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowAuditorsFirmName
        /// <summary>
        /// Creates OtherAuditorsSpecific association content of type OtherAuditors, then flows the
        /// row key to text2 of otherauditorsinformationFlow.
        /// </summary>
        public virtual void FlowAuditorsFirmName(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;
                    CreateAssociationContent("OTHERAUDITORS", TitleDataBindingType.OtherAuditors, "OtherAuditorsSpecific", arrParameters);
                    FlowToMultipleInstanceData("OTHERAUDITORS", strContent, "otherauditorsinformationFlow", "text2", FlowType.OneToMultiple, false, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowSignificantChangeFromPrioryear
        /// <summary>
        /// Pushes the PriorYearSignificantChange table, which the InsertSignificantChange methods
        /// fill, to the prioryearchange cell with FlowType.List, using the edited property as
        /// source.
        /// </summary>
        public virtual void FlowSignificantChangeFromPrioryear(params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {

                    string strContainerListKey = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    BinderDataStore.FlowDataForMultipleInstanceSource(strContainerListKey, "PriorYearSignificantChange", "prioryearchange", FlowType.List, true, objectProperty, string.Empty, false);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowSignificantChangeFromPrioryearRefreshDiagnostics
        /// <summary>
        /// Runs the prior-year flow and then the diagnostics dispatcher with the same parameters;
        /// because the flow traces its own exceptions, the dispatcher still runs after a failed
        /// flow.
        /// </summary>
        public virtual void FlowSignificantChangeFromPrioryearRefreshDiagnostics(params object[] arrParameters)
        {
            try
            {
                this.FlowSignificantChangeFromPrioryear(arrParameters);
                this.BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FlowToSingleRowToMultipleInstanceData
        /// <summary>
        /// Writes the edited value into the cell named strFlowCell of the first row of one target
        /// table, updates that row's flow information and refreshes the diagnostic pane.
        /// </summary>
        protected virtual void FlowToSingleRowToMultipleInstanceData(string strContainerListKey, string strContentKey, string strFlowCell, FlowType flowType, params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strContent = string.Empty;
            WorkpaperDataStore objWorkPaperDataStore = null;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);

                if (objectProperty != null)
                {
                    // The edited row's key selects the target collection, together with
                    // strContainerListKey and strContentKey.
                    strContent = objectProperty.ParentPropertyList.ParentRow.Key;

                    string strContainerListKeyMain = string.Empty;
                    strContainerListKeyMain = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                    IObjectCollection objCollection = BinderDataStore.GetCollection(strContainerListKeyMain, (objectProperty.MainObjectCollection.Container).TitleID, strContainerListKey, strContent, strContentKey);
                    // The workpaper store that holds the edited property's collection; it supplies
                    // flow information and the notification dispatcher.
                    objWorkPaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);

                    // Only the first row is written. A null or empty collection writes nothing,
                    // but the pane is still notified below.
                    if (objCollection != null && objCollection.ObjectList != null && objCollection.ObjectList.Count > 0)
                    {
                        IObject objRow = objCollection.ObjectList[0];
                        // The cell named by strFlowCell is written directly, so it must exist in
                        // that row.
                        objRow.PropertyList.SearchBasedOnKey(strFlowCell).Value = objectProperty.Value;
                        // Updates the row's flow information with the workpaper store, the source
                        // property and the caller's flow type.
                        BinderDataStore.UpdateSourceDataFlowInformation(objRow, objWorkPaperDataStore, objectProperty, flowType);
                    }

                    objWorkPaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region InsertSignificantChange
        /// <summary>
        /// Keeps one PriorYearSignificantChange row per rowId in step with the value of the
        /// property resolved from arrParameters. An empty value removes an existing row, and a
        /// non-empty value creates the row if needed and sets its PriorYearChange cell.
        /// </summary>
        protected virtual IDREData InsertSignificantChange(string strRowKey, string rowId, params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strEntityName = string.Empty;
            string strNewValue = string.Empty;
            IObject objSource = null;
            IObjectCollection objDestination = null;
            WorkpaperDataStore objWorkPaperDataStore = null;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strEntityName, arrParameters);
                if (objectProperty != null)
                {
                    objWorkPaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);
                    strNewValue = objectProperty.Value;
                    // The destination is looked up by title ID, major container list and table
                    // name; it is the table that FlowSignificantChangeFromPrioryear flows from.
                    objDestination = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange");
                    // An empty table skips the search, leaving objSource null so that a non-empty
                    // value creates a new row.
                    if (objDestination != null && objDestination.ObjectList.Count > 0)
                    {
                        objSource = GetObjectData(objDestination, rowId);
                    }
                    // Example: with an existing row 123 and an empty new value the row is removed;
                    // with no row and an empty value nothing happens.
                    if (objSource != null && string.IsNullOrEmpty(strNewValue))
                    {
                        objDestination.ObjectList.Remove(objSource);
                    }
                    else if (!string.IsNullOrEmpty(strNewValue))
                    {

                        if (objSource == null)
                        {
                            // The new row gets rowId for both arguments and is flagged as a user
                            // entry. It is added to the list before BuildRule runs.
                            objSource = objDestination.NewObject(rowId, rowId);
                            objSource.IsUserEntry = true;
                            objDestination.ObjectList.Add(objSource);
                            objSource.BuildRule();
                        }

                        // The Key is set to rowId on found rows as well as on new ones.
                        objSource.Key = rowId;
                        // With the value X the row's PriorYearChange cell becomes X, and its flow
                        // information is then updated with FlowType.List.
                        this.SetObjectPropertyValue(objSource, "PriorYearChange", strNewValue);
                        BinderDataStore.UpdateSourceDataFlowInformation(objSource, objWorkPaperDataStore, objectProperty, FlowType.List);
                    }

                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            // Returns null in every case, and the callers in this file do not use the result.
            return null;
        }
        #endregion
    }
}
