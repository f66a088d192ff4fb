/*
 * Holds one data cell's value together with its rule list, diagnostics, transform data and
 * recommended answer, and reacts when the value changes. Setting Value compares trimmed text. On a
 * real change it records OldValue, raises PropertyChanged and runs the property-change rule
 * followed by RulesList, through OnPropertyChanged and RunRules. A cell keyed VISIBLE also keeps
 * its parent question in or out of the binder store's ObjectWithHiddenCustomization set while a
 * rule run is in progress. Serialize and Deserialize write and read a dredata element, with the
 * recommended answer nested inside recans in the same form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using System.ComponentModel;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseDREData : IDREData, IDisposable
    {        
        private string m_Value = string.Empty;
        private const string _NotSpecified = "_NS";
        public event PropertyChangedEventHandler PropertyChanged;
        private IDREData m_RecommendedAnswer;

        // Required for debug in property values.
        static bool _DebugPropertyRead = false;

        static string _DebugContainerKey = string.Empty;
        static string _DebugCollectionKey = string.Empty;
        public static string _DebugObjectKey = string.Empty;
        public static string _DebugPropertyKey = string.Empty;

        static string _DebugOldValue = _NotSpecified;
        static string _DebugNewValue = _NotSpecified;

        /// <summary>
        /// Starts the string properties as empty rather than null and creates an empty
        /// DiagnosticList; an exception here is only traced, so construction still returns an
        /// object.
        /// </summary>
        public BaseDREData()
        {
            try
            {
                DiagnosticList = new DiagnosticDataList();
                DoRefresh = false;
                DoRefreshParagraph = false;
                OldValue = string.Empty;
                LastSavedValue = string.Empty;
                NeedToShowNotification = false;
                CustomizeAnswer = false;
                OnPropertyChangeRule = string.Empty;
                OnGenerateDiagnosticsRule = string.Empty;
                RunRuleBlocked = false;
                Key = string.Empty;
                ValueKey = string.Empty;
                LastSavedValueKey = string.Empty;
                DoTriggerChange = false;
            }
            catch (Exception ex)
            {
                // Log and trace exception.
                GaldalinTrace.WriteException(ex);
            }
        }

        public BaseObjectPropertyList ParentPropertyList { get; set; }

        public string Key { get; set; }

        /// <summary>
        /// When true, the next Value assignment counts as a change even if the trimmed text is the
        /// same. The setter resets it to false, so it forces a single notification.
        /// </summary>
        public bool DoTriggerChange { get; set; }

        // In scenario where DREData is part of property this variable is used over ParentPropertyList.Table
        public IObjectCollection MainObjectCollection { get; set; }

        public bool NeedToShowNotification { get; set; }

        public string Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                try
                {
                    // Only the comparison uses trimmed text, while m_Value keeps the value as
                    // assigned. For example, with m_Value "Yes", assigning " Yes " changes
                    // nothing, and assigning "No" sets OldValue to "Yes", stores "No" and runs the
                    // change path. Assigning null compares as empty.
                    string strValue = value != null ? value.Trim() : string.Empty;

                    // m_Value becomes null only when null is assigned, and in that state the next
                    // assignment always counts as a change.
                    if (m_Value == null || !m_Value.Trim().Equals(strValue) || DoTriggerChange)
                    {
                        // Reset before the change is raised, so an assignment made while the rules
                        // run is compared normally rather than forced.
                        DoTriggerChange = false;
                        OldValue = m_Value;
                        m_Value = value;
                        NeedToShowNotification = true;
                        // Raises PropertyChanged and runs the rules first;
                        // CheckForHiddenCustomization follows and sees the new m_Value.
                        OnPropertyChanged("Value");
                        CheckForHiddenCustomization();
                    }
                    else
                        if (m_Value != null && ExtentionMethods.IsStringEqual(this.Key, "VISIBLE"))
                    {
                        // This check is added for performance.
                        // To not to check same logic again and again.
                        if (m_Value.Trim().Equals(strValue))
                        {
                            // A VISIBLE cell assigned its current value still re-applies its
                            // state. When it stays "False" the reset hook runs again, and
                            // hidden-customization tracking is refreshed in both cases.
                            if (ExtentionMethods.IsStringEqual(m_Value, bool.FalseString))
                                RunResetOnVisibilityFalse();

                            CheckForHiddenCustomization();
                        }
                    }
                }
                // Changed to rethrow the expetcion.
                catch (Exception ex)
                {
                    throw (ex);
                }
            }
        }

        public string LastSavedValue { get; set; }

        public string LastSavedValueKey { get; set; }

        public string OldValue { get; set; }

        // To Indicate Whether the value should be taken from customized answer 
        public bool CustomizeAnswer { get; set; }

        public string ValueKey { get; set; }

        public BaseRuleInfoList RulesList { get; set; }

        public DiagnosticDataList DiagnosticList { get; set; }

        /// <summary>
        /// The getter creates an empty BaseDREData on first read, so callers get an object even
        /// when none was set. Serialize reads the field directly and does not trigger this
        /// creation.
        /// </summary>
        public IDREData RecommendedAnswer
        {
            get
            {
                if (m_RecommendedAnswer == null)
                    m_RecommendedAnswer = new BaseDREData();

                return m_RecommendedAnswer;
            }

            set
            {
                m_RecommendedAnswer = value;
            }
        }

        // To hold Tranform Source Data
        public List<IDREData> SourceDataList { get; set; }

        // To hold Tranform Target Data
        public List<IDREData> TargetDataList { get; set; }

        public List<ISourceData> DataList { get; set; }

        public bool DoRefresh { get; set; }

        public bool DoRefreshParagraph { get; set; }

        public string ListExpression { get; set; }

        public TemplateCellType ListType { get; set; }

        public string OnPropertyChangeRule { get; set; }

        public string OnGenerateDiagnosticsRule { get; set; }

        public bool RunRuleBlocked { get; set; }

        public string SourceData { get; set; }

        public string TargetData { get; set; }

        /// <summary>
        /// This method raises the property change even for this instance
        /// Also call teh function which applies the rules
        /// </summary>
        /// <param name="name">Name of the property that has changed</param>
        public virtual void OnPropertyChanged(string name)
        {
            try
            {
                // Only the VALUE name raises PropertyChanged and runs the rules; any other name
                // does nothing.
                if (ExtentionMethods.IsStringEqual(name, "VALUE"))
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(name));

                    RunRules();
                }
            }
            catch (Exception ex)
            {
                throw (ex); // Throw.
            }
        }

        /// <summary>
        /// One point to call both OnPropertyChangeRule and Rule (rulelist).
        /// Created to track dirty cell
        /// </summary>
        public void RunRules()
        {
            try
            {
                // Skip running both the rules for 11 columns type cells
                if (RunRuleBlocked) return;

                // The overridable property-change rule runs before RulesList.ExecuteRules. An
                // exception from either is traced here and does not reach the Value setter.
                RunOnPropertyChangeRule();

                if (RulesList != null)
                    RulesList.ExecuteRules();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This function run the logic for customization of answers hidden due to Hide attribute.
        /// </summary>
        public virtual void CheckForHiddenCustomization()
        {
            try
            {
                // Acts only for a VISIBLE cell whose store is reachable through
                // MainObjectCollection.Container, and only while that store reports a rule run in
                // progress; outside a run nothing is recorded.
                if (MainObjectCollection != null && MainObjectCollection.Container != null && MainObjectCollection.Container.BinderDataStore != null
                    && m_Value != null && ExtentionMethods.IsStringEqual(this.Key, "VISIBLE"))
                {
                    if (MainObjectCollection.Container.BinderDataStore.IsRuleRunInProgress)
                    {
                        // ParentPropertyList must be set at this point, because its ParentRow is
                        // the question being tracked.
                        IObject _quesion = this.ParentPropertyList.ParentRow;
                        if (ExtentionMethods.IsStringEqual(m_Value, bool.FalseString))
                        {
                            // A question hidden by "False" is added once, and only if its
                            // customization status is not None. Any other value removes it, so the
                            // set holds customized questions that are currently hidden.
                            if (_quesion.CustomizationStatus != CustomizeStatus.None && !MainObjectCollection.Container.BinderDataStore.ObjectWithHiddenCustomization.Contains(_quesion))
                            {
                                MainObjectCollection.Container.BinderDataStore.ObjectWithHiddenCustomization.Add(_quesion);
                            }
                        }
                        else
                        {
                            if (MainObjectCollection.Container.BinderDataStore.ObjectWithHiddenCustomization.Contains(_quesion))
                            {
                                MainObjectCollection.Container.BinderDataStore.ObjectWithHiddenCustomization.Remove(_quesion);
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

        public virtual void RunGenerateDiagnosticsChangeRule()
        {
        }

        /// <summary>
        /// Builds a dredata element with value, dorefresh, vsetter, srcdata and recans children.
        /// recans stays empty unless a recommended answer was stored; that answer is cast to
        /// BaseDREData and serialized recursively inside it.
        /// </summary>
        public virtual XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlElement _xmlParentNode = (XmlElement)xmlDocument.CreateNode(XmlNodeType.Element, "dredata", string.Empty);
                XmlElement _xmlNode = xmlDocument.CreateElement("value");
                _xmlNode.InnerText = this.Value;
                _xmlParentNode.AppendChild(_xmlNode);

                _xmlNode = xmlDocument.CreateElement("dorefresh");
                _xmlNode.InnerText = this.DoRefresh.ToString();
                _xmlParentNode.AppendChild(_xmlNode);

                _xmlNode = xmlDocument.CreateElement("vsetter");
                _xmlNode.InnerText = this.OnPropertyChangeRule;
                _xmlParentNode.AppendChild(_xmlNode);

                _xmlNode = xmlDocument.CreateElement("srcdata");
                _xmlNode.InnerText = this.SourceData;
                _xmlParentNode.AppendChild(_xmlNode);

                _xmlNode = xmlDocument.CreateElement("recans");
                if (m_RecommendedAnswer != null)
                    _xmlNode.AppendChild(((BaseDREData)m_RecommendedAnswer).Serialize(ref xmlDocument));
                _xmlParentNode.AppendChild(_xmlNode);

                return _xmlParentNode;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public virtual void Deserialize(XmlNode xmlNode)
        {
            try
            {
                // Takes the element that contains dredata, not dredata itself. A recans element is
                // such a container, so the nested answer reads back the same way. A null node, or
                // one without a dredata child, leaves the object unchanged.
                if (xmlNode == null) return;

                xmlNode = xmlNode.SelectSingleNode("dredata");
                if (xmlNode == null) return;

                // dorefresh is read from the child element, or else from an attribute of the same
                // name; false is passed to GetBoolSafely as the fallback.
                this.DoRefresh = CommonFunctions.GetBoolSafely(xmlNode.SelectSingleNode("dorefresh") != null ? xmlNode.SelectSingleNode("dorefresh").InnerText : ((XmlElement)xmlNode).GetAttribute("dorefresh"), false);
                // SourceData is set before Value because the Value setter may raise the change
                // path and run rules immediately.
                if (xmlNode.SelectSingleNode("srcdata") != null)
                    this.SourceData = xmlNode.SelectSingleNode("srcdata").InnerText;
                if (xmlNode.SelectSingleNode("value") != null)
                    this.Value = xmlNode.SelectSingleNode("value").InnerText;
                if (xmlNode.SelectSingleNode("recans") != null)
                {
                    RecommendedAnswer = new BaseDREData();
                    (RecommendedAnswer as BaseDREData).Deserialize(xmlNode.SelectSingleNode("recans"));
                }
                // OnPropertyChangeRule is assigned after Value, so any change path triggered by
                // the Value assignment above runs with the rule held before loading.
                this.OnPropertyChangeRule = xmlNode.SelectSingleNode("vsetter").InnerText;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Appends a dash after each part, so "R1" and "Error" give "R1-Error-"; a null part
        /// contributes just "-".
        /// </summary>
        public virtual string GetDiagnosticsID(string ruleTemplateID, string diagnosticsType)
        {
            // This function generated unique Id for each diagnostics so that it can be used to retreive the proper coresponding diagnostic data at the time of diagnostics
            // generation.

            StringBuilder _builder = new StringBuilder();
            _builder.Append(ruleTemplateID + "-");
            _builder.Append(diagnosticsType + "-");

            return _builder.ToString();
        }

        // This function is overridable and is use to execute the property Change rule.
        public virtual void RunOnPropertyChangeRule()
        {
        }

        public virtual void RunResetOnVisibilityFalse()
        {
        }

        #region Dispose member
        /// <summary>
        /// Disposes RulesList and DiagnosticList and empties the three data lists. It then drops
        /// every reference, including the recommended answer, without disposing that answer;
        /// exceptions are traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.RulesList != null)
                    this.RulesList.Dispose();

                if (this.DiagnosticList != null)
                    this.DiagnosticList.Dispose();

                if (this.SourceDataList != null)
                    this.SourceDataList.Clear();

                if (this.TargetDataList != null)
                    this.TargetDataList.Clear();

                if (this.DataList != null)
                    this.DataList.Clear();

                m_RecommendedAnswer = null;
                this.RulesList = null;
                this.DiagnosticList = null;
                this.SourceDataList = null;
                this.TargetDataList = null;
                this.DataList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
