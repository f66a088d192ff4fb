/*
 * Decides whether a report must be rebuilt by comparing the current request's input parameters and
 * dataset checksums with a saved report output. When they differ, it rebuilds the report through
 * an IReportEngine and compares the new output XML with the saved one. The result is a single
 * delta element whose columndelta and rowdelta sections list inserted, deleted, moved,
 * visibility-changed and updated items. Callers run FindDifferences or IsDataSame first, then read
 * HasChangeOccurred, IsParameterSame, IsDatasetSame or GetDeltaXML, because every result sits in
 * instance fields that each call overwrites.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Concurrent;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.Delta
{
    public class GenerateDelta : IGenerateDelta
    {
        /// <summary>
        /// Set by the comparison methods: true when parameters or datasets differ, and
        /// FindDifferences then also builds a delta. It is cleared at the start of the
        /// FindDifferences and IsDataSame calls, except when the two-argument IsDataSame returns
        /// early on a missing checksum list.
        /// </summary>
        bool m_ChangeOccurred;
        /// <summary>
        /// Result of the last parameter comparison. The seven-argument FindDifferences and the
        /// four-argument IsDataSame start it at true, so it stays true when one of their XML inputs
        /// is null. The six-argument FindDifferences leaves it false when no saved output is given.
        /// </summary>
        bool m_IsParameterSame;
        /// <summary>
        /// Result of the last dataset checksum comparison. It keeps its starting value of true when
        /// the parameters already differ, because the dataset check is then skipped. It also stays
        /// true when the saved output has no datasets element.
        /// </summary>
        bool m_IsDataSetSame;
        /// <summary>
        /// Stores the DeltaValues for the particular report
        /// </summary>
        XElement m_DeltaXML;
        /// <summary>
        /// Column Position Mapping for Easy Retrieval
        /// </summary>
        Dictionary<string, string> m_oldColumnSetpMap;
        /// <summary>
        /// Column Position Mapping for Easy Retrieval
        /// </summary>
        Dictionary<string, string> m_NewColumnSetpMap;
        /// <summary>
        /// Column Style Mapping for Easy Retrieval
        /// </summary>
        Dictionary<string, string> m_NewColumnStyles;
        /// <summary>
        /// Stores the Datasets required while building the report
        /// </summary>
        Dictionary<string, DataSet> m_oldDataSets;

        /// <summary>
        /// Returns true if there is a change in the current request from the previous run.
        /// </summary>
        /// <returns></returns>
        public bool HasChangeOccurred()
        {
            // A true result does not promise a non-null GetDeltaXML. IsDataSame sets this flag
            // without building a delta, and a rebuilt report can still produce a delta whose
            // sections are all empty.
            return m_ChangeOccurred;
        }

        /// <summary>
        /// Gets the DeltaXML
        /// </summary>
        /// <returns></returns>
        public XElement GetDeltaXML()
        {
            // Null until FindDifferences has rebuilt the report, and null again after any
            // FindDifferences call, since both overloads clear it first. IsDataSame does not clear
            // it, so a delta from an earlier FindDifferences survives later IsDataSame calls.
            if(m_DeltaXML != null)
            {
                // The delta is returned only when at least one of these sections has a child
                // element, so a diff that found nothing is reported as null. Both columndelta and
                // rowdelta are read without a null check; BuildDifferences adds them one after the
                // other.
                if((m_DeltaXML.Element("columndelta").Element("inserted") != null && m_DeltaXML.Element("columndelta").Element("inserted").Elements().Count() > 0) || 
                    (m_DeltaXML.Element("columndelta").Element("deleted") != null && m_DeltaXML.Element("columndelta").Element("deleted").Elements().Count() > 0) || 
                    (m_DeltaXML.Element("columndelta").Element("moved") != null && m_DeltaXML.Element("columndelta").Element("moved").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("columndelta").Element("insertedaftermove") != null && m_DeltaXML.Element("columndelta").Element("insertedaftermove").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("inserted") != null && m_DeltaXML.Element("rowdelta").Element("inserted").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("insertedaftermove") != null && m_DeltaXML.Element("rowdelta").Element("insertedaftermove").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("deleted") != null && m_DeltaXML.Element("rowdelta").Element("deleted").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("moved") != null && m_DeltaXML.Element("rowdelta").Element("moved").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("updated") != null && m_DeltaXML.Element("rowdelta").Element("updated").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("rowdelta").Element("visiblechange") != null && m_DeltaXML.Element("rowdelta").Element("visiblechange").Elements().Count() > 0) ||
                    (m_DeltaXML.Element("columndelta").Element("visiblechange") != null && m_DeltaXML.Element("columndelta").Element("visiblechange").Elements().Count() > 0))
                {
                    return m_DeltaXML;
                }
            }
            // Reached both when no diff has been built and when every section of the built delta
            // is empty.
            return null;
        }

        /// <summary>
        /// Flag to track whether the Input Parameters are same in the current and previous runs.
        /// </summary>
        public bool IsParameterSame
        {
            get 
            { 
                return m_IsParameterSame; 
            }
        }

        /// <summary>
        /// Flag to track whether the Datasets are same in the current and previous runs.
        /// </summary>
        public bool IsDatasetSame
        {
            get 
            { 
                return m_IsDataSetSame; 
            }
        }

        /// <summary>
        /// Resets the old datasets fetched in previous runs.
        /// </summary>
        public void ResetOldDataSet()
        {
            m_oldDataSets = null;
        }


        /// <summary>
        /// Very first time when the workpaper loads. No historical parameter or saved report is available to compare
        /// </summary>
        /// <param name="reportDefinationName"></param>
        /// <param name="reportDefinitionXML"></param>
        /// <param name="newParamElement"></param>
        /// <param name="oldReportOutputXML"></param>
        /// <param name="reportEngine"></param>
        /// <param name="reportEngineData"></param>
        public void FindDifferences(string reportDefinationName, string reportDefinitionXML, XElement newParamElement, XElement oldReportOutputXML, IReportEngine reportEngine, IDataSource reportEngineData)
        {
            using(new FunctionTimer())
            {
                // Every method here writes an exception to the trace and rethrows it with its
                // original stack trace. One failure deep in the diff is therefore logged once for
                // each enclosing method it passes through.
                try
                {
                    // Every flag is cleared to false here. With no saved output the call reports
                    // no parameter match, no dataset match and no change. The seven-argument
                    // overload instead starts from true.
                    m_IsParameterSame = false;
                    m_IsDataSetSame = false;
                    m_ChangeOccurred = false;
                    m_DeltaXML = null;

                    if(oldReportOutputXML != null)
                    {
                        // The saved output keeps the parameters it was built with in its
                        // properties element, which becomes the old side of the parameter
                        // comparison. The overload called next resets the flags again with its own
                        // defaults.
                        XElement oldParamElement = oldReportOutputXML.Element("properties");
                        this.FindDifferences(reportDefinationName, reportDefinitionXML, newParamElement, oldParamElement,oldReportOutputXML, reportEngine, reportEngineData);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// After Snapshot generation, user makes changes to XLXS GUI, CPFramework uses this function to check for existing changes that have been made in the XLXS GUI and the corresponding snapshot
        /// </summary>
        /// <param name="reportDefinationName"></param>
        /// <param name="reportDefinitionXML"></param>
        /// <param name="newParamElement"></param>
        /// <param name="oldParamElement"></param>
        /// <param name="oldReportOutputXML"></param>
        /// <param name="reportEngine"></param>
        /// <param name="reportEngineData"></param>
        public void FindDifferences(string reportDefinationName, string reportDefinitionXML, XElement newParamElement, XElement oldParamElement,XElement oldReportOutputXML, IReportEngine reportEngine, IDataSource reportEngineData)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Starting from "same" means that when any of the three XML inputs is null,
                    // the call ends with no change and no delta instead of forcing a rebuild.
                    m_IsParameterSame = true;
                    m_IsDataSetSame = true;
                    m_ChangeOccurred = false;
                    m_DeltaXML = null;

                    if(oldReportOutputXML != null && newParamElement != null && oldParamElement != null)
                    {
                        // Subsequent runs to determine if there are any key differences between the current request ad the saved snap-shot
                        m_IsParameterSame = AreInputPropertiesTheSame(newParamElement, oldParamElement);
                        // Datasets are checked only when the parameters match, since a parameter
                        // difference already forces a rebuild on its own.
                        if(m_IsParameterSame)
                        {
                            //properties parameters are same, check for data sets are same
                            XElement oldDataSetChecksum = oldReportOutputXML.Element("data").Element("datasets");
                            // A saved output without a datasets element under data leaves
                            // m_IsDataSetSame true, so the parameter result alone decides. The
                            // data element itself must be present, because its datasets child is
                            // read directly.
                            if(oldDataSetChecksum != null)
                            {
                                //load the datasets  and check for data set is same
                                reportEngineData.LoadDataSets();

                                // The XElement argument selects the overload that walks the saved
                                // checksum list. Datasets missing from either side are not counted
                                // as a difference, and any failure inside that comparison counts
                                // as a change instead of propagating.
                                m_IsDataSetSame = IsDataSetSame(reportEngineData.GetAllDataSets(), oldDataSetChecksum);
                            }
                        }

                        //if properties or datasets are different call the report engine and find the differences between the current and the old version of the XML.
                        // one of the version of is from the parameters
                        // Possible issue is the runs if no parameteres submitted second time onwards.
                        if (!m_IsParameterSame || !m_IsDataSetSame)
                        {
                            // Either difference triggers a full rebuild. The report is built from
                            // the parsed definition and the current parameters, and its output is
                            // compared with the saved output. LoadDataSets runs here even if it
                            // already ran above for the checksum check.
                            GaldalinTrace.WriteLine("******************* CHANGE. FIND DELTA *******************");
                            // Datasets are not sent. But even then datasets need to be Loaded.
                            reportEngineData.LoadDataSets();
                            GaldalinTrace.WriteLine("Report xml Instance Creation Process");
                            //Calling BuildReport to get the XML generated for the new report
                            reportEngine.BuildReport(reportDefinationName, XElement.Parse(reportDefinitionXML), newParamElement, reportEngineData, false);
                            // Reset runs after BuildReport and before the diff. The diff reads
                            // only the engine's output XML and the saved XML, not the data source.
                            reportEngineData.Reset();
                            GaldalinTrace.WriteLine("DELTA XML Creation Process");
                            //pass both new and old xml for building the delta XML
                            this.BuildDifferences(reportEngine.GetReportOutputXML(), oldReportOutputXML);
                            m_ChangeOccurred = true;
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("******************* NO CHANGE *******************");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// Returns true if Dataset and parameters are same
        /// </summary>
        /// <param name="newParamElement"></param>
        /// <param name="oldParamElement"></param>
        /// <param name="oldReportOutputXML"></param>
        /// <param name="reportEngineData"></param>
        /// <returns></returns>
        public bool IsDataSame(XElement newParamElement, XElement oldParamElement,XElement oldReportOutputXML, IDataSource reportEngineData)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Same decision as the seven-argument FindDifferences but without a rebuild.
                    // m_DeltaXML is left untouched and LoadDataSets is not called, so
                    // GetAllDataSets sees whatever the data source already holds.
                    m_IsParameterSame = true;
                    m_IsDataSetSame = true;
                    m_ChangeOccurred = false;

                    if (oldReportOutputXML != null && newParamElement != null && oldParamElement != null)
                    {
                        // Subsequent runs to determine if there are any key differences between the current request ad the saved snap-shot
                        m_IsParameterSame = AreInputPropertiesTheSame(newParamElement, oldParamElement);
                        if (m_IsParameterSame)
                        {
                            //properties parameters are same, check for data sets are same
                            XElement oldDataSetChecksum = oldReportOutputXML.Element("data").Element("datasets");
                            if (oldDataSetChecksum != null)
                            {
                                m_IsDataSetSame = IsDataSetSame(reportEngineData.GetAllDataSets(), oldDataSetChecksum);

                            }
                        }
                        //if properties or datasets are different call the report engine and find the differences between the current and the old version of the XML.
                        // one of the version of is from the parameters
                        // Possible issue is the runs if no parameteres submitted second time onwards.
                        if (!m_IsParameterSame || !m_IsDataSetSame)
                        {
                            GaldalinTrace.WriteLine("******************* CHANGE. Refresh Workpaper *******************");
                            m_ChangeOccurred = true;
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("******************* NO CHANGE *******************");
                            m_ChangeOccurred = false;
                        }
                    }
                    // True means no change. When any input is null the flags keep their starting
                    // values and the result is true.
                    return !m_ChangeOccurred;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks if change has occured from the last saved snapshot to the current one
        /// </summary>
        /// <param name="oldDatasetCheckSumXML">Saved Checksum of the datasets used in the previous execution</param>
        /// <param name="reportEngineData">Current Dataset used for refreshing</param>
        /// <returns></returns>
        public bool IsDataSame(XElement oldDatasetCheckSumXML, IDataSource reportEngineData)
        {
            using(new FunctionTimer())
            {
                try
                {
                    // A missing checksum list is reported as changed. In that case the flags are
                    // left exactly as the previous call set them.
                    if (oldDatasetCheckSumXML == null)
                    {
                        return false;
                    }
                    m_IsDataSetSame = true;
                    m_ChangeOccurred = false;

                    if (oldDatasetCheckSumXML != null)
                    {
                        // Unlike the four-argument overload, parameters are not compared here, and
                        // m_IsParameterSame keeps its previous value.
                        m_IsDataSetSame = IsDataSetSame(reportEngineData.GetAllDataSets(), oldDatasetCheckSumXML);
                    }
                    else
                    {
                        m_IsDataSetSame = false;
                    }
                    if (!m_IsDataSetSame)
                    {
                        GaldalinTrace.WriteLine("******************* CHANGE. Refresh Workpaper *******************");
                        m_ChangeOccurred = true;
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("******************* NO CHANGE *******************");
                        m_ChangeOccurred = false;
                    }
                    // True means every saved checksum that has a current dataset of the same name
                    // still matches.
                    return !m_ChangeOccurred;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// This method checks against DataSets with there checksum. When a workpaper is opened. 
        /// </summary>
        /// <param name="newDataSets"></param>
        /// <param name="oldDataSets"></param>
        /// <returns></returns>
        bool IsDataSetSame(Dictionary<string, DataSet> newDataSets, Dictionary<string, XElement> oldDataSets)
        {
            using (new FunctionTimer())
            {
                try
                {
                    DataSetHelper dataSetHelper = new DataSetHelper();
                    // Strictest of the three comparisons. The two maps must hold the same number
                    // of datasets, and every current dataset name must appear in the saved map.
                    // Two empty maps compare as the same.
                    if (newDataSets.Count != oldDataSets.Count)
                    {
                        return false;
                    }
                    foreach (KeyValuePair<string, DataSet> newDataSet in newDataSets)
                    {
                        XElement oldDataSet = null;
                        bool isKeyAvailable = oldDataSets.TryGetValue(newDataSet.Key, out oldDataSet);
                        if (isKeyAvailable)
                        {
                            // Only the first table of each current dataset is passed to
                            // HasAnyChanges, together with the saved XML stored under the same
                            // name.
                            if (dataSetHelper.HasAnyChanges(newDataSet.Value.Tables[0], oldDataSet))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A current dataset with no saved entry counts as a difference, even
                            // though the counts matched.
                            return false;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;

                }
                return true;
            }
        }


        /// <summary>
        /// Determines the differences between two versions of a dataset tables
        /// Used for doing checksum comparision instaed of comparing xml columns and rows
        /// </summary>
        /// <param name="newDataSets">Current DataSet</param>
        /// <param name="oldDataSets">Saved Dataset which is used for comparision</param>
        /// <returns></returns>
        bool IsDataSetSame(Dictionary<string, DataSet> newDataSets, Dictionary<string, DataSet> oldDataSets)
        {
            using (new FunctionTimer())
            {
                try
                {
                    DataSetHelper dataSetHelper = new DataSetHelper();
                    // More lenient than the XML-map overload. There is no count check, and a
                    // current dataset without a saved counterpart is skipped, so only datasets
                    // present on both sides can produce a difference.
                    foreach (KeyValuePair<string, DataSet> newDataSet in newDataSets)
                    {
                        DataSet oldDataSet = null;
                        bool isKeyAvailable = oldDataSets.TryGetValue(newDataSet.Key, out oldDataSet);
                        if (isKeyAvailable)
                        {
                            // Only Tables[0] of each side is compared; a dataset with no tables
                            // makes the indexer throw.
                            if (dataSetHelper.HasAnyChanges(newDataSet.Value.Tables[0], oldDataSet.Tables[0]))
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;

                }
                return true;
            }
        }

        /// <summary>
        /// This method checks against DataSets with there checksum. During actual difference calculaion.
        /// </summary>
        /// <param name="oldDataSets"></param>
        /// <param name="newDataSets"></param>
        /// <returns></returns>
        bool IsDataSetSame(Dictionary<string, DataSet> newDataSets, XElement oldDataSets)
        {
            using (new FunctionTimer())
            {
                try
                {
                    DataSetHelper dataSetHelper = new DataSetHelper();
                    // Driven by the saved list: each child element supplies a dataset name and a
                    // checksum string in its name and value attributes. Saved names with no
                    // current dataset are skipped. Current datasets that the saved list does not
                    // mention are never checked.
                    foreach (XElement oldDataSet in oldDataSets.Elements())
                    {
                        DataSet newDataSet = null;
                        bool isKeyAvailable = newDataSets.TryGetValue(oldDataSet.Attribute("name").Value, out newDataSet);
                        if (isKeyAvailable)
                        {
                            // The current dataset's first table is compared against the saved
                            // checksum string; the first mismatch ends the walk.
                            if (dataSetHelper.HasAnyChanges(newDataSet.Tables[0], oldDataSet.Attribute("value").Value))
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike the other comparisons, this one does not rethrow. Any failure is
                    // logged and counted as a difference, which steers FindDifferences and
                    // IsDataSame toward reporting a change. Examples are a child without a name or
                    // value attribute, or a dataset with no tables.
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Check if the input parameters of the current report run and the last snapshot differ. 
        /// </summary>
        /// <param name="newReportParams">Current Report parameters</param>
        /// <param name="oldReportParams">Report Parameters of the old report</param>
        /// <returns></returns>
        public bool AreInputPropertiesTheSame(XElement newReportParams, XElement oldReportParams)
        {
            try
            {
                // Besides returning the result, this public entry point records it in both
                // m_IsParameterSame and m_ChangeOccurred, overwriting whatever an earlier call
                // left there.
                m_IsParameterSame = this.CheckInputParameterSame(newReportParams, oldReportParams);
                m_ChangeOccurred = !m_IsParameterSame;

                return m_IsParameterSame;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Find differences between the input properties of the current request and the saved snapshot
        /// </summary>
        /// <param name="newReportParams"></param>
        /// <param name="oldReportParams"></param>
        /// <returns></returns>
        private bool CheckInputParameterSame(XElement newReportParams, XElement oldReportParams)
        {
            try
            {
                // Both sides keep their parameter list under a parameters child. If either is
                // missing, the method falls through to the final return false and the request
                // counts as changed.
                XElement newParams = newReportParams.Element("parameters");
                XElement oldParams = oldReportParams.Element("parameters");

                // Parameters with these names are skipped in the per-parameter loop. Names are
                // trimmed and upper-cased before the lookup, so " wpname" with a leading space
                // also matches.
                List<string> excludeParamNameList = new List<string>();
                excludeParamNameList.Add("WPNAME");
                excludeParamNameList.Add("TABGUID");
                excludeParamNameList.Add("WPINDEX");

                if (newParams != null && oldParams != null)
                {
                    // The count covers every child of parameters, not only parameter elements.
                    // Excluded parameters still count, so adding or removing one of them is
                    // reported as a difference.
                    int newParamsCount = newParams.Elements().Count();
                    int oldParamsCount = oldParams.Elements().Count();

                    //check the count of parameters
                    if (newParamsCount != oldParamsCount)
                    {
                        return false;
                    }

                    // A saved snapshot whose version attribute is missing or empty never matches,
                    // so it always forces a rebuild. Otherwise the two version strings must be
                    // equal by IsStringEqual.
                    string oldVersion = oldReportParams.Attribute("version") != null ? oldReportParams.Attribute("version").Value : string.Empty;
                    string newVersion = newReportParams.Attribute("version") != null ? newReportParams.Attribute("version").Value : string.Empty;

                    if (string.IsNullOrEmpty(oldVersion) || !oldVersion.IsStringEqual(newVersion))
                    {
                        return false;
                    }
                    string paramName;
                    foreach (XElement newParam in newParams.Elements("parameter"))
                    {
                        paramName = newParam.Attribute("name").Value;
                        if (!excludeParamNameList.Contains(paramName.Trim().ToUpper()))
                        {
                            XElement oldParam = oldParams.Elements().FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual(paramName));
                            if (oldParam == null)
                            {
                                return false;
                            }
                            // Each new parameter must carry name and type attributes, and the old
                            // one is found by name with IsStringEqual. A missing old type is read
                            // as empty, so it differs from any non-empty new type.
                            string newParamType = newParam.Attribute("type").Value;
                            string oldParamType = oldParam.Attribute("type") != null ? oldParam.Attribute("type").Value : string.Empty;
                            if (!newParamType.IsStringEqual(oldParamType))
                            {
                                return false;
                            }
                            // LIST parameters are compared through their selection children; every
                            // other type is compared through a single value attribute further
                            // below.
                            if (newParamType.Trim().ToUpper() == "LIST")
                            {
                                IEnumerable<XElement> newSelectionList = newParam.Elements("selection");
                                IEnumerable<XElement> oldSelectionList = oldParam.Elements("selection");
                                XAttribute oldFundIndex = null;
                                XAttribute oldFundLevel = null;
                                XAttribute newFundIndex = null;
                                XAttribute newFundLevel = null;

                                // FundIndex and FundLevel are compared only when both sides carry
                                // them; an attribute present on one side alone is not a
                                // difference.
                                if (newParam.Attribute("FundIndex") != null)
                                {
                                    newFundIndex = newParam.Attribute("FundIndex");
                                }
                                if (newParam.Attribute("FundLevel") != null)
                                {
                                    newFundLevel = newParam.Attribute("FundLevel");
                                }
                                if (oldParam.Attribute("FundIndex") != null)
                                {
                                    oldFundIndex = oldParam.Attribute("FundIndex");
                                }
                                if (oldParam.Attribute("FundLevel") != null)
                                {
                                    oldFundLevel = oldParam.Attribute("FundLevel");
                                }
                                if (newFundIndex != null && oldFundIndex != null && !newFundIndex.Value.IsStringEqual(oldFundIndex.Value))
                                {
                                    return false;
                                }
                                if (newFundLevel != null && oldFundLevel != null && !newFundLevel.Value.IsStringEqual(oldFundLevel.Value))
                                {
                                    return false;
                                }
                                string compareValue = "value";
                                // Selection counts must match before any per-name rule runs. For
                                // SELECTEDBALANCETYPELIST that count is the only check, since its
                                // branch below is empty.
                                if (newSelectionList.Count() != oldSelectionList.Count())
                                {
                                    return false;
                                }
                                if (paramName.IsStringEqual("SELECTEDBALANCETYPELIST"))
                                {
                                }
                                else if (paramName.IsStringEqual("USERCOLUMNS"))
                                {
                                    XAttribute oldBinding = null;
                                    // USERCOLUMNS selections are matched by position, not by
                                    // lookup. The selection at each index is compared with the old
                                    // one at the same index on binding and HeaderText, and every
                                    // selection must carry both attributes. Reordering user
                                    // columns is therefore a difference.
                                    compareValue = "binding";

                                    string selectHeader = "HeaderText";
                                    string selFundIsFundCol = "IsFundColumn";
                                    string selFundFundIndex = "FundIndex";
                                    string selFundFundType = "FundType";
                                    string selFundSubFundType = "FundSubType";
                                    string selFundFundDescription = "FundDescription";
                                    string selBalDatePeriodEndate = "PeriodEndDate";
                                    XAttribute periodEndDateAttribute = null;

                                    for (int index = 0; index < newSelectionList.Count(); index++)
                                    {
                                        if (!newSelectionList.ElementAt(index).Attribute(compareValue).Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(compareValue).Value)
                                                ||
                                                !newSelectionList.ElementAt(index).Attribute(selectHeader).Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(selectHeader).Value)
                                            )
                                        {
                                            return false;
                                        }
                                        // The oldBinding variable is reused as scratch for several
                                        // attributes. A PeriodEndDate on the new selection must be
                                        // matched by an equal one on the old selection. A
                                        // PeriodEndDate present only on the old side is not
                                        // checked.
                                        periodEndDateAttribute = newSelectionList.ElementAt(index).Attribute(selBalDatePeriodEndate);
                                        oldBinding = oldSelectionList.ElementAt(index).Attribute(selBalDatePeriodEndate);
                                        if (periodEndDateAttribute != null)
                                        {
                                            if (oldBinding == null || !periodEndDateAttribute.Value.IsStringEqual(oldBinding.Value))
                                            {
                                                return false;
                                            }
                                        }
                                        // Fund attributes are checked only for selections that
                                        // carry IsFundColumn on the new side. Each of FundIndex,
                                        // FundType, FundSubType and FundDescription present on the
                                        // new selection must equal the old selection's attribute
                                        // of the same name, which must then exist.
                                        if (newSelectionList.ElementAt(index).Attribute(selFundIsFundCol) != null)
                                        {
                                            oldBinding = newSelectionList.ElementAt(index).Attribute(selFundFundIndex);
                                        
                                            if (oldBinding != null)
                                            {
                                                if (!oldBinding.Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(selFundFundIndex).Value))
                                                {
                                                    return false;
                                                }
                                            }
                                            oldBinding = newSelectionList.ElementAt(index).Attribute(selFundFundType);
                                            if (oldBinding != null)
                                            {
                                                if (!oldBinding.Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(selFundFundType).Value))
                                                {
                                                    return false;
                                                }
                                            }
                                            oldBinding = newSelectionList.ElementAt(index).Attribute(selFundSubFundType);
                                            if (oldBinding != null)
                                            {
                                                if (!oldBinding.Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(selFundSubFundType).Value))
                                                {
                                                    return false;
                                                }
                                            }
                                            oldBinding = newSelectionList.ElementAt(index).Attribute(selFundFundDescription);
                                            if (oldBinding != null)
                                            {
                                                if (!oldBinding.Value.IsStringEqual(oldSelectionList.ElementAt(index).Attribute(selFundFundDescription).Value))
                                                {
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Other lists are compared as collections of value attributes,
                                    // and each new value must occur somewhere among the old
                                    // selections, so order does not matter. Example: new
                                    // selections A,B against old B,A pass, because the counts
                                    // match and each value is found.
                                    foreach (XElement newValue in newSelectionList)
                                    {
                                        XElement oldValue = oldSelectionList.FirstOrDefault(pred => pred.Attribute(compareValue).Value.IsStringEqual(newValue.Attribute(compareValue).Value));
                                        if (oldValue == null)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            else if ((!newParam.Attribute("name").Value.IsStringEqual("wpguid") &&
                                        !newParam.Attribute("name").Value.IsStringEqual("bguid") &&
                                        !newParam.Attribute("name").Value.IsStringEqual("lfrguid")))
                            {
                                // For scalar parameters, the names wpguid, bguid and lfrguid skip
                                // the value comparison, although they still had to exist and match
                                // in type above. A value attribute missing on either side is not a
                                // difference.
                                XAttribute newValue = newParam.Attribute("value");
                                XAttribute oldValue = oldParam.Attribute("value");

                                if (newValue != null && oldValue != null && !newValue.Value.IsStringEqual(oldValue.Value))
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    //Check setting parameters
                    IEnumerable<XElement> newSettingElements = newReportParams.Element("commonSettings").Elements("setting");
                    // Common settings are compared after all parameters. Both sides need a
                    // commonSettings element, and their counts of setting elements must match.
                    // Each new setting must find an old one of the same name with an equal value
                    // attribute.
                    IEnumerable<XElement> oldSettingElements = oldReportParams.Element("commonSettings").Elements("setting");

                    if ((newSettingElements.Count() != oldSettingElements.Count()))
                    {
                        return false;
                    }

                    foreach (XElement newSetting in newSettingElements)
                    {

                        XElement oldSetting = oldSettingElements.FirstOrDefault(
                            pred => pred.Attribute("name").Value.IsStringEqual(newSetting.Attribute("name").Value));
                        if (oldSetting == null)
                        {
                            return false;
                        }

                        if (!oldSetting.Attribute("value").Value.IsStringEqual(newSetting.Attribute("value").Value))
                        {
                            return false;
                        }
                    }

                    // Reached only when every parameter, selection and setting check has passed.
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            // Reached when either side lacks its parameters element.
            return false;
        }

        /// <summary>
        /// Calls the Algorithms for finding the difference.
        /// </summary>
        /// <param name="newReportXML">Current Output XML</param>
        /// <param name="oldReportXML">Saved Snapshot which is used for comparision</param>
        private void BuildDifferences(XElement newReportXML, XElement oldReportXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A new delta root replaces any earlier one, and the passes below append to it
                    // in a fixed order. The column pass adds columndelta and fills the position
                    // and style maps, and the body-row pass uses those maps and adds rowdelta. The
                    // header pass then writes into that rowdelta's updated and visiblechange
                    // elements.
                    m_DeltaXML = new XElement("delta");
                    // Both outputs must contain layout/reportBody/columns and rows, plus
                    // layout/reportHeader/rows; a missing level makes the chained Element calls
                    // throw.
                    IEnumerable<XElement> newColumns = newReportXML.Element("layout").Element("reportBody").Element("columns").Elements();
                    IEnumerable<XElement> oldColumns = oldReportXML.Element("layout").Element("reportBody").Element("columns").Elements();

                    this.BuildColumnDifferences(newColumns, oldColumns);

                    IEnumerable<XElement> newRows = newReportXML.Element("layout").Element("reportBody").Element("rows").Elements();
                    IEnumerable<XElement> oldRows = oldReportXML.Element("layout").Element("reportBody").Element("rows").Elements();

                    this.BuildRowDifferences(newRows, oldRows);

                    newRows = newReportXML.Element("layout").Element("reportHeader").Element("rows").Elements();
                    oldRows = oldReportXML.Element("layout").Element("reportHeader").Element("rows").Elements();

                    this.BuildRowDifferencesHeader(newRows, oldRows);

                    // The column maps live only for one diff. They are emptied and dropped here,
                    // and BuildColumnDifferences creates them again on the next call.
                    m_oldColumnSetpMap.Clear();
                    m_oldColumnSetpMap = null;
                    m_NewColumnSetpMap.Clear();
                    m_NewColumnSetpMap = null;
                    m_NewColumnStyles.Clear();
                    m_NewColumnStyles = null;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks for difference betwee rows in the header rows.
        /// </summary>
        /// <param name="newRows"></param>
        /// <param name="oldRows"></param>
        private void BuildRowDifferencesHeader(IEnumerable<XElement> newRows, IEnumerable<XElement> oldRows)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Header rows are checked only for cell updates and visibility changes, so
                    // header rows added or removed between the two outputs produce no entry. Their
                    // results share the body rows' updated and visiblechange elements.
                    string rowTag = string.Empty;
                    string fullTag = string.Empty;
                    Dictionary<string, XElement> oldRowDict = null;
                    Dictionary<string, XElement> newRowDict = null;

                    oldRowDict = new Dictionary<string, XElement>();
                    newRowDict = new Dictionary<string, XElement>();
                    //staging refeences
                    XElement updatedRows = m_DeltaXML.Element("rowdelta").Element("updated");
                    XElement visibelChangedRows = m_DeltaXML.Element("rowdelta").Element("visiblechange");

                    //initialize hashmaps and stage references
                    foreach (XElement oldRow in oldRows)
                    {
                        rowTag = oldRow.Attribute("tag").Value;
                        // Dictionary.Add throws on a repeated tag, so tags must be unique within
                        // each header row set on both sides.
                        oldRowDict.Add(rowTag, oldRow);
                    }

                    //iterate throught the header rows and find the updates
                    foreach (XElement newRow in newRows)
                    {
                        rowTag = newRow.Attribute("tag").Value;
                        newRowDict.Add(rowTag, newRow);
                        XElement oldRow = null;
                        // Only header rows present in both outputs are compared, and the old row
                        // is found by exact tag key.
                        if (oldRowDict.TryGetValue(rowTag, out oldRow))
                        {
                            this.CheckForUpdateRows(rowTag, fullTag, oldRow, newRow, updatedRows);
                            this.CheckforVisibleChangeRows(rowTag, fullTag, oldRow, newRow, visibelChangedRows);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Compares the two XML columns to find the Insert, Delete, Move, and Visible attribute change
        /// </summary>
        /// <param name="newColumns">Current Column Set</param>
        /// <param name="oldColumns">Previous Column Set</param>
        private void BuildColumnDifferences(IEnumerable<XElement> newColumns, IEnumerable<XElement> oldColumns)
        {
            using (new FunctionTimer())
            {
                try
                {
                    XElement deltaColumn = new XElement("columndelta");
                    string columnTag = string.Empty;
                    string newPosition = string.Empty;
                    HashSet<XElement> consecutiveMoveStartList = null;
                    HashSet<XElement> consecutiveMoveEndList = null;
                    HashSet<string> insertedColDict = null;
                    HashSet<string> deletedColDict = null;
                    HashSet<string> movedColDict = null;
                     
                    // The maps are created on first use and cleared otherwise. Each diff therefore
                    // starts from empty maps, even if an earlier diff threw before
                    // BuildDifferences released them.
                    if (m_oldColumnSetpMap == null)
                    {
                        m_oldColumnSetpMap = new Dictionary<string, string>();
                    }

                    if (m_NewColumnSetpMap == null)
                    {
                        m_NewColumnSetpMap = new Dictionary<string, string>();
                    }

                    if (m_NewColumnStyles == null)
                    {
                        m_NewColumnStyles = new Dictionary<string, string>();
                    }
                    m_oldColumnSetpMap.Clear();
                    m_NewColumnSetpMap.Clear();
                    m_NewColumnStyles.Clear();
                    // A column whose only changed neighbour is the previous one goes to the start
                    // set. A column whose only changed neighbour is the next one goes to the end
                    // set. CheckforConsecutiveColumnMoves later pairs them into runs.
                    consecutiveMoveStartList = new HashSet<XElement>();
                    consecutiveMoveEndList = new HashSet<XElement>();

                    //staging references
                    XElement insertedColumns = new XElement("inserted");
                    XElement deletedColumns = new XElement("deleted");
                    XElement movedColumns = new XElement("moved");
                    XElement insertedColumnsAfterMove = new XElement("insertedaftermove");
                    XElement visibelChangedColumns = new XElement("visiblechange");

                    // These tag sets of inserted, deleted and moved columns let the later passes
                    // reject neighbours involved in other operations and chain inserts onto moves.
                    insertedColDict = new HashSet<string>();
                    deletedColDict = new HashSet<string>();
                    movedColDict = new HashSet<string>();

                    //add the elements to root element    					
                    deltaColumn.Add(insertedColumns);
                    deltaColumn.Add(deletedColumns);
                    deltaColumn.Add(movedColumns);
                    deltaColumn.Add(insertedColumnsAfterMove);
                    deltaColumn.Add(visibelChangedColumns);

                    //iterate through new columns
                    //and search the columntag in the old columns
                    //if not found the column is new, it can be a move operation or an insert operation
                    //if already present column positions have to be checked to find out if it is a move operation
                    foreach (XElement newColumn in newColumns)
                    {
                        // Each new column needs tag and pos attributes. m_NewColumnSetpMap maps
                        // new position to tag and throws on a repeated position, while
                        // m_NewColumnStyles records only positions whose column has a style.
                        // CheckForUpdateRows and CheckForInsertRows read both maps by a cell's col
                        // value.
                        columnTag = newColumn.Attribute("tag").Value;
                        newPosition = newColumn.Attribute("pos").Value;
                        m_NewColumnSetpMap.Add(newPosition, columnTag);
                        if (newColumn.Attribute("style") != null)
                        {
                            m_NewColumnStyles.Add(newPosition, newColumn.Attribute("style").Value);
                        }
                        // Old columns are matched by tag with a linear search, so the work in this
                        // pass grows with the product of the two column counts.
                        XElement oldColumn = oldColumns.FirstOrDefault(pred => pred.Attribute("tag").Value.IsStringEqual(columnTag));
                        //Check if old contains the new columntag
                        if (oldColumn != null)
                        {
                            //check of it is a move operation
                            this.CheckforMovedColumns(newColumn, oldColumn, movedColumns, consecutiveMoveStartList, consecutiveMoveEndList, movedColDict);
                            this.CheckforVisibleChangeColumns(columnTag, oldColumn, newColumn, visibelChangedColumns);
                        }
                        else
                        {
                            //check if it is an insert operation
                            this.CheckforInsertColumns(newColumn, insertedColumns, insertedColDict);
                            // For an inserted column the old side is null, so its hideRow is
                            // compared against the default False. A hidden new column is therefore
                            // reported as a visibility change as well as an insert.
                            this.CheckforVisibleChangeColumns(columnTag, oldColumn, newColumn, visibelChangedColumns);
                        }
                    }

                    //check to find out delete
                    //two valid cases to be handled
                    //case 1: A column is being moved as well as a column is being deleted in the middle. col1 is moved between col2 and col3 and col2 is deleted
                    //so while finding the delete operation we are also checking for the move operation
                    //case 2: A column is being dleted but a column is being moved in the middle, col1 is deleted and col2 is moved in middle. In this case delete is being
                    //handled first, but if the column is being deleted, and the corresponding column tag also exists in the moved column dictionary the
                    //attributes are corrected
                    this.CheckforDeleteColumns(newColumns, oldColumns, deletedColumns, deletedColDict);

                    //check to find out consecutive moves
                    //For this kind of operation further processing required as discussed in the equality check of delta columns of delta algorithm newly added column can 
                    //only be the to and fro of mover
                    this.CheckforConsecutiveColumnMoves(consecutiveMoveStartList, consecutiveMoveEndList, movedColumns, insertedColDict, deletedColDict, movedColDict);

                    //check to find insert operations after move
                    CheckForInsertAfterMoveColumns(insertedColumns, movedColumns, insertedColumnsAfterMove, movedColDict);

                    // Deletes are found only after all new columns are walked, and that pass also
                    // fills m_oldColumnSetpMap. Consecutive moves then need the complete inserted
                    // and deleted sets, and insert-after-move needs the final moved list, so those
                    // three calls depend on their order.
                    m_DeltaXML.Add(deltaColumn);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Method thats compares the moves, insert and deletes in the current set of rows and the snapshot
        /// </summary>
        /// <param name="newRows">Current Row Set</param>
        /// <param name="oldRows">Saved snapshot</param>
        private void BuildRowDifferences(IEnumerable<XElement> newRows, IEnumerable<XElement> oldRows)
        {
            using (new FunctionTimer())
            {
                try
                {
                    XElement deltaRow = new XElement("rowdelta");
                    string rowTag = string.Empty;
                    string fullTag = string.Empty;
                    Dictionary<string, XElement> oldRowDict = null;
                    Dictionary<string, XElement> newRowDict = null;
                    HashSet<string> insertedRowDict = null;
                    HashSet<string> deletedRowDict = null;
                    HashSet<string> movedRowDict = null;
                    //For Move Operation is there is a change in existing children
                    HashSet<XElement> consecutiveMoveStartList = null;
                    HashSet<XElement> consecutiveMoveEndList = null;

                    oldRowDict = new Dictionary<string, XElement>();
                    newRowDict = new Dictionary<string, XElement>();
                    consecutiveMoveStartList = new HashSet<XElement>();
                    consecutiveMoveEndList = new HashSet<XElement>();
                    insertedRowDict = new HashSet<string>();
                    movedRowDict = new HashSet<string>();
                    deletedRowDict = new HashSet<string>();

                    //staging refeences
                    XElement insertedRows = new XElement("inserted");
                    XElement insertedRowsAfterMove = new XElement("insertedaftermove");
                    XElement deletedRows = new XElement("deleted");
                    XElement movedRows = new XElement("moved");
                    XElement updatedRows = new XElement("updated");
                    XElement visibelChangedRows = new XElement("visiblechange");

                    deltaRow.Add(insertedRows);
                    deltaRow.Add(deletedRows);
                    deltaRow.Add(movedRows);
                    deltaRow.Add(updatedRows);
                    deltaRow.Add(visibelChangedRows);
                    deltaRow.Add(insertedRowsAfterMove);
                    //initialize hashmaps and stage references
                    foreach (XElement oldRow in oldRows)
                    {
                        rowTag = oldRow.Attribute("tag").Value;
                        oldRowDict.Add(rowTag, oldRow);
                    }

                    //iterate throught and find the moves and inserts
                    foreach (XElement newRow in newRows)
                    {
                        rowTag = newRow.Attribute("tag").Value;
                        fullTag = newRow.Attribute("fulltag").Value;
                        newRowDict.Add(rowTag, newRow);
                        XElement oldRow = null;
                        if (oldRowDict.TryGetValue(rowTag, out oldRow))
                        {
                            //check if moved
                            //if full tag are not same the row is moved, else wither old or new or both have changed parents, but moved.
                            this.CheckforMovedRows(rowTag, fullTag, oldRow, newRow, movedRows, consecutiveMoveStartList, consecutiveMoveEndList, movedRowDict);
                            this.CheckforVisibleChangeRows(rowTag, fullTag, oldRow, newRow, visibelChangedRows);
                            this.CheckForUpdateRows(rowTag, fullTag, oldRow, newRow, updatedRows);
                        }
                        else
                        {
                            //inserted
                            this.CheckForInsertRows(rowTag, fullTag, oldRow, newRow, insertedRows, insertedRowDict);
                            this.CheckforVisibleChangeRows(rowTag, fullTag, oldRow, newRow, visibelChangedRows);
                        }
                    }
                    //check for deletes
                    this.CheckForDeleteRows(oldRowDict, newRowDict, deletedRows, deletedRowDict);

                    //check to find out consecutive moves
                    //For this kind of operation further processing required as discussed in the equality check of delta columns of delta algorithm newly added column can 
                    //only be the to and fro of mover
                    this.CheckforConsecutiveMoves(consecutiveMoveStartList, consecutiveMoveEndList, movedRows, insertedRowDict, deletedRowDict, movedRowDict);

                    //check to find insert operations after move
                    CheckForInsertAfterMoveRows(insertedRows, movedRows, insertedRowsAfterMove, movedRowDict);
                    m_DeltaXML.Add(deltaRow);

                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores all the visible changed columns
        /// </summary>
        /// <param name="colTag"></param>
        /// <param name="oldCol"></param>
        /// <param name="newCol"></param>
        /// <param name="visibleChangedColumns"></param>
        private void CheckforVisibleChangeColumns(string colTag, XElement oldCol, XElement newCol, XElement visibleChangedColumns)
        {
            try
            {
                // A missing hideRow attribute counts as False on either side, and a null old
                // column, as for an insert, behaves as not hidden.
                XAttribute oldHidden = null;
                if (oldCol != null)
                {
                    oldHidden = oldCol.Attribute("hideRow");
                }

                XAttribute newHidden = newCol.Attribute("hideRow");

                string oldVisible = oldHidden != null ? oldHidden.Value : bool.FalseString;

                string newVisible = newHidden != null ? newHidden.Value : bool.FalseString;

                //compare if the old and new row are not visually same
                // no issues with support of move,delete features because hierarchy wont the affect the visibility of the columns
                if (!oldVisible.IsStringEqual(newVisible))
                {
                    // Only the new hideRow value is recorded. Example: an old column without
                    // hideRow and a new one with hideRow True gives a col entry with that tag and
                    // hideRow True; the reverse case records hideRow False.
                    XElement visibleChangedColumn = new XElement("col",
                                                        new XAttribute("tag", colTag),
                                                        new XAttribute("hideRow", newVisible));
                    visibleChangedColumns.Add(visibleChangedColumn);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the inserted columns
        /// </summary>
        /// <param name="newColumn"></param>
        /// <param name="insertedColumns"></param>
        private void CheckforInsertColumns(XElement newColumn, XElement insertedColumns, HashSet<string> insertedColDict)
        {
            try
            {
                // Neighbours come from the column's place in the new output, and an empty string
                // marks the first or last column.
                XElement previousColumn = newColumn.ElementsBeforeSelf().LastOrDefault();
                XElement nextColumn = newColumn.ElementsAfterSelf().FirstOrDefault();

                string pColumnTag = previousColumn != null ? previousColumn.Attribute("tag").Value : string.Empty;
                string nColumnTag = nextColumn != null ? nextColumn.Attribute("tag").Value : string.Empty;
                // The ptag and ntag attributes are added to the element in the new report XML
                // itself. Adding either one throws if the column already carries an attribute of
                // that name.
                newColumn.Add(new XAttribute("ptag", pColumnTag), new XAttribute("ntag", nColumnTag));
                insertedColDict.Add(newColumn.Attribute("tag").Value);

                // The column already belongs to the new output, so LINQ to XML adds a copy here,
                // including the ptag and ntag just set and all of the column's children.
                insertedColumns.Add(newColumn);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// stores all the deleted columns
        /// </summary>
        /// <param name="oldColumn"></param>
        /// <param name="deletedColumns"></param>
        private void CheckforDeleteColumns(IEnumerable<XElement> newColumns, IEnumerable<XElement> oldColumns, XElement deletedColumns, HashSet<string> deletedColumnDict)
        {
            try
            {
                foreach (XElement oldColumn in oldColumns)
                {
                    // This pass also fills m_oldColumnSetpMap, from tag to old position, for every
                    // old column, deleted or not. CheckForUpdateRows depends on that map, and a
                    // repeated old tag throws here.
                    m_oldColumnSetpMap.Add(oldColumn.Attribute("tag").Value, oldColumn.Attribute("pos").Value);

                    if (newColumns.FirstOrDefault(pred => pred.Attribute("tag").Value.IsStringEqual(oldColumn.Attribute("tag").Value)) == null)
                    {
                        // A delete entry keeps the old tag and old position, since the column has
                        // no place in the new layout.
                        deletedColumns.Add(new XElement("column", new XAttribute("oldtag", oldColumn.Attribute("tag").Value), new XAttribute("oldpos", oldColumn.Attribute("pos").Value)));
                        deletedColumnDict.Add(oldColumn.Attribute("tag").Value);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the moved columns, both the source position and destination position
        /// also updates most of the important attribute changes, lile column move after width change can be better handled here
        /// </summary>
        /// <param name="newColumn"></param>
        /// <param name="oldColumn"></param>
        /// <param name="movedColumns"></param>
        /// <param name="consecutiveMoveStartList"></param>
        /// <param name="consecutiveMoveEndList"></param>
        /// <param name="movedColumnDict"></param>
        private void CheckforMovedColumns(XElement newColumn, XElement oldColumn, XElement movedColumns, HashSet<XElement> consecutiveMoveStartList, HashSet<XElement> consecutiveMoveEndList, HashSet<string> movedColumnDict)
        {
            try
            {
                // The oldPre and oldNxt values are read from the column's neighbours in the new
                // output, and newPre and newNxt from its neighbours in the saved output.
                XElement oldPreColumn = newColumn.ElementsBeforeSelf().LastOrDefault();
                XElement oldNxtColumn = newColumn.ElementsAfterSelf().FirstOrDefault();
                string oldPreColumnTag = oldPreColumn != null ? oldPreColumn.Attribute("tag").Value : string.Empty;
                string oldNxtColumnTag = oldNxtColumn != null ? oldNxtColumn.Attribute("tag").Value : string.Empty;

                XElement newPreColumn = oldColumn.ElementsBeforeSelf().LastOrDefault();
                XElement newNxtColumn = oldColumn.ElementsAfterSelf().FirstOrDefault();
                string newPreColumnTag = newPreColumn != null ? newPreColumn.Attribute("tag").Value : string.Empty;
                string newNxtColumnTag = newNxtColumn != null ? newNxtColumn.Attribute("tag").Value : string.Empty;

                string columnTag = newColumn.Attribute("tag").Value;

                // When both neighbours differ, the column is recorded as moved outright with its
                // new neighbours. Example: old A B C D E, new A D B C E. D has new neighbours A,B
                // and old neighbours C,E, so it is recorded with ptag A and ntag B.
                if (!oldPreColumnTag.IsStringEqual(newPreColumnTag) && !oldNxtColumnTag.IsStringEqual(newNxtColumnTag))
                {
                    XElement column = new XElement("column", new XAttribute("tag", columnTag), new XAttribute("ptag", oldPreColumnTag), new XAttribute("ntag", oldNxtColumnTag));
                    movedColumns.Add(column);
                    movedColumnDict.Add(columnTag);
                }
                else if (!oldPreColumnTag.IsStringEqual(newPreColumnTag))
                {
                    // When only the previous neighbour differs, the saved previous tag is stored
                    // on the new column as oldpreviouscoltag, replacing any earlier value, and the
                    // column becomes a possible run start. In the example, B has previous D now
                    // but A before, so it starts a run with oldpreviouscoltag A.
                    if (newColumn.Attribute("oldpreviouscoltag") == null)
                    {
                        newColumn.Add(new XAttribute("oldpreviouscoltag", newPreColumnTag));
                    }
                    else
                    {
                        newColumn.SetAttributeValue("oldpreviouscoltag", newPreColumnTag);
                    }
                    consecutiveMoveStartList.Add(newColumn);
                }
                else if (!oldNxtColumnTag.IsStringEqual(newNxtColumnTag))
                {
                    // When only the next neighbour differs the column becomes a possible run end;
                    // in the example, C's next was D and is now E. A column with both neighbours
                    // unchanged gets no entry at all.
                    consecutiveMoveEndList.Add(newColumn);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// In case of column move after a column is inserted,
        /// the moved column has to be isolated from the insert tag and the moved element need to be updated
        /// </summary>
        /// <param name="insertedColumns"></param>
        /// <param name="movedColumns"></param>
        /// <param name="insertedColumnsAfterMove"></param>
        private void CheckForInsertAfterMoveColumns(XElement insertedColumns, XElement movedColumns, XElement insertedColumnsAfterMove, HashSet<string> movedColDict)
        {
            try
            {
                // Handles inserts placed directly after a moved column, or after an insert already
                // handled here. Such an insert is copied into insertedaftermove with a moved
                // child. Moved columns whose ptag is that insert, or a column already gathered
                // this way, are copied under that child, so a chain of insert then moves travels
                // as one unit.
                HashSet<string> insertedMoveColDict = new HashSet<string>();
                HashSet<string> movedMoveColDict = new HashSet<string>();

                IEnumerable<XElement> insertedColumnList = insertedColumns.Elements();
                IEnumerable<XElement> movedColumnList = movedColumns.Elements();
                List<XElement> removeInsertList = new List<XElement>();
                List<XElement> removeMovedList = new List<XElement>();
                foreach (XElement insertColumn in insertedColumnList)
                {
                    XAttribute previousTag = insertColumn.Attribute("ptag");
                    if(previousTag != null && !string.IsNullOrEmpty(previousTag.Value))
                    {
                        // insertedMoveColDict only holds inserts handled earlier in document
                        // order, so an insert can chain onto an earlier insert in the list but not
                        // onto a later one.
                        if (movedColDict.Contains(previousTag.Value) || insertedMoveColDict.Contains(previousTag.Value))
                        {
                            //copy the moved elemet and remove from the old list
                            XElement clonedInsertedColumn = new XElement(insertColumn);
                            XElement movedElement = new XElement("moved");
                            clonedInsertedColumn.Add(movedElement);
                            insertedColumnsAfterMove.Add(clonedInsertedColumn);
                            removeInsertList.Add(insertColumn);
                            string searchTag = insertColumn.Attribute("tag").Value;
                            insertedMoveColDict.Add(searchTag);
                            // The moved list is scanned in document order for each qualifying
                            // insert, so a move can chain onto an earlier gathered move but not
                            // onto a later one.
                            foreach (XElement moveColumn in movedColumnList)
                            {
                                XAttribute pTag = moveColumn.Attribute("ptag");
                                if (pTag != null && !string.IsNullOrEmpty(pTag.Value))
                                {
                                    if (searchTag.IsStringEqual(pTag.Value) || movedMoveColDict.Contains(pTag.Value))
                                    {
                                        XElement clonedMovedColumn = new XElement(moveColumn);
                                        movedElement.Add(clonedMovedColumn);
                                        movedMoveColDict.Add(moveColumn.Attribute("tag").Value);
                                        removeMovedList.Add(moveColumn);
                                    }
                                }
                            }
                        }
                    }
                }
                // Originals are removed only after both loops, because removing nodes while the
                // lazy Elements() sequences are being enumerated would cut the iteration short.
                // The copies made above keep their content.
                foreach (XElement removeInsert in removeInsertList)
                {
                    removeInsert.Remove();
                }
                foreach (XElement removeMoved in removeMovedList)
                {
                    removeMoved.Remove();
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// In case of more than 1 consecutive moves, where the column A is moving source position to a dest position and column B also moving sourcepos to destpos,
        /// where the destpos of B is the sourcepos of A. The A column needs an additional attribute(oldpreviouscoltag) to track the source location
        /// </summary>
        /// <param name="consecutiveMoveStartList"></param>
        /// <param name="consecutiveMoveEndList"></param>
        /// <param name="insertedColDict"></param>
        /// <param name="deletedColDict"></param>
        /// <param name="consecutiveMoveColDict"></param>
        private void CheckforConsecutiveColumnMoves(HashSet<XElement> consecutiveMoveStartList, HashSet<XElement> consecutiveMoveEndList, XElement movedColumns, HashSet<string> insertedColDict, HashSet<string> deletedColDict, HashSet<string> movedColDict)
        {
            try
            {
                foreach (XElement newColumn in consecutiveMoveStartList)
                {
                    // Neighbours are read again from the new output for each start column.
                    XElement previousColumn = newColumn.ElementsBeforeSelf().LastOrDefault();
                    XElement nextColumn = newColumn.ElementsAfterSelf().FirstOrDefault();

                    string pColumnTag = previousColumn != null ? previousColumn.Attribute("tag").Value : string.Empty;
                    string nColumnTag = nextColumn != null ? nextColumn.Attribute("tag").Value : string.Empty;
                    // CheckforMovedColumns stored oldpreviouscoltag on every column it placed in
                    // this set.
                    string oldPrevColumnTag = newColumn.Attribute("oldpreviouscoltag").Value;

                    //process the changes only if
                    //1) previous colum of new column is not newly inserted or deleted
                    //2) the old previous column of this colmn is also not newly inserted or deleted, since in the column compare processing old and new tags are used interchangeably
                    if (!string.IsNullOrEmpty(pColumnTag) && 
                        !insertedColDict.Contains(pColumnTag) && !deletedColDict.Contains(pColumnTag) && 
                        !insertedColDict.Contains(oldPrevColumnTag) && !deletedColDict.Contains(oldPrevColumnTag) && !movedColDict.Contains(oldPrevColumnTag))
                    {
                        // The run is processed only under two conditions. The new previous column
                        // must exist and be neither inserted nor deleted. The saved previous
                        // column must be neither inserted, deleted nor already moved.
                        string columnTag = newColumn.Attribute("tag").Value;
                        // The run end is the first column found in the end set that also lies
                        // after this start column in the new output; the lookup compares element
                        // references.
                        IEnumerable<XElement> colMoveIterator = newColumn.ElementsAfterSelf();
                        XElement foundMoveEndElement = null;
                        foreach(XElement moveEndElement in consecutiveMoveEndList)
                        {
                            if(colMoveIterator.Contains(moveEndElement))
                            {
                                foundMoveEndElement = moveEndElement;
                                break;
                            }
                        }
                        if(foundMoveEndElement != null)
                        {
                            // A matched end is removed so that no other start can claim it. The
                            // start column and each column after it, up to and including the end,
                            // are recorded as moved with their new neighbours. In the A B C D E to
                            // A D B C E example, start B pairs with end C, giving B with D,C and C
                            // with B,E. E is skipped because its saved previous column D is
                            // already moved.
                            consecutiveMoveEndList.Remove(foundMoveEndElement);
                            XElement column = new XElement("column", new XAttribute("tag", columnTag), new XAttribute("ptag", pColumnTag), new XAttribute("ntag", nColumnTag));
                            movedColumns.Add(column);
                            movedColDict.Add(columnTag);
                            foreach(XElement tempEndElement in colMoveIterator)
                            {
                                XElement tppreviousColumn = tempEndElement.ElementsBeforeSelf().LastOrDefault();
                                XElement tpnextColumn = tempEndElement.ElementsAfterSelf().FirstOrDefault();

                                string tppColumnTag = tppreviousColumn != null ? tppreviousColumn.Attribute("tag").Value : string.Empty;
                                string tpnColumnTag = tpnextColumn != null ? tpnextColumn.Attribute("tag").Value : string.Empty;

                                string tpcolumnTag = tempEndElement.Attribute("tag").Value;

                                column = new XElement("column", new XAttribute("tag", tpcolumnTag), new XAttribute("ptag", tppColumnTag), new XAttribute("ntag", tpnColumnTag));
                                movedColDict.Add(tpcolumnTag);

                                if(tempEndElement == foundMoveEndElement)
                                {
                                    movedColumns.Add(column);
                                    //since we have reached the end of the move
                                    break;
                                }
                                movedColumns.Add(column);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// stores all the moved rows, both the source position and destination position
        /// also updates most of the important attribute changes, lile row move after width change can be better handled here
        /// </summary>
        /// <param name="rowTag"></param>
        /// <param name="fullTag"></param>
        /// <param name="oldRow"></param>
        /// <param name="newRow"></param>
        /// <param name="movedRows"></param>
        private void CheckforMovedRows(string rowTag, string fullTag, XElement oldRow, XElement newRow, XElement movedRows, HashSet<XElement> consecutiveMoveStartList, HashSet<XElement> consecutiveMoveEndList, HashSet<string> movedRowDict)
        {
            try
            {
                XMLHelper xmlHelper = new XMLHelper();
                // Row neighbours come from the rows' own ptag and ntag attributes, with missing
                // ones read as empty; the ntag values may be replaced just below.
                string oldPreRowTag = oldRow.Attribute("ptag") != null ? oldRow.Attribute("ptag").Value : string.Empty;
                string newPreRowTag = newRow.Attribute("ptag") != null ? newRow.Attribute("ptag").Value : string.Empty;
                string oldNxtRowTag = oldRow.Attribute("ntag") != null ? oldRow.Attribute("ntag").Value : string.Empty;
                string newNxtRowTag = newRow.Attribute("ntag") != null ? newRow.Attribute("ntag").Value : string.Empty;
                string oldFullTag = oldRow.Attribute("fulltag").Value;

                // Removing the row's tag from its fulltag gives the text searched for in later
                // rows. For example, fulltag "X/Y" with tag "Y" leaves "X/". Replace removes every
                // occurrence of the tag, not only the last one.
                string childsearchTag = fullTag.Replace(rowTag, string.Empty);
                //Getting NXT Register Manipuations These are also possible move, check separetely
                XElement oldRowsibling = oldRow.ElementsAfterSelf().Where(pred => !pred.Attribute("fulltag").Value.Contains(childsearchTag)).FirstOrDefault();
                // Later rows whose fulltag contains that text are passed over. The first later row
                // without it supplies the next tag instead of the ntag attribute, on each side
                // separately.
                if(oldRowsibling != null)
                {
                    oldNxtRowTag = oldRowsibling.Attribute("tag").Value;
                }
                XElement newRowsibling = newRow.ElementsAfterSelf().Where(pred => !pred.Attribute("fulltag").Value.Contains(childsearchTag)).FirstOrDefault();
                if (newRowsibling != null)
                {
                    newNxtRowTag = newRowsibling.Attribute("tag").Value;
                }

                // A different fulltag is recorded as a move with the row's new ptag, without child
                // rows, whatever the neighbours say.
                if (!fullTag.IsStringEqual(oldFullTag))
                {
                    //if full tags are not matching, the row has be moved with its parent
                    XElement moveRow = new XElement("row",
                                        new XAttribute("tag", rowTag),
                                        new XAttribute("ptag", newPreRowTag)
                                        );
                    movedRowDict.Add(rowTag);
                    movedRows.Add(moveRow);
                }
                else if (!oldPreRowTag.IsStringEqual(newPreRowTag) && !oldNxtRowTag.IsStringEqual(newNxtRowTag))
                {
                    // When both neighbours changed, nothing is recorded if the new previous row is
                    // already in the moved set. Otherwise the entry carries later rows whose
                    // fulltag contains the search text as childrows with their own ptag, and all
                    // of them join the moved set.
                    if (!movedRowDict.Contains(newPreRowTag))
                    {
                        //if the previous and next tag are not same with the move row, we need new row as the previous
                        XElement moveRow = new XElement("row",
                                        new XAttribute("tag", rowTag),
                                        new XAttribute("ptag", newPreRowTag)
                                        );
                        movedRowDict.Add(rowTag);
                        XElement childMoveRows = new XElement("childrows");
                        moveRow.Add(childMoveRows);
                        // Where scans all later rows, not only a contiguous block, so every later
                        // row containing the text is gathered, and each must carry a ptag
                        // attribute.
                        IEnumerable<XElement> childMoveRowEleList = newRow.ElementsAfterSelf("row").Where(pred => pred.Attribute("fulltag").Value.Contains(childsearchTag));
                        foreach (XElement childMoveEle in childMoveRowEleList)
                        {
                            string childTag = childMoveEle.Attribute("tag").Value;
                            movedRowDict.Add(childTag);
                            childMoveRows.Add(new XElement("row",
                                    new XAttribute("tag", childTag),
                                    new XAttribute("ptag", childMoveEle.Attribute("ptag").Value)
                                    ));
                        }
                        movedRows.Add(moveRow);
                    }
                }
                //staging references for consecutive moves, later the final xml needs to be created
                //issue when cc row has lot of changes with mani manipulations, check wht it cause flattering
                else if (!oldPreRowTag.IsStringEqual(newPreRowTag))
                {
                    // When only the previous neighbour changed, the saved ptag is kept on the new
                    // row as oldpreviousrowtag and the row becomes a possible run start. A row
                    // whose only changed neighbour is the next one becomes a possible run end.
                    xmlHelper.AddAttribute(newRow, "oldpreviousrowtag", oldPreRowTag);
                    consecutiveMoveStartList.Add(newRow);
                }
                else if (!oldNxtRowTag.IsStringEqual(newNxtRowTag))
                {
                    consecutiveMoveEndList.Add(newRow);
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// It is possible that there can consecutive moves that can happen. The first move needs the details of its previous position
        /// </summary>
        /// <param name="consecutiveMoveStartList"></param>
        /// <param name="consecutiveMoveEndList"></param>
        /// <param name="movedRows"></param>
        private void CheckforConsecutiveMoves(HashSet<XElement> consecutiveMoveStartList, HashSet<XElement> consecutiveMoveEndList, XElement movedRows, HashSet<string> insertedRowDict, HashSet<string> deletedRowDict, HashSet<string> movedRowDict)
        {
            try
            {
                TagInterpreter tagInterpreter;
                foreach (XElement rowEle in consecutiveMoveStartList)
                {
                    // As for columns, a run start is processed only when its new ptag is non-empty
                    // and neither its new nor its saved previous tag is inserted, deleted or
                    // moved. Unlike columns, a moved new ptag also rejects the start.
                    string newPrePTag = rowEle.Attribute("ptag") != null ? rowEle.Attribute("ptag").Value : string.Empty;
                    string oldPrePTag = rowEle.Attribute("oldpreviousrowtag").Value;
                    if (!string.IsNullOrEmpty(newPrePTag)
                        && !insertedRowDict.Contains(newPrePTag) && !deletedRowDict.Contains(newPrePTag) && !movedRowDict.Contains(newPrePTag)
                        && !insertedRowDict.Contains(oldPrePTag) && !deletedRowDict.Contains(oldPrePTag) && !movedRowDict.Contains(oldPrePTag)
                        )
                    {
                        string rowTag = rowEle.Attribute("tag").Value;
                        string fulltag = rowEle.Attribute("fulltag").Value;
                        // TagInterpreter derives a SiblingTag from the row's fulltag. The run end
                        // is the first row found in the end set whose fulltag contains it, and
                        // that end is removed from the set. The start row is recorded, followed by
                        // each later row containing it, up to and including that end.
                        tagInterpreter = new TagInterpreter(fulltag);
                        XElement foundRow = consecutiveMoveEndList.FirstOrDefault((XElement pred) => pred.Attribute("fulltag").Value.Contains(tagInterpreter.SiblingTag));
                        if (foundRow != null)
                        {
                            consecutiveMoveEndList.Remove(foundRow);
                            IEnumerable<XElement> tempIterator = rowEle.ElementsAfterSelf().Where((XElement pred) => pred.Attribute("fulltag").Value.Contains(tagInterpreter.SiblingTag));
                            XElement moveEle = new XElement("row",
                                                    new XAttribute("tag", rowTag),
                                                    new XAttribute("ptag", newPrePTag)
                                                );
                            movedRows.Add(moveEle);
                            movedRowDict.Add(rowTag);
                            foreach (XElement movedRowChild in tempIterator)
                            {
                                string movedRowChildTag = movedRowChild.Attribute("tag").Value;
                                // Every row in the run is recorded with its own ptag, so each of
                                // them must carry that attribute.
                                string movedRowChildParentTag = movedRowChild.Attribute("ptag").Value;
                                moveEle = new XElement("row",
                                                new XAttribute("tag", movedRowChildTag),
                                                new XAttribute("ptag", movedRowChildParentTag)
                                            );
                                movedRowDict.Add(movedRowChildTag);
                                if (movedRowChild == foundRow)
                                {
                                    movedRows.Add(moveEle);
                                    break;
                                }
                                movedRows.Add(moveEle);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the visible changed rows
        /// </summary>
        /// <param name="rowTag"></param>
        /// <param name="fullTag"></param>
        /// <param name="oldRow"></param>
        /// <param name="newRow"></param>
        /// <param name="visibleChangedRows"></param>
        private void CheckforVisibleChangeRows(string rowTag, string fullTag, XElement oldRow, XElement newRow, XElement visibleChangedRows)
        {
            try
            {
                XAttribute oldHidden = null;
                if (oldRow != null)
                {
                    oldHidden = oldRow.Attribute("hideRow");
                }
                XAttribute newHidden = newRow.Attribute("hideRow");

                // Same rule as for columns: a missing hideRow counts as False, and a null old row,
                // as for an insert, is compared against False. Only the new value is recorded
                // under the row's tag.
                string oldVisible = oldHidden != null ? oldHidden.Value : bool.FalseString;

                string newVisible = newHidden != null ? newHidden.Value : bool.FalseString;

                //compare if the old and new row are not visually same
                // no issues with support of move,delete features because hierarchy wont the affect the visibility of the columns
                if (!oldVisible.IsStringEqual(newVisible))
                {
                    XElement visibleChangedRow = new XElement("row",
                                        new XAttribute("tag", rowTag),
                                        new XAttribute("hideRow", newVisible)
                                        );
                    visibleChangedRows.Add(visibleChangedRow);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the cells of the updated rows
        /// </summary>
        /// <param name="rowTag">rowtag</param>
        /// <param name="fullTag"> row's full tag</param>
        /// <param name="oldRow"> Element of old row</param>
        /// <param name="newRow"> Element of new row</param>
        /// <param name="updatedRows">  ele</param>
        private void CheckForUpdateRows(string rowTag, string fullTag, XElement oldRow, XElement newRow, XElement updatedRows)
        {
            try
            {
                // Cells are compared per column, matched through column tags rather than
                // positions, so a column that only moved does not show as changed values.
                IEnumerable<XElement> newCells = newRow.Elements("cell");
                IEnumerable<XElement> oldCells = oldRow.Elements("cell");
                XElement updatedRow = null;

                foreach (XElement newCell in newCells)
                {
                    bool isFunction = false;
                    string oldValue = string.Empty;
                    string newValue = string.Empty;
                    XElement oldCell = null;
                    XElement tempUpdatedCell = null;
                    string oldPosition = null;
                    // Example: a column tagged T sits at pos 3 in the saved output and at pos 5
                    // now. A new cell with col 5 maps to T through m_NewColumnSetpMap, and T maps
                    // to old pos 3 through m_oldColumnSetpMap. The old cell with col 3 is then
                    // compared. The indexer throws if a cell's col is not the position of any new
                    // column.
                    string newPosition = newCell.Attribute("col").Value;

                    if (m_oldColumnSetpMap.TryGetValue(m_NewColumnSetpMap[newPosition], out oldPosition))
                    {
                        oldCell = oldCells.FirstOrDefault(pred => pred.Attribute("col").Value.IsStringEqual(oldPosition));
                    }

                    // A cell's text is its v value, or its f formula when v is absent, in which
                    // case isfunction is True; a cell with neither attribute throws. The old cell
                    // uses the same v-then-f rule.
                    if (newCell.Attribute("v") != null)
                    {
                        newValue = newCell.Attribute("v").Value;
                    }
                    else
                    {
                        newValue = newCell.Attribute("f").Value;
                        isFunction = true;
                    }

                    if (oldCell != null)
                    {
                        oldValue = oldCell.Attribute("v") != null ? oldCell.Attribute("v").Value : oldCell.Attribute("f").Value;
                        // Values are trimmed and compared ordinally, so a value and a formula with
                        // the same text count as equal. A changed cell records both its new and
                        // its old position.
                        if (newValue.Trim() != oldValue.Trim())
                        {
                            tempUpdatedCell = new XElement("cell",
                                                            new XAttribute("col", newPosition),
                                                            new XAttribute("oldcol", oldPosition),
                                                            new XAttribute("v", newValue),
                                                            new XAttribute("isfunction", isFunction.ToString())
                                                          );
                        }
                    }
                    else
                    {
                        // With no matching old cell, because the column is new or the saved row
                        // lacked that cell, the cell is recorded as updated without oldcol.
                        tempUpdatedCell = new XElement("cell",
                                                        new XAttribute("col", newPosition),
                                                        new XAttribute("v", newValue),
                                                        new XAttribute("isfunction", isFunction.ToString())
                                                      );
                    }

                    if (tempUpdatedCell != null)
                    {
                        if (updatedRow == null)
                        {
                            // The row wrapper is created on the first changed cell. It copies zv,
                            // ev and style from the new row whenever they are present, whether or
                            // not they changed.
                            updatedRow = new XElement("row", new XAttribute("tag", rowTag));
                            if (newRow.Attribute("zv") != null)
                            {
                                updatedRow.Add(new XAttribute("zv", newRow.Attribute("zv").Value));
                            }
                            if (newRow.Attribute("ev") != null)
                            {
                                updatedRow.Add(new XAttribute("ev", newRow.Attribute("ev").Value));
                            }

                            if (newRow.Attribute("style") != null)
                            {
                                updatedRow.Add(new XAttribute("style", newRow.Attribute("style").Value));
                            }
                        }
                        // Rows whose tag starts with RPT use the row style plus Col.1 or Col.2 for
                        // positions 1 and 2, otherwise the cell's styleoverride, otherwise Col.*.
                        // Such a row must carry a style attribute. Example: row style "S" and col
                        // 2 give "SCol.2".
                        if(newRow.Attribute("tag") != null && newRow.Attribute("tag").Value.StartsWith("RPT"))
                        {
                            if (tempUpdatedCell.Attribute("col") != null)
                            {
                                string tempStyle = string.Empty;
                                if (tempUpdatedCell.Attribute("col").Value == "1" || tempUpdatedCell.Attribute("col").Value == "2")
                                {
                                    tempStyle = "Col." + tempUpdatedCell.Attribute("col").Value;
                                }
                                else if (newCell.Attribute("styleoverride") != null)
                                {
                                    tempStyle = newCell.Attribute("styleoverride").Value;
                                }
                                else
                                {
                                    tempStyle = "Col.*";
                                }
                                tempUpdatedCell.Add(new XAttribute("style", newRow.Attribute("style").Value + tempStyle));
                            }
                        }
                        else
                        {
                            // Other rows get the row style plus the column style stored for that
                            // new position. When the column has no style the cell style is empty
                            // and the row style is not read.
                            tempUpdatedCell.Add(new XAttribute("style", m_NewColumnStyles.ContainsKey(newPosition) ? newRow.Attribute("style").Value + m_NewColumnStyles[newPosition] : string.Empty));
                        }
                        updatedRow.Add(tempUpdatedCell);
                    }
                }

                if (updatedRow != null)
                {
                    updatedRows.Add(updatedRow);
                }
                else
                {
                    // With no changed cells, the row is still reported when its zv or ev attribute
                    // changed. Only the changed ones are written, together with the row style.
                    string newRowZValue = string.Empty;
                    string newRowEValue = string.Empty;
                    string oldRowZValue = string.Empty;
                    string oldRowEValue = string.Empty;

                    bool isZValue = false;
                    bool isEValue = false;
                    bool add = true;

                    string tempPosition = string.Empty;

                    //added after zero rendering fix check for difference in zoerd rendering
                    if (newRow.Attribute("zv") != null)
                    {
                        newRowZValue = newRow.Attribute("zv").Value;
                    }
                    if (oldRow.Attribute("zv") != null)
                    {
                        oldRowZValue = oldRow.Attribute("zv").Value;
                    }

                    // Each comma-separated position in the new zv must belong to a column that
                    // existed in the saved output. Otherwise zv counts as changed even when the
                    // strings match. Example: zv "2,4" on both sides, where the column now at
                    // position 4 is new, still reports zv. An empty zv yields one empty entry,
                    // which is skipped.
                    foreach (string pos in newRowZValue.Split(new char[] { ',' }))
                    {
                        if (!string.IsNullOrEmpty(pos) && m_NewColumnSetpMap[pos] != null && !m_oldColumnSetpMap.TryGetValue(m_NewColumnSetpMap[pos], out tempPosition))
                        {
                            add = false;
                            break;
                        }
                    }

                    // Apart from that position check, zv counts as changed when the trimmed
                    // strings differ, which includes a new value where the saved row had none.
                    if ((string.IsNullOrEmpty(oldRowZValue) && !string.IsNullOrEmpty(newRowZValue)) || 
                        (oldRowZValue.Trim() != newRowZValue.Trim() || !add))
                    {
                        isZValue = true;
                    }


                    if (newRow.Attribute("ev") != null)
                    {
                        newRowEValue = newRow.Attribute("ev").Value;
                    }
                    if (oldRow.Attribute("ev") != null)
                    {
                        oldRowEValue = oldRow.Attribute("ev").Value;
                    }
                    // ev has no position check; only the trimmed strings are compared.
                    if ((string.IsNullOrEmpty(oldRowEValue) && !string.IsNullOrEmpty(newRowEValue)) || 
                        oldRowEValue.Trim() != newRowEValue.Trim())
                    {
                        isEValue = true;
                    }

                    if (updatedRow == null && (isZValue || isEValue))
                    {
                        updatedRow = new XElement("row", new XAttribute("tag", rowTag));
                        if (isZValue)
                        {
                            updatedRow.Add(new XAttribute("zv", newRowZValue));
                        }

                        if (isEValue)
                        {
                            updatedRow.Add(new XAttribute("ev", newRowEValue));
                        }

                        if (newRow.Attribute("style") != null)
                        {
                            updatedRow.Add(new XAttribute("style", newRow.Attribute("style").Value));
                        }
                        updatedRows.Add(updatedRow);
                    }
                }


            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the inserted rows
        /// </summary>
        /// <param name="rowTag"></param>
        /// <param name="fullTag"></param>
        /// <param name="oldRow"></param>
        /// <param name="newRow"></param>
        /// <param name="insertedRows"></param>
        private void CheckForInsertRows(string rowTag, string fullTag, XElement oldRow, XElement newRow, XElement insertedRows, HashSet<string> insertedRowDict)
        {
            try
            {
                // Before the row is copied, every cell gets a style of row style plus its column's
                // style, or an empty style when the column has none. This writes into the new
                // output XML as well.
                foreach (XElement cell in newRow.Elements("cell"))
                {
                    string position = cell.Attribute("col").Value;
                    XAttribute rowAtt = cell.Attribute("style");
                    if (rowAtt == null)
                    {
                        rowAtt = new XAttribute("style", string.Empty);
                        cell.Add(rowAtt);
                    }
                    rowAtt.Value = m_NewColumnStyles.ContainsKey(position) ? newRow.Attribute("style").Value + m_NewColumnStyles[position] : string.Empty;
                }
                // The row already belongs to the new output, so the delta receives a copy that
                // includes the cell styles just set.
                insertedRows.Add(newRow);
                insertedRowDict.Add(rowTag);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// stores all the deleted rows
        /// </summary>
        /// <param name="oldRows"></param>
        /// <param name="deletedRows"></param>
        private void CheckForDeleteRows(Dictionary<string, XElement> oldRows, Dictionary<string, XElement> newRows, XElement deletedRows, HashSet<string> deletedRowDict)
        {
            try
            {
                XElement newRow = null;
                foreach (KeyValuePair<string, XElement> oldRow in oldRows)
                {
                    newRow = null;
                    // Every saved row whose tag is absent from the new rows is recorded by tag
                    // alone, since it has no place in the new layout.
                    if (!newRows.TryGetValue(oldRow.Key, out newRow))
                    {
                        deletedRows.Add(new XElement("row", new XAttribute("tag", oldRow.Key)));
                        deletedRowDict.Add(oldRow.Key);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// In case of row move after a row is inserted,
        /// the moved row has to be isolated from the insert tag and the moved element need to be updated
        /// </summary>
        /// <param name="insertedRows"></param>
        /// <param name="movedRows"></param>
        /// <param name="insertedRowAfterMove"></param>
        private void CheckForInsertAfterMoveRows(XElement insertedRows, XElement movedRows, XElement insertedRowAfterMove, HashSet<string> movedRowDict)
        {
            try
            {
                HashSet<string> insertedMoveRowDict = new HashSet<string>();
                HashSet<string> movedMoveRowDict = new HashSet<string>();

                IEnumerable<XElement> insertedRowList = insertedRows.Elements();
                IEnumerable<XElement> movedRowList = movedRows.Elements();
                List<XElement> removeInsertList = new List<XElement>();
                List<XElement> removeMovedList = new List<XElement>();
                // Same grouping as for columns. An inserted row whose ptag is a moved row, or an
                // insert already grouped, is copied into insertedaftermove. Moved rows whose ptag
                // is that insert or an already gathered move are copied under its moved child, in
                // document order.
                foreach (XElement insertRow in insertedRowList)
                {
                    XAttribute previousTag = insertRow.Attribute("ptag");
                    if (previousTag != null && !string.IsNullOrEmpty(previousTag.Value))
                    {
                        if (movedRowDict.Contains(previousTag.Value) || insertedMoveRowDict.Contains(previousTag.Value))
                        {
                            //copy the moved elemet and remove from the old list
                            XElement clonedInsertedRow = new XElement(insertRow);
                            XElement movedElement = new XElement("moved");
                            clonedInsertedRow.Add(movedElement);
                            insertedRowAfterMove.Add(clonedInsertedRow);
                            removeInsertList.Add(insertRow);
                            string searchTag = insertRow.Attribute("tag").Value;
                            insertedMoveRowDict.Add(searchTag);
                            foreach (XElement moveRow in movedRowList)
                            {
                                XAttribute pTag = moveRow.Attribute("ptag");
                                if (pTag != null && !string.IsNullOrEmpty(pTag.Value))
                                {
                                    if (searchTag.IsStringEqual(pTag.Value) || movedMoveRowDict.Contains(pTag.Value))
                                    {
                                        XElement clonedMovedRow = new XElement(moveRow);
                                        movedElement.Add(clonedMovedRow);
                                        movedMoveRowDict.Add(moveRow.Attribute("tag").Value);
                                        removeMovedList.Add(moveRow);
                                    }
                                }
                            }
                        }
                    }
                }
                // Removals wait until both loops finish, so that the lazy Elements() sequences are
                // not changed while they are being enumerated.
                foreach (XElement removeInsert in removeInsertList)
                {
                    removeInsert.Remove();
                }
                foreach (XElement removeMoved in removeMovedList)
                {
                    removeMoved.Remove();
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
