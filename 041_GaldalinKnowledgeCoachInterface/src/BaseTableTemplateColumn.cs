namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Xml;

    using Galdalin.CommonLibrary.Tracing;

    #region CLASS : BASETABLETEMPLATECOLUMN
    /// <summary>
    /// <para>This class hold the data for column (attributes) in a table object.</para>
    /// </summary>
    public class BaseTableTemplateColumn : IDisposable
    {
        #region PUBLIC
        public BaseTableTemplateColumn()
        {
            this.ID = string.Empty;
            this.Description = string.Empty;
            this.HideConditionalExpression = string.Empty;
            // A column without an rfretaindata attribute keeps this default on load.
            this.RFRetainData = RFRetainData.Nuetral;
        }

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the id of the column.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the description of the column.
        /// This description is setting up on user action to add a column using table knowledge.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the hide conditional expression.
        /// </summary>
        /// <value>The hide conditional expression.</value>
        public string HideConditionalExpression { get; set; }

        /// <summary>
        /// Gets or sets the hide conditional rule info.
        /// </summary>
        /// <value>The hide conditional rule info.</value>
        public IRuleInfo HideConditionalRuleInfo { get; set; }

        /// <summary>
        /// Gets or sets the retain the data value.
        /// </summary>
        /// <value>The retain data value.</value>
        public RFRetainData RFRetainData { get; set; }
        #endregion PROPERTIES
        #region METHODS
        /// <summary>
        /// Serializes the specified strucutre.
        /// </summary>
        /// <param name="doc">The containing xml document.</param>
        /// <returns>The serialized xml node.</returns>
        public XmlNode Serialize(XmlDocument doc)
        {
            try
            {
                if (doc == null) 
                {
                    return null; 
                }

                XmlElement colElement = doc.CreateElement("col");

                colElement.SetAttribute("id", this.ID);
                colElement.SetAttribute("description", this.Description);
                colElement.SetAttribute("hideconditionalexpression", this.HideConditionalExpression.ToString());
                // Stored as the numeric enum value, not its name, and read back with GetIntSafely.
                // A value that does not parse loads as 0.
                colElement.SetAttribute("rfretaindata", ((int)this.RFRetainData).ToString());

                return colElement;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Deserializes the specified XML node.
        /// </summary>
        /// <param name="colNodeData">The column node data.</param>
        public void Deserialize(XmlNode colNodeData)
        {
            try
            {
                if (colNodeData == null)
                {
                    return;
                }

                XmlElement colData = colNodeData as XmlElement;

                this.ID = colData.GetAttribute("id");
                this.Description = colData.GetAttribute("description");
                this.HideConditionalExpression = colData.GetAttribute("hideconditionalexpression");

                if (!string.IsNullOrEmpty(colData.GetAttribute("rfretaindata")))
                {
                    // The integer is cast without range checks, so an undefined number becomes an
                    // enum value with no name.
                    this.RFRetainData = (RFRetainData)CommonFunctions.GetIntSafely(colData.GetAttribute("rfretaindata"), 0);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(colNodeData.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// used for overriding the predefined properties of the table template column template
        /// for a specific column.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        public void OverrideProperty(string propertyName, string propertyValue)
        {
            try
            {
                switch (propertyName.Trim().ToUpper())
                {
                    case "DESCRIPTION":
                        this.Description = propertyValue;
                        break;
                    case "HIDECONDITIONALEXPRESSION":
                        this.HideConditionalExpression = propertyValue;
                        break;
                    case "RFRETAINDATA":
                        // An unparseable value sets 0 here, not the current value, unlike the bool
                        // overrides on cells.
                        this.RFRetainData = (RFRetainData)CommonFunctions.GetIntSafely(propertyValue, 0);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion METHODS
        #endregion PUBLIC

        #region INTERFACE IMPLEMENTATION
        #region INTERFACE : IDISPOSABLE
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The rule info is owned by the column and released with it.
                if (this.HideConditionalRuleInfo != null)
                {
                    this.HideConditionalRuleInfo.Dispose();
                }
                this.HideConditionalRuleInfo = null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        #endregion INTERFACE : IDISPOSABLE
        #endregion INTERFACE IMPLEMENTATION
    }
    #endregion CLASS : BASETABLETEMPLATECOLUMN
}
