using System;
using System.Runtime.InteropServices;

namespace CommonLib
{
    /// <summary>
    /// The fixed interface GUID and the order of the members below define the COM vtable.
    /// Early-bound clients depend on both, so new members should go at the end and existing ones
    /// should not be reordered or removed.
    /// </summary>
    [GuidAttribute("FB84E20B-8AEE-4C95-B0B4-0CD3BAF69C91")]
    public interface ICommonLibCDP
    {

        /// <summary>
        /// All three Set overloads report failure as false and trace the exception; they never
        /// throw to the caller.
        /// </summary>
        bool SetCustomDocumentProperty(string sFileName, string sPropName, string sValue);

        bool SetCustomDocumentProperty(string sFileName, string sPropName, bool bValue);

        /// <summary>
        /// The object overload accepts whatever COM passes as a VARIANT. What types are accepted is
        /// decided by the helper.
        /// </summary>
        bool SetCustomDocumentProperty(string sFileName, string sPropName, object oValue);

        /// <summary>
        /// The Add overloads behave the same as the Set overloads: both delegate to the same
        /// setter.
        /// </summary>
        bool AddCustomDocumentProperty(string sFileName, string sPropName, string sValue);

        bool AddCustomDocumentProperty(string sFileName, string sPropName, bool bValue);
        /// <summary>
        /// This method gets the value of a document custom property and return it in string format
        /// </summary>
        /// <param name="sFileName">File containing Custom Document Property</param>
        /// <param name="sPropName">Property name, e.g. prop_Key1</param>
        /// <param name="sValue">Out parameter to hold the string result</param>
        /// <remarks>This is the preferred method when a string result is desired.</remarks>
        bool GetCustomDocumentProperty(string sFileName, string sPropName, out string sValue);

        /// <summary>
        /// This method gets the value of DocumentCustomProperty with name specified in sPropName
        /// </summary>
        /// <param name="sFileName">File containing Custom Document Property</param>
        /// <param name="sPropName">Property name, e.g. prop_Key1</param>
        /// <returns>The property value, or null if it could not be retrieved</returns>
        /// <remarks>This method returns an object. GetCustomDocumentProperty(string sFileName, string sPropName, out string sValue)
        /// is to be the preferred method when a string result is desired.</remarks>
        object GetCustomDocumentProperty(string sFileName, string sPropName);     

        /// <summary>
        /// This method removes a document custom property from the xlsx package at the specified path. 
        /// </summary>
        /// <param name="sFileName">Name and full path of the xlsx package containing the custom 
        /// document property. This file can be open or closed.</param>
        /// <param name="sPropName">The name of the document custom property to remove from the xlsx file. 
        /// For example, prop_note8.</param>
        void DeleteCustomDocumentProperty(string sFileName, string sPropName);

        /// <summary>
        /// This method removes document custom properties from the xlsx package at the specified path. 
        /// </summary>
        /// <param name="sFileName">Name and full path of the xlsx package containing the custom 
        /// document property. This file can be open or closed.</param>
        /// <param name="arrPropName">The names of the document custom properties to remove from the xlsx file. 
        /// These values are the custom-property names in the property collection, which is the same as
        /// what's written in the raw xml within the .xlsx, for example, prop_note8.</param>
        void DeleteCustomDocumentProperties(string sFileName, string[] arrPropName);

        /// <summary>
        /// Sets multiple Document Custom Properties to the xlsx, docx or pptx at the specified path.  
        /// </summary>
        /// <param name="sFileName">Name and path of the xlsx, docx or pptx package that is to have its the custom 
        /// document property values changed. This file can be open or closed.</param>
        /// <param name="objPropertyArray">A two-dimensional array of PropNames and PropValues.  For example,
        /// objPropertyArray[0,0] = propFile, objPropertyArray[1,0] = someValue, objPropertyArray[0,1] = propFileDate, 
        /// objPropertyArray[1,1] = someDate and so on.  Array must have n items where n % 2 = 0. Property values 
        /// can be of type string, int, double or bool.</param>
        /// <remarks>If an element with the specified name does not exist, the element will be 
        /// created.</remarks>
        void SetCustomDocumentProperties(string sFileName, object objPropertyArray);

        /// <summary>
        /// This method updates all of hyperlinks and/or image paths in the object (OLE) 
        /// relationship files from the xlsx, xlsm, docx, docm, pptx or pptm package 
        /// specified by sFileName.  The OLE relationship files for such an object will 
        /// contain any graphics within the object and hyperlink references contained 
        /// within the object.  The new base directory is sTargetPath.
        /// </summary>
        /// <param name="sFileName">Name and full path of the xlsx, docx or pptx package 
        /// containing the objects with links that need to be updated. This file 
        /// can be open or closed.</param>
        /// <param name="sTargetPath">A fully qualified path of the directory that 
        /// will replace the base directory in the HTTP and/or file path.</param>
        /// <returns>Boolean success or failure.</returns>
        bool OLELinkCleanupForFile(string sFileName, string sTargetPath);

        /// <summary>
        /// This method updates all of hyperlinks and/or image paths in the object (OLE) 
        /// relationship files from one or more xlsx, xlsm, docx, docm, pptx or pptm packages. 
        /// The packages are specified in the passed sFileList comma-delimited string.  
        /// The new base directory is sTargetPath.
        /// </summary>
        /// <param name="sFileList">A comma-delimited list of the fully-qualified file 
        /// names.  Example:  "c:\test1.docx,c:\test2.docx"</param>
        /// <param name="sTargetPath">A fully qualified path of the directory that will 
        /// replace the base directory in the HTTP and/or file path.</param>
        /// <returns>Boolean success or failure.</returns>
        bool OLELinkCleanupForFiles(string sFileList, string sTargetPath);

        /// <summary>
        /// This method updates all of hyperlinks and/or image paths in the object (OLE) 
        /// relationship files in a binder, that is, from the xlsx, xlsm, docx, docm, pptx or pptm  
        /// packages contained in the passed binder file.  The packages within the binder file 
        /// do not have to be distinguished in anyway.  The new base directory is the current
        /// directory.
        /// </summary>
        /// <param name="sBinderPath">The path and name of the binded file.</param>
        /// <param name="sExtensionFilter">Packages contained within the binder that have this extension will be processed.
        /// Example:  "dcx,cdx"</param>
        /// <returns>Boolean success or failure.</returns>
        bool OLELinkCleanupWithFilterForBinder(string sBinderPath, string sExtensionFilter);

        /// <summary>
        /// This delegates to Utilities for the binder at sBinderPath and returns false if it
        /// reports failure or if anything throws. Any message it produces is traced.
        /// </summary>
        bool OLELinkCleanup2007WordExcelForBinder(string sBinderPath);

        /// <summary>
        /// Same failure behaviour as OLELinkCleanup2007WordExcelForBinder, delegating to the
        /// Word-only Utilities method.
        /// </summary>
        bool OLELinkCleanup2007WordForBinder(string sBinderPath);

        /// <summary>
        /// Same failure behaviour as OLELinkCleanup2007WordExcelForBinder, delegating to the
        /// Excel-only Utilities method.
        /// </summary>
        bool OLELinkCleanup2007ExcelForBinder(string sBinderPath);
    }
}
