/*
 * Rebuilds a workpaper's saved "properties" XML so that its parameters match the current binder,
 * workpaper and trial balance before a report refresh. RefreshReportParams copies the type, name,
 * parameters and commonSettings into a new element. It rewrites the GUID and ID parameters and
 * then takes one path by workpaper type. A trial balance refreshes its view, grouping, fund and
 * user-column data. A report or a FinancialStatementsLite workpaper rebuilds its Funds parameter,
 * and the report path also turns its user-column selections into SelectedColumnInfo objects. Two
 * DAL connections live for the whole call and are disposed before the result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.UI;
using CheckState = System.Windows.Forms.CheckState;


namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        /// <summary>
        /// Returns a new "properties" element built from propertiesElement. The GUIDs may arrive
        /// with or without braces. viewID and groupListID overwrite the stored trial-balance view
        /// and grouping IDs, and defXML must be parseable XML. Edits go into copies, except that a
        /// missing HideSubTypeTotal setting is also added to the caller's commonSettings.
        /// </summary>
        public XElement RefreshReportParams(XElement propertiesElement, string lfrGuid, string binderGuid, string wpGuid, int viewID,
                                        int groupListID, string defXML)
        {
            // Declared outside the timing scope so the same reference can be returned after the
            // using block ends.
            XElement returnValue = null;

            // The timer object is created with wpGuid before the braces are trimmed further down,
            // and it is disposed when the block exits, whether normally or by exception.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(wpGuid, (Func<string>)null))
            {
            // Any exception is written through GaldalinTrace.WriteException and then rethrown with
            // throw;, so the caller still receives the original exception and stack trace.
            try
            {
                // Resolved later from the binder or workpaper GUIDs, and 0 stays in place when no
                // tbIntID parameter exists.
                int trialBalanceIntid = 0;
                int columnViewId = 0;
                int groupingListIntId = 0;
                string tbGlobalId = null;
                string rptDefName = null;
                string language = null;

                // Only the value 3 changes behaviour: it enables the referenced-mapping pass on
                // the report path.
                int summaryType = 0;

                // The result starts empty and receives only the type and name attributes, when
                // present, followed by the version info and the copied child elements.
                returnValue = new XElement("properties");
                if (propertiesElement.Attribute("type") != null)
                {
                    returnValue.Add(new XAttribute("type", propertiesElement.Attribute("type").Value));
                }
                if (propertiesElement.Attribute("name") != null)
                {
                    returnValue.Add(new XAttribute("name", propertiesElement.Attribute("name").Value));
                }

                // XElement.Parse throws on malformed defXML, and the exception goes to the outer
                // catch, where it is traced and rethrown.
                ExcelInteropHelper.SetVersionInfo(returnValue, XElement.Parse(defXML));

                // Enum.Parse throws when the type attribute is neither a WorkpaperTypeInFund name
                // nor a number, so every type value reaching this method must parse. The same
                // parse is repeated at each type check below.
                if (returnValue.Attribute("type") != null && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), returnValue.Attribute("type").Value) ==
                      WorkpaperTypeInFund.Trial_Balance && propertiesElement.Element("commonSettings") != null)
                {
                    // Adds HideSubTypeTotal with the value false only when commonSettings has no
                    // setting of that name. Every existing setting must carry a name attribute for
                    // this lookup to run.
                    if (
                     propertiesElement.Element("commonSettings").Elements("setting").
                       FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("HideSubTypeTotal")) ==
                     null)
                    {
                        var HideSubTypeTotalSettingElement = new XElement("setting");
                        HideSubTypeTotalSettingElement.Add(new XAttribute("name",
                                                                          "HideSubTypeTotal"));
                        HideSubTypeTotalSettingElement.Add(new XAttribute("value",
                                                                           false));
                        // This change is made to the caller's element before the copy below, so it
                        // appears both in propertiesElement and in the returned element.
                        propertiesElement.Element("commonSettings").Add(HideSubTypeTotalSettingElement);
                    }
                }

                // XContainer.Add clones an element that already has a parent, so returnValue
                // receives copies. Every later edit changes only the copies. If either child is
                // missing, Add(null) adds nothing.
                returnValue.Add(propertiesElement.Element("parameters"));
                returnValue.Add(propertiesElement.Element("commonSettings"));

                // From here on, the code works on the copied parameters and not on the caller's
                // XML.
                var parametersElement = returnValue.Element("parameters");
                // A deferred LINQ query, evaluated again at every use, so lookups made after a
                // Funds element is removed or added see the current children of parametersElement.
                var parameterElements = parametersElement.Elements("parameter");

                // Strips one layer of surrounding braces, so "{ABC}" becomes "ABC" and "ABC" stays
                // unchanged. The trimmed values are the ones written into the parameters below.
                lfrGuid = lfrGuid.TrimStart('{').TrimEnd('}');
                binderGuid = binderGuid.TrimStart('{').TrimEnd('}');
                wpGuid = wpGuid.TrimStart('{').TrimEnd('}');

                XElement xeParameter = null;

                // Each lookup reads the name attribute of every parameter element, so every
                // parameter must have one. The first match wins when names repeat.
                xeParameter = parameterElements.FirstOrDefault(pred =>
                    pred.Attribute("name").Value.IsStringEqual("rptdefnname"));
                if (xeParameter != null)
                {
                    // The definition name is only read here, and it is passed on to the fund and
                    // user-column refresh calls later.
                    rptDefName = xeParameter.Attribute("value").Value;
                }

                xeParameter = parameterElements.FirstOrDefault(pred =>
                    pred.Attribute("name").Value.IsStringEqual("bguid"));
                if (xeParameter != null)
                {
                    // The binder GUID is written into the bguid value and also kept in the
                    // language variable, which is passed to WMManager.GetTrialBalanceGuid and
                    // UserColumn.RefreshPeriodEndDate on the trial-balance path.
                    xeParameter.Attribute("value").Value = language = binderGuid;
                }

                xeParameter = parameterElements.FirstOrDefault(pred =>
                    pred.Attribute("name").Value.IsStringEqual("wpguid"));
                if (xeParameter != null)
                {
                    xeParameter.Attribute("value").Value = wpGuid;
                }

                xeParameter = parameterElements.FirstOrDefault(pred =>
                    pred.Attribute("name").Value.IsStringEqual("lfrguid"));
                if (xeParameter != null)
                {
                    xeParameter.Attribute("value").Value = lfrGuid;
                }

                xeParameter = parameterElements.FirstOrDefault(pred =>
                    pred.Attribute("name").Value.IsStringEqual("summarytype"));
                if (xeParameter != null)
                {
                    // Parsed through GetIntSafely with 0 as the fallback argument, and the result
                    // is used by the summaryType == 3 check on the report path.
                    summaryType = CommonFunctions.GetIntSafely(xeParameter.Attribute("value").Value, 0);
                }

                // Both DAL objects are connected here and disposed just before the method returns.
                // They are shared by every branch below.
                var adminDAL = new LocalAdminDAL();
                adminDAL.Connect();
                var reportsDAL = new ReportsDAL();
                reportsDAL.Connect();

                // Both flags default to false and change only when the matching commonSettings
                // entry exists with a value attribute.
                var hideEmptyFunds = false;
                var hideSubTypeTypeTotalWithNoFunds = false;

                // Trial-balance branch: it re-resolves the TB ID, overwrites the view and grouping
                // IDs, reads the hide flags and then delegates the fund, user-column and
                // period-end refresh.
                if (returnValue.Attribute("type") != null && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), returnValue.Attribute("type").Value) ==
                      WorkpaperTypeInFund.Trial_Balance)
                {
                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbIntID"));
                    if (xeParameter != null)
                    {
                        // The integer ID comes from the trial balance GUID that WMManager returns
                        // for the binder GUID (held in language) and the trimmed workpaper GUID.
                        // The ID is then written back as text.
                        trialBalanceIntid =
                            reportsDAL.GetTrialBalanceIntID(WMManager.GetTrialBalanceGuid(language, wpGuid));
                        xeParameter.Attribute("value").Value = trialBalanceIntid.ToString();
                    }

                    xeParameter = parameterElements.FirstOrDefault(pred =>
                        pred.Attribute("name").Value.IsStringEqual("columnviewid"));
                    if (xeParameter != null)
                    {
                        columnViewId = CommonFunctions.GetIntSafely(xeParameter.Attribute("value").Value, 0);
                        // The incoming viewID always wins. For example, a stored value of 4 and a
                        // viewID of 7 leave "7" in the parameter, and the value is only rewritten
                        // when the two differ.
                        if (viewID != columnViewId)
                            xeParameter.Attribute("value").Value = viewID.ToString();
                    }

                    xeParameter = parameterElements.FirstOrDefault(pred =>
                        pred.Attribute("name").Value.IsStringEqual("groupinglistintid"));
                    if (xeParameter != null)
                    {
                        groupingListIntId = CommonFunctions.GetIntSafely(xeParameter.Attribute("value").Value, 0);
                        // Same rule as for the column view: a stored grouping ID of 2 with a
                        // groupListID of 5 becomes "5".
                        if (groupListID != groupingListIntId)
                            xeParameter.Attribute("value").Value = groupListID.ToString();
                    }

                    // Working_Trial_Balance is the default when no tbTypeID parameter exists.
                    var trialBalanceTypeId = WorkpaperTypeInFund.Working_Trial_Balance;
                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbTypeID"));
                    if (xeParameter != null)
                    {
                        // When parsing fails, Enum.TryParse sets its out argument to the enum's
                        // zero value, so an unparsable tbTypeID does not keep the
                        // Working_Trial_Balance default.
                        Enum.TryParse(xeParameter.Attribute("value").Value, out trialBalanceTypeId);
                    }

                    // Settings without a name attribute are skipped here. Convert.ToBoolean
                    // accepts "true" or "false" in any letter case and throws FormatException for
                    // other text.
                    xeParameter = returnValue.Element("commonSettings").Elements("setting").
                        Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("HideEmptyFunds")).
                        FirstOrDefault();
                    if (xeParameter != null && xeParameter.Attribute("value") != null)
                    {
                        hideEmptyFunds = Convert.ToBoolean(xeParameter.Attribute("value").Value);
                    }
                    xeParameter = returnValue.Element("commonSettings").Elements("setting").
                       Where(pre => pre.Attribute("name") != null && pre.Attribute("name").Value.IsStringEqual("HideSubTypeTypeTotalWithNoFunds")).
                       FirstOrDefault();

                    if (xeParameter != null && xeParameter.Attribute("value") != null)
                    {
                        hideSubTypeTypeTotalWithNoFunds = Convert.ToBoolean(xeParameter.Attribute("value").Value);
                    }

                    // Receives the two hide flags, the report definition name and the resolved TB
                    // ID, and works on the copied XML in returnValue.
                    RefreshFundAndUserColumn(returnValue, reportsDAL, parametersElement, parameterElements, trialBalanceIntid, rptDefName, hideEmptyFunds, hideSubTypeTypeTotalWithNoFunds);

                    // Looked up after the refresh call because the deferred parameterElements
                    // query returns the parameters as they stand at that moment.
                    var newUserColumnElement =
                        parameterElements.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

                    // The period end dates are refreshed with the TB type ID from tbTypeID, or its
                    // fallback, and with the binder GUID held in language.
                    UserColumn.RefreshPeriodEndDate(trialBalanceIntid, trialBalanceTypeId, newUserColumnElement, language);

                    // Runs last on this path, after the fund and user-column data in returnValue
                    // are refreshed.
                    RefreshPropertySettings(returnValue);
                }
                else if (returnValue.Attribute("type") != null && CommonFunctions.IsReport(returnValue.Attribute("type").Value))
                {
                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbglobalguid"));
                    if (xeParameter != null)
                    {
                        // tbGlobalId stays null when no tbglobalguid parameter is present, and it
                        // is passed on to WMManager as is.
                        tbGlobalId = xeParameter.Attribute("value").Value;
                    }

                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbIntID"));
                    if (xeParameter != null)
                    {
                        trialBalanceIntid =
                            reportsDAL.GetTrialBalanceIntID(WMManager.GetTBGuidBasedOnGlobalTBId(binderGuid, tbGlobalId));
                        xeParameter.Attribute("value").Value = trialBalanceIntid.ToString();
                    }

                    //removing duplicate Funds paramaters
                    var fundsElement = parameterElements.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();

                    // The Funds parameter is expected to carry FundLevel, FundIndex and
                    // SelectedTreeViewData attributes, because all three are read before any null
                    // check.
                    var selectedFundType = fundsElement.Attribute("FundLevel").Value;

                    var selectedFundIndex = fundsElement.Attribute("FundIndex").Value;

                    var selectedViewData = fundsElement.Attribute("SelectedTreeViewData").Value;

                    XElement CalcualtedFundElements = null;

                    // Collects the DataRows returned by the fund helpers.
                    List<DataRow> refrcalcualtedFunds = new List<DataRow>();

                    // The literal "All" (case-sensitive Equals) replaces the saved Funds element
                    // with a fresh one whose three fund attributes are all "All".
                    if (selectedViewData.Equals("All"))
                    {
                        if (fundsElement != null)
                        {
                            fundsElement.Remove();
                            CalcualtedFundElements = new XElement("parameter",
                                                                  new XAttribute("type", "list"),
                                                                  new XAttribute("name", "Funds"),
                                                                  new XAttribute("FundLevel", "All"),
                                                                  new XAttribute("FundIndex", "All"),
                                                                  new XAttribute("SelectedTreeViewData", "All"));
                            // The new element is passed to GetFundForRefreshAll before it is
                            // attached, and it is then appended at the end of parameters, so Funds
                            // changes position in the output.
                            refrcalcualtedFunds.AddRange(GetFundForRefreshAll(trialBalanceIntid, reportsDAL, CalcualtedFundElements));
                        }
                        parametersElement.Add(CalcualtedFundElements);

                    }
                    else
                    {
                        if (fundsElement != null)
                        {
                            // The selection is a comma-separated list, so "a,b" becomes {"a","b"}.
                            // An empty value gives null, which is what the string helpers below
                            // receive.
                            var selectedFundArray = string.IsNullOrEmpty(selectedViewData) ? null : selectedViewData.Split(',');

                            // The three helpers each reduce the selected tree items to a string
                            // for one fund grouping level, and those strings decide which
                            // GetFundForRefresh overload is called below.
                            var subFundGroupValue = GetFundTypeParamInString(selectedFundArray);
                            var subfundTypeGroupValue = GetSubFundParamInString(selectedFundArray);
                            var fundGroupValue = GetFundParamInString(selectedFundArray);

                            string strFundIndex = null;
                            // Any failure while computing the index is swallowed. A null index
                            // makes the new Funds element keep the FundIndex that was saved
                            // earlier.
                            try
                            {
                                var paramFundDetails = GetFundTypeParamInStringForIndex(selectedFundArray);
                                strFundIndex = GetFundIndex(reportsDAL, trialBalanceIntid, selectedFundArray, paramFundDetails, subfundTypeGroupValue, fundGroupValue);
                            }
                            catch (Exception)
                            {
                                strFundIndex = null;
                            }
                            // The rebuilt element keeps the saved FundLevel and
                            // SelectedTreeViewData. Only FundIndex may change.
                            CalcualtedFundElements = new XElement("parameter",
                                                                  new XAttribute("type", "list"),
                                                                  new XAttribute("name", "Funds"),
                                                                  new XAttribute("FundLevel", selectedFundType),
                                                                  new XAttribute("FundIndex", strFundIndex == null ? selectedFundIndex : strFundIndex),
                                                                  new XAttribute("SelectedTreeViewData", selectedViewData));
                            // When either the fund-type string or the sub-fund string is
                            // non-empty, the overload that takes all three strings is used.
                            // Otherwise only the fund string is passed. In both cases the old
                            // element is removed and the new one appended.
                            if (!string.IsNullOrEmpty(subFundGroupValue) || !string.IsNullOrEmpty(subfundTypeGroupValue))
                            {
                                fundsElement.Remove();
                                refrcalcualtedFunds.AddRange(GetFundForRefresh(trialBalanceIntid, reportsDAL, CalcualtedFundElements, subFundGroupValue, subfundTypeGroupValue, fundGroupValue));

                                parametersElement.Add(CalcualtedFundElements);

                            }
                            else
                            {
                                fundsElement.Remove();
                                refrcalcualtedFunds.AddRange(GetFundForRefresh(trialBalanceIntid, reportsDAL, CalcualtedFundElements, fundGroupValue));
                                parametersElement.Add(CalcualtedFundElements);
                            }

                        }
                    }

                    // The usercolumns parameter must exist on this path, because its selection
                    // children are read without a null check.
                    var usercolumnsElement = parameterElements.Where(p => p.Attribute("name").Value.IsStringEqual("usercolumns")).FirstOrDefault();

                    var viewIDelement =
                        parameterElements.FirstOrDefault(pred =>
                            pred.Attribute("name").Value.IsStringEqual("FundLayout"));
                    int layoutId = 0;
                    if (viewIDelement != null)
                    {
                        // The FundLayout parameter selects the parsing rules below. Only the value
                        // 1 takes the plain-binding loop, and an absent or unparsable value gives
                        // 0, which takes the dash-splitting loop.
                        layoutId = CommonFunctions.GetIntSafely(viewIDelement.Attribute("value").Value, 0);
                    }

                    // Each selection must carry HeaderText and balancetypeintid attributes once
                    // its binding passes the filters below, because both are read unconditionally.
                    var usercolumnsSelectionElements = usercolumnsElement.Elements("selection");
                    List<SelectedColumnInfo> allTypeMappingColumns = new List<SelectedColumnInfo>();
                    List<SelectedColumnInfo> allReferenceTypeMappingColumns = new List<SelectedColumnInfo>();
                    SelectedColumnInfo balanceTypePeriodMappingInfo = null;
                    DataTable balanceTypePeriodMappingTable = null;

                    // The first pass collects distinct balance type IDs so that the mapping table
                    // can be loaded in a single database call.
                    if (usercolumnsSelectionElements.Count() > 0)
                    {
                        // The dictionary serves only as a seen-set, while the list keeps
                        // first-seen order. For example, IDs 15, 15 and 20 become the list [15,
                        // 20].
                        Dictionary<int, int> aDictionary = new Dictionary<int, int>();
                        List<int> balanceTypeIntIds = new List<int>();
                        foreach (XElement selectionElement in usercolumnsSelectionElements)
                        {
                            int aManType = 0;
                            // Bindings containing "#" or "@" and variance selections (those with a
                            // varianceThreshold) contribute no ID.
                            if (selectionElement.Attribute("binding") != null &&
                                !selectionElement.Attribute("binding").Value.Contains("#") &&
                                !selectionElement.Attribute("binding").Value.Contains("@")
                                && selectionElement.Attribute("varianceThreshold") == null)
                            {
                                // A binding without a dash that parses, such as "15", gives 15.
                                // Otherwise the balancetypeintid attribute is parsed, so "15 - 2"
                                // falls back to that attribute.
                                if ((!selectionElement.Attribute("binding").Value.Contains("-")
                                     && Int32.TryParse(selectionElement.Attribute("binding").Value, out aManType))
                                    || Int32.TryParse(selectionElement.Attribute("balancetypeintid").Value, out aManType))
                                {
                                    if (!aDictionary.ContainsKey(aManType))
                                    {
                                        balanceTypeIntIds.Add(aManType);
                                        aDictionary.Add(aManType, aManType);
                                    }
                                }
                            }
                        }

                        // The table stays null when no ID was collected, and it is loaded only for
                        // the resolved TB.
                        if (balanceTypeIntIds != null && balanceTypeIntIds.Count() > 0)
                            balanceTypePeriodMappingTable = reportsDAL.GetBalanceTypesByIds(trialBalanceIntid, balanceTypeIntIds);
                    }

                    // Layout 1 expects plain numeric bindings. The other layout takes the part
                    // before the first dash, as in the loop below.
                    if (layoutId == 1)
                    {
                        foreach (XElement selectionElement in usercolumnsSelectionElements)
                        {
                            if (selectionElement.Attribute("binding") != null &&
                                !selectionElement.Attribute("binding").Value.Contains("#") &&
                                !selectionElement.Attribute("binding").Value.Contains("@"))
                            {
                                // -1 marks a selection that has no viewid and whose
                                // balancetypeintid is neither "101" nor "102". Such selections are
                                // skipped by the check further down.
                                var BindingValue = (short)-1;
                                var BalanceTypeIntID = 0;

                                if (selectionElement.Attribute("viewid") != null)
                                {
                                    // With a viewid present, the binding itself is the mapping ID.
                                    // For 101 columns the ID comes from the tag attribute instead,
                                    // and for 102 columns from the binding.
                                    BindingValue = Convert.ToInt16(selectionElement.Attribute("binding").Value);
                                }
                                else if (selectionElement.Attribute("balancetypeintid").Value == "101")
                                {
                                    BindingValue = Convert.ToInt16(selectionElement.Attribute("tag").Value);
                                }
                                else if (selectionElement.Attribute("balancetypeintid").Value == "102")
                                {
                                    BindingValue = Convert.ToInt16(selectionElement.Attribute("binding").Value);

                                }

                                // The balance type ID used for the abbreviation lookup is set only
                                // for non-variance selections, and it stays 0 for variance
                                // selections.
                                if (selectionElement.Attribute("varianceThreshold") == null)
                                {
                                    if (!selectionElement.Attribute("binding").Value.Contains("-"))
                                    {

                                        if (!Int32.TryParse(selectionElement.Attribute("binding").Value, out BalanceTypeIntID))
                                        {
                                            Int32.TryParse(selectionElement.Attribute("balancetypeintid").Value, out BalanceTypeIntID);
                                        }
                                    }
                                    else
                                    {
                                        Int32.TryParse(selectionElement.Attribute("balancetypeintid").Value, out BalanceTypeIntID);
                                    }
                                }

                                // A selection is skipped when a column already in
                                // allTypeMappingColumns has the same mapping ID. Reference (102)
                                // columns go to the other list and are not part of this duplicate
                                // check.
                                if (BindingValue != -1 && allTypeMappingColumns.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == BindingValue) == null)
                                {
                                    SelectedColumnInfo columnInfo = new SelectedColumnInfo();

                                    // The header text is the default label, and it is replaced by
                                    // the table abbreviation when a matching row is found.
                                    columnInfo.Abbrev = selectionElement.Attribute("HeaderText").Value.ToString();
                                    columnInfo.Name = selectionElement.Attribute("HeaderText").Value.ToString();
                                    columnInfo.BalanceTypePeriodMappingIntID = BindingValue;
                                    columnInfo.BalanceTypeIntID = Convert.ToInt16(selectionElement.Attribute("balancetypeintid").Value);

                                    balanceTypePeriodMappingInfo = columnInfo;

                                    if (selectionElement.Attribute("PeriodPriorNo") != null)
                                    {
                                        balanceTypePeriodMappingInfo.PriorPeriodNo = Convert.ToInt16(selectionElement.Attribute("PeriodPriorNo").Value);
                                    }
                                    // The row whose BalanceTypePeriodMappingIntID equals the
                                    // balance type ID parsed above supplies the abbreviation for
                                    // both Abbrev and Name.
                                    var balanceTypePeriodMappingRow =
                                            balanceTypePeriodMappingTable.AsEnumerable().Where(param => Convert.ToInt16(param["BalanceTypePeriodMappingIntID"]) == BalanceTypeIntID).FirstOrDefault();
                                    if (balanceTypePeriodMappingRow != null)
                                    {
                                        balanceTypePeriodMappingInfo.Abbrev = balanceTypePeriodMappingRow["Abbreviation"].ToString();
                                        balanceTypePeriodMappingInfo.Name = balanceTypePeriodMappingRow["Abbreviation"].ToString();
                                    }


                                    // Reference columns (type 102) must carry formula and refmapid
                                    // attributes.
                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID == 102)
                                    {
                                        balanceTypePeriodMappingInfo.Formula = selectionElement.Attribute("formula").Value.ToString();
                                        balanceTypePeriodMappingInfo.ReferencedMappingIntID = Convert.ToInt16(selectionElement.Attribute("refmapid").Value);
                                    }

                                    // Variance columns (type 101) must carry varianceThreshold.
                                    // Their two source columns are read from the parenthesised
                                    // part of the binding.
                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID == 101)
                                    {
                                        balanceTypePeriodMappingInfo.IsVariance = true;
                                        var varianceColumnValue = selectionElement.Attribute("varianceThreshold").Value;

                                        var bindingVariableNames = selectionElement.Attribute("binding").Value;

                                        bindingVariableNames.Replace("function.", string.Empty);
                                        // For the binding "Var({3}<>{5})", "(" is at index 3, so
                                        // the start is 4. ")" is at index 12, so varColumnsLength
                                        // is 11, which is the index of the last character inside
                                        // the parentheses.
                                        var varColumnsStart = bindingVariableNames.IndexOf("(") + 1;
                                        var varColumnsLength = bindingVariableNames.IndexOf(")") - 1;

                                        // The substring then runs from 4 for 11 - 4 + 1 = 8
                                        // characters, giving "{3}<>{5}". If
                                        // ConvertOldParameterString returns that text unchanged,
                                        // splitting on "<>" and trimming braces yields columns 3
                                        // and 5.
                                        if (varColumnsLength > varColumnsStart)
                                        {
                                            string[] varianceColumns = (Regex.Split(CommonFunctions.ConvertOldParameterString(bindingVariableNames.Substring(varColumnsStart, varColumnsLength - varColumnsStart + 1)),
                                                              "<>"));

                                            balanceTypePeriodMappingInfo.VarianceColumn1 = Convert.ToInt16(varianceColumns[0].Trim('{', '}'));
                                            balanceTypePeriodMappingInfo.VarianceColumn2 = Convert.ToInt16(varianceColumns[1].Trim('{', '}'));

                                            // A "%" in the column name marks a percentage
                                            // variance. Its threshold is rounded to two decimals,
                                            // so "7.456" becomes "7.46", while an empty threshold
                                            // stays empty. Other variances keep the raw threshold
                                            // in VarianceDT.
                                            if (balanceTypePeriodMappingInfo.Name.Contains('%'))
                                            {
                                                balanceTypePeriodMappingInfo.VariancePercent = true;

                                                var varThreshold = varianceColumnValue.Equals("") ? varianceColumnValue : Math.Round(Convert.ToDecimal(varianceColumnValue), 2).ToString();
                                                balanceTypePeriodMappingInfo.VariancePT = varThreshold;
                                            }
                                            else
                                            {
                                                balanceTypePeriodMappingInfo.VariancePercent = false;
                                                balanceTypePeriodMappingInfo.VarianceDT = selectionElement.Attribute("varianceThreshold").Value;
                                            }

                                            // Only bindings that start with "function.A", compared
                                            // case-insensitively through ToUpper, are flagged as
                                            // absolute variances.
                                            if (selectionElement.Attribute("binding").Value.ToUpper().StartsWith("FUNCTION.A"))
                                            {
                                                balanceTypePeriodMappingInfo.VarianceAbsolute = CheckState.Checked;
                                            }
                                            else
                                            {
                                                balanceTypePeriodMappingInfo.VarianceAbsolute = CheckState.Unchecked;
                                            }
                                        }
                                    }

                                    // Type 102 columns are kept apart from the main list, which is
                                    // the list passed to RefreshFundAndUserColumnForRefresh.
                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID != 102)
                                    {
                                        allTypeMappingColumns.Add(balanceTypePeriodMappingInfo);
                                    }
                                    else
                                    {
                                        allReferenceTypeMappingColumns.Add(balanceTypePeriodMappingInfo);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same steps as the layout-1 loop, except that each ID is taken from the
                        // text before the first dash. For example, the binding "12 - 0" gives 12.
                        foreach (XElement selectionElement in usercolumnsSelectionElements)
                        {
                            if (selectionElement.Attribute("binding") != null &&
                                !selectionElement.Attribute("binding").Value.Contains("#") &&
                                !selectionElement.Attribute("binding").Value.Contains("@"))
                            {
                                var BindingValue = (short)-1;
                                var BalanceTypeIntID = 0;
                                if (selectionElement.Attribute("viewid") != null)
                                {
                                    // The same viewid, tag or binding sources as in the layout-1
                                    // loop, each cut at its first dash.
                                    BindingValue =
                                        Convert.ToInt16(selectionElement.Attribute("binding").Value.Split('-')[0].Trim());
                                }
                                else if (selectionElement.Attribute("balancetypeintid").Value == "101")
                                {
                                    BindingValue =
                                        Convert.ToInt16(selectionElement.Attribute("tag").Value.Split('-')[0].Trim());
                                }
                                else if (selectionElement.Attribute("balancetypeintid").Value == "102")
                                {
                                    BindingValue =
                                        Convert.ToInt16(selectionElement.Attribute("binding").Value.Split('-')[0].Trim());
                                }

                                // For non-variance selections, a dashed binding always falls back
                                // to balancetypeintid for the lookup ID.
                                if (selectionElement.Attribute("varianceThreshold") == null)
                                {
                                    if (!selectionElement.Attribute("binding").Value.Contains("-"))
                                    {

                                        if (!Int32.TryParse(selectionElement.Attribute("binding").Value, out BalanceTypeIntID))
                                        {
                                            Int32.TryParse(selectionElement.Attribute("balancetypeintid").Value, out BalanceTypeIntID);
                                        }
                                    }
                                    else
                                    {
                                        Int32.TryParse(selectionElement.Attribute("balancetypeintid").Value, out BalanceTypeIntID);
                                    }
                                }

                                // Same duplicate rule as in the layout-1 loop: only
                                // allTypeMappingColumns is searched.
                                if (BindingValue != -1 && allTypeMappingColumns.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == BindingValue) == null)
                                {
                                    SelectedColumnInfo columnInfo = new SelectedColumnInfo();

                                    columnInfo.Abbrev = selectionElement.Attribute("HeaderText").Value.ToString();
                                    columnInfo.Name = selectionElement.Attribute("HeaderText").Value.ToString();
                                    columnInfo.BalanceTypePeriodMappingIntID = BindingValue;
                                    columnInfo.BalanceTypeIntID = Convert.ToInt16(selectionElement.Attribute("balancetypeintid").Value);

                                    balanceTypePeriodMappingInfo = columnInfo;

                                    if (selectionElement.Attribute("PeriodPriorNo") != null)
                                    {
                                        balanceTypePeriodMappingInfo.PriorPeriodNo = Convert.ToInt16(selectionElement.Attribute("PeriodPriorNo").Value);
                                    }
                                    var balanceTypePeriodMappingRow =
                                            balanceTypePeriodMappingTable.AsEnumerable().Where(param => Convert.ToInt16(param["BalanceTypePeriodMappingIntID"]) == BalanceTypeIntID).FirstOrDefault();
                                    if (balanceTypePeriodMappingRow != null)
                                    {
                                        balanceTypePeriodMappingInfo.Abbrev = balanceTypePeriodMappingRow["Abbreviation"].ToString();
                                        balanceTypePeriodMappingInfo.Name = balanceTypePeriodMappingRow["Abbreviation"].ToString();
                                    }


                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID == 102)
                                    {
                                        balanceTypePeriodMappingInfo.Formula = selectionElement.Attribute("formula").Value.ToString();
                                        balanceTypePeriodMappingInfo.ReferencedMappingIntID = Convert.ToInt16(selectionElement.Attribute("refmapid").Value);
                                    }

                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID == 101)
                                    {
                                        balanceTypePeriodMappingInfo.IsVariance = true;
                                        var varianceColumnValue = selectionElement.Attribute("varianceThreshold").Value;

                                        var bindingVariableNames = selectionElement.Attribute("binding").Value;

                                        bindingVariableNames.Replace("function.", string.Empty);
                                        // Same index arithmetic as in the layout-1 loop. For
                                        // example, "Var({3 - 1}<>{5 - 1})" gives the text between
                                        // the parentheses.
                                        var varColumnsStart = bindingVariableNames.IndexOf("(") + 1;
                                        var varColumnsLength = bindingVariableNames.IndexOf(")") - 1;

                                        if (varColumnsLength > varColumnsStart)
                                        {
                                            string[] varianceColumns = (Regex.Split(CommonFunctions.ConvertOldParameterString(bindingVariableNames.Substring(varColumnsStart, varColumnsLength - varColumnsStart + 1)),
                                                              "<>"));

                                            // Each side is trimmed of braces and cut at its first
                                            // dash, so "{3 - 1}" becomes column 3.
                                            balanceTypePeriodMappingInfo.VarianceColumn1 = Convert.ToInt16(varianceColumns[0].Trim('{', '}').Split('-')[0].Trim());
                                            balanceTypePeriodMappingInfo.VarianceColumn2 = Convert.ToInt16(varianceColumns[1].Trim('{', '}').Split('-')[0].Trim());

                                            if (balanceTypePeriodMappingInfo.Name.Contains('%'))
                                            {
                                                balanceTypePeriodMappingInfo.VariancePercent = true;

                                                var varThreshold = varianceColumnValue.Equals("") ? varianceColumnValue : Math.Round(Convert.ToDecimal(varianceColumnValue), 2).ToString();
                                                balanceTypePeriodMappingInfo.VariancePT = varThreshold;
                                            }
                                            else
                                            {
                                                balanceTypePeriodMappingInfo.VariancePercent = false;
                                                balanceTypePeriodMappingInfo.VarianceDT = selectionElement.Attribute("varianceThreshold").Value;
                                            }

                                            if (selectionElement.Attribute("binding").Value.ToUpper().StartsWith("FUNCTION.A"))
                                            {
                                                balanceTypePeriodMappingInfo.VarianceAbsolute = CheckState.Checked;
                                            }
                                            else
                                            {
                                                balanceTypePeriodMappingInfo.VarianceAbsolute = CheckState.Unchecked;
                                            }
                                        }
                                    }

                                    if (balanceTypePeriodMappingInfo.BalanceTypeIntID != 102)
                                    {
                                        allTypeMappingColumns.Add(balanceTypePeriodMappingInfo);
                                    }
                                    else
                                    {
                                        allReferenceTypeMappingColumns.Add(balanceTypePeriodMappingInfo);
                                    }
                                }
                            }
                        }
                    }

                    // For summary type 3, reference mappings stored for the TB are attached to the
                    // main columns they point at.
                    if (summaryType == 3)
                    {
                        // Only mapping rows of balance type 102 with a non-null
                        // ReferencedMappingIntID are taken, and BalanceTypeIntID is compared as
                        // text.
                        var allReferenceTypeMapping =
                            reportsDAL.GetBalanceTypePeriodMapping(trialBalanceIntid).AsEnumerable()
                                      .Where(pred =>
                                             !DBNull.Value.Equals(pred["ReferencedMappingIntID"]) &&
                                             pred["BalanceTypeIntID"].ToString() == "102");
                        if (allReferenceTypeMapping != null && allReferenceTypeMapping.Count() > 0)
                        {
                            foreach (DataRow allReferenceMapping in allReferenceTypeMapping)
                            {
                                if (allReferenceMapping["Formula"] != null)
                                {


                                    var wpRefcolumnInfo = new SelectedColumnInfo();

                                    wpRefcolumnInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(allReferenceMapping["BalanceTypePeriodMappingIntID"]);
                                    wpRefcolumnInfo.Abbrev = allReferenceMapping["Abbreviation"].ToString();
                                    wpRefcolumnInfo.Formula = allReferenceMapping["Formula"].ToString();
                                    wpRefcolumnInfo.ReferencedMappingIntID = Convert.ToInt16(allReferenceMapping["ReferencedMappingIntID"]);
                                    wpRefcolumnInfo.BalanceTypeIntID = Convert.ToInt16(allReferenceMapping["BalanceTypeIntID"]);
                                    wpRefcolumnInfo.Name = allReferenceMapping["Abbreviation"].ToString();

                                    // The descriptor is attached only when its referenced mapping
                                    // is among the main columns. Formula "2" sets the right
                                    // reference, "1" sets the left one, and other formulas attach
                                    // nothing.
                                    var refSelectedColumnInfo = allTypeMappingColumns.FirstOrDefault(param => param.BalanceTypePeriodMappingIntID == wpRefcolumnInfo.ReferencedMappingIntID);
                                    if (refSelectedColumnInfo != null)
                                    {
                                        if (wpRefcolumnInfo.Formula == "2")
                                            refSelectedColumnInfo.RightWpRefInfo = wpRefcolumnInfo;
                                        else if (wpRefcolumnInfo.Formula == "1")
                                            refSelectedColumnInfo.LeftWpRefInfo = wpRefcolumnInfo;
                                    }
                                }
                            }

                        }

                    }

                    // These are the user-column children whose binding contains " - 0". They are
                    // removed only when GetFundNoneDetails returns no rows for this TB.
                    var nonFundTypeOrgCellsEmptyElements = usercolumnsElement.Elements().Where(param => param.Attribute("binding") != null && param.Attribute("binding").Value.Contains(" - 0"));
                    var noneElement = reportsDAL.GetFundNoneDetails(trialBalanceIntid, true);
                    if (nonFundTypeOrgCellsEmptyElements != null && nonFundTypeOrgCellsEmptyElements.Count() > 0 && noneElement.Rows.Count <= 0)
                    {
                        // The Remove extension copies the matches before detaching them from
                        // usercolumns, so removing while the query is still open does not break
                        // the enumeration.
                        nonFundTypeOrgCellsEmptyElements.Remove();
                    }
                    // Receives the main column descriptors, with any left and right references
                    // attached, together with the rebuilt Funds parameter.
                    RefreshFundAndUserColumnForRefresh(returnValue, reportsDAL, parametersElement, parameterElements, allTypeMappingColumns, trialBalanceIntid, rptDefName);
                }

                // This check is separate from the chain above, so it runs whichever branch ran
                // before it. It repeats the TB resolution and the Funds rebuild of the report
                // path, without the user-column work.
                if (returnValue.Attribute("type") != null && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), returnValue.Attribute("type").Value) ==
                      WorkpaperTypeInFund.FinancialStatementsLite)
                {
                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbglobalguid"));
                    if (xeParameter != null)
                    {
                        tbGlobalId = xeParameter.Attribute("value").Value;
                    }

                    xeParameter = parameterElements.FirstOrDefault(p =>
                        p.Attribute("name").Value.IsStringEqual("tbIntID"));
                    if (xeParameter != null)
                    {
                        // As on the report path, the TB ID comes from the binder GUID and the
                        // global TB GUID.
                        trialBalanceIntid =
                            reportsDAL.GetTrialBalanceIntID(WMManager.GetTBGuidBasedOnGlobalTBId(binderGuid, tbGlobalId));
                        xeParameter.Attribute("value").Value = trialBalanceIntid.ToString();
                    }

                    //removing duplicate Funds paramaters
                    var fundsElement = parameterElements.Where(p => p.Attribute("name").Value.IsStringEqual("Funds")).FirstOrDefault();
                    // The same three Funds attributes are required here before any null check.
                    var selectedFundType = fundsElement.Attribute("FundLevel").Value;

                    var selectedFundIndex = fundsElement.Attribute("FundIndex").Value;

                    var selectedViewData = fundsElement.Attribute("SelectedTreeViewData").Value;


                    XElement CalcualtedFundElements = null;


                    // "All" gives a fresh Funds element with every fund attribute set to "All",
                    // appended after the old one is removed.
                    if (selectedViewData.Equals("All"))
                    {
                        List<DataRow> refrcalcualtedFunds = new List<DataRow>();
                        if (fundsElement != null)
                        {
                            fundsElement.Remove();
                            CalcualtedFundElements = new XElement("parameter",
                                                                  new XAttribute("type", "list"),
                                                                  new XAttribute("name", "Funds"),
                                                                  new XAttribute("FundLevel", "All"),
                                                                  new XAttribute("FundIndex", "All"),
                                                                  new XAttribute("SelectedTreeViewData", "All"));
                            refrcalcualtedFunds.AddRange(GetFundForRefreshAll(trialBalanceIntid, reportsDAL, CalcualtedFundElements));
                        }
                        parametersElement.Add(CalcualtedFundElements);
                    }
                    else
                    {
                        List<DataRow> refrcalcualtedFunds = new List<DataRow>();
                        if (fundsElement != null)
                        {
                            // An empty selection becomes null before the helper calls, exactly as
                            // on the report path.
                            var selectedFundArray = string.IsNullOrEmpty(selectedViewData) ? null : selectedViewData.Split(',');

                            var subFundGroupValue = GetFundTypeParamInString(selectedFundArray);
                            var subfundTypeGroupValue = GetSubFundParamInString(selectedFundArray);
                            var fundGroupValue = GetFundParamInString(selectedFundArray);


                            string strFundIndex = null;
                            // A failure of GetFundIndex leaves strFundIndex null, and the saved
                            // FundIndex is kept.
                            try
                            {
                                var paramFundDetails = GetFundTypeParamInStringForIndex(selectedFundArray);
                                strFundIndex = GetFundIndex(reportsDAL, trialBalanceIntid, selectedFundArray, paramFundDetails, subfundTypeGroupValue, fundGroupValue);
                            }
                            catch (Exception)
                            {
                                strFundIndex = null;
                            }
                            CalcualtedFundElements = new XElement("parameter",
                                                                  new XAttribute("type", "list"),
                                                                  new XAttribute("name", "Funds"),
                                                                  new XAttribute("FundLevel", selectedFundType),
                                                                  new XAttribute("FundIndex", strFundIndex == null ? selectedFundIndex : strFundIndex),
                                                                  new XAttribute("SelectedTreeViewData", selectedViewData));
                            // The overload is chosen by the same rule as on the report path: all
                            // three strings when the fund-type or sub-fund string is non-empty,
                            // otherwise only the fund string.
                            if (!string.IsNullOrEmpty(subFundGroupValue) || !string.IsNullOrEmpty(subfundTypeGroupValue))
                            {
                                fundsElement.Remove();
                                refrcalcualtedFunds.AddRange(GetFundForRefresh(trialBalanceIntid, reportsDAL, CalcualtedFundElements, subFundGroupValue, subfundTypeGroupValue, fundGroupValue));
                                parametersElement.Add(CalcualtedFundElements);
                            }
                            else
                            {
                                fundsElement.Remove();
                                refrcalcualtedFunds.AddRange(GetFundForRefresh(trialBalanceIntid, reportsDAL, CalcualtedFundElements, fundGroupValue));
                                parametersElement.Add(CalcualtedFundElements);
                            }


                        }
                    }
                }


                // Both connections opened before the type branches are released here, after the
                // last database call.
                adminDAL.Dispose();
                reportsDAL.Dispose();
            }
            catch (System.Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            }
            // The returned element holds copies of parameters and commonSettings, with every
            // rewrite described above applied.
            return returnValue;
        }

    }

}
