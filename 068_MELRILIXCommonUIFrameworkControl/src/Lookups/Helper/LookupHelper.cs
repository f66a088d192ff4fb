#region USING DIRECTIVES

using System;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Windows;
using System.Xml.XPath;
using System.IO;

#endregion DIRECTIVES

namespace MELRILIX.CommonUIFramework.Controls.Lookups.Helper
{
    /// <summary>
    /// Opens the dialog configured for a collection type and mode, which is read from
    /// LookupNewObjectInfo.xml and created by reflection.
    /// </summary>
    public class LookupHelper
    {
        #region ENUMS

        public enum CollectionType
        {
            Staff
        }
        public enum Mode
        {
            Add,
            Edit
        }

        #endregion
        /// <summary>
        /// Method to create object
        /// </summary>
        /// <param name="collectionType">Collection Type</param>
        /// <param name="modifierMode">Mode</param>
        /// <param name="parentWindow">parent window</param>
        /// <param name="newObjectData">new object data</param>
        /// <returns>boolean if new object is created</returns>
        public bool CreateObject(CollectionType collectionType, Mode modifierMode, Window parentWindow, NewObjectInfo newObjectData)
        {
            try
            {
                // The path is relative, so the file is looked up against the process's current
                // directory.
                XPathNavigator moduleInfoNavigator = ReadXmlFile("LookupNewObjectInfo.xml", collectionType.ToString(), modifierMode.ToString());

                string assemblyName = moduleInfoNavigator.GetAttribute("Assembly", "");
                string className = moduleInfoNavigator.GetAttribute("Class", "");

                // A missing attribute gives an empty string, and then no window is opened and the
                // result is false.
                if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(className))
                {
                    Window window = LoadData(assemblyName, className, newObjectData);

                    if (window != null)
                    {
                        return ShowDialog(window, parentWindow);
                    }
                }
            }
            catch (ArgumentNullException)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Reads the LookupNewObjectInfo.xml
        /// </summary>
        /// <param name="xmlFilePath">path of xml File</param>
        /// <param name="collectionType">Abbreviation of the module</param>
        /// <param name="modifierMode">Name of the screen mode</param>
        /// <returns>The attribute value of specific node.</returns>
        private XPathNavigator ReadXmlFile(string xmlFilePath, string collectionType, string modifierMode)
        {
            XPathNodeIterator moduleNodes = null;
            using (FileStream ifstream = new FileStream(xmlFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // Reading LookupNewObjectInfo xml file
                var xmlReader = new XmlTextReader(ifstream) { XmlResolver = null };
                var xpathDoc = new XPathDocument(xmlReader);
                XPathNavigator nav = xpathDoc.CreateNavigator();
                // Building query to get node detail from configuration xml file. 
                string xpathQuery = "Modules/Module[@Name='" + collectionType + "']/ModuleInfo[@Mode='" + modifierMode + "']";
                moduleNodes = nav.Select(xpathQuery);
                // When nothing matches, MoveNext returns false and Current stays on the context
                // node, so both attribute reads return empty.
                moduleNodes.MoveNext();
            }

            return moduleNodes.Current;
        }

        /// <summary>
        /// Method to load new object
        /// </summary>
        /// <param name="assemblyName">assembly name of new screen window</param>
        /// <param name="className">class name of new screen window</param>
        /// <param name="newObjectData">new object data</param>
        private Window LoadData(string assemblyName, string className, NewObjectInfo newObjectData)
        {
            Window window = null;

            // The type name is matched without regard to case, and an unknown name gives null
            // instead of throwing.
            System.Type _type = Assembly.Load(assemblyName).GetType(className, false, true);

            if (_type != null)
            {
                window = (Window)Activator.CreateInstance(_type);
                // The target window must have a public NewObjectData property; otherwise
                // GetProperty returns null and this line throws.
                _type.GetProperty("NewObjectData").SetValue(window, newObjectData, null);
            }

            return window;
        }

        /// <summary>
        /// Method to show dialog based on parent window
        /// </summary>
        /// <param name="dialogWindow">dialog window</param>
        /// <param name="parentWindow">parent window</param>
        /// <returns>Boolean</returns>
        private bool ShowDialog(Window dialogWindow, Window parentWindow)
        {
            if (parentWindow != null)
            {
                dialogWindow.Owner = parentWindow;
            }

            dialogWindow.ShowInTaskbar = false;
            // With no owner set, CenterOwner leaves the dialog at its default position.
            dialogWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            dialogWindow.ShowDialog();

            // True only when the dialog set DialogResult to true; closing it any other way gives
            // false.
            if (dialogWindow.DialogResult != null)
            {
                if ((bool)dialogWindow.DialogResult)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
