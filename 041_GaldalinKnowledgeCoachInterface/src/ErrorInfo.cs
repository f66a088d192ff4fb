/*
 * Carries an error message with its severity and maps the severity to a message box icon. Both
 * values round-trip through a single errdets element with errtxt and errtype attributes.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class ErrorInfo
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorInfo()
        {
            // Starts with no error type and an empty message, which serializes as errtype None.
            this.ErrorType = ErrorType.None;
            ErrorMessage = string.Empty;
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// Gets or sets the error messages
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the type of error.
        /// </summary>
        public ErrorType ErrorType { get; set; }

        #endregion properties

        public MessageBoxIcon ErrorMessageIcon
        {
            get
            {
                // Each ErrorType value checked here maps to the MessageBoxIcon of the same name;
                // any other value falls through to None.
                if (this.ErrorType == ErrorType.None)
                {
                    return MessageBoxIcon.None;
                }
                else if (this.ErrorType == ErrorType.Error)
                {
                    return MessageBoxIcon.Error;
                }
                else if (this.ErrorType == ErrorType.Exclamation)
                {
                    return MessageBoxIcon.Exclamation;
                }
                else if (this.ErrorType == ErrorType.Information)
                {
                    return MessageBoxIcon.Information;
                }

                return MessageBoxIcon.None;
            }
        }

        #region methods

        /// <summary>
        /// Serialize the object
        /// </summary>
        /// <returns>Serialized string of the object members</returns>
        public string Serialize()
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();

                XmlNode xmlnode = xmlDoc.CreateNode(XmlNodeType.Element, "errdets", "");
                // The element becomes the document root, so the returned string is just the
                // errdets element.
                xmlDoc.AppendChild(xmlnode);

                XmlAttribute erratt = xmlDoc.CreateAttribute("errtxt");
                erratt.Value = this.ErrorMessage;
                xmlnode.Attributes.Append(erratt);

                erratt = xmlDoc.CreateAttribute("errtype");
                erratt.Value = this.ErrorType.ToString();
                xmlnode.Attributes.Append(erratt);

                return xmlDoc.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public void DeSerialize(string strXML)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // A null, empty or malformed string makes LoadXml throw. The exception is traced,
                // and both properties are left as they were.
                xmldoc.LoadXml(strXML);

                // A missing errtxt or errtype attribute throws on Value. When errtype is the one
                // missing, ErrorMessage has already been updated.
                this.ErrorMessage = xmldoc.DocumentElement.Attributes["errtxt"].Value;
                // Enum.Parse here is case-sensitive, matching the names Serialize writes. An
                // unknown name throws and is traced, leaving ErrorType unchanged.
                this.ErrorType = (ErrorType)Enum.Parse(typeof(ErrorType), xmldoc.DocumentElement.Attributes["errtype"].Value);
            }
            catch ( Exception ex )
            {
                GaldalinTrace.WriteException( ex );
            }
        }

        #endregion methods
    }
}
