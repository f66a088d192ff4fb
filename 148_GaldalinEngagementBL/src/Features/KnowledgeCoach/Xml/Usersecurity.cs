/*
 * Maps an XML "usersecurity" element onto an object: eleven boolean flags, each read from a child
 * element of the same lower-case name, plus a "titles" child mapped to the Titles type. Every
 * property passes straight through to its backing field, with no validation or derived state.
 * Elements missing from the XML leave their flag false and Titles null, since nothing sets other
 * defaults.
 */
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml
{
    /// <summary>
    /// The root name must match exactly, so XML whose outer element has another name or case does
    /// not deserialize as this type.
    /// </summary>
    [XmlRoot(ElementName = "usersecurity")]
    public class Usersecurity
    {
        #region Private fields

        /// <summary>
        /// Each flag is false until the serializer or a caller sets it.
        /// </summary>
        private bool _iskcinstalled;
        private bool _ismodulelicence;
        private bool _isfirmpurchaseonelicence;
        private bool _canusersignoff;
        private bool _canuserdeletediagnostics;
        private bool _canuseracceptreject;
        private bool _canuserinsertunreleased;
        private bool _canuseroverride;
        private bool _cankeepprogramstepsignoff;
        private bool _canusercreatewp;
        private bool _canuserremoveallsignoff;
        private Titles _titles;

        #endregion

        #region Xml

        /// <summary>
        /// XmlSerializer reads these as xsd:boolean, so "true", "false", "1" and "0" are accepted
        /// and any other text makes deserialization fail.
        /// </summary>
        [XmlElement(ElementName = "iskcinstalled")]
        public bool Iskcinstalled
        {
            get => _iskcinstalled;
            set => _iskcinstalled = value;
        }

        [XmlElement(ElementName = "ismodulelicence")]
        public bool Ismodulelicence
        {
            get => _ismodulelicence;
            set => _ismodulelicence = value;
        }

        [XmlElement(ElementName = "isfirmpurchaseonelicence")]
        public bool Isfirmpurchaseonelicence
        {
            get => _isfirmpurchaseonelicence;
            set => _isfirmpurchaseonelicence = value;
        }

        [XmlElement(ElementName = "canusersignoff")]
        public bool Canusersignoff
        {
            get => _canusersignoff;
            set => _canusersignoff = value;
        }

        [XmlElement(ElementName = "canuserdeletediagnostics")]
        public bool Canuserdeletediagnostics
        {
            get => _canuserdeletediagnostics;
            set => _canuserdeletediagnostics = value;
        }

        [XmlElement(ElementName = "canuseracceptreject")]
        public bool Canuseracceptreject
        {
            get => _canuseracceptreject;
            set => _canuseracceptreject = value;
        }

        [XmlElement(ElementName = "canuserinsertunreleased")]
        public bool Canuserinsertunreleased
        {
            get => _canuserinsertunreleased;
            set => _canuserinsertunreleased = value;
        }

        [XmlElement(ElementName = "canuseroverride")]
        public bool Canuseroverride
        {
            get => _canuseroverride;
            set => _canuseroverride = value;
        }

        [XmlElement(ElementName = "cankeepprogramstepsignoff")]
        public bool Cankeepprogramstepsignoff
        {
            get => _cankeepprogramstepsignoff;
            set => _cankeepprogramstepsignoff = value;
        }

        [XmlElement(ElementName = "canusercreatewp")]
        public bool Canusercreatewp
        {
            get => _canusercreatewp;
            set => _canusercreatewp = value;
        }

        [XmlElement(ElementName = "canuserremoveallsignoff")]
        public bool Canuserremoveallsignoff
        {
            get => _canuserremoveallsignoff;
            set => _canuserremoveallsignoff = value;
        }

        /// <summary>
        /// This stays null unless the XML contains a titles element or a caller assigns one.
        /// </summary>
        [XmlElement(ElementName = "titles")]
        public Titles Titles
        {
            get => _titles;
            set => _titles = value;
        }

        #endregion

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills the properties.
        /// </summary>
        public Usersecurity()
        { }
    }
}
