/*
 * Helpers for a partial extension class that build and maintain rows in risk tables held in the
 * binder data store. Risk rows are created from a RiskDetail, and text is composed for the planned
 * audit approach and for program step links. Other helpers compare semicolon-separated link lists,
 * move the default financial risk to the top of both the scoping and mapping-reference tables,
 * copy row identity, add or update linked rows, and validate a change of finding type. The rest
 * clear control fields in related specific risks and refresh a program step's required flag. Most
 * methods write exceptions to the trace and return null, empty or partial results, but the two row
 * creators rethrow. Parameter-based methods read the changed property through
 * GetObjectPropertyFromParams, which needs it first in an array of at least two items.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Galdalin.KnowledgeCoach.Interface.CommonFunctions;
using static Galdalin.KnowledgeCoach.Interface.ExtentionMethods;
using static Galdalin.KnowledgeCoach.Interface.ProgramDataHandler;
using static Galdalin.KnowledgeCoach.Interface.Constants;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension :
    IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2,
    IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region   common functions

        /// <summary>
        /// Create risk row in risk table with all colummns
        /// </summary>
        /// <param name="riskTable">target objectCollection </param>
        /// <param name="riskDetail">risk details </param>
        /// <returns></returns>
        protected virtual IObject CreateAssertionRiskRow(IObjectCollection riskTable, RiskDetail riskDetail)
        {
            // Builds a new row with a fresh GUID as its key. The row is added to riskTable first,
            // and then each property whose trimmed, upper-cased key is recognised is filled from
            // riskDetail. Value and LastSavedValue are set together, so the new row starts with no
            // pending change. The finished row is also appended to riskDetail.RiskRows, so the
            // caller can reach every row made for this risk.
            try
            {
                IObjectProperty objectProperty = null;
                string rowKey = string.Empty;
                string strValue = string.Empty;

                //Create Row Data in riskTable
                rowKey = Guid.NewGuid().ToString();
                // The same GUID string is passed for both arguments of NewObject. The ID cell
                // below receives this GUID rather than the risk's own Id.
                IObject objectData = riskTable.NewObject(rowKey, rowKey);
                riskTable.ObjectList.Add(objectData);
                // Flags the row as a user entry before its values are filled in.
                objectData.IsUserEntry = true;


                ////riskid column
                objectProperty = objectData.SearchCellsBasedOnKey("riskid");
                // The riskid cell is optional; when it exists it gets riskDetail.Id, and its
                // DefaultValue gets the Id too, so a reset to default keeps the link to the risk.
                if (objectProperty != null)
                {
                    // The chained assignment gives Value, LastSavedValue and strValue the same
                    // string in one statement.
                    objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.Id;
                    objectProperty.DefaultValue = strValue;
                }

                //Update rest of values in the Riskrow
                for (int i = 0; i < objectData.PropertyList.Count; i++)
                {
                    // Keys are compared after Trim and ToUpper, so " Name " and "name" both match
                    // the NAME branch.
                    objectProperty = objectData.PropertyList[i];
                    // The ID test is a separate if, while DESCRIPTION starts an else-if chain, so
                    // each property is checked for ID and then matched by at most one later
                    // branch.
                    if (objectProperty.Key.Trim().ToUpper().Equals("ID"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = rowKey;
                    if (objectProperty.Key.Trim().ToUpper().Equals("DESCRIPTION"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.Description : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("NAME"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.Name : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("TYPE"))
                    {
                        // The Types list is joined into one string by ConvertListToString, and any
                        // ampersands are removed afterwards. For example, "Fraud & Error" becomes
                        // "Fraud  Error", with two spaces left where the ampersand was.
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? ConvertListToString(riskDetail.Types) : string.Empty;
                        // The ampersand removal runs only on non-empty text, and it writes the
                        // stripped text to both Value and LastSavedValue.
                        if (!string.IsNullOrEmpty(objectProperty.Value))
                            objectProperty.LastSavedValue = objectProperty.Value = objectProperty.Value.Replace("&", "");
                    }
                    else if (objectProperty.Key.Trim().ToUpper().Equals("CONTROL"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.MitigateRisk : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("COMMENT"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.Comment : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("COMBINE"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.Combine.ToString() : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("SUBANALYTICAL"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.SubstantiveAnalytical.ToString() : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("SUBINDEPTH"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail != null ? riskDetail.SubstantiveInDepth.ToString() : string.Empty;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("PLANNEDAUDITAPPROACH"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = GetRiskInformation(riskDetail);
                    else if (objectProperty.Key.Trim().ToUpper().Equals("WPIDENTIFIEDINFO"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                    else if (objectProperty.Key.Trim().ToUpper().Equals("IR"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.IR;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("CR"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.CR;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("RMM"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.RMM;
                    else if (objectProperty.Key.Trim().ToUpper().Equals("CSHRCPT"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.CashReceipts.ToString();
                    else if (objectProperty.Key.Trim().ToUpper().Equals("CSHDRB"))
                        objectProperty.LastSavedValue = objectProperty.Value = strValue = riskDetail.CashDisbursements.ToString();
                }
                // Records the row on the risk itself, in addition to the table it was added to
                // above.
                riskDetail.RiskRows.Add(objectData);
                return objectData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // After logging, the exception is rethrown, so the caller sees the failure instead
                // of receiving a partial row.
                throw ex;
            }
        }
        /// <summary>
        /// Create a new FLR and update its data and return the ro..
        /// </summary>
        /// <param name="riskTable">flr or specific RISK table object</param>
        /// <param name="riskDetail">Object that holds the infomation to create flr or SpecificRisk</param>
        /// <returns></returns>
        protected virtual IObject CreateFinancialRiskRow(IObjectCollection riskTable, RiskDetail riskDetail)
        {
            // Unlike the assertion row, this row uses riskDetail.Id as its key, and
            // PLANNEDAUDITAPPROACH takes PlannedResponse directly rather than the text built by
            // GetRiskInformation. When riskDetail is null, no row is created and null is returned.
            try
            {
                // Stays null when riskDetail is null, and that null is what the method returns.
                IObject flrObject = null;
                if (riskDetail != null)
                {
                    //Create Row Data in risktable
                    flrObject = riskTable.NewObject(riskDetail.Id, riskDetail.Id);
                    riskTable.ObjectList.Add(flrObject);
                    flrObject.IsUserEntry = true;

                    //Update other values in the riskrow
                    foreach (IObjectProperty objProperty in flrObject.PropertyList)
                    {
                        // The same trimmed, case-insensitive key match as in the assertion row.
                        // There is no ID, CONTROL or risk-score branch here.
                        if (objProperty.Key.Trim().ToUpper().Equals("DESCRIPTION"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.Description;
                        else if (objProperty.Key.Trim().ToUpper().Equals("NAME"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.Name;
                        else if (objProperty.Key.Trim().ToUpper().Equals("TYPE"))
                        {
                            // Types are joined with ConvertListToString, and ampersands are then
                            // removed from the non-empty result.
                            objProperty.LastSavedValue = objProperty.Value = ConvertListToString(riskDetail.Types);
                            if (!string.IsNullOrEmpty(objProperty.Value))
                                objProperty.LastSavedValue = objProperty.Value = objProperty.Value.Replace("&", "");
                        }
                        else if (objProperty.Key.Trim().ToUpper().Equals("COMMENT"))
                        {
                            // The comment cell is written only when a comment exists, so otherwise
                            // the new row keeps whatever value it was created with.
                            if (riskDetail != null && riskDetail.Comment != null)
                                objProperty.LastSavedValue = objProperty.Value = riskDetail.Comment;
                        }
                        else if (objProperty.Key.Trim().ToUpper().Equals("COMBINE"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.Combine.ToString();
                        else if (objProperty.Key.Trim().ToUpper().Equals("SUBANALYTICAL"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.SubstantiveAnalytical.ToString();
                        else if (objProperty.Key.Trim().ToUpper().Equals("SUBINDEPTH"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.SubstantiveInDepth.ToString();
                        else if (objProperty.Key.Trim().ToUpper().Equals("PLANNEDAUDITAPPROACH"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.PlannedResponse;
                        else if (objProperty.Key.Trim().ToUpper().Equals("WPIDENTIFIEDINFO"))
                            objProperty.LastSavedValue = objProperty.Value = riskDetail.WorkpaperInfoForRiskIdentified.Serialize();
                    }
                    // The riskname cell is not filled by the loop. Its LastSavedValue is set to
                    // its current Value so that the new row does not show it as changed.
                    IObjectProperty riskname = flrObject.SearchCellsBasedOnKey("riskname");
                    riskname.LastSavedValue = riskname.Value;
                }
                return flrObject;
            }
            catch (Exception ex)
            {
                // Rethrows without writing to the trace, unlike the other helpers here.
                throw ex;
            }
        }

        /// <summary>
        /// Get the program linkes info of mapping reference
        /// </summary>
        /// <param name="containerKey">container key</param>
        /// <param name="progarmStepLink">program step data </param>
        /// <returns></returns>
        protected virtual string GetProgramStepLinkText(string containerKey, DataFlowInformationList progarmStepLink)
        {
            // Joins the SourceData.Text of each entry in progarmStepLink, putting
            // Constants.FloatieSeparator between entries. For example, entries "A", "B" and "C"
            // give "A", separator, "B", separator, "C". An empty list gives an empty string, and
            // an exception gives null.
            string programStepLinkInfo = string.Empty;
            try
            {
                foreach (DataFlowInformation progDataFlowInfo in progarmStepLink)
                {
                    // The separator is added only once text already exists, so the result has no
                    // leading or trailing separator.
                    if (!string.IsNullOrEmpty(programStepLinkInfo))
                        programStepLinkInfo = programStepLinkInfo + Constants.FloatieSeparator + progDataFlowInfo.SourceData.Text;
                    else
                        programStepLinkInfo = progDataFlowInfo.SourceData.Text;
                }
                return programStepLinkInfo;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Construct the string based on the Combined, SA, and ID status
        /// </summary>
        /// <param name="riskDetail">ProgramData object in scoping </param>
        /// <returns>Information about the Combined, SA, and ID status</returns>
        protected virtual string GetRiskInformation(RiskDetail riskDetail)
        {
            // Concatenates labels for the Combine, SubstantiveAnalytical and SubstantiveInDepth
            // flags, cleans the ends, and appends the comment. For example, Combine true,
            // SubstantiveAnalytical false, SubstantiveInDepth true and comment "see memo" give
            // "Combined, Substantive In-depth see memo". A null riskDetail gives an empty string.
            string riskInformation = string.Empty;
            try
            {
                if (riskDetail != null)
                {
                    // Only "Combined" has no leading comma. The later labels each bring their own
                    // ", " prefix.
                    if (riskDetail.Combine)
                        riskInformation += "Combined";

                    if (riskDetail.SubstantiveAnalytical)
                        riskInformation += ", Substantive Analytical";

                    if (riskDetail.SubstantiveInDepth)
                        riskInformation += ", Substantive In-depth";

                    if (riskInformation != null)
                    {
                        // Trim removes surrounding whitespace first, and Trim(',') then removes
                        // any commas left at either end of the text.
                        riskInformation = riskInformation.Trim();
                        riskInformation = riskInformation.Trim(',');
                    }

                    // The comment is always appended after a single space, even when no flag is
                    // set. A null Comment adds nothing beyond that space, because string
                    // concatenation treats null as empty.
                    riskInformation = riskInformation + " " + riskDetail.Comment;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Returns whatever text was built before any exception, so a failure yields partial or
            // empty text rather than null.
            return riskInformation;
        }

        /// <summary>
        /// Compare the current value with oldvalue and return the list that is unlinked , linked ,existinglinked 
        /// </summary>
        /// <param name="currentValue">current value</param>
        /// <param name="oldValue">old value</param>
        /// <param name="linkedRisk">this is a OUT parameter via which new links objects needs to be fetched</param>
        /// <param name="unLinkedRisk">this is a OUT parameter via which unlinked object needs to be fetched</param>
        /// <param name="existingLinkedRisk">this is a OUT prameter via which Existing Link Objects Needs to be fetched.</param>
        protected virtual void UpdateRiskLink(string currentValue, string oldValue,
            out List<string> unLinkedRisk, out List<string> linkedRisk, out List<string> existingLinkedRisk)
        {
            //return collection
            unLinkedRisk = new List<string>();
            // All three out lists are allocated before the try, so the caller always receives
            // non-null lists, even when an exception is logged.
            linkedRisk = new List<string>();
            existingLinkedRisk = new List<string>();

            //values
            string[] oldValues = null;
            string[] currentValues = null;

            try
            {

                // Both values are split on ';', and a null value becomes an empty array. For
                // example, with old "R1;R2" and current "R2;R3", where ContainsValue finds only R2
                // in both arrays, the result is unLinked [R1], existingLinked [R2] and linked
                // [R3].
                oldValues = oldValue != null ? oldValue.Split(';') : new string[0];
                currentValues = currentValue != null ? currentValue.Split(';') : new string[0];

                // Each old entry goes to unLinkedRisk when ContainsValue does not find it among
                // the current values. Otherwise it goes to existingLinkedRisk once, because
                // duplicates are skipped only for that list.
                if (oldValue != null)
                {
                    foreach (string _existingLink in oldValues)
                    {
                        if (!_existingLink.ContainsValue(currentValues))
                            unLinkedRisk.Add(_existingLink);
                        else if (!existingLinkedRisk.Contains(_existingLink))
                            existingLinkedRisk.Add(_existingLink);
                    }
                }


                // New links are collected only when currentValue has text. Each current entry not
                // found among the old values is added to linkedRisk, with no duplicate check.
                if (!string.IsNullOrEmpty(currentValue))
                {

                    foreach (string _newLink in currentValues)
                    {
                        if (!_newLink.ContainsValue(oldValues))
                            linkedRisk.Add(_newLink);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Set Risk Name Value  
        /// Move default FSRL to top
        /// </summary>
        protected virtual void SetDefaultFinancialRisk()
        {
            // Finds the row marked IsDefault in this title's FinancialLevelRisks table. It
            // rebuilds that row's riskname from name and description, and moves the row to the
            // top. It then moves the row with the same key to the top of AuditFinancialLevelRisks
            // in every container for this title. Nothing happens when the table is missing or
            // empty, or when no row is marked default.
            try
            {
                IObject defaultObject = null;

                RiskDetail riskDetails = new RiskDetail();

                //Getting Risk Table
                IObjectCollection riskTable = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                if (riskTable != null && riskTable.ObjectList.Count > 0)
                {
                    // FirstOrDefault picks the first default row when several are flagged, and
                    // null when none is.
                    defaultObject = riskTable.ObjectList.FirstOrDefault(pred => pred.IsDefault == true);

                    if (defaultObject != null)
                    {
                        //update riskname
                        defaultObject.SearchCellsBasedOnKey("riskname").Value = defaultObject.SearchCellsBasedOnKey("name").Value + Environment.NewLine +
                            defaultObject.SearchCellsBasedOnKey("description").Value;
                        // DefaultValue is rebuilt the same way as Value, from the name and
                        // description defaults joined by a newline, so a later reset restores the
                        // combined text.
                        defaultObject.SearchCellsBasedOnKey("riskname").DefaultValue = defaultObject.SearchCellsBasedOnKey("name").DefaultValue + Environment.NewLine +
                            defaultObject.SearchCellsBasedOnKey("description").DefaultValue;


                        //Move this to Top
                        int rowIndex = riskTable.ObjectList.IndexOf(defaultObject);
                        // The move happens only when the row is not already first. For example, a
                        // default row at index 3 is moved to index 0, and the rows that were at 0
                        // to 2 shift down one place.
                        if (rowIndex != 0)
                            riskTable.ObjectList.Move(rowIndex, 0);

                        //Update the risk table in mappingreference
                        ContainerList majorContainerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                        // The key is captured because defaultObject is reused in the loop for each
                        // container's matching row, and the lookup predicate must keep comparing
                        // against the original key.
                        string objKey = defaultObject.Key;
                        foreach (Container container in majorContainerList)
                        {
                            // Only containers whose TitleID matches the current title are
                            // reordered. Containers for other titles are left as they are.
                            if (container.TitleID.IsStringEqual(TitleID))
                            {
                                riskTable = container.GetContent("AuditFinancialLevelRisks");
                                defaultObject = riskTable.ObjectList.FirstOrDefault(pred => pred.Key.IsStringEqual(objKey));
                                //Move this to Top
                                rowIndex = riskTable.ObjectList.IndexOf(defaultObject);
                                // The same index check as above, applied to the mapping-reference
                                // copy of the table.
                                if (rowIndex != 0)
                                    riskTable.ObjectList.Move(rowIndex, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Update the object data with the properties in the Update RowObject
        /// </summary>
        /// <param name="strRowID">Identifier of the RowData</param>
        /// <param name="strRowKey">KeyValue of the RowData</param>
        /// <param name="objectData">Data from which the Propertyvalues are bein updated</param>
        protected virtual void UpdateRowData(string strRowID, string strRowKey, IObject objectData)
        {
            // Copies row identity onto objectData. The key goes to Key, and the row id goes to
            // Identifier and to the ID cell through SetObjectPropertyValue. A null objectData is
            // ignored.
            try
            {
                if (objectData != null)
                {
                    //Update basic Object Information
                    objectData.Key = strRowKey;
                    objectData.Identifier = strRowID;
                    SetObjectPropertyValue(objectData, "ID", strRowID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Update the object data with the properties in the Update RowObject
        /// </summary>
        /// <param name="objectData">Data from which the Propertyvalues are bein updated</param>
        /// <param name="arrParameters">parameters.</param>
        protected virtual void UpdateRowData(IObject objectData, params object[] arrParameters)
        {
            // Takes the changed property from the parameters and copies its parent row's
            // Identifier and Key onto objectData through the three-argument overload. When no
            // property is found, objectData is left unchanged.
            try
            {
                if (objectData != null)
                {
                    string sRowID = string.Empty, sRowKey = string.Empty;
                    IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                    if (op != null)
                    {
                        // The identity comes from the row that owns the changed cell, through
                        // ParentPropertyList.ParentRow.
                        sRowID = op.ParentPropertyList.ParentRow.Identifier;
                        sRowKey = op.ParentPropertyList.ParentRow.Key;
                        //Update basic Object Information
                        UpdateRowData(sRowID, sRowKey, objectData);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Add a new object into the specified collection.
        /// </summary>
        protected virtual void AddUpdateObjectData(string titleID, string contentKey, string rowID, string strKey,
            string strOldDataValue, string strDataValue, IObject sourceObjectData, IObjectProperty sourceObjectProperty)
        {
            // Finds the target collection by titleID, the source property's major container list
            // and contentKey. A row with key rowID is created there if it is missing; otherwise
            // strOldDataValue in the strKey cell is replaced by strDataValue. A Link data flow is
            // then recorded from the source property to the target row when the source workpaper
            // store is found.
            try
            {
                IObjectCollection targetDataCollection = this.BinderDataStore.GetCollection(titleID,
                    sourceObjectProperty.MainObjectCollection.Container.MajorContainerList, contentKey);

                if (targetDataCollection != null && targetDataCollection.ObjectList != null)
                {
                    // The row is looked up by rowID, which is also the key given to a new row
                    // below.
                    IObject targetObject = targetDataCollection.ObjectList.SearchBasedOnKey(rowID);
                    if (targetObject == null)
                    {
                        // The new row's strKey cell is set before the row is added, and BuildRule
                        // runs only after the row is in the collection.
                        targetObject = targetDataCollection.ObjectList.NewRow(rowID, rowID, true);
                        targetObject.SearchCellsBasedOnKey(strKey).Value = strDataValue;
                        targetDataCollection.ObjectList.Add(targetObject);
                        targetObject.BuildRule();
                    }
                    else
                        if (!string.IsNullOrEmpty(strOldDataValue))
                        targetObject.SearchCellsBasedOnKey(strKey).Value = targetObject.SearchCellsBasedOnKey(strKey).Value.Replace(strOldDataValue, strDataValue);

                    // The workpaper store is located from the title, major container list and key
                    // of the source object's container, not from the target collection.
                    var _wpDSObject = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(sourceObjectData.MainObjectCollection.Container.TitleID, sourceObjectData.MainObjectCollection.Container.MajorContainerList, sourceObjectData.MainObjectCollection.Container.Key);
                    if (_wpDSObject != null)
                        BinderDataStore.UpdateSourceDataFlowInformation(targetObject, _wpDSObject, sourceObjectProperty, FlowType.Link);
                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Check User is allowed to change.
        /// </summary>
        protected virtual ErrorInfo ValidateFindingData(params object[] arrParameters)
        {
            // Handles a finding-type value that matches "Financial Statement Level Risk" or
            // "Specific Risk", ignoring case and outer whitespace. A user who is not the current
            // editor of the KBA502 workpaper gets a ValidationError. A row that already has a
            // RiskDetail gets a Question asking to confirm its deletion. A null result lets the
            // change proceed, including after a logged exception.
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                if (op != null)
                {
                    // Calling Trim and ToUpper on the literals only upper-cases them, which makes
                    // the comparison with the trimmed, upper-cased cell value case-insensitive.
                    if ((op.Value.Trim().ToUpper().Equals("Financial Statement Level Risk".Trim().ToUpper())) ||
                        (op.Value.Trim().ToUpper().Equals("Specific Risk".Trim().ToUpper())))
                    {
                        // The editor check comes first, so a user without editor rights sees the
                        // rights message even when the row has no risk to delete.
                        if (!BinderDataStore.IsUserHasCurrentEditorRightForKBA502(this.BinderDataStore.ID))
                        {
                            return new ErrorInfo() { ErrorType=ErrorType.ValidationError, ErrorMessage = "You must be the current editor of workpaper " +
                                this.BinderDataStore.GetIndexAndNameOfKBA502(BinderDataStore.ID) + " in order to modify a risk." };
                        }

                        // Looks the risk up by the key of the row that owns the changed cell. The
                        // as cast yields null for anything that is not a RiskDetail, so the
                        // confirmation is asked only when a risk exists.
                        RiskDetail oldData = GetRiskDetail(op.ParentPropertyList.ParentRow.Key) as RiskDetail;
                        if (oldData is RiskDetail)
                        {
                            return new ErrorInfo()
                            {
                                ErrorType = ErrorType.Question, ErrorMessage = "Changing the type of finding will delete the risk. " +
                                "Are you sure you want to permanently delete this risk?"
                            };
                        }

                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Get thre propertyobject from the parameters.
        /// </summary>
        protected virtual IObjectProperty GetObjectPropertyFromParams(params object[] arrParameters)
        {
            // Returns the first parameter as an IObjectProperty only when the array holds at least
            // two items. A one-item array, a null array or a first item of another type gives
            // null.
            IObjectProperty objectProperty = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objectProperty = arrParameters[0] as IObjectProperty;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return objectProperty;
        }

        /// <summary>
        /// Reset finding to grid
        /// </summary>
        /// <param name="arrParameters">parameters</param>
        protected virtual void ResetValuesinMappingReference(object[] arrParameters)
        {
        }
        /// <summary>
        /// Reset the specific risk properties in the MappingReference
        /// </summary>
        /// <param name="scopingObj">Scoping object -where the SpecificRisk properties are bein saved</param>
        protected virtual void ResetValuesinRiskrelatedSpecificRisks(IObject scopingObj)
        {
            // Finds the mapping-reference container for this title by the scoping object's key and
            // walks its RiskRelatedSpecificrisks rows. In each row, internalcontrols,
            // furtherunderstanding, proceduresperformed and reference are cleared to empty.
            // Controlsdesignedeffectively, controlsimplemented and selected are set back to their
            // DefaultValue. Cells missing from a row are skipped, and nothing happens when the
            // container is not found.
            IObjectProperty objProperty;
            try
            {
                Container container = null;
                objProperty = null;

                //Get the mappingreference container
                container = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST").GetContainerByKey(TitleID, scopingObj.Key);
                if (container != null)
                {
                    // The lambda reuses the outer objProperty variable for each cell in turn, so
                    // the variable holds only the last cell it visited.
                    Action<ObjectList> resetControlValues = (targetObjList) =>
                    {
                        // A null or empty list returns at once without touching anything.
                        if (targetObjList != null && targetObjList.Count > 0)
                        {
                            foreach (IObject obj in targetObjList)
                            {
                                objProperty = GetObjectProperty(obj, "internalcontrols");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, string.Empty);
                                objProperty = GetObjectProperty(obj, "furtherunderstanding");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, string.Empty);
                                objProperty = GetObjectProperty(obj, "proceduresperformed");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, string.Empty);
                                objProperty = GetObjectProperty(obj, "reference");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, string.Empty);
                                objProperty = GetObjectProperty(obj, "controlsdesignedeffectively");
                                // These three cells are reset to their own DefaultValue rather
                                // than emptied, so they keep whatever starting value the template
                                // defines.
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, objProperty.DefaultValue);
                                objProperty = GetObjectProperty(obj, "controlsimplemented");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, objProperty.DefaultValue);
                                objProperty = GetObjectProperty(obj, "selected");
                                if (objProperty != null)
                                    SetObjectPropertyValue(objProperty, objProperty.DefaultValue);
                            }
                        }
                        return;
                    };

                    // code to fetch risk related specific risks and reset values
                    IObjectCollection riskTable = container.GetContent("RiskRelatedSpecificrisks");
                    // The lambda is applied only to the RiskRelatedSpecificrisks collection of the
                    // container found above.
                    resetControlValues(riskTable.ObjectList);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// The methods performs updateMRA calculation based on programStep value on right hand side of screen.
        /// </summary>
        /// <param name="sourceProgramStep"></param>
        /// <param name="oldAssertionValue"></param>
        /// <param name="programStepObject"></param>
        protected virtual void FlowPSToRelevatAssertion(IObjectProperty sourceProgramStep, List<string> oldAssertionValue, IObject programStepObject)
        {
            // Reads the program step's assertion text and passes it with the old assertion values
            // to the string overload of FlowPSToRelevatAssertion. It then checks that text against
            // this container's RelevantAssertion content through HasAssertionsInRelevantAssertion.
            // The result is written to the step's IsProgramStepRequired cell.
            try
            {
                string programStepValue = string.Empty, assertionData = string.Empty;
                List<string> assertionValue = null;
                IObjectCollection relevantAssertionObj = null;
                var majorContainer = sourceProgramStep.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                if (programStepObject != null)
                {
                    // The assertion cell's text is read here and passed on as a string to the
                    // overload that takes the assertion text.
                    assertionData = programStepObject.SearchCellsBasedOnKey("assertion").Value;
                    FlowPSToRelevatAssertion(sourceProgramStep, assertionData, oldAssertionValue);
                }

                // RelevantAssertion is read from the container of the changed program step
                // property, not from programStepObject.
                relevantAssertionObj = sourceProgramStep.MainObjectCollection.Container.GetContent("RelevantAssertion");

                // The assertion string is turned into a list by ConvertStringValueToList before it
                // is checked against the relevant assertions.
                assertionValue = assertionData.ConvertStringValueToList();

                bool hasAssertionsInRelevantAssertion = HasAssertionsInRelevantAssertion(assertionValue, relevantAssertionObj);

                // The is IDREData test also fails for a null result, so the flag is written only
                // when the cell exists and has that type.
                if (programStepObject.PropertyList.SearchBasedOnKey("IsProgramStepRequired") is IDREData)
                {
                    // Concatenating the bool with an empty string stores "True" or "False" as the
                    // cell's text.
                    programStepObject.PropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = hasAssertionsInRelevantAssertion + string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the flag is then left with whatever value it held
                // before.
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion common functions
    }
}
