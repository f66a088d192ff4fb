/*
 * Models one property cell of a row in an object collection: a display Value, a separator-joined
 * ValueKey, two alternative sets of defaults, and a PropertyState that records how the value
 * relates to those defaults. SetValueAndValueKey turns keys into display text through a dynamic
 * list, the title's global list or the cell's own CustomDataList, then calls SetState to classify
 * the result. The reset paths (ResetAnswer, RejectCustomization, ApplyRFSettings and the
 * VISIBLE/ISDELETED handling in OnPropertyChanged) all end in SetDefaultValueAndValueKey followed
 * by SetDefaultCustomisationState. Serialize, Deserialize and SerializeForDB write or read the
 * cell as XML. Most methods catch and trace exceptions; the serialization methods also rethrow
 * them.
 */
using System;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Adds cell-specific data, value resolution, reset and serialization to BaseDREData. The
    /// explicit IObjectProperty members below only forward to the base class, so callers using the
    /// interface and callers using the class read and write the same storage.
    /// </summary>
    public class ObjectProperty : BaseDREData, IObjectProperty
    {
        /// <summary>
        /// Forwards to BaseDREData.Key, so a key set through the interface is the one Serialize,
        /// GetDiagnosticsID and the VISIBLE/ISDELETED checks read.
        /// </summary>
        string IObjectProperty.Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                base.Key = value;
            }
        }

        /// <summary>
        /// Forwards to the base collection reference. Most methods reach the container, binder data
        /// store and rule engine through this link, so it must be set before they run.
        /// </summary>
        IObjectCollection IObjectProperty.MainObjectCollection
        {
            get
            {
                return base.MainObjectCollection;
            }
            set
            {
                base.MainObjectCollection = value;
            }
        }

        /// <summary>
        /// Forwards to the base parent list. Its ParentRow supplies the row key, reset conditions
        /// and sibling lookups.
        /// </summary>
        BaseObjectPropertyList IObjectProperty.ParentPropertyList
        {
            get
            {
                return base.ParentPropertyList;
            }
            set
            {
                base.ParentPropertyList = value;
            }
        }

        /// <summary>
        /// Backing field for Guid. The setter also copies the value into Id.
        /// </summary>
        private string m_Guid;
        /// <summary>
        /// Setting Guid also overwrites Id. Deserialize relies on this order: it sets Guid first
        /// and then Id, so an explicit id attribute wins over the Guid.
        /// </summary>
        public string Guid
        {
            get
            {
                return m_Guid;
            }
            set
            {
                m_Guid = value;
                this.Id = value;
            }
        }

        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Decides which reset and retention branches apply. ObjectPropertyType.none is skipped by
        /// RejectCustomization and SetCorrectState, and ResetAnswer and ApplyRFSettings act only on
        /// the types they list.
        /// </summary>
        public ObjectPropertyType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Classification of Value against its defaults, computed by SetState, SetCorrectState and
        /// SetDefaultCustomisationState. It is written as an integer by SerializeForDB.
        /// </summary>
        public PropertyState State
        {
            get;
            set;
        }

        //Properties
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Fallback retention choice for list-like types. ApplyRFSettings reads it only when the
        /// workpaper's own RFRetainData is None.
        /// </summary>
        public RFRetainData PresentationRFRetainData
        {
            get;
            set;
        }

        /// <summary>
        /// Text default used when IsDefaultValueForReset is false. SetState and SetCorrectState
        /// compare Value against it.
        /// </summary>
        public string DefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses the second pair (DefaultValue2/DefaultValueKey2) in the reset getters.
        /// ResetAnswer also forces State to None after resetting when this is true.
        /// </summary>
        public bool IsDefaultValueForReset
        {
            get;
            set;
        }

        public string DefaultValue2
        {
            get;
            set;
        }

        /// <summary>
        /// Key default, resolved into text by SetValueAndValueKey when IsDefaultValueSpecifiedAsKey
        /// is true. SetState compares ValueKey against it on titles that use the new data model.
        /// </summary>
        public string DefaultValueKey
        {
            get;
            set;
        }

        public string DefaultValueKey2
        {
            get;
            set;
        }

        /// <summary>
        /// When true, a reset resolves the default key into text through SetValueAndValueKey
        /// instead of copying DefaultValue directly.
        /// </summary>
        public bool IsDefaultValueSpecifiedAsKey
        {
            get;
            set;
        }

        /// <summary>
        /// Cell-local option list. It is the last lookup in SetValueAndValueKey, it is written into
        /// AnswerListInfo by SerializeForDB, ApplyCustomization replaces it and Dispose clears it.
        /// </summary>
        public OptionDataList CustomDataList
        {
            get;
            set;
        }

        public ContentFormatTypes ContentFormatType
        {
            get;
            set;
        }

        /// <summary>
        /// Map key passed to the content library in SetCorrectState. When empty, the
        /// content-library default is not fetched and DefaultValue is used instead.
        /// </summary>
        public string MapKey
        {
            get;
            set;
        }

        /// <summary>
        /// While false, RunOnPropertyChangeRule skips the change rule. CancelPropertyChange holds
        /// it false only while it assigns Value, and it starts as true.
        /// </summary>
        private bool m_PerformPropertyUpdate = true;

        /// <summary>
        /// Key of the dynamic list used to resolve value keys. SetValueAndValueKey stores the first
        /// key it is given and reuses the stored key when called without one.
        /// </summary>
        public string DynamicListKey
        {
            get;
            set;
        }

        /// <summary>
        /// This element stores floatie map info from old title.
        /// </summary>
        public XElement FloatieMapInfoForOldTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Requests dynamic-list value replacement in ApplyCustomization. It is read together with
        /// DynamicListKey and cleared there once the replacement step has run, even when no title
        /// extension was found.
        /// </summary>
        public bool DoNeedValueReplacement
        {
            get;
            set;
        }

        /// <summary>
        /// Asks ApplyCustomization to fill an empty ValueKey from this object's DefaultValueKey and
        /// DefaultValue. The flag is cleared after that copy.
        /// </summary>
        public bool NeedValueKeyReplacementForDefaultValue
        {
            get;
            set;
        }

        //Methods
        public ObjectProperty(IObjectCollection table, BaseObjectPropertyList parentCellList)
        {
            // The collection and parent list are stored first because other members reach the
            // container through them. The fields assigned below are set to empty or neutral
            // values, so later comparisons on them see empty strings rather than null. Value
            // itself is not assigned here.
            this.MainObjectCollection = table;
            this.ParentPropertyList = parentCellList;

            //Initialize
            this.LastSavedValue = string.Empty;
            this.LastSavedValueKey = string.Empty;
            this.Type = ObjectPropertyType.none;
            this.DefaultValue = string.Empty;
            this.DefaultValue2 = string.Empty;
            this.IsDefaultValueForReset = false;
            this.DefaultValueKey = string.Empty;
            this.DefaultValueKey2 = string.Empty;
            this.IsDefaultValueSpecifiedAsKey = false;
            // The option list is created with this cell as its owner, so lookups in
            // SetValueAndValueKey never meet a null list on a freshly built cell.
            this.CustomDataList = new OptionDataList(this);
            this.ContentFormatType = ContentFormatTypes.None;

            this.PresentationRFRetainData = RFRetainData.None;
            this.DynamicListKey = string.Empty;
            this.DoNeedValueReplacement = false;
            this.NeedValueKeyReplacementForDefaultValue = false;
        }

        /// <summary>
        /// Resolves each key in valueKeys to display text and joins the texts with the same
        /// separator. With a dynamic list the lookup order is: that list's floatie options, then
        /// the global list, then CustomDataList. Without a dynamic list it is the global list, then
        /// CustomDataList. A key that matches nothing contributes an empty segment, so its position
        /// is kept. Example: two keys that resolve to T1 and T2 give T1, separator, T2.
        /// </summary>
        public void SetValueAndValueKey(string valueKeys, string dynamicListKey)
        {
            try
            {
                IDREData dynamicListDataModel = null;
                IDREData globalListDataModel = null;
                OptionDataList floatieListForDynamicProp = null;
                string tempValue = string.Empty;
                // A null valueKeys throws here. The exception is traced by the catch below, and
                // Value, ValueKey and State are left unchanged.
                string[] valueKeyArr = valueKeys.Split(Constants.FloatieSeparator);
                string valueText = string.Empty;

                // An explicit dynamicListKey takes priority for this call. It is stored only if no
                // key was stored before, so the first stored dynamic list stays on the cell.
                if (!string.IsNullOrEmpty(dynamicListKey))
                {
                    dynamicListDataModel = this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.GetDREData(dynamicListKey, this.ParentPropertyList.ParentRow.MainObjectCollection.Container);
                    floatieListForDynamicProp = CommonFunctions.GetFloatieList(dynamicListDataModel);

                    if (string.IsNullOrEmpty(this.DynamicListKey))
                        this.DynamicListKey = dynamicListKey;
                }
                else if (!string.IsNullOrEmpty(this.DynamicListKey))
                {
                    dynamicListDataModel = this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.GetDREData(this.DynamicListKey, this.ParentPropertyList.ParentRow.MainObjectCollection.Container);
                    floatieListForDynamicProp = CommonFunctions.GetFloatieList(dynamicListDataModel);
                }

                foreach (string valueKey in valueKeyArr)
                {
                    // No dynamic list: the title's global list is consulted first, then the cell's
                    // own options.
                    if (dynamicListDataModel == null)
                    {
                        tempValue = string.Empty;
                        globalListDataModel =
                            this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList
                            (this.MainObjectCollection.Container.TitleID, valueKey);

                        if (globalListDataModel == null)
                        {
                            OptionData optionData = this.CustomDataList.FirstOrDefault(pred => pred.TextKey.IsStringEqual(valueKey));
                            if (optionData != null)
                                tempValue = optionData.Text;
                        }
                        else
                        {
                            tempValue = globalListDataModel.Value;
                        }

                        valueText = valueText + tempValue + Constants.FloatieSeparator;
                    }
                    else
                    {
                        // Dynamic list present: if it produced no floatie list, the segment stays
                        // empty and neither the global list nor CustomDataList is consulted.
                        tempValue = string.Empty;

                        if (floatieListForDynamicProp != null)
                        {
                            OptionData optionData = floatieListForDynamicProp.FirstOrDefault(pred => pred.TextKey.IsStringEqual(valueKey));
                            if (optionData != null)
                            {
                                tempValue = optionData.Text;
                            }
                            else
                            {
                                globalListDataModel =
                                this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList
                                (this.MainObjectCollection.Container.TitleID, valueKey);

                                if (globalListDataModel == null)
                                {
                                    OptionData optionData1 = this.CustomDataList.FirstOrDefault(pred => pred.TextKey.IsStringEqual(valueKey));
                                    if (optionData1 != null)
                                        tempValue = optionData1.Text;
                                }
                                else
                                {
                                    tempValue = globalListDataModel.Value;
                                }
                            }
                        }

                        valueText = valueText + tempValue + Constants.FloatieSeparator;
                    }
                }

                // TrimEnd strips every trailing separator, not just the one added last. So
                // unresolved keys at the end disappear. Example: K1 resolves to T1 and K2 to
                // nothing, which builds T1 plus separator plus empty plus separator; after
                // trimming it becomes just T1.
                valueText = valueText.EndsWith(Constants.FloatieSeparator.ToString()) ?
                    valueText.TrimEnd(Constants.FloatieSeparator) : valueText;

                // When the resolved text equals the current Value but the keys differ,
                // DoTriggerChange is set, because the Value assignment below leaves the text
                // itself unchanged.
                if (this.Value.IsStringEqual(valueText))
                {
                    if (!this.ValueKey.IsStringEqual(valueKeys))
                    {
                        this.DoTriggerChange = true;
                    }
                }

                // ValueKey is assigned before Value, then SetState recomputes State from the new
                // pair.
                this.ValueKey = valueKeys;
                this.Value = valueText;

                this.SetState();
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// The key route runs full resolution and SetState. The text route clears ValueKey, copies
        /// the default text and leaves State alone, which is why the reset callers follow this with
        /// SetDefaultCustomisationState.
        /// </summary>
        public void SetDefaultValueAndValueKey()
        {
            if (this.IsDefaultValueSpecifiedAsKey)
            {
                this.SetValueAndValueKey(this.GetDefaultValueKeyForReset(), string.Empty);
            }
            else
            {
                this.ValueKey = string.Empty;
                this.Value = this.GetDefaultValueForReset();
            }
        }

        /// <summary>
        /// Returns DefaultValue2 when IsDefaultValueForReset is set, otherwise DefaultValue.
        /// </summary>
        public string GetDefaultValueForReset()
        {
            if (this.IsDefaultValueForReset)
            {
                return this.DefaultValue2;
            }
            else
            {
                return this.DefaultValue;
            }
        }

        /// <summary>
        /// Key counterpart of GetDefaultValueForReset, using the same flag to choose
        /// DefaultValueKey2 or DefaultValueKey.
        /// </summary>
        public string GetDefaultValueKeyForReset()
        {
            if (this.IsDefaultValueForReset)
            {
                return this.DefaultValueKey2;
            }
            else
            {
                return this.DefaultValueKey;
            }
        }

        /// <summary>
        /// Writes a cell element with identity, key, enable and content format attributes, and a
        /// value child. It returns null when Value is null, so callers must handle a null node. An
        /// empty Value is still written.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xmlDocument, WorkpaperBasedChangedList workpaperChanges)
        {
            try
            {
                XmlElement xmlElement = null;
                XmlElement value = null;
                //Save even when value is string.Empty (This is bcos some of
                //the columns wud save the empty string.. if not, we wd revert to view's value on load which is incorrect behaviour.
                if (this.Value != null)
                {
                    xmlElement = xmlDocument.CreateElement("cell");
                    xmlElement.SetAttribute("Guid", this.Guid);
                    xmlElement.SetAttribute("id", this.Id); //id
                    xmlElement.SetAttribute("key", this.Key); //key
                    xmlElement.SetAttribute("enable", this.Enabled.ToString());
                    xmlElement.SetAttribute("cntfrmt", this.ContentFormatType.ToString());
                    value = xmlDocument.CreateElement("value");
                    value.InnerText = this.Value;

                    xmlElement.AppendChild(value);
                }

                return xmlElement;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Reads back what Serialize writes. A missing cntfrmt attribute yields an empty string,
        /// which makes Enum.Parse throw. A missing value child causes a null dereference. Both are
        /// traced and rethrown. A missing or unparsable enable attribute falls back to false
        /// through GetBoolSafely.
        /// </summary>
        public override void Deserialize(XmlNode xmlNode)
        {
            try
            {
                if (xmlNode == null)
                    return;

                // Guid is assigned before Id because its setter overwrites Id. The id attribute
                // read next therefore determines the final Id.
                this.Guid = ((XmlElement)xmlNode).GetAttribute("Guid");
                this.Id = ((XmlElement)xmlNode).GetAttribute("id"); //id
                this.Key = ((XmlElement)xmlNode).GetAttribute("key"); //key
                this.ContentFormatType = (ContentFormatTypes)Enum.Parse(typeof(ContentFormatTypes), ((XmlElement)xmlNode).GetAttribute("cntfrmt"), true);
                this.Enabled = CommonFunctions.GetBoolSafely(((XmlElement)xmlNode).GetAttribute("enable"), false);

                this.Value = xmlNode.SelectSingleNode("value").InnerText;

            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Runs the configured change rule only when rules are not blocked, updates are not
        /// suspended by CancelPropertyChange, and a rule is configured. The rule receives this cell
        /// and its OldValue as arguments.
        /// </summary>
        public override void RunOnPropertyChangeRule()
        {
            try
            {
                if (!this.RunRuleBlocked && m_PerformPropertyUpdate && !string.IsNullOrEmpty(this.OnPropertyChangeRule))
                {
                    this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.ExecuteDRE(this.OnPropertyChangeRule, this.MainObjectCollection.Container, new object[] { this, this.OldValue });
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Runs the diagnostics rule with this cell as its only argument, without checking that a
        /// rule is set. Any failure is traced and not rethrown.
        /// </summary>
        public override void RunGenerateDiagnosticsChangeRule()
        {
            try
            {
                this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.ExecuteDRE(this.OnGenerateDiagnosticsRule, this.MainObjectCollection.Container, new object[] { this });
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// A VALUE change is recorded in the collection's change list first, then the base handling
        /// runs, then two special keys are checked. The null checks guard only the change-list
        /// step.
        /// </summary>
        public override void OnPropertyChanged(string name)
        {
            try
            {
                // A flash or crash issue. To avoid that,
                // there are some places where Container object is marked as null but
                // change list is being updated with null container object. So, a safe check
                // is added.
                // Refer the scenario of a form opened with null title key (Title.key), which marks container object as null.
                if (name.IsStringEqual("VALUE") && this.MainObjectCollection != null && this.MainObjectCollection.Container != null && this.MainObjectCollection.Container.BinderDataStore != null)
                    this.MainObjectCollection.ChangeList.UpdateCell(this);

                base.OnPropertyChanged(name);

                // When this cell is a row's VISIBLE property and it becomes false, the row's
                // answers may be reset according to its reset condition.
                if (Key.IsStringEqual("VISIBLE") && Value.IsStringEqual(bool.FalseString)
                                && this.ParentPropertyList != null && this.ParentPropertyList.ParentRow != null)
                {
                    this.RunResetOnVisibilityFalse();
                }

                // When this cell is a row's ISDELETED property and it becomes true, the row's
                // answers are reset without any condition.
                if (Key.IsStringEqual("ISDELETED") && Value.IsStringEqual(bool.TrueString) && this.ParentPropertyList != null && this.ParentPropertyList.ParentRow != null)
                {
                    this.ParentPropertyList.ParentRow.ResetAnswer();
                }

            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Makes the same decision as RunResetOnVisibilityFalse but returns it instead of
        /// resetting. It returns true when HideCondition matches ResetCondition. With no
        /// ResetCondition, a title extension of version 5 decides, and any other extension, or
        /// none, means true. Otherwise the compiled reset rule is evaluated. Exceptions give false.
        /// </summary>
        public bool CanResetAnswerBasedOnResetCondition()
        {
            try
            {
                if (ParentPropertyList.ParentRow.HideCondition.IsStringEqual(ParentPropertyList.ParentRow.ResetCondition))
                {
                    return true;
                }
                else if (string.IsNullOrEmpty(ParentPropertyList.ParentRow.ResetCondition))
                {
                    //append reset logic based on title extension.
                    IKnowledgeCoachTitleExtension titleExtnModel = this.MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(this.MainObjectCollection.Container.TitleID);
                    // A null extension or one that is not version 5 takes the else branch and
                    // returns true. A version 5 extension that answers no falls through to the
                    // final false.
                    if (titleExtnModel != null && titleExtnModel is IKnowledgeCoachTitleExtension5)
                    {
                        if ((titleExtnModel as IKnowledgeCoachTitleExtension5).IsResetAnswer(this))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (!string.IsNullOrEmpty(ParentPropertyList.ParentRow.ResetCondition))
                {
                    //Its a Dynamic Property
                    #region Its a Dynamic Property

                    if (ParentPropertyList.ParentRow.ResetRuleInfo == null)
                    {
                        // The reset rule is built once from the row's ResetCondition and cached on
                        // the row. Later calls reuse it, so it reflects the condition at the time
                        // it was first built.
                        ParentPropertyList.ParentRow.ResetRuleInfo = new RuleInfo();
                        ParentPropertyList.ParentRow.ResetRuleInfo.RuleID = "Reset_Visible_" + ParentPropertyList.ParentRow.Key;
                        ParentPropertyList.ParentRow.ResetRuleInfo.ConditionalExpression = ParentPropertyList.ParentRow.ResetCondition;
                        ParentPropertyList.ParentRow.ResetRuleInfo.QueryObjectPropertyInterface = ParentPropertyList.ParentRow;
                        ParentPropertyList.ParentRow.ResetRuleInfo.ConditionalDataReferenceExpressions = BaseRuleInfoList.GetConditionList(ParentPropertyList.ParentRow.ResetCondition);
                    }

                    if (ParentPropertyList.ParentRow.ResetRuleInfo != null && ParentPropertyList.ParentRow.ResetRuleInfo.EvaluateCondition
                        (this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine, this.MainObjectCollection.Container))
                    {
                        return true;
                    }

                    #endregion
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return false;
        }

        /// <summary>
        /// Same three-way decision as CanResetAnswerBasedOnResetCondition. Where that method
        /// returns true, this one calls the row's ResetAnswer, and where it returns false, nothing
        /// is reset.
        /// </summary>
        public override void RunResetOnVisibilityFalse()
        {
            try
            {
                if (ParentPropertyList.ParentRow.HideCondition.IsStringEqual(ParentPropertyList.ParentRow.ResetCondition))
                {
                    ParentPropertyList.ParentRow.ResetAnswer();
                }
                else if (string.IsNullOrEmpty(ParentPropertyList.ParentRow.ResetCondition))
                {
                    //append reset logic based on title extension.
                    IKnowledgeCoachTitleExtension titleExtnModel = this.MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(this.MainObjectCollection.Container.TitleID);
                    if (titleExtnModel != null && titleExtnModel is IKnowledgeCoachTitleExtension5)
                    {
                        if ((titleExtnModel as IKnowledgeCoachTitleExtension5).IsResetAnswer(this))
                        {
                            ParentPropertyList.ParentRow.ResetAnswer();
                        }
                    }
                    else
                    {
                        ParentPropertyList.ParentRow.ResetAnswer();
                    }
                }
                else if (!string.IsNullOrEmpty(ParentPropertyList.ParentRow.ResetCondition))
                {
                    //Its a Dynamic Property
                    #region Its a Dynamic Property

                    if (ParentPropertyList.ParentRow.ResetRuleInfo == null)
                    {
                        // Shares the cached RuleInfo with CanResetAnswerBasedOnResetCondition, so
                        // whichever method runs first builds it for both.
                        ParentPropertyList.ParentRow.ResetRuleInfo = new RuleInfo();
                        ParentPropertyList.ParentRow.ResetRuleInfo.RuleID = "Reset_Visible_" + ParentPropertyList.ParentRow.Key;
                        ParentPropertyList.ParentRow.ResetRuleInfo.ConditionalExpression = ParentPropertyList.ParentRow.ResetCondition;
                        ParentPropertyList.ParentRow.ResetRuleInfo.QueryObjectPropertyInterface = ParentPropertyList.ParentRow;
                        ParentPropertyList.ParentRow.ResetRuleInfo.ConditionalDataReferenceExpressions = BaseRuleInfoList.GetConditionList(ParentPropertyList.ParentRow.ResetCondition);
                    }

                    if (ParentPropertyList.ParentRow.ResetRuleInfo != null && ParentPropertyList.ParentRow.ResetRuleInfo.EvaluateCondition
                        (this.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine, this.MainObjectCollection.Container))
                    {
                        ParentPropertyList.ParentRow.ResetAnswer();
                    }

                    #endregion
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// This code is used to create auto resolve diagnostic id.
        /// </summary>
        public override string GetDiagnosticsID(string ruleTemplateID, string diagnosticsType)
        {
            // The id is the base id followed by the collection key, the row key and the property
            // key, each ending with a hyphen. Example: base B, collection C1, row R1, key K gives
            // BC1-R1-K-. If a step throws, the id built so far is returned.
            StringBuilder guidId = new StringBuilder();

            // This is to make notifications unique across title. Without the
            // collection, row and property keys, all notifications of the same
            // type would update each other.
            guidId.Append(base.GetDiagnosticsID(ruleTemplateID, diagnosticsType));
            try
            {
                if (this.MainObjectCollection != null)
                    guidId.Append(MainObjectCollection.Key + "-");

                if (this.ParentPropertyList != null && this.ParentPropertyList.ParentRow != null)
                    guidId.Append(this.ParentPropertyList.ParentRow.Key + "-");

                guidId.Append(this.Key + "-");
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return guidId.ToString();
        }

        /// <summary>
        /// Copies a customized cell's answer into this template cell. First it lets customizeCell
        /// fix up its own keys (dynamic-list replacement, then the default-key fallback), which
        /// changes customizeCell itself. Then it takes ValueKey, Value, options, state and dynamic
        /// list key. LastSavedValue and LastSavedValueKey are set too, so the applied answer counts
        /// as saved.
        /// </summary>
        public void ApplyCustomization(IObjectProperty customizeCell)
        {
            try
            {
                if (customizeCell == null)
                    return;

                
                // Replacement needs a title extension of version 5. Without one the step is
                // skipped, but the request flag is still cleared below.
                if (!string.IsNullOrEmpty(customizeCell.DynamicListKey) && customizeCell.DoNeedValueReplacement)
                {
                    IKnowledgeCoachTitleExtension5 titleExtnModel = this.MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(this.MainObjectCollection.Container.TitleID) as IKnowledgeCoachTitleExtension5;
                    if (titleExtnModel != null)
                    {
                        //Do Value key replacement for old title with help of FloatieMapInfoForOldTitle element.
                        if (customizeCell.FloatieMapInfoForOldTitle != null && string.IsNullOrEmpty(customizeCell.ValueKey))
                        {
                            titleExtnModel.SetValueKeyForDynamicPropertyFromOldBinder(this.MainObjectCollection.Container, customizeCell);
                            customizeCell.FloatieMapInfoForOldTitle = null;
                        }

                        titleExtnModel.ReplaceDynamicPropertyValue(this.MainObjectCollection.Container, customizeCell);
                    }

                    customizeCell.DoNeedValueReplacement = false;
                }

                //Do Value key replacement for old title with help of Default Value key.
                if (customizeCell.NeedValueKeyReplacementForDefaultValue && string.IsNullOrEmpty(customizeCell.ValueKey))
                {
                    customizeCell.ValueKey = this.DefaultValueKey;
                    customizeCell.Value = this.DefaultValue;

                    customizeCell.NeedValueKeyReplacementForDefaultValue = false;
                }


                this.ValueKey = customizeCell.ValueKey;
                this.Value = customizeCell.Value;

                this.LastSavedValue = this.Value;
                this.LastSavedValueKey = this.ValueKey;

                this.CustomDataList = customizeCell.CustomDataList;
                this.State = customizeCell.State;
                this.DynamicListKey = customizeCell.DynamicListKey;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        public void AcceptCustomization()
        {
        }

        /// <summary>
        /// With rejectAllProp true, every typed property returns to its default. With false,
        /// lvmList, picturepath, radiobutton and signOff cells are left as they are. Type none is
        /// never reset.
        /// </summary>
        public void RejectCustomization(bool rejectAllProp)
        {
            if (rejectAllProp)
            {
                if (this.Type != ObjectPropertyType.none)
                {
                    this.SetDefaultValueAndValueKey();
                    this.SetDefaultCustomisationState();
                }
            }
            else
            {
                if (this.Type != ObjectPropertyType.none && 
                    this.Type != ObjectPropertyType.lvmList &&
                    this.Type != ObjectPropertyType.picturepath && 
                    this.Type != ObjectPropertyType.radiobutton && 
                    this.Type != ObjectPropertyType.signOff)
                {
                    this.SetDefaultValueAndValueKey();
                    this.SetDefaultCustomisationState();
                }
            }
        }


        /// <summary>
        /// Decides from the property type and the workpaper retention settings whether to keep or
        /// discard customizations. Types not listed in the switch, and retention values not
        /// matched, leave the cell unchanged.
        /// </summary>
        public void ApplyRFSettings(DataRetentionSettings wpRFSettings)
        {
            try
            {
                switch (this.Type)
                {
                    case ObjectPropertyType.procedureStep:
                        {
                            switch (wpRFSettings.Type)
                            {
                                case DataRetentionTypes.FullRetention:
                                    {
                                        // Accepting keeps the current value and state, since
                                        // AcceptCustomization changes nothing.
                                        this.AcceptCustomization();
                                    }
                                    break;
                                case DataRetentionTypes.None:
                                    {
                                        // With no retention, a procedure step is reset only when
                                        // row-customization merging is off; otherwise its value
                                        // stays.
                                        if (!wpRFSettings.MergeRowCustomization)
                                        {
                                            //If merge row customization is disabled, cancel customization.
                                            this.RejectCustomization(true);
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case ObjectPropertyType.signOff:
                        {
                            // A sign-off is kept only when the settings ask to keep sign-offs;
                            // otherwise it is reset to its default.
                            if (wpRFSettings.KeepSignOff)
                            {
                                this.AcceptCustomization();
                            }
                            else
                            {
                                this.RejectCustomization(true);
                            }
                        }
                        break;
                    case ObjectPropertyType.lvmList:
                    case ObjectPropertyType.picturepath:
                    case ObjectPropertyType.radiobutton:
                        {
                            // The workpaper's own choice comes first. Only when it is None does
                            // the cell's PresentationRFRetainData decide, and when both are None
                            // nothing changes and only a warning is traced.
                            switch (wpRFSettings.RFRetainData)
                            {
                                case RFRetainData.Accept:
                                    this.AcceptCustomization();
                                    break;
                                case RFRetainData.Reject:
                                    this.RejectCustomization(true);
                                    break;
                                case RFRetainData.None:
                                    {
                                        switch (this.PresentationRFRetainData)
                                        {
                                            case RFRetainData.Accept:
                                                this.AcceptCustomization();
                                                break;
                                            case RFRetainData.Reject:
                                                this.RejectCustomization(true);
                                                break;
                                            case RFRetainData.None:
                                                GaldalinTrace.WriteLine("Warning !!! RF Settings all nuetral");
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Produces a flat database row element. Binder and workpaper ids and the row key are
        /// trimmed and upper-cased. AnswerListInfo holds the text of a small info element carrying
        /// state as an integer, the value key, and optionally the dynamic list key and custom
        /// options. A null ValueKey makes the XAttribute constructor throw; the exception is traced
        /// and rethrown.
        /// </summary>
        public XmlNode SerializeForDB(ref XmlDocument xmlDocument, Guid workPaperInstanceID)
        {
            try
            {
                XmlElement xmlElement = xmlDocument.CreateElement("WorkpaperContentObjectProperty");

                xmlElement.SetAttribute("KCBinderGuid", this.MainObjectCollection.Container.BinderDataStore.ID.Trim().ToUpper());
                xmlElement.SetAttribute("WorkpaperGuid", workPaperInstanceID.ToString().Trim().ToUpper());
                xmlElement.SetAttribute("ContentTypeIntID", this.MainObjectCollection.Id);
                xmlElement.SetAttribute("ContainerCharID", this.MainObjectCollection.GetContainerIDSaveKey());
                xmlElement.SetAttribute("ContentObjectName", this.ParentPropertyList.ParentRow.Key.Trim().ToUpper());
                xmlElement.SetAttribute("StrKey", this.Key);
                // A null Value is stored as an empty string so the attribute is always present.
                xmlElement.SetAttribute("StrValue", this.Value != null ? this.Value : string.Empty);

                XElement xAnswerListInfo = new XElement("info",
                                                        new XAttribute("state", ((int)this.State).ToString()),
                                                        new XAttribute("valuekey", this.ValueKey));

                if (!string.IsNullOrEmpty(this.DynamicListKey))
                {
                    xAnswerListInfo.Add(new XAttribute("dynamiclistkey", this.DynamicListKey));
                }

                if (this.CustomDataList != null && this.CustomDataList.Count > 0)
                {
                    xAnswerListInfo.Add(this.CustomDataList.SerializeCustomList());
                }

                xmlElement.SetAttribute("AnswerListInfo", xAnswerListInfo.ToString());

                return xmlElement;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Restores the default answer. The four list-like types are always reset. A procedure step
        /// is reset only when its collection is the title's program-step collection and its key is
        /// name or description. Other types are untouched. When IsDefaultValueForReset is set,
        /// State is forced to None after the reset, overriding the Default or
        /// CustomisationWithoutReset value just assigned.
        /// </summary>
        public void ResetAnswer()
        {
            try
            {
                switch (this.Type)
                {
                    case ObjectPropertyType.lvmList:
                    case ObjectPropertyType.picturepath:
                    case ObjectPropertyType.signOff:
                    case ObjectPropertyType.radiobutton:
                        this.SetDefaultValueAndValueKey();
                        this.SetDefaultCustomisationState();
                        if (this.IsDefaultValueForReset)
                        {
                            this.State = PropertyState.None;
                        }
                        break;
                    case ObjectPropertyType.procedureStep:
                        // The program-step collection is identified by comparing this collection's
                        // key with the key stored in the title's other-info map.
                        if (this.MainObjectCollection.Key.IsStringEqual(WrapperOtherInfoMap.GetData(this.MainObjectCollection.Container.TitleID).ObjectCollectionKeyToIdentifyProgramStep))
                        {
                            if (this.Key.IsStringEqual("name") || this.Key.IsStringEqual("description"))
                            {
                                this.SetDefaultValueAndValueKey();
                                this.SetDefaultCustomisationState();
                                if (this.IsDefaultValueForReset)
                                {
                                    this.State = PropertyState.None;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #region 11. Boiler plate code

        /// <summary>
        /// The base is disposed first, then the links to the collection and parent list are dropped
        /// and the option list is emptied. A second call finds CustomDataList null, and the
        /// resulting exception is traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                base.Dispose();

                base.MainObjectCollection = null;
                base.ParentPropertyList = null;

                this.CustomDataList.Clear();
                this.CustomDataList = null;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }
                
        /// <summary>
        /// Puts back a value with the change rule suppressed, and sets DoRefresh on the cell. The
        /// flag is restored right after the assignment.
        /// </summary>
        public void CancelPropertyChange(string strValue)
        {
            try
            {
                m_PerformPropertyUpdate = false;
                this.Value = strValue;
                this.DoRefresh = true;
                m_PerformPropertyUpdate = true;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Minimal key/value form of the cell. A null Value is written as an empty string.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xmlDoc)
        {
            try
            {
                XmlElement xmlElement = xmlDoc.CreateElement("property");
                xmlElement.SetAttribute("key", this.Key);
                xmlElement.SetAttribute("value", this.Value != null ? this.Value : string.Empty);
                return xmlElement;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// On titles using the new data model with key-based defaults, State is Default only when
        /// ValueKey equals DefaultValueKey. Otherwise Value is compared with DefaultValue. An
        /// OPENXML# value that matches gives CustomisationWithoutReset rather than Default, and any
        /// mismatch gives None. A null Value throws here, and the exception is traced with State
        /// unchanged.
        /// </summary>
        public void SetState()
        {
            try
            {
                if (this.IsDefaultValueSpecifiedAsKey && this.MainObjectCollection.Container.BinderDataStore.DoesTitleUseNewDataModel(this.MainObjectCollection.Container.TitleID))
                {
                    if (this.ValueKey.IsStringEqual(this.DefaultValueKey))
                    {
                        this.State = PropertyState.Default;
                    }
                    else
                    {
                        this.State = PropertyState.None;
                    }
                }
                else
                {
                    if (this.Value.StartsWith("OPENXML#"))
                    {
                        if (CommonFunctions.CompareText(this.Value, this.DefaultValue))
                        {
                            this.State = PropertyState.CustomisationWithoutReset;
                        }
                        else
                        {
                            this.State = PropertyState.None;
                        }
                    }
                    else
                    {
                        if (this.Value.IsStringEqual(this.DefaultValue))
                        {
                            this.State = PropertyState.Default;
                        }
                        else
                        {
                            this.State = PropertyState.None;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// This function finds the correct state of a given property. This needs
        /// to be called only after some customization is being reverted.
        /// </summary>
        public void SetCorrectState()
        {
            try
            {
                // A trailing user marker means the value was a user customization, so the state
                // becomes None. A system marker gives CustomisationWithoutReset. Replace removes
                // every occurrence of the marker, not only the trailing one, and the change list
                // is then updated.
                if (Value.EndsWith(Constants.UserCustomization) || Value.EndsWith(Constants.SystemCustomization))
                {
                    if (Value.EndsWith(Constants.UserCustomization))
                    {
                        State = PropertyState.None;
                        Value = Value.Replace(Constants.UserCustomization, string.Empty);
                    }
                    else if (Value.EndsWith(Constants.SystemCustomization))
                    {
                        State = PropertyState.CustomisationWithoutReset;
                        Value = Value.Replace(Constants.SystemCustomization, string.Empty);
                    }

                    this.MainObjectCollection.ChangeList.UpdateCell(this);
                }
                else
                {
                    // Untyped properties keep their state when no marker is present.
                    if (this.Type != ObjectPropertyType.none)
                    {
                        //Reset needs to consider UDM as it influences current reset too.
                        if (State == PropertyState.CustomisationWithReset &&
                            !string.IsNullOrEmpty(this.MainObjectCollection.Container.OldTitleID) &&
                            this.MainObjectCollection.UserDataObjectModel != null &&
                            !string.IsNullOrEmpty(this.MainObjectCollection.UserDataObjectModel.ContentSource)
                            && !string.IsNullOrEmpty(MapKey))
                        {
                            WrapperUserDataObjectModel.GetData(this.MainObjectCollection.Container.OldTitleID);

                            // Looks up the default this cell had under the old title, using the
                            // data model's source and parameter, the container, row and map keys.
                            string udmDefaultValue =
                                ContentLibrary.ContentLibrary.GetDataFromContentLibrary(
                                (this.MainObjectCollection.UserDataObjectModel != null ? this.MainObjectCollection.UserDataObjectModel.ContentSource : string.Empty),
                                (this.MainObjectCollection.UserDataObjectModel != null ? this.MainObjectCollection.UserDataObjectModel.ContentParameter : string.Empty),
                                this.MainObjectCollection.Container.OldTitleID,
                                this.MainObjectCollection.Container.Key,
                                this.ParentPropertyList.ParentRow.Key,
                                this.MapKey, this.MainObjectCollection.Container.BinderDataStore);

                            if (udmDefaultValue != null)
                            {
                                // Classifies against the content-library default with the same
                                // rules as SetState: an OPENXML# match gives
                                // CustomisationWithoutReset, a plain match gives Default, anything
                                // else gives None.
                                if (this.Value.StartsWith("OPENXML#"))
                                {
                                    if (CommonFunctions.CompareText(this.Value, udmDefaultValue))
                                    {
                                        State = PropertyState.CustomisationWithoutReset;
                                    }
                                    else
                                    {
                                        State = PropertyState.None;
                                    }
                                }
                                else
                                {
                                    if (this.Value.IsStringEqual(udmDefaultValue))
                                    {
                                        State = PropertyState.Default;
                                    }
                                    else
                                    {
                                        State = PropertyState.None;
                                    }
                                }

                                this.MainObjectCollection.ChangeList.UpdateCell(this);
                            }
                            else
                            {
                                // No content-library default was found, so DefaultValue decides. A
                                // mismatch marks the cell None and records it. A match goes
                                // through SetDefaultCustomisationState, which does not update the
                                // change list.
                                if (!CommonFunctions.CompareText(this.Value, this.DefaultValue))
                                {
                                    State = PropertyState.None;
                                    this.MainObjectCollection.ChangeList.UpdateCell(this);
                                }
                                else
                                {
                                    SetDefaultCustomisationState();
                                }
                            }
                        }
                        else
                        {
                            //Either Content source is not there or MAPKey is not informed or UDM model is not available.
                            if (!CommonFunctions.CompareText(this.Value, this.DefaultValue))
                            {
                                State = PropertyState.None;
                                this.MainObjectCollection.ChangeList.UpdateCell(this);
                            }
                            else
                            {
                                SetDefaultCustomisationState();
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }


        /// <summary>
        /// After a reset, an OPENXML# default is classed as CustomisationWithoutReset and any other
        /// value as Default. A null Value throws, and the exception is traced.
        /// </summary>
        public void SetDefaultCustomisationState()
        {
            try
            {
                if (this.Value.StartsWith("OPENXML#"))
                {
                    this.State = PropertyState.CustomisationWithoutReset;
                }
                else
                {
                    this.State = PropertyState.Default;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #region 12. Property functions

        /// <summary>
        /// Returns the value of the property with the given key in the same row, or an empty string
        /// when that row has no such property.
        /// </summary>
        public string Sibling(string key)
        {
            IObjectProperty property = this.ParentPropertyList.ParentRow.SearchCellsBasedOnKey(key);

            if (property != null)
            {
                return property.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Upper-cased identifier of the owning row.
        /// </summary>
        public string ParentID()
        {
            return this.ParentPropertyList.ParentRow.Identifier.ToUpper();
        }

        /// <summary>
        /// Upper-cased key of the owning row.
        /// </summary>
        public string ParentKey()
        {
            return this.ParentPropertyList.ParentRow.Key.ToUpper();
        }

        /// <summary>
        /// Title id of the container that owns this cell's collection.
        /// </summary>
        public string TitleID()
        {
            return this.MainObjectCollection.Container.TitleID;
        }
        #endregion

        /// <summary>
        /// Key and Value are always included. Each default is appended only when it is non-empty.
        /// Example: key A, value x, DefaultValue y gives Key: "A"; Value: "x"; DV: "y";
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(String.Format("Key: \"{0}\"; Value: \"{1}\";", base.Key, base.Value));

            if (!string.IsNullOrEmpty(this.DefaultValueKey))
                strBuilder.Append(String.Format(" DVK: \"{0}\";", this.DefaultValueKey));

            if (!string.IsNullOrEmpty(this.DefaultValueKey2))
                strBuilder.Append(String.Format(" DVK2: \"{0}\";", this.DefaultValueKey2));

            if (!string.IsNullOrEmpty(this.DefaultValue))
                strBuilder.Append(String.Format(" DV: \"{0}\";", this.DefaultValue));

            if (!string.IsNullOrEmpty(this.DefaultValue2))
                strBuilder.Append(String.Format(" DV2: \"{0}\";", this.DefaultValue2));

            return strBuilder.ToString();
        }
    }
}
