using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Diagnostic note attached to a workpaper, round-tripped through a "diadata" XML element;
    /// every string property starts empty rather than null.
    /// </summary>
    public class DiagnosticData : IDisposable
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DiagnosticData()
        {
            // Empty defaults let Serialize write every attribute without a null check on a freshly
            // built object.
            WorkpaperName = string.Empty;
            WorkpaperInstanceID = string.Empty;
            ID = string.Empty;
            DiagnosticText = string.Empty;
            RuleID = string.Empty;
            Type = string.Empty;
            Description = string.Empty;
            Expression = string.Empty;
            OtherInformation = string.Empty;
			IsDeleted = false;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the WorkpaperName
        /// </summary>
        public string WorkpaperName { get; set; }

        /// <summary>
        /// Gets or sets the WorkpaperInstanceID
        /// </summary>
        public string WorkpaperInstanceID { get; set; }

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the diagnostic text
        /// </summary>
        public string DiagnosticText { get; set; }

        /// <summary>
        /// Gets or sets the rule id with the corresponding diagnostics.
        /// </summary>
        public string RuleID { get; set; }

        /// <summary>
        /// Gets or sets the diagnostic type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The post expression values with function values replaced.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Gets or sets the other information.
        /// </summary>
        public string OtherInformation { get; set; }

        /// <summary>
        /// Not written by Serialize, so a deleted flag is lost on save and comes back false on
        /// load.
        /// </summary>
        public bool IsDeleted { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Serialize the diagnostic
        /// </summary>
        /// <param name="xDocument">XmlDocument</param>
        /// <returns>Serialized xml node of the diagnostic</returns>
        public virtual XmlNode Serialize(XmlDocument xDocument)
        {
            // Any failure is traced and swallowed; callers get null instead of an exception.
            try
            {
                if (xDocument != null)
                {
                    // WorkpaperName, WorkpaperInstanceID and IsDeleted are not written, so they do
                    // not survive a round trip.
                    XmlElement xmlNode = xDocument.CreateElement("diadata");
                    xmlNode.SetAttribute("id", ID);
                    xmlNode.SetAttribute("text", DiagnosticText);
                    xmlNode.SetAttribute("type", Type);
                    xmlNode.SetAttribute("desc", Description);
                    xmlNode.SetAttribute("exp", Expression);
                    xmlNode.SetAttribute("oi", OtherInformation);
                    xmlNode.SetAttribute("rid", RuleID);

                    return xmlNode;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached for a null document as well as after an exception.
            return null;
        }

        /// <summary>
        /// Deserialize the XmlNode to object members.
        /// </summary>
        /// <param name="node">XmlNode</param>
        public virtual void Deserialize( XmlNode node )
        {
            try
            {
                if ( node != null )
                {
                    // A non-element node makes the cast yield null, and the next line throws; the
                    // catch traces it and leaves the object half-filled.
                    var xmlNode = node as XmlElement;
                    // GetAttribute returns an empty string for a missing attribute, so absent
                    // values load as empty, never null.
                    ID = xmlNode.GetAttribute("id");
                    DiagnosticText = xmlNode.GetAttribute("text");
                    Type = xmlNode.GetAttribute("type");

                    Description = xmlNode.GetAttribute("desc");
                    // Only the description is passed through ReplaceInvalidChar; the other
                    // attributes load as stored.
                    if ( !string.IsNullOrEmpty( Description ) )
                    {
                        Description = CommonFunctions.ReplaceInvalidChar( Description );
                    }

                    Expression = xmlNode.GetAttribute("exp");
                    OtherInformation = xmlNode.GetAttribute("oi");
                    RuleID = xmlNode.GetAttribute("rid");
                }
            }
            catch ( Exception ex )
            {
                GaldalinTrace.WriteException( ex );
            }
        }

        #endregion methods

        #region IDisposable member

        public void Dispose()
        {
        }

        #endregion IDisposable member

        #region overrides

        public override string ToString()
        {
            // Shows the description followed by the runtime type, e.g. "Late
            // booking(Galdalin.KnowledgeCoach.Interface.DiagnosticData)".
            return $"{Description}({GetType().FullName})";
        }

        #endregion overrides
    }
}
