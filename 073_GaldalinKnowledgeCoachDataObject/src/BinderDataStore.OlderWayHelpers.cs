/*
 * Older helpers of BinderDataStore for diagnostics, rule keyword substitution and binding lists.
 * UnNecessoryWorkPaperDiagnostics attaches a diagnostic to one row cell for every workpaper of a
 * binding type that has no entry in a named collection. ReplaceRuleKeywordInOlderWay resolves a
 * rule parameter either by substituting a row-based token through ReplaceKeyWordInRuleTemplate or
 * by reading the cell it names. GetBindingInfoListInOlderWay turns the customized containers of a
 * workpaper's binding type into UI binding entries. Most of these helpers trace and swallow
 * failures; only the binding-list builder rethrows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore
    {
        #region Start: Updating Unnecessary or special Workpaper Data Bindings' Diagnostic
        /// <summary>
        /// This method compares each workpaper and check if it exists in the collection of special wp checked.
        /// </summary>
        [Obsolete]
        public void UnNecessoryWorkPaperDiagnostics(string titleID, string rowKey, string cellKey, IObjectProperty property,
                                                    int bindingTypeToCheck, string contentKeytoSearch, string associationName, string ruleID, string diagIDPrefix, bool deleteExisting)
        {
            // Workpapers are selected by binding type and by title ID, with the title compared
            // trimmed and lower-cased on both sides.
            try
            {
                //Find list of wp that belongs to the binding type to check
                List<WorkpaperDataStore> listOfWorkpapers = WorkpaperDataStores.FindAll(
                                                pred => pred.DataBindingInfo.DataBindingTypeID == bindingTypeToCheck &&
                                                        pred.TitleID.Trim().ToLower() == titleID.Trim().ToLower());

                //Lets find the property where diagnostics need to be created.
                IObjectProperty diagnosticsAssociatedProperty = null;
                // The target row is searched among the siblings of the row that owns property,
                // that is, within the same object list.
                ObjectList allRows = property.ParentPropertyList.ParentRow.ParentObjectList;
                // The major container list of the property's container, used below to locate the
                // collection that lists the workpapers already accounted for.
                string majorContainerList = property.MainObjectCollection.Container.MajorContainerList;

                // Each row key is trimmed and upper-cased, but rowKey is compared as given. It
                // must therefore be passed trimmed and upper-case to match: a row keyed "r1 "
                // matches only rowKey "R1".
                IObject rowData = allRows.FirstOrDefault(pred => pred.Key.Trim().ToUpper() == rowKey);
                var wpNotUsedInAssociation = String.Empty;
                if (rowData != null)
                {
                    diagnosticsAssociatedProperty = rowData.PropertyList.SearchBasedOnKey(cellKey);
                    if (diagnosticsAssociatedProperty != null)
                    {
                        // A diagnostic object is built here to learn its type; each workpaper
                        // found then gets a fresh diagnostic object of its own.
                        DiagnosticData diagData = CreateDiagnosticsData(titleID, property, ruleID);
                        // When the rule yields no diagnostic, nothing is removed or added.
                        if (diagData != null)
                        {
                            //Delete the existing diagnostic first [when the row is validated]
                            if (deleteExisting)
                            {
                                // Clears diagnostics of this type from the cell before new ones
                                // are added. With deleteExisting false, the new diagnostics are
                                // added beside the old ones.
                                diagnosticsAssociatedProperty.DiagnosticList.RemoveByType(diagData.Type);
                            }

                            if (listOfWorkpapers != null && listOfWorkpapers.Count > 0)
                            {
                                // The special collection is fetched again for each workpaper, and
                                // a workpaper counts as unused when its binding key is not found
                                // there. Example: three matching workpapers with one of them
                                // listed yields two diagnostics.
                                foreach (WorkpaperDataStore wp in listOfWorkpapers)
                                {
                                    //Check if value exists in collection of special workpapers
                                    if (GetCollection(titleID, majorContainerList, contentKeytoSearch).ObjectList.SearchBasedOnKey(
                                                wp.DataBindingInfo.DataBindingKey) == null)
                                    {
                                        // The stored workpaper name is preferred; when it is
                                        // empty, the name is looked up by the workpaper's instance
                                        // ID.
                                        wpNotUsedInAssociation = string.IsNullOrEmpty(wp.WorkpaperName)
                                                              ? GetWorkpaperNameBasedOnWorkpaperInstanceId(wp.InstanceID.ToString())
                                                              : wp.WorkpaperName;

                                        // A fresh diagnostic is created for each workpaper so its
                                        // description placeholders are filled from the template.
                                        diagData = CreateDiagnosticsData(titleID, property, ruleID);
                                        // Placeholders in the template description are filled in
                                        // order, first with the association name and then with the
                                        // workpaper name.
                                        diagData.Description = CommonFunctions.ReplaceFormattedString1(diagData.Description,
                                                                                                        new[]
                                                                {
                                                                    associationName,
                                                                    wpNotUsedInAssociation
                                                                });

                                        // A separate diagnostic object and the same ID prefix are
                                        // passed for every workpaper that has no entry in the
                                        // special collection.
                                        AddDiagnosticData(diagnosticsAssociatedProperty, diagData, diagIDPrefix);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop, and diagnostics already added stay on the cell.
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
        #region Start: Helper methods for updating keywords in rule

        /// <summary>
        /// Resolves one rule parameter against row. A leading '#' marks a token expression: every
        /// '#' is stripped, one token kind is substituted, and the result is returned even if no
        /// token matched. Otherwise substitution is tried first, and because it works through ref,
        /// a match returns the substituted string. With no match, the text is taken as a cell key
        /// and that cell's value is returned. Example: "#{ROWDATAKEY}" on row "R1" gives "R1".
        /// </summary>
        [Obsolete]
        public static string ReplaceRuleKeywordInOlderWay(string paramString, IObject row)
        {
            try
            {
                IObjectProperty par = null;
                if (paramString.StartsWith("#"))
                {
                    // key={containerkey},rowkey={rowkey},cellkey={cellkey}
                    paramString = paramString.Replace("#", string.Empty);
                    ReplaceKeyWordInRuleTemplate(ref paramString, row);
                }
                else if (!ReplaceKeyWordInRuleTemplate(ref paramString, row) && !String.IsNullOrEmpty(paramString))
                {
                    // The cell value has its reference keywords processed for the TitleID of the
                    // row's container, which is cast to IWorkpaperInfo.
                    par = row.SearchCellsBasedOnKey(paramString);
                    if (par != null)
                    {
                        //Replace any reference tokens in the value
                        paramString = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(par.Value,
                                                                                                              ((IWorkpaperInfo)
                                                                                                               row.
                                                                                                                  MainObjectCollection
                                                                                                                  .
                                                                                                                  Container).
                                                                                                                 TitleID);
                    }
                    else
                    {
                        // An unknown cell key is traced, shown in a message box only when
                        // ShowDebugMessages is set, and resolves to an empty string.
                        GaldalinTrace.WriteLine("**** Error : property name " + paramString +
                                           " not found in object model. Please check the object model or rules template associated to it.");
                        if (CommonFunctions.ShowDebugMessages)
                        {
                            System.Windows.Forms.MessageBox.Show("DIAGNOSTICS : **** Error : property name " +
                                                                 paramString +
                                                                 " not found in object model." + Environment.NewLine +
                                                                 "Collection : " +
                                                                 row.MainObjectCollection.Key + Environment.NewLine +
                                                                 "Please check the object model or rules template associated to it.");
                        }
                        paramString = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, for example a null paramString, the string is returned as it
                // stood at that point.
                GaldalinTrace.WriteException(ex);
            }
            return paramString;
        }

        /// <summary>
        /// Substitutes only the first token kind found, checked in the fixed order below, and
        /// replaces all occurrences of that token. It reports whether one was found. Example:
        /// "{ROWDATAKEY}_{CONTAINERKEY}" on row "R1" becomes "R1_{CONTAINERKEY}" and returns true.
        /// </summary>
        [Obsolete]
        public static bool ReplaceKeyWordInRuleTemplate(ref string strTemplate, IObject row)
        {
            try
            {
                if (strTemplate.Contains("{ROWDATAKEY}"))
                {
                    strTemplate = strTemplate.Replace("{ROWDATAKEY}", row.Key);
                    return true;
                }
                // CONTAINERKEY and CONTAINERID both resolve to the container's Key.
                if (strTemplate.Contains("{CONTAINERKEY}"))
                {
                    strTemplate = strTemplate.Replace("{CONTAINERKEY}", row.MainObjectCollection.Container.Key);
                    return true;
                }
                if (strTemplate.Contains("{CONTAINERID}"))
                {
                    strTemplate = strTemplate.Replace("{CONTAINERID}", row.MainObjectCollection.Container.Key);
                    return true;
                }
                // Matched as a bare word without braces, so characters around it, such as braces,
                // stay in the result.
                if (strTemplate.Contains("HIDECONDITION"))
                {
                    strTemplate = strTemplate.Replace("HIDECONDITION", row.HideCondition);
                    return true;
                }
                // The container is cast to IWorkpaperInfo. If it is not one, the cast throws, and
                // the exception is traced and false returned with the template unchanged.
                if (strTemplate.Contains("{MAJORCONTAINERKEY}"))
                {
                    strTemplate = strTemplate.Replace("{MAJORCONTAINERKEY}", ((IWorkpaperInfo)row.MainObjectCollection.Container).DataBindingInfo.MajorContainerList);
                    return true;
                }
                if (strTemplate.Contains("WORKPAPERMAJORCONTAINERKEY"))
                {
                    strTemplate = strTemplate.Replace("WORKPAPERMAJORCONTAINERKEY", ((IWorkpaperInfo)row.MainObjectCollection.Container).DataBindingInfo.MajorContainerList);
                    return true;
                }
                if (strTemplate.Contains("{PARENTROWKEY}"))
                {
                    // Empty when the row's object list has no parent row.
                    strTemplate = strTemplate.Replace("{PARENTROWKEY}",
                                                      row.ParentObjectList.ParentRow != null
                                                          ? row.ParentObjectList.ParentRow.Key
                                                          : string.Empty);
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // False when no token is present or after an exception.
            return false;
        }

        #endregion

        #region Start: Private methods used for getting binding Information list

        /// <summary>
        /// Builds UI binding entries for a workpaper reference tag. The workpaper definition
        /// supplies the binding type. The containers of that type in the major container list are
        /// filtered to customized ones of the same title, and each becomes an entry named from the
        /// source collection. Returns an empty list when the definition or the container list is
        /// missing.
        /// </summary>
        [Obsolete]
        public WorkpaperDataBindingInfoList GetBindingInfoListInOlderWay(string majorContainerList, string titleID,
                                                                         string wpRefTag)
        {
            var bindingList = new WorkpaperDataBindingInfoList();
            try
            {
                BaseWorkpaperDefinition workpaper =
                    ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID);
                if (workpaper != null)
                {
                    DataBindingInfoForUI dataBindingInfoAdvanced = null;
                    ContainerList bindingList2List = null;

                    int dataBindingTypeID = workpaper.DataBindingInfo.DataBindingTypeID;

                    bindingList2List = GetContainerList(majorContainerList, titleID, dataBindingTypeID);
                    if (bindingList2List != null)
                    {
                        // Only containers that are customized, of the definition's binding type
                        // and of titleID pass the condition below.
                        foreach (Container bindingList2 in bindingList2List)
                        {
                            //Only customized onces and on title level
                            if (bindingList2.IsCustomized &&

                                bindingList2.DataBindingInfo.DataBindingTypeID == dataBindingTypeID &&
                                bindingList2.TitleID.IsStringEqual(titleID))
                            {
                                //Binding list has been found, now add the rest of the info.
                                dataBindingInfoAdvanced = new DataBindingInfoForUI();
                                dataBindingInfoAdvanced.DataBindingKey = bindingList2.Key;
                                dataBindingInfoAdvanced.IsBindingUsed = bindingList2.IsContainerUsed;
                                dataBindingInfoAdvanced.DataBindingTypeID =
                                    bindingList2.DataBindingInfo.DataBindingTypeID;
                                dataBindingInfoAdvanced.MajorContainerList = bindingList2.DataBindingInfo.MajorContainerList;

                                //Get Automation data binding information and binding container information to get binding names.
                                dataBindingInfoAdvanced.DataBindingName =
                                    GetBindingNameFromSourceCollection(titleID, wpRefTag,
                                                                       dataBindingInfoAdvanced.DataBindingKey, dataBindingInfoAdvanced.MajorContainerList);

                                dataBindingInfoAdvanced.IsCustomized = bindingList2.IsCustomized;
                                // Entries whose name resolves empty are dropped, so the result can
                                // hold fewer entries than matching containers.
                                if (!string.IsNullOrEmpty(dataBindingInfoAdvanced.DataBindingName))
                                {
                                    bindingList.Add(dataBindingInfoAdvanced);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike the other helpers here, failures are rethrown after tracing, so callers
                // see them.
                throw;
            }
            return bindingList;
        }

        #endregion
    }

}
