/*
 * A data item keyed by ID that carries expression strings, a link, child data and a private string
 * property bag. It serializes to a data element whose attributes hold the fixed properties and
 * whose prop children hold the bag. Bag keys are trimmed and upper-cased on write, read and
 * deserialize, so lookups ignore case and surrounding spaces. Setting ID also fills Name when Name
 * is blank, which makes the order of assignments matter. Errors are traced and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseData : IDisposable
    {
        #region Member Variables
        private string m_ID;
        #endregion

        #region Constructors

        /// <summary>
        /// Contents and ChildDatas are created before any other property is set. Setting ID to
        /// empty copies that empty value into the still-null Name, and Name is then set to empty
        /// explicitly, so a new instance has an empty Name.
        /// </summary>
        public BaseData()
        {
            try
            {
                Contents = new Dictionary<string, string>();
                ChildDatas = new DataList();
                this.ID = string.Empty;
                this.ArmData = new ArmLinkData();
                this.Name = string.Empty;
                this.RuleInfoExpression = string.Empty;
                this.NotApplicableDiagnostics = string.Empty;
                this.ShowAnsChangeNotification = false;
                this.TipExpression = string.Empty;
                this.HideCondition = string.Empty;
                this.StyleReference = string.Empty;
                this.ResetConditionExpression = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setter example: on a fresh object Name is empty, so setting ID to "Q1" also sets Name to
        /// "Q1". A later ID of "Q2" leaves Name as "Q1" because it is no longer blank.
        /// </summary>
        public string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
                if (this.Name == null || this.Name.Trim() == string.Empty)
                {
                    this.Name = value;
                }
            }
        }

        /// <summary>
        /// Private, so reached only through GetValue, SetValue and serialization, each of which
        /// normalizes keys before use.
        /// </summary>
        Dictionary<string, string> Contents
        {
            get;
            set;
        }

        // Used for control instance name (Ex:rbtnNo, lblRiskA, txtInput)
        public string Name
        {
            get;
            set;
        }

        // KnowledgeStore Datas
        public DataList ChildDatas
        {
            get;
            set;
        }

        public string TipExpression
        {
            get;
            set;
        }

        public string HideCondition
        {
            get;
            set;
        }

        public string RuleInfoExpression
        {
            get;
            set;
        }

        public string NotApplicableDiagnostics
        {
            get;
            set;
        }

        public bool ShowAnsChangeNotification
        {
            get;
            set;
        }

        public ArmLinkData ArmData
        {
            get;
            set;
        }
        public string StyleReference
        {
            get;
            set;
        }

        public string ResetConditionExpression
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Example: after SetValue(" risk ", "x"), GetValue("Risk") normalizes to "RISK" and
        /// returns "x". Null, empty and unknown keys also return null, so a null result cannot tell
        /// a missing key from a stored null.
        /// </summary>
        public string GetValue(string key)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }
                key = key.Trim().ToUpper();
                if (this.Contents.ContainsKey(key))
                {
                    return this.Contents[key];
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
        /// Adds the value or replaces the existing one under the normalized key. A null key throws
        /// on Trim and is traced, so nothing is stored.
        /// </summary>
        public void SetValue(string key, string value)
        {
            try
            {
                key = key.Trim().ToUpper();
                if (this.Contents.ContainsKey(key))
                {
                    this.Contents[key] = value;
                }
                else
                {
                    this.Contents.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Child data is disposed and dropped, and ArmData is dropped. The bag is cleared but kept.
        /// Serialize after this fails on the null ArmData and returns null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ChildDatas != null)
                {
                    ChildDatas.Dispose();
                }
                this.ChildDatas.Clear();
                this.ChildDatas = null;
                if (Contents != null)
                {
                    Contents.Clear();
                }
                this.ArmData = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Serialize DeSerialize

        /// <summary>
        /// Null link values are written as empty strings. A null in any other string property makes
        /// the XAttribute constructor throw, and the method then returns null. Bag entries follow
        /// as prop elements with key and val attributes.
        /// </summary>
        public XElement Serialize()
        {
            try
            {
                XElement retData = new XElement("data",
                    new XAttribute("id", this.ID),
                    new XAttribute("reftag", this.Name),
                    new XAttribute("tipexpr", this.TipExpression),
                    new XAttribute("hidecon", this.HideCondition),
                    new XAttribute("ruleinfoexpr", this.RuleInfoExpression),
                    new XAttribute("nadiag", this.NotApplicableDiagnostics),
                    new XAttribute("showchgnt", this.ShowAnsChangeNotification.ToString()),
                    new XAttribute("styleref", this.StyleReference),
                    new XAttribute("armurl", this.ArmData.URL != null ? this.ArmData.URL : string.Empty),
                    new XAttribute("armdt", this.ArmData.DisplayText != null ? this.ArmData.DisplayText : string.Empty),
                    new XAttribute("resetconexpr", this.ResetConditionExpression)
                    );

                XElement prop = null;
                foreach (KeyValuePair<string, string> item in Contents)
                {
                    prop = new XElement("prop",
                        new XAttribute("key", item.Key),
                        new XAttribute("val", item.Value));
                    retData.Add(prop);
                }

                return retData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Contents is cleared first, so repeated calls replace the bag rather than merge into it.
        /// ID is set before Name, so ID's setter may copy into a blank Name, which reftag then
        /// overwrites. showchgnt falls back to true here although the constructor default is false.
        /// A missing attribute throws on .Value and stops partway, with earlier fields set and the
        /// bag empty or partial. Two prop keys that normalize alike make Add throw.
        /// </summary>
        public void Deserialize(XElement data)
        {
            try
            {
                Contents.Clear();
                this.ID = data.Attribute("id").Value;
                this.Name = data.Attribute("reftag").Value;
                this.TipExpression = data.Attribute("tipexpr").Value;
                this.HideCondition = data.Attribute("hidecon").Value;
                this.RuleInfoExpression = data.Attribute("ruleinfoexpr").Value;
                this.NotApplicableDiagnostics = data.Attribute("nadiag").Value;
                this.ShowAnsChangeNotification = CommonFunctions.GetBoolSafely(data.Attribute("showchgnt").Value, true);
                this.StyleReference = data.Attribute("styleref").Value;
                this.ArmData.URL = data.Attribute("armurl").Value;
                this.ArmData.DisplayText = data.Attribute("armdt").Value;
                this.ResetConditionExpression = data.Attribute("resetconexpr").Value;

                foreach (XElement item in data.Elements("prop"))
                {
                    Contents.Add(item.Attribute("key").Value.Trim().ToUpper(), item.Attribute("val").Value);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
