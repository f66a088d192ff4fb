/*
 * Resolves text data expressions from a workpaper into values, object lists or single objects,
 * runs extension methods or flow rules named by an expression, and maintains diagnostics and rule
 * registrations tied to collections. SetDataSource must supply the binder, content library and
 * engagement sources first, because most paths dereference them. Lookups funnel through
 * GetDataFromExpressionData, which uppercases the expression, tries special suffixes and prefixes
 * such as COUNT, GLOBAL. or DEFAULTVALUE, and otherwise hands it to GetDataFromExpressionData1.
 * That method walks the binder's object tree for titles on the new data model. For older titles it
 * builds a parsed expression, cached per workpaper, and queries a data store with it.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Galdalin.KnowledgeCoach.DataReferenceEngine
{
    /// <summary>
    /// This is backbone of the Knowledge coach product which drives all the results
    /// only this item is exposed to outside world which external worlds uses to
    /// retreive or push data to Knowledge coach objects.
    /// </summary>
    public class DataReferenceEngine : IDataReferenceEngine, IDisposable
    {
        //Datasource objects
        private IBinderDataStore binderDataSource = null;
        /// <summary>
        /// Answers expressions prefixed GLOBAL. and GetValueForKeyFromGlobalList, and is one of the
        /// stores the older path can select by the name IDRECONTENTLIBRARY.
        /// </summary>
        private IDREContentLibrary contentLibraryDataSource = null;
        /// <summary>
        /// Answers expressions prefixed ENGAGEMENT., queried by the binder's ID rather than the
        /// title, and is the store the older path selects by the name IDREENGAGEMENT.
        /// </summary>
        private IDREEngagementData engagementDataSource = null;

        /// <summary>
        /// Cache of parsed expressions keyed by workpaper and trimmed, uppercased expression text;
        /// GetExpressionParser fills it and Dispose clears and drops it.
        /// </summary>
        private WrapperExpressionList expressionParserList = new WrapperExpressionList();

        public DataReferenceEngine()
        {
        }

        #region "IDataReferenceEngine Members"

        /// <summary>
        /// Returns a collection which user will used to
        /// retrive each object item
        /// </summary>
        /// <param name="strCollectionExpression"> Expression to query a collection of any object in knowledge coach </param>
        /// <param name="workPaperInfo"> Workpaper information of which called the function </param>
        /// <returns>Returns an ICollection where user can retrive each object</returns>
        public ICollection GetCollection(string strCollectionExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                // A null workpaper is traced and yields null before any lookup, because every
                // later step reads its title ID.
                if (workPaperInfo == null)
                {
                    GaldalinTrace.WriteLine("**** ERROR : Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                    return null;
                }
                // The cache type reported by the lookup is not needed by callers of this method,
                // so it is discarded.
                CacheType cacheType = CacheType.None;

                // Null or empty expressions skip the lookup and fall through to the null return.
                // Otherwise the result is requested as a collection and cast with as, so a lookup
                // that produced something other than a collection also yields null.
                if (strCollectionExpression != null && strCollectionExpression != string.Empty)
                {
                    return GetDataFromExpressionData(strCollectionExpression, out cacheType, workPaperInfo, DataSourceReturnType.Collection) as ICollection;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the lookup is traced and turned into a null result, so
                // callers see null for every kind of failure.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns an object interface ICommonObject which user will used to use the object
        /// </summary>
        /// <param name="strObjectExpression"> Expression to query a object in knowledge coach </param>
        /// <param name="workPaperInfo"> Workpaper information of which called the function </param>
        /// <returns>Returns an interface of ICommonObject</returns>
        public ICommonObject GetObject(string strObjectExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                if (workPaperInfo == null)
                {
                    // Unlike the sibling methods, a null workpaper here is reported with a message
                    // box rather than through the trace.
                    MessageBox.Show("Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                    return null;
                }
                // The full expression, key brackets included, is resolved as a collection first;
                // the object is then picked from that collection.
                ICollection collection = GetCollection(strObjectExpression, workPaperInfo);
                if (collection != null && collection.Count > 0)
                {
                    // The key is the text between the first '[' and the first ']'. For example,
                    // "STEPS[K1].NAME" gives indices 5 and 8 and the key "K1"; an expression
                    // without brackets leaves the key empty.
                    int indexOfSquareStart = strObjectExpression.IndexOf('[');
                    int indexOfSquareEnd = -1;
                    string objectKey = string.Empty;
                    if (indexOfSquareStart > -1)
                    {
                        indexOfSquareEnd = strObjectExpression.IndexOf(']');
                    }

                    if (indexOfSquareStart != -1 && indexOfSquareEnd != -1)
                    {
                        objectKey = strObjectExpression.Substring(indexOfSquareStart + 1, indexOfSquareEnd - indexOfSquareStart - 1);
                    }

                    ObjectList objColl = collection as ObjectList;
                    if (objColl != null)
                    {
                        // With no key, the first element of the list is returned.
                        if (string.IsNullOrEmpty(objectKey))
                        {
                            return objColl[0];
                        }
                        else
                        {
                            // With a key, the list's own keyed search does the lookup.
                            return objColl.SearchBasedOnKey(objectKey);
                        }
                    }
                    else
                    {
                        // Other collection types are scanned in order, each element cast to
                        // ICommonObject; an element of another type throws, and the catch below
                        // turns that into null.
                        foreach (ICommonObject item in collection)
                        {
                            // Without a key the first element found is returned; with one, the
                            // first element whose Key matches by IsStringEqual is returned.
                            if (string.IsNullOrEmpty(objectKey))
                            {
                                return item;
                            }
                            else if (item.Key.IsStringEqual(objectKey))
                            {
                                return item;
                            }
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
        /// Returns the interface of IDREData
        /// </summary>
        /// <param name="strDataReferenceExpression">Expression of the data to be queried</param>
        /// <param name="workPaperInfo">The workpaper info of the workpaper calling this function</param>
        /// <returns>Data of the expressions</returns>
        public IDREData GetDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo)
        {
            // A null workpaper is traced and returns null before keyword replacement, which needs
            // the workpaper.
            if (workPaperInfo == null)
            {
                GaldalinTrace.WriteLine("**** ERRPR : Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                return null;
            }

            IDREData dreData = null;
            CacheType cacheType = CacheType.None;
            try
            {
                if (strDataReferenceExpression != null && strDataReferenceExpression != string.Empty)
                {
                    // Keywords in the expression are replaced using the workpaper before lookup,
                    // so the same expression text can resolve differently per workpaper. The
                    // private overload then resolves the result as single data.
                    strDataReferenceExpression = CommonFunctions.ReplaceKeywords(strDataReferenceExpression, workPaperInfo);
                    dreData = GetDREData(strDataReferenceExpression, out cacheType, workPaperInfo);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// Returns the interface of IDREData
        /// </summary>
        /// <param name="strDataReferenceExpression">Expression of the data to be queried</param>
        /// <param name="workPaperInfo">The workpaper info of the workpaper calling this function</param>
        /// <param name="currentObject">The object of which the data will queried</param>
        /// <returns>Data of the expressions</returns>
        public IDREData GetDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo, IObject currentObject)
        {
            // Without a current object this behaves exactly like the two-argument overload.
            if (currentObject == null)
            {
                return GetDREData(strDataReferenceExpression, workPaperInfo);
            }
            IDREData dreData = null;

            try
            {
                if (strDataReferenceExpression != null && strDataReferenceExpression != string.Empty)
                {
                    // Only the last dot-separated segment is used for the local search; for
                    // "STEPS[K1].AMOUNT" that is "AMOUNT", which is looked up among the current
                    // object's cells.
                    string[] strDataReferenceExpressionArray = strDataReferenceExpression.Split('.');
                    if (strDataReferenceExpressionArray.Length - 1 >= 0)
                    {
                        string strSearchKey = strDataReferenceExpressionArray[strDataReferenceExpressionArray.Length - 1];
                        dreData = currentObject.SearchCellsBasedOnKey(strSearchKey);
                    }
                    // When the object has no such cell, the whole expression is resolved against
                    // the workpaper with keyword replacement; the local search above uses the raw
                    // text.
                    if (dreData == null)
                    {
                        dreData = GetDREData(strDataReferenceExpression, workPaperInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// Returns the interface of IDREData
        /// </summary>
        /// <param name="strDataReferenceExpression">Expression of the data to be queried</param>
        /// <param name="workPaperInfo">The workpaper info of the workpaper calling this function</param>
        /// <returns>Data of the expressions</returns>
        public IDREData GetCachedDREData(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo)
        {
            if (workPaperInfo == null)
            {
                GaldalinTrace.WriteLine("**** ERROR : Workpaper Info is NULL, please make sure it is not passed as NULL.");
                return null;
            }

            IDREData dreData = null;
            CacheType cacheType = CacheType.None;
            try
            {
                // Unlike GetDREData, an empty expression returns here before keyword replacement
                // is attempted.
                if (string.IsNullOrEmpty(strDataReferenceExpression))
                {
                    return null;
                }

                // After the empty check the steps match GetDREData: replace keywords using the
                // workpaper, then resolve the expression as single data.
                strDataReferenceExpression = CommonFunctions.ReplaceKeywords(strDataReferenceExpression, workPaperInfo);

                dreData = GetDREData(strDataReferenceExpression, out cacheType, workPaperInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// This method is called to execute the DRE.
        /// </summary>
        /// <param name="strDataExpression">expression on which DRE is to be targetted</param>
        /// <param name="workPaperInfo">workpaper details on which the targeted DRE belongs</param>
        /// <param name="parameters">any parameters which needs to passed to the DRE Flow Rule</param>
        public object ExecuteDRE(string strDataExpression, IWorkpaperInfo workPaperInfo, object[] parameters)
        {
            if (workPaperInfo == null)
            {
                GaldalinTrace.WriteLine("**** ERROR : Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                return null;
            }

            object returnValue = null;
            try
            {
                if (string.IsNullOrEmpty(strDataExpression))
                {
                    return null;
                }
                // A flow rule defined for this title and expression takes priority, and running it
                // leaves the result null. Only when no flow rule exists is the expression treated
                // as a method on the title's extension object.
                XmlElement flowRuleNode = WrapperFlowRuleModel.GetFlowRuleData(workPaperInfo.TitleID, strDataExpression);
                if (flowRuleNode == null)
                {
                    // The extension object is fetched per title from the binder, so SetDataSource
                    // must already have run; a null binder throws, and the catch below reports it.
                    IKnowledgeCoachTitleExtension titleExtensionObject = binderDataSource.GetTitleExtensionObject(workPaperInfo.TitleID);
                    if (titleExtensionObject != null)
                    {

                        // Parsing here also stores the full expression in the parser cache before
                        // any parameter text is split off.
                        ExpressionParserList parserList = this.GetExpressionParser(strDataExpression, workPaperInfo);

                        // Splits a trailing "#[...]" argument off the expression and appends it to
                        // the parameters, so the method is looked up by its name alone.
                        this.GetMethodParameters(ref strDataExpression, ref parameters);

                        // When the backward-compatibility check reports that it handled the call,
                        // the extension method is not invoked and the result stays null.
                        if (!BackwardCompatible.CheckForBackwardCompatibility(strDataExpression, binderDataSource, workPaperInfo, parameters))
                        {
                            // The method named by the expression is invoked on the extension
                            // object with the collected parameters, and its result becomes the
                            // return value.
                            returnValue = CommonFunctions.ExecuteMethod(titleExtensionObject, strDataExpression, parameters);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("**** Extension object is NULL, this could be due to that Galdalin.KnowledgeCoach.Extension.dll is not found in app path or not created propertly.");
                    }
                }
                else
                {
                    (binderDataSource as IBinderCommands).ExecuteDynamicFlowRule(strDataExpression, flowRuleNode, workPaperInfo, parameters);
                }
            }
            catch (Exception ex)
            {
                // Every exception, not only a missing method, is logged with this message before
                // the exception itself is traced.
                GaldalinTrace.WriteLine("**** ERROR : Method : " + strDataExpression + " not found in extension DLL. Please upgrade the extension DLL.");
                GaldalinTrace.WriteException(ex);
            }
            return returnValue;
        }

        public ExpressionType GetExpressionType(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                // Titles on the new data model treat any non-blank expression as a collection; the
                // parser-based classification is used only for older titles. A null expression or
                // workpaper throws and ends as None.
                if (binderDataSource.DoesTitleUseNewDataModel(workPaperInfo.TitleID))
                {
                    if (strDataReferenceExpression.Trim() == string.Empty)
                    {
                        return ExpressionType.None;
                    }
                    else
                    {
                       return ExpressionType.Collection;
                    }
                }
                else
                {
                    return GetExpressionTypeOlderWay(strDataReferenceExpression, workPaperInfo);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return ExpressionType.None;
        }

        /// <summary>
        /// This method is called to add diagnostics 
        /// </summary>
        /// <param name="sourceDataExpression"></param>
        /// <param name="diagnosticTypeExpression"></param>
        /// <param name="diagnosticDescription"></param>
        /// <param name="workPaperInfo">the workpaper in to which the diagnostic information needs to be pushed</param>
        public void AddDiagnostic(string sourceDataExpression, string ruleID, string diagnosticTypeExpression, string diagnosticDescription, string otherInformation, IWorkpaperInfo workPaperInfo, IQueryObjectPropertyInterface objectProperty)
        {
            try
            {
                //Get the Diagnostic List ( set the diagnostic )
                IDREData dreData = null;

                //Try query from object peropertyfirst, as query from the workpaper will select the first matching key which might
                //not be currect.
                if (sourceDataExpression.ToUpper().Contains("[OBJECT]"))
                {
                    // Object-relative expressions are resolved through the supplied property
                    // interface first. The property name is the second dot-separated segment, so
                    // "[OBJECT].AMOUNT" queries "AMOUNT"; text without a dot throws and is traced
                    // by the catch.
                    dreData = objectProperty.QueryObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }

                // The markers are distinct strings, since "[PARENTOBJECT]" does not contain
                // "[OBJECT]". Each marker is tried only while no data has been found.
                if (dreData == null && sourceDataExpression.ToUpper().Contains("[PARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                if (dreData == null && sourceDataExpression.ToUpper().Contains("[PARENTPARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                if (dreData == null && sourceDataExpression.ToUpper().Contains("[PARENTPARENTPARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentParentParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                // When no object-relative lookup applied or found anything, the expression is
                // resolved against the whole workpaper.
                if (dreData == null)
                {
                    dreData = this.GetCachedDREData(sourceDataExpression, workPaperInfo);
                }

                // The diagnostic type is itself an expression. Its resolved Value becomes the
                // diagnostic's Type and, together with the rule ID, feeds the ID computed by the
                // target data.
                IDREData dreDataDiagnosticType = this.GetCachedDREData(diagnosticTypeExpression, workPaperInfo);
                if (dreData != null && dreDataDiagnosticType != null)
                {
                    //Create DiagnosticData
                    DiagnosticData diagData = new DiagnosticData();
                    // The ID depends on the target data, the rule and the type. The
                    // deleted-diagnostics list is checked with that ID and the title, so a
                    // diagnostic listed there as deleted is created with IsDeleted set.
                    diagData.ID = dreData.GetDiagnosticsID(ruleID, dreDataDiagnosticType.Value);
                    diagData.Type = dreDataDiagnosticType.Value;
                    //The DiagnosticText keeps the unevaluated description text.
                    diagData.DiagnosticText = diagnosticDescription;
                    // Placeholders in braces are evaluated against the object or the workpaper to
                    // produce the displayed text.
                    diagData.Description = EvaluateIfStringHasAnyExpression(diagnosticDescription, objectProperty, workPaperInfo);
                    diagData.RuleID = ruleID;
                    diagData.IsDeleted = this.binderDataSource.DeletedDiagnosticsList.IsDiagnosticsDeleted(diagData.ID, workPaperInfo.TitleID);

                    // A new comparer instance decides whether an equal diagnostic already exists;
                    // if none does, this one is added.
                    if (!dreData.DiagnosticList.Contains(diagData, new DiagnosticsEqualityComparer()))
                    {
                        dreData.DiagnosticList.Add(diagData);
                    }
                    else
                    {
                        //To avoid those diagnostic messages with unparsed parameters
                        if (diagData.DiagnosticText.Contains('{'))
                        {
                            // The existing entry with the same text is removed and the new one
                            // added, so its freshly evaluated description takes the old one's
                            // place.
                            dreData.DiagnosticList.RemoveByText(diagData);
                            dreData.DiagnosticList.Add(diagData);
                        }
                    }

                    //Other Information
                    if (!string.IsNullOrEmpty(otherInformation))
                    {
                        // Other information gets the same brace evaluation as the description, but
                        // only when it is supplied.
                        diagData.OtherInformation = this.EvaluateIfStringHasAnyExpression(otherInformation, objectProperty,
                            workPaperInfo);
                    }

                    //Remove any line feeds
                    diagData.Description = diagData.Description.Replace(Environment.NewLine, " ");
                }
                else
                {
                    // When either the target or the type cannot be resolved, nothing is added. The
                    // failure is traced, and it is shown in a message box only when debug messages
                    // are enabled.
                    GaldalinTrace.WriteLine("Add Diagnostics failed : " + sourceDataExpression + ", " + diagnosticTypeExpression);
                    if (CommonFunctions.ShowDebugMessages)
                    {
                        MessageBox.Show("Add Diagnostics failed : " + sourceDataExpression + ", " + diagnosticTypeExpression);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Return value from GlobalDataList
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="dataKey"></param>
        /// <returns></returns>
        public IDREData GetValueForKeyFromGlobalList(string titleID, string dataKey)
        {
            // Queries the content library directly by title and key, with no GLOBAL. prefix
            // handling and no try block; a source that has not been set throws to the caller.
            return this.contentLibraryDataSource.GetData(titleID, dataKey);
        }

        /// <summary>
        /// This method is called to remove diagnostics given the type and rule id
        /// </summary>
        /// <param name="sourceDataExpression"></param>
        /// <param name="ruleID"></param>
        /// <param name="diagnosticTypeExpression"></param>
        /// <param name="workPaperInfo"></param>
        public void RemoveDiagnostic(string sourceDataExpression, string ruleID, string diagnosticTypeExpression, IWorkpaperInfo workPaperInfo, IQueryObjectPropertyInterface objectProperty)
        {
            try
            {
                IDREData dreData = null;

                //Try query from object peropertyfirst, as query from the workpaper will select the first matching key which might
                //not be currect.
                if (sourceDataExpression.Trim().ToUpper().Contains("[OBJECT]"))
                {
                    // Target resolution mirrors AddDiagnostic, except that the marker check trims
                    // the expression first; the property name is still taken from the untrimmed
                    // second dot segment.
                    dreData = objectProperty.QueryObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                if (dreData == null && sourceDataExpression.Trim().ToUpper().Contains("[PARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                if (dreData == null && sourceDataExpression.Trim().ToUpper().Contains("[PARENTPARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }
                if (dreData == null && sourceDataExpression.Trim().ToUpper().Contains("[PARENTPARENTPARENTOBJECT]"))
                {
                    dreData = objectProperty.QueryParentParentParentObjectProperty(sourceDataExpression.Split(".".ToCharArray())[1]);
                }

                if (dreData == null)
                {
                    dreData = this.GetCachedDREData(sourceDataExpression, workPaperInfo);
                }

                // The type expression must resolve as well, since its Value is what each stored
                // diagnostic's Type is compared with.
                IDREData dreDataDiagnosticType = this.GetCachedDREData(diagnosticTypeExpression, workPaperInfo);
                if (dreData != null && dreDataDiagnosticType != null)
                {
                    //Get the Diagnostic List ( remove the diagnostic )
                    DiagnosticDataList diagList = dreData.DiagnosticList;

                    if (diagList != null)
                    {
                        //Search for the diagnostic and remove it if found
                        foreach (DiagnosticData diagData in diagList)
                        {
                            // Only the first diagnostic matching both type and rule ID is removed.
                            // The loop stops right after the removal so that it does not continue
                            // over the list it has just changed.
                            if (diagData.Type.IsStringEqual(dreDataDiagnosticType.Value) && diagData.RuleID.IsStringEqual(ruleID))
                            {
                                diagList.Remove(diagData);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // An unresolved target or type is traced, and it is shown in a message box
                    // only when debug messages are enabled.
                    GaldalinTrace.WriteLine("Remove Diagnostics failed : " + sourceDataExpression + ", " + diagnosticTypeExpression);
                    if (CommonFunctions.ShowDebugMessages)
                    {
                        MessageBox.Show("Remove Diagnostics failed : " + sourceDataExpression + ", " + diagnosticTypeExpression);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is called to get the Data Source objects to work on
        /// </summary>
        /// <param name="_binderDataSource">Knowledge Coach - binder data source object</param>
        /// <param name="_contentLibraryDataSource">Knowledge Coach - Content library data source object</param>
        /// <param name="_engagementDataSource">Knowledge Coach - Engagement parameters information</param>
        public void SetDataSource(IBinderDataStore _binderDataSource, IDREContentLibrary _contentLibraryDataSource,
            IDREEngagementData _engagementDataSource)
        {
            // Replaces all three sources at once inside a FunctionTimer scope. Nulls are accepted
            // here, but later lookups that dereference a null source throw and are traced.
            using (new FunctionTimer())
            {
                try
                {
                    //Set all required datasource objects
                    this.binderDataSource = _binderDataSource;
                    this.contentLibraryDataSource = _contentLibraryDataSource;
                    this.engagementDataSource = _engagementDataSource;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Registers or unregisters a rule against the collection behind a COUNT or NOTDELETEDCOUNT
        /// expression. The binder holds these in a two-level map from collection object to
        /// uppercased object key to rule list.
        /// </summary>
        public void UpdateListToObserveCollectionChange(string expression, string objectKey, IWorkpaperInfo workpaperInfo, RuleInfo ruleInfo, bool bAssociate)
        {
            try
            {
                // A missing expression, key, workpaper or rule makes this a no-op, and so does a
                // title that is not on the new data model.
                if (string.IsNullOrEmpty(expression) || workpaperInfo == null || ruleInfo == null || string.IsNullOrEmpty(objectKey))
                {
                    return;
                }

                if (!this.binderDataSource.DoesTitleUseNewDataModel(workpaperInfo.TitleID))
                {
                    return;
                }

                // Both expression and key are normalized to trimmed upper case, so registrations
                // made with different case or spacing land in the same entry.
                expression = expression.Trim().ToUpper();
                objectKey = objectKey.Trim().ToUpper();

                // Only count expressions are observed. ".NOTDELETEDCOUNT" does not end in
                // ".COUNT", because its "COUNT" follows a "D", so each suffix is recognized and
                // stripped separately; for example, "STEPS.NOTDELETEDCOUNT" becomes "STEPS".
                if (!expression.EndsWith(".COUNT") && !expression.EndsWith(".NOTDELETEDCOUNT"))
                {
                    return;
                }

                expression = expression.Replace(".COUNT", string.Empty);
                expression = expression.Replace(".NOTDELETEDCOUNT", string.Empty);

                // The stripped expression is resolved to the collection object itself, which
                // serves as the first-level key; registrations only meet when later lookups return
                // that same collection.
                ICollection collection = this.GetCollection(expression, workpaperInfo);
                if (collection == null)
                {
                    return;
                }

                //First level (collection to be observed)
                Dictionary<string, BaseRuleInfoList> secondLevel = null;
                // The first-level entry is created on demand, even when unregistering, and it is
                // removed again below once it is empty.
                if (!this.binderDataSource.RuleListOnCollectionChange.TryGetValue(collection, out secondLevel))
                {
                    secondLevel = new Dictionary<string, BaseRuleInfoList>();
                    this.binderDataSource.RuleListOnCollectionChange.Add(collection, secondLevel);
                }
                if (secondLevel == null)
                {
                    return;
                }

                //Second level (object key)
                BaseRuleInfoList rules = null;
                // The rule list for the key is created on demand with this engine and the
                // workpaper.
                if (!secondLevel.TryGetValue(objectKey, out rules))
                {
                    rules = new BaseRuleInfoList(this, workpaperInfo);
                    secondLevel.Add(objectKey, rules);
                }
                if (rules == null)
                {
                    return;
                }

                //Associate or dissociate?
                if (bAssociate)
                {
                    //Can do things like multepen rule within the same step and same expression
                    if (!rules.Contains(ruleInfo))
                    {
                        // A rule is added at most once per collection and key.
                        rules.Add(ruleInfo);
                    }
                }
                else
                {
                    //Have to ensure each rule is evaluated once per expression
                    if (rules.Contains(ruleInfo))
                    {
                        // Unregistering removes the rule if it is present. A list left empty
                        // removes its key, and a collection left with no keys is removed from the
                        // map, so empty entries do not accumulate.
                        rules.Remove(ruleInfo);
                    }
                    if (rules.Count == 0 && secondLevel != null)
                    {
                        secondLevel.Remove(objectKey);
                        if (secondLevel.Count == 0)
                        {
                            this.binderDataSource.RuleListOnCollectionChange.Remove(collection);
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
        /// Drops every registration for an object key across all observed collections, clearing
        /// each rule list before removing it.
        /// </summary>
        public void RemoveObjectFromObserveCollectionList(string objectKey)
        {
            try
            {
                List<ICollection> collectionsToRemove = new List<ICollection>();
                // The key is uppercased to match how UpdateListToObserveCollectionChange stores
                // it; a null key throws here and is traced.
                objectKey = objectKey.Trim().ToUpper();
                foreach (KeyValuePair<ICollection, Dictionary<string, BaseRuleInfoList>> first in this.binderDataSource.RuleListOnCollectionChange)
                {
                    // Removing from the inner dictionary is allowed during the loop because only
                    // the outer map is being enumerated.
                    if (first.Value.ContainsKey(objectKey))
                    {
                        BaseRuleInfoList rules = first.Value[objectKey];
                        if (rules != null)
                        {
                            rules.Clear();
                        }
                        first.Value.Remove(objectKey);
                        if (first.Value.Count == 0)
                        {
                            //The ICollection object cannot be removed from the list inside
                            //the Foreach loop
                            collectionsToRemove.Add(first.Key);
                        }
                    }
                }
                foreach (ICollection collection in collectionsToRemove)
                {
                    if (this.binderDataSource.RuleListOnCollectionChange.ContainsKey(collection))
                    {
                        this.binderDataSource.RuleListOnCollectionChange.Remove(collection);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion "IDataReferenceEngine Members"

        /// <summary>
        /// This method is called to get the DRE data
        /// </summary>
        /// <param name="strDataReferenceExpression">Expression for which the value has to be fetched</param>
        /// <param name="cacheType">Out parameter which tells how cached has to be done</param>
        /// <param name="workPaperInfo"></param>
        /// <returns></returns>
        private IDREData GetDREData(string strDataReferenceExpression, out CacheType cacheType, IWorkpaperInfo workPaperInfo)
        {
            IDREData dreData = null;
            cacheType = CacheType.None;

            // Checked again here because this overload is reached from several public methods and
            // reads the title ID.
            if (workPaperInfo == null)
            {
                GaldalinTrace.WriteLine("**** ERROR : Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                return null;
            }

            try
            {
                if (strDataReferenceExpression != null && strDataReferenceExpression != string.Empty)
                {
                    // Requests single data rather than a collection; a result that is not IDREData
                    // becomes null through the as cast.
                    dreData = GetDataFromExpressionData(strDataReferenceExpression, out cacheType, workPaperInfo, DataSourceReturnType.Data) as IDREData;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// Splits an argument written as "#[...]" off a method expression. For "CALC#[TOTAL]" the
        /// expression becomes "CALC", and "TOTAL" is appended after any existing parameters.
        /// </summary>
        private void GetMethodParameters(ref string strDataExpression, ref object[] parameters)
        {
            string strTemp = strDataExpression;

            //Get Parameters
            if (strTemp.IndexOf("#[") != -1)
            {
                // Everything before the first "#[" is the method name. Everything after it, with
                // all trailing ']' characters trimmed, is the single argument.
                strDataExpression = strTemp.Substring(0, strTemp.IndexOf("#["));

                string strParameter = strTemp.Substring(strTemp.IndexOf("#[") + 2).TrimEnd(']');

                // An empty argument such as "CALC#[]" still shortens the expression but adds no
                // parameter.
                if (!string.IsNullOrEmpty(strParameter))
                {
                    // A null parameter array is replaced by an empty one so the argument can be
                    // appended; the array is rebuilt through a list because arrays cannot grow.
                    if (parameters == null)
                    {
                        parameters = new object[0];
                    }

                    List<object> any = parameters.ToList();
                    any.Add(strParameter);
                    parameters = any.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns a string value that has all expression evaluated
        /// </summary>
        /// <param name="stringValue">Value that needs to be evaluated for expressions</param>
        /// <param name="objectProperty">Object on which the evaluated data has to refer to</param>
        /// <param name="wpInfo">Workpaper on which the evaluation has to happen.</param>
        /// <returns>final evaluated value</returns>
        private string EvaluateIfStringHasAnyExpression(string stringValue, IQueryObjectPropertyInterface objectProperty, IWorkpaperInfo wpInfo)
        {
            try
            {
                // Text without '{' is returned unchanged.
                if (stringValue.Contains('{'))
                {
                    IDREData dreDataDescription = null;
                    int iStart = -1;
                    int iEnd = -1;
                    while (true)
                    {
                        // Both braces are searched from just after the last handled position, so
                        // each round finds the next '{' and the next '}' independently. The loop
                        // ends when either brace is missing or the '}' comes first, as with
                        // unmatched or misordered braces.
                        iStart = stringValue.IndexOf('{', iEnd + 1);
                        iEnd = stringValue.IndexOf('}', iEnd + 1);

                        if (iStart == -1 || iEnd == -1 || iStart > iEnd)
                            break;

                        // The placeholder keeps its braces for the later Replace, while the
                        // trimmed inner text is the expression; for example, "{[OBJECT].NAME}"
                        // gives "[OBJECT].NAME".
                        string strTempDescription = stringValue.Substring(iStart, iEnd - iStart + 1);
                        string stringToEvaluate = strTempDescription.Trim("{}".ToCharArray());

                        // Empty braces "{}" are left as they are, and the search moves on past
                        // them.
                        if (!string.IsNullOrEmpty(stringToEvaluate))
                        {
                            dreDataDescription = null;

                            //First search for the Object's property, if not found search the entire workpaper
                            if (objectProperty != null && stringToEvaluate.ToUpper().Contains("[OBJECT]"))
                            {
                                // Object-relative markers are honoured only when a property
                                // interface was supplied. Otherwise they, like any other
                                // expression, go to the workpaper-wide lookup with keyword
                                // replacement.
                                dreDataDescription = objectProperty.QueryObjectProperty(stringToEvaluate.Split(".".ToCharArray())[1]);
                            }
                            else if (objectProperty != null && stringToEvaluate.ToUpper().Contains("[PARENTOBJECT]"))
                            {
                                dreDataDescription = objectProperty.QueryParentObjectProperty(stringToEvaluate.Split(".".ToCharArray())[1]);
                            }
                            else if (objectProperty != null && stringToEvaluate.ToUpper().Contains("[PARENTPARENTOBJECT]"))
                            {
                                dreDataDescription = objectProperty.QueryParentParentObjectProperty(stringToEvaluate.Split(".".ToCharArray())[1]);
                            }
                            else if (objectProperty != null && stringToEvaluate.ToUpper().Contains("[PARENTPARENTPARENTOBJECT]"))
                            {
                                dreDataDescription = objectProperty.QueryParentParentParentObjectProperty(stringToEvaluate.Split(".".ToCharArray())[1]);
                            }
                            else
                            {
                                dreDataDescription = GetDREData(stringToEvaluate, wpInfo);
                            }

                            // A placeholder that resolves to nothing stays in the text, and the
                            // search continues after its closing brace.
                            if (dreDataDescription != null)
                            {
                                // The resolved value is first passed through the content library's
                                // formatted-text and reference-keyword processing. Replace then
                                // swaps every occurrence of the same placeholder, not only this
                                // one.
                                string strValue = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(dreDataDescription.Value, wpInfo.TitleID);
                                stringValue = stringValue.Replace(strTempDescription, strValue);
                                // Moves the search past the text just inserted, so a substituted
                                // value is not scanned again for braces. For example, if "{A}"
                                // starts at index 4 and becomes "12", iEnd becomes 4 + 2 - 1 = 5
                                // and the next search starts at index 6.
                                iEnd = iStart + strValue.Length - 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, the text is returned with whatever substitutions had already
                // been made.
                GaldalinTrace.WriteException(ex);
            }
            return stringValue;
        }

        private object GetDataFromExpressionData(string strDataExpression, out CacheType cacheType, IWorkpaperInfo workPaperInfo,
            DataSourceReturnType dataSourceReturnType)
        {
            cacheType = CacheType.None;
            try
            {
                if (string.IsNullOrEmpty(strDataExpression))
                {
                    return null;
                }

                // All special forms below are matched against the trimmed, uppercased text, and
                // that normalized text is what reaches the data sources.
                strDataExpression = strDataExpression.Trim().ToUpper();
                // The handlers are tried in order. A handler that returns null lets the expression
                // fall through to the later checks and finally to the general lookup.
                if (strDataExpression.EndsWith(".COUNT"))
                {
                    // The count handler returns data for any expression with this suffix, so count
                    // expressions never reach the general lookup unless the handler throws.
                    IDREData dreDataSet = HandleCountExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                if (strDataExpression.EndsWith(".NOTDELETEDCOUNT"))
                {
                    IDREData dreDataSet = HandleDeletedCountExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                //Content Library Global Expression will start with GLOBAL.
                if (strDataExpression.StartsWith("GLOBAL."))
                {
                    // GLOBAL. expressions are answered by the content library for the workpaper's
                    // title.
                    IDREData dreDataSet = HandleGlobalExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                //Engagement Expression will start with ENGAGEMENT.
                if (strDataExpression.StartsWith("ENGAGEMENT."))
                {
                    // ENGAGEMENT. expressions are answered by the engagement source.
                    IDREData dreDataSet = HandleEngagementExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                // The suffix groups do not overlap: ".DEFAULTVALUEKEY" does not end in
                // ".DEFAULTVALUE", and ".ANYDEFAULTVALUE" does not either. The handlers resolve
                // the bare expression through GetDataFromExpressionData1 directly, so they cannot
                // re-enter this dispatcher.
                if (strDataExpression.EndsWith(".DEFAULTVALUEKEY") || strDataExpression.EndsWith(".DEFAULTVALUERESETKEY") || strDataExpression.EndsWith(".ANYDEFAULTVALUEKEY"))
                {
                    IDREData dreDataSet = HandleDefaultValueKeyExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                if (strDataExpression.Trim().ToUpper().EndsWith(".DEFAULTVALUE") || strDataExpression.EndsWith(".DEFAULTVALUERESET") || strDataExpression.EndsWith(".ANYDEFAULTVALUE"))
                {
                    IDREData dreDataSet = HandleDefaultValueExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                // Recommended-answer expressions return the property's RecommendedAnswer, resolved
                // the same way as default values.
                if (strDataExpression.EndsWith(".RECOMMENDEDANSWER"))
                {
                    IDREData dreDataSet = HandleRecommendedAnswerExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                //Optimizing performance ( getting other info from the other information collection )
                if (strDataExpression.EndsWith("OtherInformation"))
                {
                    IDREData dreDataSet = HandleOtherInformationExpression(strDataExpression, workPaperInfo);
                    if (dreDataSet != null)
                    {
                        return dreDataSet;
                    }
                }

                // Everything else, and any special form whose handler found nothing, takes the
                // general lookup, which also sets the cache type.
                return GetDataFromExpressionData1(strDataExpression, out cacheType, workPaperInfo, dataSourceReturnType);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private object GetDataFromExpressionData1(string strDataExpression, out CacheType cacheType, IWorkpaperInfo workPaperInfo,
            DataSourceReturnType dataSourceReturnType)
        {
            // The title's data model decides the path. New-model titles walk the binder's object
            // tree and report no cache type; older titles use the parsed expression and take the
            // cache type from its data source model.
            if (this.binderDataSource.DoesTitleUseNewDataModel(workPaperInfo.TitleID))
            {
                cacheType = CacheType.None;
                return GetDataInNewerWay(strDataExpression, workPaperInfo, dataSourceReturnType);
            }
            return GetDataThroughOlderWay(strDataExpression, out cacheType, workPaperInfo);
        }

        private object GetDataInNewerWay(string strDataExpression, IWorkpaperInfo workPaperInfo, DataSourceReturnType dataSourceReturnType)
        {
            try
            {
                strDataExpression = strDataExpression.ToUpper();

                //This is not an expression, it is just a parametric value for dynamic flow rules, we can ignore such expressions
                //as no dataset will have it
                if (strDataExpression.StartsWith("[OBJECT].") ||
                    strDataExpression.StartsWith("[PARENTOBJECT].") ||
                    strDataExpression.StartsWith("[PARENTPARENTOBJECT].") ||
                    strDataExpression.StartsWith("[PARENTPARENTPARENTOBJECT]."))
                {
                    // Expressions starting with an object-relative marker are answered with null
                    // here; callers that know the current object resolve them through their
                    // property interfaces.
                    return null;
                }

                ObjectList objectList = null;
                IObject obj = null;

                // The expression is broken down for the title into a major program, container,
                // collection, up to six nested step levels and a property.
                ExpressionBreakUps itemsBreakup = ExpressionBreakUps.DoBreakups(strDataExpression, dataSourceReturnType, workPaperInfo.TitleID);

                if (itemsBreakup.IsDynamicList)
                {
                    // For dynamic lists, the property name is treated as a method on the title's
                    // extension object and called with the workpaper's data-binding key and major
                    // container list. Its result is returned as is, whatever return type was
                    // requested.
                    IKnowledgeCoachTitleExtension titleExtensionObject = this.binderDataSource.GetTitleExtensionObject(workPaperInfo.TitleID);
                    if (titleExtensionObject != null)
                    {
                        return CommonFunctions.ExecuteMethod(titleExtensionObject, itemsBreakup.Property.Name,
                            new object[] { workPaperInfo.DataBindingInfo.DataBindingKey, workPaperInfo.DataBindingInfo.MajorContainerList });
                    }
                }
                else if (itemsBreakup.MajorProgram != null && itemsBreakup.Container != null && itemsBreakup.Collection != null)
                {
                    // Otherwise the major program, container and collection must all be present;
                    // the collection is fetched by title, the two indices and the collection name.
                    IObjectCollection collObject = this.binderDataSource.GetCollection(workPaperInfo.TitleID, itemsBreakup.MajorProgram.Index,
                        itemsBreakup.Container.Index, itemsBreakup.Collection.Name);
                    if (collObject != null)
                    {
                        objectList = collObject.ObjectList;
                        // The top-level object is found by the collection's index, read as numeric
                        // or not according to the collection's IsNumeric flag; that same flag is
                        // reused at every deeper level.
                        obj = objectList.SearchBasedOnKey(itemsBreakup.Collection.Index, itemsBreakup.Collection.IsNumeric);
                        
                        // A missing row in TemporaryVariables is created on demand, using the
                        // index as both arguments of NewRow. It then has its rules built and is
                        // added, so later lookups of the same variable find it.
                        if (obj == null && itemsBreakup.Collection.Name.IsStringEqual("TemporaryVariables"))
                        {
                            obj = collObject.ObjectList.NewRow(itemsBreakup.Collection.Index, itemsBreakup.Collection.Index, true);
                            obj.BuildRule();
                            collObject.ObjectList.Add(obj);
                        }
                        
                        if (itemsBreakup.SubStep != null && obj != null)
                        {
                            // Each further step level descends into the found object's child list
                            // and searches it by that level's index. The descent stops at the
                            // first level that is absent or not found, leaving objectList at the
                            // last list searched.
                            objectList = obj.ChildObjectList;
                            obj = objectList.SearchBasedOnKey(itemsBreakup.SubStep.Index, itemsBreakup.Collection.IsNumeric);

                            if (itemsBreakup.SubSubStep != null && obj != null)
                            {
                                objectList = obj.ChildObjectList;
                                obj = objectList.SearchBasedOnKey(itemsBreakup.SubSubStep.Index, itemsBreakup.Collection.IsNumeric);

                                if (itemsBreakup.SubSubSubStep != null && obj != null)
                                {
                                    objectList = obj.ChildObjectList;
                                    obj = objectList.SearchBasedOnKey(itemsBreakup.SubSubSubStep.Index, itemsBreakup.Collection.IsNumeric);

                                    if (itemsBreakup.SubSubSubSubStep != null && obj != null)
                                    {
                                        objectList = obj.ChildObjectList;
                                        obj = objectList.SearchBasedOnKey(itemsBreakup.SubSubSubSubStep.Index, itemsBreakup.Collection.IsNumeric);

                                        if (itemsBreakup.SubSubSubSubSubStep != null && obj != null)
                                        {
                                            objectList = obj.ChildObjectList;
                                            obj = objectList.SearchBasedOnKey(itemsBreakup.SubSubSubSubSubStep.Index, itemsBreakup.Collection.IsNumeric);

                                            if (itemsBreakup.SubSubSubSubSubSubStep != null && obj != null)
                                            {
                                                objectList = obj.ChildObjectList;
                                                obj = objectList.SearchBasedOnKey(itemsBreakup.SubSubSubSubSubSubStep.Index, itemsBreakup.Collection.IsNumeric);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // For collections, the last list searched is returned rather than the
                        // object found in it.
                        if (dataSourceReturnType == DataSourceReturnType.Collection)
                        {
                            return objectList;
                        }
                        else if (dataSourceReturnType == DataSourceReturnType.Data)
                        {
                            IObjectProperty objectProperty = null;
                            // Data needs both a found object and a property, otherwise null is
                            // returned without a message. A property name missing from the object
                            // is shown in a message box with the expression, object key and
                            // collection key, and null is returned.
                            if (obj != null && itemsBreakup.Property != null)
                            {
                                objectProperty = obj.SearchCellsBasedOnKey(itemsBreakup.Property.Name);
                                if (objectProperty == null)
                                {
                                    StringBuilder errorMsg = new StringBuilder();
                                    errorMsg.Append("Property : " + itemsBreakup.Property.Name + " is not found" + Environment.NewLine);
                                    errorMsg.Append("DataExpression : " + strDataExpression + Environment.NewLine);
                                    errorMsg.Append("Object Key : " + obj.Key + Environment.NewLine);
                                    errorMsg.Append("Collection Key : " + obj.MainObjectCollection.Key);

                                    MessageBox.Show(errorMsg.ToString());
                                }
                            }
                           
                             return objectProperty;
                        }
                    }
                    else
                    {
                        // A collection that cannot be fetched is reported in a message box with
                        // the title, indices and expression, and the method then returns null.
                        StringBuilder errorMsg = new StringBuilder();
                        errorMsg.Append("Collection Key : " + itemsBreakup.Collection.Name + " is not found." + Environment.NewLine);
                        errorMsg.Append("DataExpression : " + strDataExpression + Environment.NewLine);
                        errorMsg.Append("TitleID : " + workPaperInfo.TitleID + Environment.NewLine);
                        errorMsg.Append("MajorProgeram : " + itemsBreakup.MajorProgram.Index + Environment.NewLine);
                        errorMsg.Append("Container Index : " + itemsBreakup.Container.Index + Environment.NewLine);

                        MessageBox.Show(errorMsg.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        #region Handle common CommonObjects - Count, DeletedCount, DefaultValue etc are internal implementations to simplify programming

        private IDREData HandleDeletedCountExpression(string sDataExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                if (!string.IsNullOrEmpty(sDataExpression))
                {
                    // The suffix is checked again on the normalized text; any other text returns
                    // null so the dispatcher falls through.
                    if (sDataExpression.Trim().ToUpper().EndsWith(".NOTDELETEDCOUNT"))
                    {
                        BaseDREData dreData = new BaseDREData();
                        int count = 0;
                        // The suffix is removed and the rest resolved as a collection through
                        // GetCollection, which runs the whole dispatcher again for that shorter
                        // expression.
                        sDataExpression = sDataExpression.Trim().ToUpper().Replace(".NOTDELETEDCOUNT", string.Empty);
                        ICollection objectList = this.GetCollection(sDataExpression, workPaperInfo);
                        if (objectList != null && objectList != null && objectList.Count > 0)
                        {
                            if (objectList is ObjectList)
                            {
                                // Counts objects that are both not deleted and visible. For five
                                // objects with one deleted and another hidden, the value is "3";
                                // collections that are empty or not an ObjectList give "0".
                                count = (objectList as ObjectList).Where(pred => !pred.IsDeleted && pred.IsVisible).Count();
                            }
                        }
                        dreData.Value = count.ToString();
                        return dreData;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private IDREData HandleCountExpression(string sDataExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                if (!string.IsNullOrEmpty(sDataExpression))
                {
                    if (sDataExpression.Trim().ToUpper().EndsWith(".COUNT"))
                    {
                        IDREData dreData = new BaseDREData();
                        // Starts at "0", the value kept when the collection is missing or is not
                        // an ObjectList.
                        dreData.Value = "0";

                        sDataExpression = sDataExpression.Trim().ToUpper().Replace(".COUNT", string.Empty);
                        ICollection objectList = this.GetCollection(sDataExpression, workPaperInfo);
                        if (objectList != null && objectList is ObjectList)
                        {
                            // Counts visible objects whether deleted or not. For five objects with
                            // one deleted and one hidden, the value is "4", against "3" for
                            // NOTDELETEDCOUNT.
                            int count = (objectList as ObjectList).Where(pred => pred.IsVisible).Count();
                            dreData.Value = count.ToString();
                        }
                        return dreData;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private IDREData HandleGlobalExpression(string sDataExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                // Every occurrence of "GLOBAL." is removed, so "GLOBAL.RATE" queries the key
                // "RATE" for the workpaper's title.
                string strQueryExpression = sDataExpression.Replace("GLOBAL.", string.Empty);
                return this.contentLibraryDataSource.GetData(workPaperInfo.TitleID, strQueryExpression);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private IDREData HandleEngagementExpression(string sDataExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                string strQueryExpression = sDataExpression.Replace("ENGAGEMENT.", string.Empty);
                // "FINANCIALDATE" and "AUDITPERIOD" are aliases, and both query
                // "DATEOFFINANCIALSTATEMENT".
                if (strQueryExpression.IsStringEqual("FINANCIALDATE") || strQueryExpression.IsStringEqual("AUDITPERIOD"))
                {
                    strQueryExpression = "DATEOFFINANCIALSTATEMENT";
                }
                // The engagement source is keyed by the binder's ID rather than by the title.
                return this.engagementDataSource.GetData(this.binderDataSource.ID, strQueryExpression);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private IDREData HandleDefaultValueExpression(string sDataExpression, IWorkpaperInfo workpaperInfo)
        {
            CacheType cacheType = CacheType.None;
            // The type records which suffix was stripped: 1 for the default value, 2 for the reset
            // value, 3 for both, and 0 when none matched.
            short type = 0;

            if (sDataExpression.Trim().ToUpper().EndsWith(".DEFAULTVALUE"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".DEFAULTVALUE", string.Empty);
                type = 1;
            }
            if (sDataExpression.Trim().ToUpper().EndsWith(".DEFAULTVALUERESET"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".DEFAULTVALUERESET", string.Empty);
                type = 2;
            }
            if (sDataExpression.Trim().ToUpper().EndsWith(".ANYDEFAULTVALUE"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".ANYDEFAULTVALUE", string.Empty);
                type = 3;
            }

            // The bare expression is resolved through GetDataFromExpressionData1, bypassing the
            // dispatcher's suffix checks.
            object result = this.GetDataFromExpressionData1(sDataExpression, out cacheType, workpaperInfo, DataSourceReturnType.Data);
            if (result != null)
            {
                // A result that is not a property, or an expression with no matching suffix, is
                // returned as plain data.
                if (result is IObjectProperty && type != 0)
                {
                    BaseDREData data = new BaseDREData();
                    if (type == 1)
                    {
                        data.Value = ((result as IObjectProperty)).DefaultValue;
                        data.ValueKey = ((result as IObjectProperty)).DefaultValueKey;
                    }
                    if (type == 2)
                    {
                        data.Value = ((result as IObjectProperty)).DefaultValue2;
                        data.ValueKey = ((result as IObjectProperty)).DefaultValueKey2;
                    }
                    if (type == 3)
                    {
                        // Both values are joined with ';', so "Yes" and "No" give "Yes;No". The
                        // keys are joined only when both are non-empty; otherwise ValueKey stays
                        // unset.
                        data.Value = ((result as IObjectProperty)).DefaultValue + ";" + ((result as IObjectProperty)).DefaultValue2;
                        if (!string.IsNullOrEmpty(((result as IObjectProperty)).DefaultValueKey) && !string.IsNullOrEmpty(((result as IObjectProperty)).DefaultValueKey2))
                        {
                            data.ValueKey = ((result as IObjectProperty)).DefaultValueKey + ";" + ((result as IObjectProperty)).DefaultValueKey2;
                        }
                    }
                    return data;
                }
                return result as IDREData;
            }
            return null;
        }

        private IDREData HandleDefaultValueKeyExpression(string sDataExpression, IWorkpaperInfo workpaperInfo)
        {
            CacheType cacheType = CacheType.None;
            // Uses the same suffix coding as HandleDefaultValueExpression, but the keys themselves
            // are returned in Value.
            short type = 0;

            if (sDataExpression.Trim().ToUpper().EndsWith(".DEFAULTVALUEKEY"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".DEFAULTVALUEKEY", string.Empty);
                type = 1;
            }
            if (sDataExpression.Trim().ToUpper().EndsWith(".DEFAULTVALUERESETKEY"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".DEFAULTVALUERESETKEY", string.Empty);
                type = 2;
            }
            if (sDataExpression.Trim().ToUpper().EndsWith(".ANYDEFAULTVALUEKEY"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".ANYDEFAULTVALUEKEY", string.Empty);
                type = 3;
            }

            object result = this.GetDataFromExpressionData1(sDataExpression, out cacheType, workpaperInfo, DataSourceReturnType.Data);
            if (result != null)
            {
                if (result is IObjectProperty && type != 0)
                {
                    BaseDREData data = new BaseDREData();
                    if (type == 1)
                    {
                        data.Value = ((result as IObjectProperty)).DefaultValueKey;
                    }
                    if (type == 2)
                    {
                        data.Value = ((result as IObjectProperty)).DefaultValueKey2;
                    }
                    if (type == 3)
                    {
                        // For type 3 the keys are joined with ';' even when one is empty, so "K1"
                        // and an empty key give "K1;".
                        data.Value = ((result as IObjectProperty)).DefaultValueKey + ";" + ((result as IObjectProperty)).DefaultValueKey2;
                    }
                    return data;
                }
                return result as IDREData;
            }
            return null;
        }

        private IDREData HandleRecommendedAnswerExpression(string sDataExpression, IWorkpaperInfo workpaperInfo)
        {
            if (sDataExpression.Trim().ToUpper().EndsWith(".RECOMMENDEDANSWER"))
            {
                sDataExpression = sDataExpression.Trim().ToUpper().Replace(".RECOMMENDEDANSWER", string.Empty);
                CacheType cacheType = CacheType.None;
                // The suffix is removed and the rest resolved without the dispatcher. A property
                // result yields its RecommendedAnswer, and anything else yields null.
                object result = this.GetDataFromExpressionData1(sDataExpression, out cacheType, workpaperInfo, DataSourceReturnType.Data);
                if (result != null)
                {
                    if (result is IObjectProperty)
                    {
                       return ((result as IObjectProperty)).RecommendedAnswer;
                    }
                }
            }
            return null;
        }

        private IDREData HandleOtherInformationExpression(string sDataExpression, IWorkpaperInfo workpaperInfo)
        {
            try
            {
                // Looks in the "OtherInformation" collection of the COMMON container of the
                // primary major container list. It then reads the "value" cell of the row whose
                // key remains after the stripping below.
                IObjectCollection collObject = this.binderDataSource.GetCollection(workpaperInfo.TitleID, "PRIMARYMAJORCONTAINERLIST", "COMMON", "OtherInformation");
                if (collObject != null)
                {
                    sDataExpression = sDataExpression.Trim().ToUpper().Replace("OtherInformation", string.Empty);
                    sDataExpression = sDataExpression.Trim().ToUpper().Replace(".value", string.Empty);
                    // Square brackets are removed so that a bracketed key is looked up by its bare
                    // text.
                    sDataExpression = sDataExpression.Trim().ToUpper().Replace("[", string.Empty);
                    sDataExpression = sDataExpression.Trim().ToUpper().Replace("]", string.Empty);
                    IObject obj = collObject.GetRowByKey(sDataExpression);
                    if (obj != null)
                    {
                        IObjectProperty objPeroerpty = obj.SearchCellsBasedOnKey("value");
                        if (objPeroerpty != null)
                        {
                            return objPeroerpty as IDREData;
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
        #endregion

        #region "IDisposable Members"

        public void Dispose()
        {
            try
            {
                // Releases the source references, then clears and drops the parser cache.
                // Afterwards, calls that parse expressions fail inside GetExpressionParser and get
                // null, and calls that touch a source throw and are traced.
                this.binderDataSource = null;
                this.contentLibraryDataSource = null;
                this.engagementDataSource = null;

                this.expressionParserList.ClearList();
                this.expressionParserList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion "IDisposable Members"

        /// <summary>
        /// THIS IS MADE PUBLIC ONLY FOR BACKWARD COMPATIBILITY, WHICL IS USED IN COompactUITitleEAP
        /// Property. Once COmpactUITitleEAP is upgrade, this code can be taken off.
        /// </summary>
        /// <param name="strDataReferenceExpression"></param>
        /// <param name="workPaperInfo"></param>
        /// <returns></returns>
        [Obsolete()]
        public IDataReferenceModel GetDataReferenceModel(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                // Blank expressions return null before the workpaper is checked.
                if (strDataReferenceExpression == null || strDataReferenceExpression.Trim() == string.Empty)
                {
                    return null;
                }
                if (workPaperInfo == null)
                {
                    GaldalinTrace.WriteLine("Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                    return null;
                }

                // The parsed expression, taken from the cache or newly built, supplies the title's
                // data reference model.
                ExpressionParserList parserList = this.GetExpressionParser(strDataReferenceExpression, workPaperInfo);
                return parserList.GetDataModel(workPaperInfo.TitleID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method gets the Data string value given the Data Reference Expression
        /// </summary>
        /// <param name="strDataExpression">Expression for which the value has to be fetched</param>
        /// <param name="cacheType">Out parameter which tells how cached has to be done</param>
        /// <param name="workPaperInfo">Workpaper calling the expression</param>
        /// <returns>value of the expression in object form</returns>
        [Obsolete()]
        private object GetDataThroughOlderWay(string strDataExpression, out CacheType cacheType, IWorkpaperInfo workPaperInfo)
        {
            cacheType = CacheType.None;
            try
            {
                string[] arrStrParameters = null;

                List<string> lstParameters = null;
                string strSetterExpression = string.Empty;
                object returnValue = null;
                DataSourceModel dataSourceModel = null;
                DREParameters dreParemeters = null;
                ExpressionParserList parserList = null;

                // The parsed expression provides both the method parameters and the data reference
                // model used to choose a store.
                parserList = this.GetExpressionParser(strDataExpression, workPaperInfo);
                lstParameters = parserList.GetExpressionParametersList();

                //This is a dynamic method, since we don't know what all data sources will be available in future
                returnValue = GetDataSourceObject(parserList, out dataSourceModel, out strSetterExpression, workPaperInfo.TitleID);
                // The parameter object carries the data source model, the expression, the binder
                // ID when a binder is set, and the workpaper.
                dreParemeters = new DREParameters(dataSourceModel, strDataExpression);

                if (this.binderDataSource != null)
                {
                    dreParemeters.BinderId = this.binderDataSource.ID;
                }
                dreParemeters.WorkPaperInfo = workPaperInfo;

                // Without a matching store nothing is queried, null is returned and the cache type
                // stays None; on success the cache type comes from the data source model.
                if (returnValue != null)
                {
                    arrStrParameters = lstParameters.ToArray();
                    object retVal = GetDataForExpression(returnValue as BaseDREDataStore, dreParemeters, arrStrParameters);

                    cacheType = dataSourceModel.DataCacheType;

                    return retVal;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the DRE value for Direct Call Data Source Type.
        /// To simplify program and we can reuse existing code for title based rules
        /// </summary>
        /// <param name="dreParemeters">Parameters related to DRE ( Xml nodes for data source ) </param>
        /// <param name="dataSource">Datasource object to get the data</param>
        /// <param name="arrParameters">method parameters</param>
        /// <returns>object depending on the type of the datasource</returns>
        [Obsolete()]
        private object GetDirectCallData(IDREParameters dreParemeters, BaseDREDataStore dataSource, params string[] arrParameters)
        {
            try
            {
                if (dreParemeters != null && dreParemeters.DataSourceModel != null)
                {
                    // The data source model's return type decides whether the store is asked for a
                    // collection or for single data.
                    DataSourceReturnType returnType = dreParemeters.DataSourceModel.ReturnType;

                    if (returnType == DataSourceReturnType.Collection)
                    {
                        return dataSource.GetCollection(dreParemeters, arrParameters);
                    }
                    else
                    {
                        return dataSource.GetData(dreParemeters, arrParameters);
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
        /// Returns the DRE value if the Data source type is Dynamic Call
        /// </summary>
        /// <param name="dreParemeters"> Parameters required to the method are taken from this structure</param>
        /// <param name="dataSource"> Datasource where we have to make the dynamic call </param>
        /// <param name="arrParameters"> parameters of the method </param>
        /// <returns></returns>
        [Obsolete()]
        private object GetDataFromReflection(IDREParameters dreParemeters, BaseDREDataStore dataSource, params string[] arrParameters)
        {
            try
            {
                if (dreParemeters != null && dreParemeters.DataSourceModel != null)
                {
                    //Get the Return type
                    DataSourceReturnType returnType = dreParemeters.DataSourceModel.ReturnType;

                    // Makes the same choice as the direct call, but through the store's
                    // reflection-based methods.
                    if (returnType == DataSourceReturnType.Collection)
                    {
                        return dataSource.GetCollectionFromReflection(dreParemeters, arrParameters);
                    }
                    else
                    {
                        return dataSource.GetDataFromReflection(dreParemeters, arrParameters);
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
        /// Returns the Setter Expression ( X part of X.Y.Z ) and the DataSource object
        /// </summary>
        /// <param name="parserList">Parser list of the data expression which has to be evaluated</param>
        /// <param name="dataSourceModel">DataSourceModel returned from the parser list </param>
        /// <param name="strDataSetterExpression">string of the X from X.Y.Z expression</param>
        /// <returns>BaseDREDataStore object</returns>
        [Obsolete()]
        private BaseDREDataStore GetDataSourceObject(ExpressionParserList parserList, out DataSourceModel dataSourceModel, out string strDataSetterExpression, string titleID)
        {
            dataSourceModel = null;
            strDataSetterExpression = string.Empty;
            DataReferenceModel dataReferenceModel = null;

            try
            {
                if (parserList != null)
                {
                    // The setter source and data source model are reported even when no store
                    // matches.
                    dataReferenceModel = parserList.GetDataModel(titleID);
                    if (dataReferenceModel != null)
                    {
                        dataSourceModel = dataReferenceModel.DataSourceModel;
                        strDataSetterExpression = dataReferenceModel.SetterSource;
                        if (dataReferenceModel.DataSourceModel.Source != null)
                        {
                            // The model names its store, and the name is compared trimmed and
                            // uppercased. An unknown name, or a source that is not a
                            // BaseDREDataStore, gives null.
                            switch (dataReferenceModel.DataSourceModel.Source.Trim().ToUpper())
                            {
                                //Point to appropriate data source
                                case "IDREBINDERDATASTORE":
                                    return this.binderDataSource as BaseDREDataStore;
                                case "IDRECONTENTLIBRARY":
                                    return this.contentLibraryDataSource as BaseDREDataStore;
                                case "IDREENGAGEMENT":
                                    return this.engagementDataSource as BaseDREDataStore;
                            }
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
        /// Gets the data value for the given expression
        /// </summary>
        /// <param name="dataSource">BaseDREDataStore object</param>
        /// <param name="dreParemeters">Parameters required to query data from any data store</param>
        /// <param name="parameters">optional method parameters</param>
        /// <returns></returns>
        [Obsolete()]
        private object GetDataForExpression(BaseDREDataStore dataSource, IDREParameters dreParemeters, string[] parameters)
        {
            try
            {
                if (dreParemeters != null && dreParemeters.DataSourceModel != null)
                {
                    // Direct calls and reflection calls are the two data source types handled; any
                    // other type gives null.
                    switch (dreParemeters.DataSourceModel.DataSourceType)
                    {
                        case DataSourceModelType.DirectCall:
                            return GetDirectCallData(dreParemeters, dataSource, parameters);
                        case DataSourceModelType.ReflectionCall:
                            return GetDataFromReflection(dreParemeters, dataSource, parameters);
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
        /// Returns the parser list object given the datareference expression
        /// </summary>
        /// <param name="strDataExpression">Data expression to be parsed</param>
        /// <returns></returns>
        [Obsolete()]
        private ExpressionParserList GetExpressionParser(string strDataExpression, IWorkpaperInfo workPaperInfo)
        {
            ExpressionParserList parserList = null;
            try
            {
                // The cache is keyed by workpaper and trimmed, uppercased text, but a miss builds
                // the parser from the text as given. Expressions that differ only in case or
                // surrounding spaces therefore share whichever parser was built first.
                if (this.expressionParserList.GetExpressionList(workPaperInfo, strDataExpression.Trim().ToUpper(), out parserList))
                {
                    return parserList;
                }
                else
                {
                    parserList = new ExpressionParserList();
                    parserList.CreateList(strDataExpression);
                    this.expressionParserList.AddExpressionList(workPaperInfo, strDataExpression.Trim().ToUpper(), parserList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return parserList;
        }

        [Obsolete()]
        public ExpressionType GetExpressionTypeOlderWay(string strDataReferenceExpression, IWorkpaperInfo workPaperInfo)
        {
            try
            {
                if (strDataReferenceExpression == null || strDataReferenceExpression.Trim() == string.Empty)
                {
                    return ExpressionType.None;
                }

                if (workPaperInfo == null)
                {
                    GaldalinTrace.WriteLine("Workpaper Info is NULL, please make sure it is not passed as NULL. ");
                    return ExpressionType.None;
                }
                DataReferenceModel dataReferenceModel = this.GetExpressionParser(strDataReferenceExpression, workPaperInfo).GetDataModel(workPaperInfo.TitleID);
                if (dataReferenceModel == null)
                {
                    return ExpressionType.None;
                }
                // The model's Type string decides the result: COLLECTION or NODE, compared trimmed
                // and uppercased. Any other value, a missing model or an error gives None.
                if (dataReferenceModel.Type.Trim().ToUpper() == "COLLECTION")
                {
                    return ExpressionType.Collection;
                }
                else if (dataReferenceModel.Type.Trim().ToUpper() == "NODE")
                {
                    return ExpressionType.Node;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return ExpressionType.None;
        }

    }
}
