/*
 * Serves string values to the data reference engine from a per-title dictionary that is built on
 * the first request for a title and reused afterwards. Both GetData overloads resolve a title ID
 * and look it up in TitleContentData. On a miss they call BuildContentData, which fills a fresh
 * ContentData first from the title's list XML through BuildContentList and AddContent, then with
 * fixed prompt texts, diagnostic type names, digit strings and workpaper names. Keys are trimmed
 * and upper-cased both when stored and when looked up, so matching ignores case and surrounding
 * spaces. The lookup methods trace any exception and return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.KnowledgeCoach.Interface;
using System.Xml;

namespace Galdalin.KnowledgeCoach.ContentLibrary
{
    /// <summary>
    /// Content library data store that serves list values and standard labels to the data reference engine.
    /// Data is built once per title and cached.
    /// </summary>
    public partial class ContentLibrary : BaseDREDataStore, IDREContentLibrary
    {
        /// <summary>
        /// Cache keyed by trimmed, upper-cased title ID. Each title's ContentData is built on its
        /// first request, and later requests reuse the same object for the life of this instance.
        /// </summary>
        private TitleSpecificContentData TitleContentData = new TitleSpecificContentData();

        /// <summary>
        /// Constructor for a basic DRE object to use in lieu of file based ContentLibrary
        /// </summary>
        public ContentLibrary(bool bLoadContentData) : base()
        {
        }
        /// <summary>
        /// This function returns the data object for the parameters passed in.
        /// </summary>
        /// <param name="dreParameters">The DRE parameters indicating what data the data source should return.</param>
        /// <param name="arrParameters">This is an array of parameters associated with the current data request.</param>
        /// <returns>A data object that implements the IDREData interface</returns>
        public override IDREData GetData(IDREParameters dreParameters, params string[] arrParameters)
        {
            // Any exception from the lookup is traced and turned into a null result, so callers
            // see a failure and a missing key the same way.
            try
            {
                // Because of params, a call with no extra arguments gets an empty array, not null,
                // and still reaches the lookup. Only an explicit null array returns null here.
                if (arrParameters != null)
                {
                    // Stored values are already IDREData, so the cast keeps the object, and a null
                    // result passes through as null.
                    return GetDREDataFromSource(dreParameters, arrParameters) as IDREData;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Direct lookup by title and key, sharing the same cache and builder as the engine path.
        /// Unlike GetDREDataFromSource, an empty titleID is not replaced with a default title, so
        /// it gets its own cache entry. A null titleID or dataKey throws inside the try and yields
        /// null.
        /// </summary>
        public IDREData GetData(string titleID, string dataKey)
        {
            // Stays null when the key is absent or anything throws.
            IDREData dataObject = null;
            try
            {
                // Title IDs that differ only in case or surrounding spaces, such as ' abc ' and
                // 'ABC', share one cache entry.
                titleID = titleID.Trim().ToUpper();
                // Normalised to match the stored form. For example, ' aud201workpaper ' becomes
                // 'AUD201WORKPAPER', which finds the entry whose Value is 'AUD_200'.
                dataKey = dataKey.Trim().ToUpper();

                ContentData contentData = null;
                // Cache miss: the title's content is built once and stored, so later calls skip
                // the XML parse.
                if (!TitleContentData.ContainsKey(titleID))
                {
                    contentData = new ContentData();
                    // A new empty instance is passed, so the builder's Clear branch runs on an
                    // empty dictionary, and this same object is cached next.
                    BuildContentData(titleID, ref contentData);
                    // BuildContentData traces its own exceptions and returns normally, so whatever
                    // it managed to add is cached here even after a failure part way through.
                    TitleContentData.Add(titleID, contentData);
                }
                else
                {
                    contentData = TitleContentData[titleID];
                }

                string dataContentKey = dataKey.Trim().ToUpper();
                // ContainsKey guards the indexer, so a missing key leaves the result null instead
                // of throwing KeyNotFoundException.
                if (contentData.ContainsKey(dataContentKey))
                {
                    dataObject = contentData[dataContentKey];
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dataObject;
        }
        /// <summary>
        /// Engine-side lookup. The title comes from the request's workpaper info, and the key comes
        /// from the binding path's BindingDataKey.
        /// </summary>
        private object GetDREDataFromSource(IDREParameters dreParameters, params string[] arrParameters)
        {
            // Returns null for any missing input, empty key, unknown key or exception.
            object resultObject = null;
            string key = string.Empty;

            try
            {
                // check if dre parameters is not null and data source model is not null and source path is not null
                if (dreParameters != null && dreParameters.DataSourceModel != null &&
                    dreParameters.DataSourceModel.SourcePath != null)
                {
                    ContentData contentData = null;

                    string titleID = string.Empty;

                    // check if we have workpaper info in dre parameters and use titleid or use default title for dummy data source for DRE Authoring
                    titleID = dreParameters.WorkPaperInfo != null ? dreParameters.WorkPaperInfo.TitleID : string.Empty;

                    // If WorkPaperInfo exists but its TitleID is null, Trim throws here, and the
                    // catch returns null rather than falling back to the default title.
                    titleID = titleID.Trim().ToUpper();

                    // Requests without workpaper info, or with a blank title, all share the cache
                    // entry of the fixed default title below, so its list XML is loaded once for
                    // all of them.
                    if (string.IsNullOrEmpty(titleID))
                    {
                        titleID = "PRECAUTION";
                    }

                    // Same build-once-and-cache step as GetData(string, string). Both paths fill
                    // one dictionary, so a title built by either one is reused by the other.
                    if (!TitleContentData.ContainsKey(titleID))
                    {
                        contentData = new ContentData();
                        BuildContentData(titleID, ref contentData);
                        TitleContentData.Add(titleID, contentData);
                    }
                    else
                    {
                        contentData = TitleContentData[titleID];
                    }

                    // A null or empty BindingDataKey makes the lookup return null without error.
                    key = dreParameters.DataSourceModel.SourcePath.BindingDataKey;

                    // check if the key to search for is not null or empty and contentData has data in it
                    if (!string.IsNullOrEmpty(key) && contentData != null && contentData.Count > 0)
                    {
                        // For example, a binding key of 'chooseAnItem ' becomes 'CHOOSEANITEM' and
                        // returns the entry whose Value is 'Choose an item'.
                        key = key.Trim().ToUpper();

                        // check if key is already in the dictionary dataobject
                        if (contentData.ContainsKey(key))
                        {
                            // set it result object
                            resultObject = contentData[key];
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is only traced, and the method returns null.
                GaldalinTrace.WriteException(ex);
            }

            return resultObject;
        }

        /// <summary>
        /// Fills contentData for one title: list-derived entries first, then the fixed entries. The
        /// order matters because every add checks ContainsKey first. A key defined in the title's
        /// list XML therefore keeps its list value, and the fixed value for that key is skipped.
        /// </summary>
        private void BuildContentData(string titleID, ref ContentData contentData)
        {
            try
            {
                // The ref parameter lets a null argument be replaced by a new dictionary that the
                // caller then sees. A non-null one is emptied so that a rebuild keeps no earlier
                // entries.
                if (contentData == null)
                {
                    contentData = new ContentData();
                }
                else
                {
                    contentData.Clear();
                }

                // List XML goes first so that its keys win over the fixed entries added below.
                BuildContentList(titleID, contentData);

                // Each fixed entry gets its own BaseDREData instance, so changing the Value of one
                // returned object does not alter any other key.
                IDREData blankObject = new BaseDREData();
                blankObject.Value = "";
                if (!contentData.ContainsKey("EMPTYSTRING"))
                {
                    contentData.Add("EMPTYSTRING", blankObject);
                }
                // Prompt texts for single-choice and multi-choice lists.
                blankObject = new BaseDREData();
                blankObject.Value = "Choose an item";
                if (!contentData.ContainsKey("CHOOSEANITEM"))
                {
                    contentData.Add("CHOOSEANITEM", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Choose all that apply";
                if (!contentData.ContainsKey("CHOOSEALLITEMS"))
                {
                    contentData.Add("CHOOSEALLITEMS", blankObject);
                }
                // Diagnostic type display names begin here. Several keys share one text; for
                // example, three keys map to 'Sign Off Missing'.
                blankObject = new BaseDREData();
                blankObject.Value = "Question Unanswered";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEUNANSWEREDQUESTION"))
                {
                    contentData.Add("DIAGNOSTICTYPEUNANSWEREDQUESTION", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Sign Off Missing";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPMISSINGSIGNOFF"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPMISSINGSIGNOFF", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Control Weakness";
                if (!contentData.ContainsKey("DIAGNOSTICTYPECONTROLWEAKNESS"))
                {
                    contentData.Add("DIAGNOSTICTYPECONTROLWEAKNESS", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Program step has been customized";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPCUSTOMIZED"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPCUSTOMIZED", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Program Step is Not Applicable";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPMARKEDNA"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPMARKEDNA", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Program Step Not Linked to Risk or Relevant Assertion";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKNOTLINKEDTOPROGRAMSTEP"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKNOTLINKEDTOPROGRAMSTEP", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Program Step Not Linked to Risk";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKSANOTLINKEDTOPROGRAMSTEP"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKSANOTLINKEDTOPROGRAMSTEP", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Risk Unaddressed";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKUNADDRESSED"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKUNADDRESSED", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Relevant Assertion Unaddressed";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERELEVANTUNADDRESSED"))
                {
                    contentData.Add("DIAGNOSTICTYPERELEVANTUNADDRESSED", blankObject);
                }
                // Digit strings stored under word keys, so bindings can read '0' to '3' as text
                // values.
                blankObject = new BaseDREData();
                blankObject.Value = "0";
                if (!contentData.ContainsKey("ZERO"))
                {
                    contentData.Add("ZERO", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "1";
                if (!contentData.ContainsKey("ONE"))
                {
                    contentData.Add("ONE", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "2";
                if (!contentData.ContainsKey("TWO"))
                {
                    contentData.Add("TWO", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "3";
                if (!contentData.ContainsKey("THREE"))
                {
                    contentData.Add("THREE", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Sign Off Missing";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROCEDUREMISSINGMISSINGSIGNOFF"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROCEDUREMISSINGMISSINGSIGNOFF", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Sign Off Missing";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEMISSINGSIGNOFF"))
                {
                    contentData.Add("DIAGNOSTICTYPEMISSINGSIGNOFF", blankObject);
                }
                // Workpaper keys map to workpaper name strings; for example, AUD601WORKPAPER
                // yields 'AUD_600_Internal_Aud_Work'.
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_600_Internal_Aud_Work";
                if (!contentData.ContainsKey("AUD601WORKPAPER"))
                {
                    contentData.Add("AUD601WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AID_600_Rely_Int_AIDitors";
                if (!contentData.ContainsKey("AID601WORKPAPER"))
                {
                    contentData.Add("AID601WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_200";
                if (!contentData.ContainsKey("AUD201WORKPAPER"))
                {
                    contentData.Add("AUD201WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Workpaper Missing";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEWORKPAPERMISSING"))
                {
                    contentData.Add("DIAGNOSTICTYPEWORKPAPERMISSING", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Workpaper Unnecessary";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEWORKPAPERUNNECESSARY"))
                {
                    contentData.Add("DIAGNOSTICTYPEWORKPAPERUNNECESSARY", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Modified Risk";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEMODIFIEDRISK"))
                {
                    contentData.Add("DIAGNOSTICTYPEMODIFIEDRISK", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "ProgramStep is not tailored";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPNOTTAILORED"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPNOTTAILORED", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Significant Matter";
                if (!contentData.ContainsKey("DIAGNOSTICTYPESIGNIFICANTMATTER"))
                {
                    contentData.Add("DIAGNOSTICTYPESIGNIFICANTMATTER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Potential Disclosure Error";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPOTENTIALDISCLOSUREOMISSION"))
                {
                    contentData.Add("DIAGNOSTICTYPEPOTENTIALDISCLOSUREOMISSION", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_CtrlsMaintSrvcOrg";
                if (!contentData.ContainsKey("KBA410WORKPAPER"))
                {
                    contentData.Add("KBA410WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_600_Work_Other_Aud";
                if (!contentData.ContainsKey("AUD602WORKPAPER"))
                {
                    contentData.Add("AUD602WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_600_Affiliate";
                if (!contentData.ContainsKey("AUD603WORKPAPER"))
                {
                    contentData.Add("AUD603WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_600_Specialist";
                if (!contentData.ContainsKey("AUD604WORKPAPER"))
                {
                    contentData.Add("AUD604WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_900_Going_Concern";
                if (!contentData.ContainsKey("AUD902WORKPAPER"))
                {
                    contentData.Add("AUD902WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_800_Rel_Prty_Trans";
                if (!contentData.ContainsKey("AUD815WORKPAPER"))
                {
                    contentData.Add("AUD815WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "No steps have been linked";
                if (!contentData.ContainsKey("NOSTEPSLINKED"))
                {
                    contentData.Add("NOSTEPSLINKED", blankObject);
                }
                // Shares its text with DIAGNOSTICTYPERISKNOTLINKEDTOPROGRAMSTEP, so either key
                // gives the same label.
                blankObject = new BaseDREData();
                blankObject.Value = "Program Step Not Linked to Risk or Relevant Assertion";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPNOTLINKEDTORISK"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPNOTLINKEDTORISK", blankObject);
                }
                // This key and DIAGNOSTICTYPERISKSOURCEINCOMPLETE both resolve to 'Risk
                // Incomplete'.
                blankObject = new BaseDREData();
                blankObject.Value = "Risk Incomplete";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKINCOMPLETE"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKINCOMPLETE", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Risk Incomplete";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKSOURCEINCOMPLETE"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKSOURCEINCOMPLETE", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Incomplete Information";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEINCOMPLETEINFORMATION"))
                {
                    contentData.Add("DIAGNOSTICTYPEINCOMPLETEINFORMATION", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Risk Incorrectly Addressed";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKINCORRECTLYADDRESSED"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKINCORRECTLYADDRESSED", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Risk Partially Addressed";
                if (!contentData.ContainsKey("DIAGNOSTICTYPERISKPARTIALLYADDRESSED"))
                {
                    contentData.Add("DIAGNOSTICTYPERISKPARTIALLYADDRESSED", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Program Step Linked Incorrectly";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPROGRAMSTEPLINKEDINCORRECTLY"))
                {
                    contentData.Add("DIAGNOSTICTYPEPROGRAMSTEPLINKEDINCORRECTLY", blankObject);
                }
                // The number in a KBA key need not match the number in its name; for example,
                // KBA403WORKPAPER maps to 'KBA_400_CashRecptCycle'.
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_200_EngAccpt";
                if (!contentData.ContainsKey("KBA201WORKPAPER"))
                {
                    contentData.Add("KBA201WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_200_EngContue";
                if (!contentData.ContainsKey("KBA202WORKPAPER"))
                {
                    contentData.Add("KBA202WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_CashRecptCycle";
                if (!contentData.ContainsKey("KBA403WORKPAPER"))
                {
                    contentData.Add("KBA403WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_InvCycle";
                if (!contentData.ContainsKey("KBA404WORKPAPER"))
                {
                    contentData.Add("KBA404WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_CashDisbCycle";
                if (!contentData.ContainsKey("KBA405WORKPAPER"))
                {
                    contentData.Add("KBA405WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_PayrollCycle";
                if (!contentData.ContainsKey("KBA406WORKPAPER"))
                {
                    contentData.Add("KBA406WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_TreasCycle";
                if (!contentData.ContainsKey("KBA407WORKPAPER"))
                {
                    contentData.Add("KBA407WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "KBA_400_IncTxCycle";
                if (!contentData.ContainsKey("KBA408WORKPAPER"))
                {
                    contentData.Add("KBA408WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Potential Error";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPOTENTIALERROR"))
                {
                    contentData.Add("DIAGNOSTICTYPEPOTENTIALERROR", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "WorkPaper Reference Missing";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEWORKPAPERREFERENCEMISSING"))
                {
                    contentData.Add("DIAGNOSTICTYPEWORKPAPERREFERENCEMISSING", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Potential Over Auditing ";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPOTENTIALOVERAUDITING"))
                {
                    contentData.Add("DIAGNOSTICTYPEPOTENTIALOVERAUDITING", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Potential Missing Disclosure";
                if (!contentData.ContainsKey("DIAGNOSTICTYPEPOTENTIALMISSINGDISCLOSURE"))
                {
                    contentData.Add("DIAGNOSTICTYPEPOTENTIALMISSINGDISCLOSURE", blankObject);
                }
                // AUD815WORKPAPER is already present from the earlier block, so this guard finds
                // it and the first object stays in place.
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_800_Rel_Prty_Trans";
                if (!contentData.ContainsKey("AUD815WORKPAPER"))
                {
                    contentData.Add("AUD815WORKPAPER", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "AUD_900_Fraud";
                if (!contentData.ContainsKey("AUD903WORKPAPER"))
                {
                    contentData.Add("AUD903WORKPAPER", blankObject);
                }
                // General labels used outside the diagnostic and workpaper groups.
                blankObject = new BaseDREData();
                blankObject.Value = "Max";
                if (!contentData.ContainsKey("MAX"))
                {
                    contentData.Add("MAX", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "Specific Risk";
                if (!contentData.ContainsKey("SPECIFICRISK"))
                {
                    contentData.Add("SPECIFICRISK", blankObject);
                }
                blankObject = new BaseDREData();
                blankObject.Value = "N/A";
                if (!contentData.ContainsKey("NOTAPPLICABLE"))
                {
                    contentData.Add("NOTAPPLICABLE", blankObject);
                }
            }
            catch (Exception ex)
            {
                // A failure is traced and swallowed. Entries added before it stay, and the caller
                // caches the partly filled dictionary.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Turns the title's list XML into entries. The expected shape is contentdata/lists/list
        /// elements, each with a key and an optional customizeanswer attribute, holding listitem
        /// children with key and value attributes. Each item becomes its own entry. Each list
        /// becomes one more entry whose Value joins the item values, and whose ValueKey joins the
        /// item keys, with '|'.
        /// </summary>
        private void BuildContentList(string titleID, ContentData contentData)
        {
            try
            {
                string key = string.Empty;
                string value = string.Empty;
                string valueKey = string.Empty;
                string concatValues = string.Empty;
                XmlNodeList xmlListItems = null;
                string strXML = string.Empty;
                XmlDocument xmlDoc = new XmlDocument();
                bool customizeAnswer = false;
                // Fetched through the static GetListManagerXML, which asks the factory's content
                // library. A null or empty string adds no list entries.
                strXML = GetListManagerXML(titleID);
                if (!string.IsNullOrEmpty(strXML))
                {
                    // Malformed XML throws here and is traced by the catch below, so no list
                    // entries are added.
                    xmlDoc.LoadXml(strXML);
                    // For example, <list key='YesNo'><listitem key='Y' value='Yes'/><listitem
                    // key='N' value='No'/></list> adds Y with 'Yes', N with 'No', and YESNO with
                    // Value 'Yes|No' and ValueKey 'Y|N'.
                    foreach (XmlElement ele in xmlDoc.SelectNodes("contentdata/lists/list") as XmlNodeList)
                    {
                        // Reset for each list so that values from one list are not joined onto the
                        // next.
                        concatValues = string.Empty;
                        xmlListItems = ele.SelectNodes("listitem");
                        // Only the text 'true', in any case and with surrounding spaces, turns
                        // CustomizeAnswer on. A missing attribute reads as an empty string and
                        // gives false.
                        customizeAnswer = ele.GetAttribute("customizeanswer").Trim().ToUpper() == "TRUE" ? true : false;
                        foreach (XmlElement xmlListItem in xmlListItems)
                        {
                            key = xmlListItem.GetAttribute("key");
                            value = xmlListItem.GetAttribute("value");
                            // Items are added with CustomizeAnswer false. Their ValueKey is the
                            // key as written, while AddContent upper-cases the dictionary key.
                            AddContent(key, value, key, contentData, false);
                            // The first item starts both joined strings, and each later item is
                            // appended after a '|' separator.
                            if (concatValues != string.Empty)
                            {
                                concatValues = concatValues + "|" + value;
                                valueKey = valueKey + "|" + key;
                            }
                            else
                            {
                                concatValues = value;
                                valueKey = key;
                            }
                        }
                        // A list element without a key attribute gives an empty key, which
                        // AddContent skips, so only that list's items are stored.
                        key = ele.GetAttribute("key");
                        // The list entry is added after its items, so if the list key equals one
                        // of its item keys, the item's entry is kept.
                        AddContent(key, concatValues, valueKey, contentData, customizeAnswer);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is traced, and entries added before it remain in contentData.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Adds one entry under the trimmed, upper-cased key and returns true. Returns false for a
        /// null or empty key, a key already present, or an exception. The first value stored for a
        /// key is kept, so its Value, ValueKey and CustomizeAnswer all come from that first add.
        /// </summary>
        private bool AddContent(string strKey, string strValue, string strValueKey, ContentData contentData, bool bCustomizeAnswer)
        {
            try
            {
                if (!string.IsNullOrEmpty(strKey))
                {
                    // The object is built before the duplicate check and is simply dropped when
                    // the key already exists.
                    BaseDREData data = new BaseDREData();
                    data.Value = strValue;
                    data.ValueKey = strValueKey;

                    // Upper-casing makes 'Yes' and 'YES' the same key, so whichever comes second
                    // is rejected.
                    strKey = strKey.Trim().ToUpper();
                    if (!contentData.ContainsKey(strKey))
                    {
                        data.CustomizeAnswer = bCustomizeAnswer;
                        contentData.Add(strKey, data);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        #region IDREContentLibrary Members

        /// <summary>
        /// Hands the engine this instance through its content library interface. The using block
        /// disposes the timer on every exit path, including the return.
        /// </summary>
        public IDREContentLibrary GetDataStoreForDRE()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    return (IDREContentLibrary)this;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Field initialisers run for this constructor too, so a new instance starts with an empty
        /// title cache.
        /// </summary>
        public ContentLibrary()
        {
        }

        /// <summary>
        /// Map from upper-cased data key to its value object for one title. The default string
        /// comparer is case-sensitive, which is why keys are upper-cased both when stored and when
        /// looked up.
        /// </summary>
        internal class ContentData : Dictionary<string, IDREData>
        {
            public ContentData()
            {
            }
        }

        /// <summary>
        /// Map from upper-cased title ID to that title's built ContentData, used as the cache by
        /// both GetData paths.
        /// </summary>
        internal class TitleSpecificContentData : Dictionary<string, ContentData>
        {
            public TitleSpecificContentData()
            {
            }
        }
    }
}
