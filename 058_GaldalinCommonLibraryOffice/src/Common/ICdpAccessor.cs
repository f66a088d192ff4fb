using System.Collections.Generic;

namespace Galdalin.CommonLibrary.Office.Common
{
    /// <summary>
    /// Internal contract for reading and writing custom document properties, keyed by file path and
    /// property name. Values travel as object, so callers must cast to the stored type themselves.
    /// The plural methods are batch forms of the singular ones: a dictionary maps each property
    /// name to its value, and an array lists the names to delete. Because a Dictionary cannot hold
    /// the same key twice, a batch can never set one property name twice.
    /// </summary>
    internal interface ICdpAccessor
    {
        /// <summary>
        /// Method to return the custom document prroperty
        /// </summary>
        /// <param name="fileName">File name to which the property belongs</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>An object value containing the property value</returns>
        object GetCustomDocumentProperty(string fileName, string propertyName);

        /// <summary>
        /// Method to return the custom document properties
        /// </summary>
        /// <param name="fileName">File name to which the property belongs</param>
        /// <returns>Dictionary of object values</returns>
        Dictionary<string, object> GetCustomDocumentProperties(string fileName);

        /// <summary>
        /// Method to set the custom document property
        /// </summary>
        /// <param name="fileName">File name on which the property will be written</param>
        /// <param name="propertyName">Name of the property to set</param>
        /// <param name="propertyValue">Value of the property</param>
        void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue);

        /// <summary>
        /// Method to set the custom document properties
        /// </summary>
        /// <param name="fileName">File name on which the properties will be set</param>
        /// <param name="properties">Dictionary of properties</param>
        void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties);

        /// <summary>
        /// Method to delete the custom document property
        /// </summary>
        /// <param name="fileName">file name on which delete property operation will be carried out</param>
        /// <param name="propertyName">Name of the property to delete </param>
        void DeleteCustomDocumentProperty(string fileName, string propertyName);

        /// <summary>
        /// Method to delete the custom doument properties
        /// </summary>
        /// <param name="fileName">file name on which delete property operation will be carried out</param>
        /// <param name="propertyNames">Name of the properties to delete</param>
        void DeleteCustomDocumentProperties(string fileName, string[] propertyNames);
    }
}
