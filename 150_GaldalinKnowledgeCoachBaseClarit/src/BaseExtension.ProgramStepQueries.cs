/*
 * Answers lookup calls that take a string array of parameters: which risks, audit areas, program
 * steps, workpapers and assertion matches belong to the current title. Nearly every query starts
 * with GetAuditProgram, which finds an audit program container in BinderDataStore by the key in
 * parameter 0. The query then narrows to an audit area's program steps through parameter 1 and to
 * one step through parameter 2, or walks step rows as a path through GetProgramStep. Results come
 * back as IDREData or ICollection values. Most methods log exceptions through GaldalinTrace and
 * return null, while a few rethrow them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleRiskExtension
    {
        /// <summary>
        /// Builds one pipe-separated string of risk names, with duplicates removed
        /// case-insensitively. It takes the financial level risks first, then the assertion level
        /// risks of the audit areas, and always ends with the fixed "Other Relevant Assertion"
        /// entry. For example, financial names "Fraud" and " fraud " and an area risk "Cutoff" give
        /// "Fraud|Cutoff|Other Relevant Assertion".
        /// </summary>
        public virtual IDREData GetSpecificRisks(params string[] arrParameters)
        {
            IDREData idre = new BaseDREData();

            //Get the specific risks containers from the Captial Financial level risks.
            string result = string.Empty;
            string name = string.Empty;
            // Holds the upper-cased, trimmed form of every name already emitted. Both loops check
            // it, so a name is emitted only once across both sources.
            List<string> lstName = new List<string>();
            string containerName;
            // First source: the objects of the "FinancialLevelRisks" collection in the primary
            // major container list for this title.
            IObjectCollection collection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
            foreach (IObject iObj in collection.ObjectList)
            {
                name = ((IDREData)iObj.SearchCellsBasedOnKey("Name")).Value;
                // In this loop the duplicate check runs on the raw name, before
                // RemoveInvalidInputChar, but the cleaned text is what gets appended.
                if (!(name == null || name == string.Empty) && !lstName.Contains(name.ToUpper().Trim()))
                {
                    lstName.Add(name.ToUpper().Trim());
                    name = CommonFunctions.RemoveInvalidInputChar(name);
                    // The first name is written without a leading separator, and each later one is
                    // appended after a "|".
                    if (result == string.Empty)
                    {
                        result = name;
                    }
                    else
                    {
                        result = result + "|" + name;
                    }
                }
            }

            //Get assertion level risk from audit area containers.
            IObjectAuditProgramContainer auditProgram = GetAuditProgram(arrParameters);
            // Second source: the overall audit areas. Each object's key also keys an audit program
            // container in the list named by this collection's binding info.
            IObjectCollection iobjCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
            containerName = string.Empty;
            // Gives the name of the container list that holds each audit area's audit program
            // container, as used in the lookup below.
            containerName = ((IWorkpaperInfo)iobjCollection.Container).DataBindingInfo.MajorContainerList;

            foreach (IObject obj in iobjCollection.ObjectList)
            {
                // The cast yields null for a missing or non-audit-program container, and the null
                // check then skips that area.
                IObjectAuditProgramContainer oapc = BinderDataStore.GetAuditProgramContainerList(containerName).GetContainerByKey(TitleID, obj.Key) as IObjectAuditProgramContainer;
                if (oapc != null)
                {
                    //there is one exception: for the common assertion container. In that case we need to process all the assertion irespective of the container key selected.
                    if (auditProgram == null || auditProgram.Key.Trim().ToUpper().Equals(oapc.Key.Trim().ToUpper()))
                    {
                        foreach (IObject insideObject in oapc.GetContent("AssertionLevelRisk").ObjectList)
                        {
                            name = ((IDREData)insideObject.SearchCellsBasedOnKey("Name")).Value;
                            // Here the name is cleaned before the duplicate check, so two names
                            // that differ only in characters it removes count as one.
                            name = CommonFunctions.RemoveInvalidInputChar(name);
                            if (name != null && name != string.Empty && !lstName.Contains(name.ToUpper().Trim()))
                            {
                                lstName.Add(name.ToUpper().Trim());
                                if (result == string.Empty)
                                {
                                    result = name;
                                }
                                else
                                {
                                    result = result + "|" + name;
                                }
                            }
                        }
                    }
                }
            }
            // The fixed entry is appended even when no risk name was found, in which case the
            // value starts with "|".
            result += "|Other Relevant Assertion";
            idre.Value = result;
            return idre;
        }

        /// <summary>
        /// Returns the AuditIds of one program step, chosen by container key, audit area key and
        /// step id in parameters 0 to 2. Returns null when fewer than three parameters are given,
        /// when the area has no steps, when the step is not found, or when an exception is logged.
        /// </summary>
        public virtual ICollection GetProgramStepAuditAreas(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                IProgramStepData programStep = null;
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    // An area entry that exists but holds no program steps counts as not found.
                    if (auditAreaProgramStepList != null && auditAreaProgramStepList.ProgramSteps.Count > 0)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStepList, arrParameters);
                        if (programStep != null)
                        {
                            return programStep.AuditIds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;


        }

        /// <summary>
        /// Returns the AuditKey of the audit area in parameter 1. Unlike its siblings, it needs
        /// only two parameters.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreaID(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                BaseDREData idre = new BaseDREData();
                // With exactly two parameters, GetAuditProgram reads parameter 1 both as the audit
                // area key and as the container list name.
                if (arrParameters != null && arrParameters.Length >= 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null && auditAreaProgramStepList.ProgramSteps.Count > 0)
                    {
                        idre.Value = auditAreaProgramStepList.AuditKey;
                    }
                }
                // When nothing is found, an empty BaseDREData with no Value set is returned rather
                // than null. Null is returned only after a logged exception.
                return idre;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the AuditName of the selected audit area. It needs at least three parameters,
        /// and any exception is rethrown to the caller instead of being logged.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreaName(params string[] arrParameters)
        {
            try
            {
                // array arrParameters should have following parameters
                // arrParameters[0] : auditprogram container key
                // arrParameters[1] : audit area key
                // arrParameters[2] : program step id
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                BaseDREData idre = new BaseDREData();
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null && auditAreaProgramStepList.ProgramSteps.Count > 0)
                    {
                        idre.Value = auditAreaProgramStepList.AuditName;
                    }
                }
                return idre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the whole program step collection of the selected audit area, or null when the
        /// area is missing, empty, or an exception is logged.
        /// </summary>
        public virtual ICollection GetProgramStepAuditAreasProgramStep(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null && auditAreaProgramStepList.ProgramSteps.Count > 0)
                    {
                        return auditAreaProgramStepList.ProgramSteps;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the "Recommended" value bound to the selected program step through
        /// BinderDataStore.GetBindedData.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreasProgramStepIsRecommended(params string[] arrParameters)
        {
            try
            {
                // array arrParameters should have following parameters
                // arrParameters[0] : auditprogram container key
                // arrParameters[1] : audit area key
                // arrParameters[2] : programstep id
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                IProgramStepData programStep = null;
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    // Unlike the name and id queries, the result of GetAuditAreaProgramStep is
                    // passed on without a null check.
                    if (auditAreaProgramStepList != null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStepList, arrParameters);
                        return BinderDataStore.GetBindedData(programStep, "Recommended");
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the selected program step's Name. When the step cannot be resolved, it returns
        /// an empty BaseDREData instead of null.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreasProgramStepName(params string[] arrParameters)
        {
            try
            {
                // array arrParameters should have following parameters
                // arrParameters[0] : auditprogram container key
                // arrParameters[1] : audit area key
                // arrParameters[2] : programstep id
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                IProgramStepData programStep = null;
                BaseDREData idre = new BaseDREData();
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStepList, arrParameters);
                        if (programStep != null) idre.Value = programStep.Name;
                    }
                }
                return idre;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the selected program step's ID in a BaseDREData, empty when not found. Any
        /// exception is rethrown to the caller.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreasProgramStepId(params string[] arrParameters)
        {
            try
            {
                // array arrParameters should have following parameters
                // arrParameters[0] : auditprogram container key
                // arrParameters[1] : audit area key
                // arrParameters[2] : programstep id
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                IProgramStepData programStep = null;
                BaseDREData idre = new BaseDREData();
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStepList, arrParameters);
                        if (programStep != null) idre.Value = programStep.ID;
                    }
                }
                return idre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resolves whether a program step applies. It first reads the "ISAPPLICABLE" cell of the
        /// step's row in the audit program's "ProgramSteps" content, and falls back to the bound
        /// "Applicable" value.
        /// </summary>
        public virtual IDREData GetProgramStepAuditAreasProgramStepIsApplicable(params string[] arrParameters)
        {
            try
            {
                // array arrParameters should have following parameters
                // arrParameters[0] : auditprogram container key
                // arrParameters[1] : audit area key
                // arrParameters[2] : programstep id
                IObjectAuditProgramContainer auditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStepList = null;
                IProgramStepData programStep = null;
                IDREData iApplicable = null;
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    auditAreaProgramStepList = GetAuditAreaProgramStepList(auditProgram, arrParameters);
                    if (auditAreaProgramStepList != null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStepList, arrParameters);
                        // auditProgram is non-null here, because GetAuditAreaProgramStepList
                        // returns null for a null audit program and the branch above would not be
                        // entered.
                        IObjectCollection iCollection = auditProgram.GetContent("ProgramSteps");
                        if (iCollection != null && iCollection.ObjectList.Count > 0)
                        {
                            // The row is looked up by the step's ID as a key, not by its position
                            // in the list.
                            IObject iObject = iCollection.ObjectList.SearchBasedOnKey(programStep.ID);
                            if (iObject != null)
                            {
                                iApplicable = iObject.SearchCellsBasedOnKey("ISAPPLICABLE");
                            }
                        }
                        // The fallback also covers an empty "ProgramSteps" content and a step ID
                        // with no matching row.
                        if (iApplicable == null)
                        {
                            iApplicable = BinderDataStore.GetBindedData(programStep, "Applicable");
                        }
                        return iApplicable;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the "SignOff" cell of the step row reached by GetProgramStep, after
        /// UpdateSignOffData has processed it. The result is null for an empty parameter array or
        /// when no row is found.
        /// </summary>
        public virtual IDREData GetProgramStepSignOff(params string[] arrParameters)
        {
            try
            {
                IObject iObject = null;
                BaseDREData idre = null;
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    iObject = GetProgramStep(arrParameters);
                    if (iObject != null)
                    {
                        // The "as" cast gives null when the cell is missing or is not a
                        // BaseDREData, and that null is still passed to UpdateSignOffData.
                        idre = iObject.SearchCellsBasedOnKey("SignOff") as BaseDREData;
                        UpdateSignOffData(idre);
                        return idre;
                    }
                }
                return idre;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns every workpaper data store whose TitleID equals this title, ignoring case and
        /// surrounding spaces. The parameters are not used.
        /// </summary>
        public virtual ICollection GetWorkpapers(params string[] arrParameters)
        {
            try
            {
                return BinderDataStore.WorkpaperDataStores.FindAll(pred => pred.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the InstanceID, as a string, of the first workpaper of this title whose
        /// ReferenceTag matches parameter 0, ignoring case and surrounding spaces.
        /// </summary>
        public virtual IDREData GetWorkpaperID(params string[] arrParameters)
        {
            try
            {
                // A null or empty tag returns null at once. A null or empty array throws on the
                // index, and the exception is logged before null is returned.
                if (string.IsNullOrEmpty(arrParameters[0]))
                    return null;
                string arrParameters0 = arrParameters[0];
                // Returns on the first match, so if two workpapers share a tag, the one earlier in
                // WorkpaperDataStores wins. Null is returned when none match.
                foreach (WorkpaperDataStore workpaperDS in BinderDataStore.WorkpaperDataStores)
                {
                    if ((workpaperDS.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper()) && (workpaperDS.ReferenceTag.ToString().Trim().ToUpper() == arrParameters0.ToUpper().Trim()))
                    {
                        BaseDREData drDre = new BaseDREData();
                        drDre.Value = workpaperDS.InstanceID.ToString();
                        return drDre;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Same search as GetWorkpaperID, but it returns the matching workpaper's WorkpaperName.
        /// </summary>
        public virtual IDREData GetWorkpaperName(params string[] arrParameters)
        {
            try
            {
                if (string.IsNullOrEmpty(arrParameters[0]))
                    return null;

                string arrParameters0 = arrParameters[0];
                foreach (WorkpaperDataStore workpaperDS in BinderDataStore.WorkpaperDataStores)
                {
                    if ((workpaperDS.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper()) && (workpaperDS.ReferenceTag.ToString().Trim().ToUpper() == arrParameters0.ToUpper().Trim()))
                    {
                        BaseDREData drDre = new BaseDREData();
                        drDre.Value = workpaperDS.WorkpaperName;
                        return drDre;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Reports "True" or "False", the bool.ToString forms, depending on whether this title has
        /// a workpaper whose reference tag matches parameter 0.
        /// </summary>
        public virtual IDREData IsWorkpaperExists(params string[] arrParameters)
        {
            try
            {
                string arrParameters0 = string.Empty;
                // A null or empty tag is compared as the empty string, so it matches only a
                // workpaper whose trimmed tag is empty.
                if (!string.IsNullOrEmpty(arrParameters[0]))
                    arrParameters0 = arrParameters[0];

                BaseDREData returnDataObject = new BaseDREData();

                foreach (WorkpaperDataStore workpaperDS in BinderDataStore.WorkpaperDataStores)
                {
                    if ((workpaperDS.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper()) && (workpaperDS.ReferenceTag.ToString().Trim().ToUpper() == arrParameters0.ToUpper().Trim()))
                    {
                        returnDataObject.Value = true.ToString();
                        return returnDataObject;
                    }
                }

                returnDataObject.Value = false.ToString();
                return returnDataObject;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Method check reffered assertion
        /// <see cref="GetRefferedAssertions(string[])"/>
        /// </summary>
        public virtual IDREData GetRefferedAssertions(params string[] arrParameters)
        {
            try
            {
                // get the audit area.
                IObjectAuditProgramContainer auditProgram = null;

                // the values that should be returned to the caller.
                BaseDREData isReferencedAssertionPresent = new BaseDREData();

                // get the risk info from the code library.
                RiskDetail riskDetail = null;

                // get the row from the audit area container.
                IObject auditProgramRow = null;

                // flag to keep track of the whether the assertions are matching or not.
                bool isReferenceAssertionPresent = false;

                //container for the program step relevent assertions.
                List<string> programStepAssertions = new List<string>();

                // audit area, category container key and risk id are mandatory.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    // get the audit program.
                    auditProgram = GetAuditProgram(arrParameters);

                    // get assertion level row.
                    auditProgramRow = GetAssertionLevelRiskRow(
                                                                arrParameters
                                                              );

                    // With no assertion level risk row, the flag stays false and the method
                    // reports "False".
                    if (auditProgramRow != null)
                    {
                        // get the risk detail.
                        riskDetail = GetRiskDetail(auditProgramRow.Key) as RiskDetail;

                        // check whether libratry detail has the program step link to audit area program steps.
                        if ((riskDetail.ProgarmStepLink != null) && (riskDetail.ProgarmStepLink.Count > 0))
                        {
                            // iterate through each linked program step
                            for (int linkIndex = 0; linkIndex < riskDetail.ProgarmStepLink.Count; linkIndex++)
                            {
                                // search for the program step only for the current step.
                                if (auditProgram.Key.Trim().ToUpper() == riskDetail.ProgarmStepLink[linkIndex].ContainerKey.Trim().ToUpper())
                                {
                                    // search for the program step row.
                                    IObject programSteprow = auditProgram.CachedProgramSteps.ObjectList.SearchBasedOnKey(riskDetail.ProgarmStepLink[linkIndex].Id);
                                    // The step's "Assertion" cell holds a comma-separated list of
                                    // assertion texts.
                                    IObjectProperty assertionObject = programSteprow.SearchCellsBasedOnKey("Assertion");


                                    // get the list of all assertions.
                                    // clear the assertions in consideration for current risk.
                                    if (!string.IsNullOrEmpty(assertionObject.Value))
                                    {
                                        // The list is replaced for each matching link, so each
                                        // linked step is checked on its own. When a step's cell is
                                        // empty, the previous link's list is kept. The split
                                        // entries are not trimmed.
                                        programStepAssertions = assertionObject.Value.Split(',').ToList(); ;
                                    }

                                    // check each assertion for the program step.
                                    foreach (AuditAreaReleventAssertion relevantAssertion in riskDetail.AuditAreaReleventAssertionList)
                                    {
                                        // check for each program step assertion.
                                        foreach (string assertion in relevantAssertion.GetReleventAssertionsText().Split(',').ToList())
                                        {
                                            // Only the risk side is trimmed, and the comparison is
                                            // exact and case-sensitive. For example, step
                                            // "Existence,Completeness" against risk "Valuation,
                                            // Completeness" matches on "Completeness". The break
                                            // leaves only the inner loop, and once the flag is
                                            // true no later check resets it.
                                            if (programStepAssertions.Contains(assertion.Trim()))
                                            {
                                                isReferenceAssertionPresent = true;
                                                break;
                                            }
                                        }
                                    }

                                }
                            }

                        }
                    }

                    // The flag is set only when at least two parameters were given. Otherwise the
                    // returned object has no Value.
                    isReferencedAssertionPresent.Value = isReferenceAssertionPresent.ToString();
                }
                return isReferencedAssertionPresent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Method check reffered assertion
        /// <see cref="GetRefferedAssertions(string[])"/>
        /// </summary>
        public virtual IDREData GetIsAllMatchingRefferedAssertions(params string[] arrParameters)
        {
            try
            {
                // get the audit area.
                IObjectAuditProgramContainer auditProgram = null;

                // the values that should be returned to the caller.
                BaseDREData isReferencedAssertionPresent = new BaseDREData();

                // get the risk info from the code library.
                RiskDetail riskDetail = null;

                // get the row from the audit area container.
                IObject auditProgramRow = null;

                // flag to keep track of the whether the assertions are matching or not.
                // initially set the value to true; This value will get changed to false; if there is a mismatch of assertions.
                bool isReferenceAssertionPresent = true;
                // Records whether any relevant assertion of the risk was found among the step
                // assertions. When none was, the result is "True" no matter what the other flag
                // says.
                bool isDefaultAssertionUsed = false;

                //container for the program step relevent assertions.
                List<string> programStepAssertions = new List<string>();

                // audit area, category container key and risk id are mandatory.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    // get the audit program.
                    auditProgram = GetAuditProgram(arrParameters);

                    // get assertion level row.
                    auditProgramRow = GetAssertionLevelRiskRow(
                                                                arrParameters
                                                              );


                    if (auditProgramRow != null)
                    {
                        // get the risk detail.
                        riskDetail = GetRiskDetail(auditProgramRow.Key) as RiskDetail;

                        // check whether libratry detail has the program step link to audit area program steps.
                        if ((riskDetail.ProgarmStepLink != null) && (riskDetail.ProgarmStepLink.Count > 0))
                        {
                            // iterate through each linked program step
                            for (int linkIndex = 0; linkIndex < riskDetail.ProgarmStepLink.Count; linkIndex++)
                            {
                                // search for the program step only for the current step.
                                if (auditProgram.Key.Trim().ToUpper() == riskDetail.ProgarmStepLink[linkIndex].ContainerKey.Trim().ToUpper())
                                {
                                    // search for the program step row.
                                    IObject programSteprow = auditProgram.CachedProgramSteps.ObjectList.SearchBasedOnKey(riskDetail.ProgarmStepLink[linkIndex].Id);
                                    // The assertions of every linked step in this container are
                                    // gathered into one list first, so a risk assertion counts as
                                    // present if any linked step carries it.
                                    IObjectProperty assertionObject = programSteprow.SearchCellsBasedOnKey("Assertion");


                                    // get the list of all assertions.
                                    if (!string.IsNullOrEmpty(assertionObject.Value))
                                    {
                                        // Entries are added as split, untrimmed, and repeated
                                        // entries are kept.
                                        programStepAssertions.AddRange(assertionObject.Value.Split(',').ToList());
                                    }
                                }
                            }

                            // check each assertion for the program step.
                            foreach (AuditAreaReleventAssertion relevantAssertion in riskDetail.AuditAreaReleventAssertionList)
                            {
                                // check for each program step assertion.
                                foreach (string assertion in relevantAssertion.GetReleventAssertionsText().Split(',').ToList())
                                {
                                    // Any single missing risk assertion turns the result to false,
                                    // and nothing resets it afterwards.
                                    if (!programStepAssertions.Contains(assertion.Trim()))
                                    {
                                        isReferenceAssertionPresent = false;
                                    }
                                    else
                                    {
                                        isDefaultAssertionUsed = true;
                                    }

                                }
                            }



                        }
                    }

                    // Worked cases with step assertions {A, B}: risk "A, C" gives "False", risk
                    // "A, B" gives "True", and risk "C, D" gives "True" because none of its
                    // assertions was used.
                    isReferencedAssertionPresent.Value = (isDefaultAssertionUsed ? isReferenceAssertionPresent : true).ToString();
                }
                return isReferencedAssertionPresent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the objects of the primary major container list's source collection for binding
        /// type 1 of this title. When the cast fails or an exception is logged, it returns a new
        /// ObjectList built with null arguments instead of null.
        /// </summary>
        public virtual ObjectList GetAuditProgramObjectList(params string[] arrParameters)
        {
            try
            {
                IObjectCollection collection = BinderDataStore.GetSourceCollectionBasedOnDataBindingType(this.TitleID, 1, "PRIMARYMAJORCONTAINERLIST") as IObjectCollection;
                if (collection != null)
                {
                    return collection.ObjectList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return new ObjectList(null, null);
        }

        /// <summary>
        /// Does the same for binding type 3, with the same fallback of a new ObjectList built with
        /// null arguments.
        /// </summary>
        public virtual ObjectList GetServiceOrganizationList(params string[] arrParameters)
        {
            try
            {
                IObjectCollection collection = BinderDataStore.GetSourceCollectionBasedOnDataBindingType(this.TitleID, 3, "PRIMARYMAJORCONTAINERLIST") as IObjectCollection;
                if (collection != null)
                {
                    return collection.ObjectList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return new ObjectList(null, null);
        }

        /// <summary>
        /// Central lookup used by almost every query here. Exceptions are logged and null is
        /// returned, so callers treat null as "no such audit program".
        /// </summary>
        public virtual IObjectAuditProgramContainer GetAuditProgram(params string[] arrParameters)
        {
            IObjectAuditProgramContainer iObj = null;
            string containerName = "PRIMARYMAJORCONTAINERLIST";
            try
            {
                if (arrParameters != null && arrParameters.Length > 0 && arrParameters[0] != null)
                {
                    // The container list name is the last parameter and the container key is
                    // always arrParameters[0]; with a single parameter the default list name is
                    // used. A null or empty array, or a null first element, returns null without a
                    // lookup.
                    if (arrParameters.Length > 1)
                    {
                        containerName = arrParameters[arrParameters.Length - 1];
                    }
                    // The cast gives null when the found container is not an audit program
                    // container.
                    iObj = BinderDataStore.GetAuditProgramContainerList(containerName).GetContainerByKey(TitleID, arrParameters[0].ToString()) as IObjectAuditProgramContainer;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return iObj;
        }

        /// <summary>
        /// Method is used to get the audit area program steps.
        /// </summary>
        protected virtual AuditAreaProgramSteps GetAuditAreaProgramStepList(IObjectAuditProgramContainer auditProgram, params string[] arrParameters)
        {
            try
            {
                if (arrParameters != null && arrParameters.Length > 1 && arrParameters[1] != null && (arrParameters[1]) != string.Empty && auditProgram != null && auditProgram.ProgramStepList != null && auditProgram.ProgramStepList.Count > 0)
                {
                    return auditProgram.ProgramStepList.GetAuditAreaProgramStepByAuditAreaKey(arrParameters[1]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Picks one step from the area's steps using parameter 2. A numeric id goes to the
        /// ProgramSteps string indexer, and any other id is searched with GetProgramStepBasedOnID.
        /// </summary>
        protected virtual IProgramStepData GetAuditAreaProgramStep(AuditAreaProgramSteps auditAreaprogramSteps, params string[] arrParameters)
        {
            try
            {
                int programStepIndex = -1;
                if (arrParameters != null && arrParameters.Length > 2 && arrParameters[2] != null && (arrParameters[2]) != string.Empty && auditAreaprogramSteps != null)
                {
                    // TryParse only picks the lookup route. The indexer still receives the
                    // original string, not the parsed number.
                    if (int.TryParse(arrParameters[2], out programStepIndex))
                    {
                        return auditAreaprogramSteps.ProgramSteps[(arrParameters[2])];
                    }
                    else
                    {
                        return auditAreaprogramSteps.ProgramSteps.GetProgramStepBasedOnID(auditAreaprogramSteps.ProgramSteps, arrParameters[2]);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the row of the audit program's "AssertionLevelRisk" content that GetRowData
        /// picks with the full parameter array. The result is null when there are no parameters, no
        /// audit program, or an exception is logged.
        /// </summary>
        protected virtual IObject GetAssertionLevelRiskRow(params string[] arrParameters)
        {
            IObjectAuditProgramContainer auditProgram = null;
            IObject row = null;
            IObjectCollection collection = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    auditProgram = GetAuditProgram(arrParameters);
                    if (auditProgram != null)
                    {
                        collection = auditProgram.GetContent("AssertionLevelRisk");
                        row = GetRowData(collection, arrParameters);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return row;
        }

        /// <summary>
        /// Takes one step along a program step path. With a parent row, it picks among that row's
        /// children. Without one, it picks among the audit program's "ProgramSteps" content. A
        /// numeric id selects by position, and any other id selects by key.
        /// </summary>
        protected virtual IObject GetProgramStepRow(IObjectAuditProgramContainer auditProgram, IObject row, string programStepID)
        {
            IObject iObject = null;
            IObjectCollection iCollection = null;
            int programStepIndex = -1;

            try
            {
                if (row != null)
                {
                    if (row.ChildObjectList != null && row.ChildObjectList.Count > 0)
                    {
                        // A numeric id counts as a position, so "2" picks the third child. A
                        // position at or beyond Count leaves the result null.
                        if (int.TryParse(programStepID, out programStepIndex))
                        {
                            if (programStepIndex < row.ChildObjectList.Count)
                            {
                                iObject = row.ChildObjectList[programStepIndex];
                            }
                        }
                        else
                        {
                            // Non-numeric ids are matched against the children's keys.
                            iObject = row.ChildObjectList.SearchBasedOnKey(programStepID);
                        }
                    }
                }
                else
                {
                    // This branch handles the first step of the path, where no parent row has been
                    // found yet.
                    iCollection = auditProgram.GetContent("ProgramSteps");
                    if (auditProgram != null && iCollection != null && iCollection.ObjectList != null && iCollection.ObjectList.Count > 0)
                    {
                        if (int.TryParse(programStepID, out programStepIndex))
                        {
                            if (programStepIndex < iCollection.ObjectList.Count)
                            {
                                iObject = iCollection.ObjectList[programStepIndex];
                            }
                        }
                        else
                        {
                            iObject = iCollection.ObjectList.SearchBasedOnKey(programStepID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return iObject;
        }

        /// <summary>
        /// Walks a program step path described by the parameters and returns the last row reached,
        /// or null.
        /// </summary>
        protected virtual IObject GetProgramStep(params string[] arrParameters)
        {
            IObjectAuditProgramContainer auditProgram = null;
            IObject programStepRow = null;

            try
            {
                auditProgram = GetAuditProgram(arrParameters);

                // Parameters after the first are walked as a path. The first non-empty one picks a
                // step from the audit program's ProgramSteps content, and each later one picks a
                // child of the row found so far. Empty entries are skipped without ending the
                // walk. The last parameter, which GetAuditProgram reads as the container list
                // name, is not walked.
                for (int index = 1; index < arrParameters.Length - 1; index++)
                {
                    if (!string.IsNullOrEmpty(arrParameters[index]))
                    {
                        // Each result becomes the parent for the next parameter. For ["AP1", "3",
                        // "Sub", "LIST"], step row 3 is taken from container AP1 in list LIST,
                        // then its child keyed "Sub". A miss sets the row to null, and the next
                        // parameter then starts again from the top-level steps.
                        programStepRow = GetProgramStepRow(auditProgram, programStepRow, arrParameters[index].ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return programStepRow;
        }
    }
}
