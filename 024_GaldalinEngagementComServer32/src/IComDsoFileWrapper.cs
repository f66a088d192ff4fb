using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{
    /// <summary>
    /// A dual interface exposes both vtable and IDispatch binding, so existing clients depend on
    /// this GUID and the member order. Adding, removing or reordering members changes the vtable
    /// slots and breaks clients compiled against it. Property values cross the boundary as
    /// VARIANTs, which is why values and results are typed object. GetAllCustomDocumentProperties
    /// returns an object array so scripting clients can iterate it. DeleteCustomDocumentProperties
    /// takes the name list by ref because COM marshals it as a SAFEARRAY pointer.
    /// </summary>
    [ComVisible(true), Guid("FA307D74-BC0C-432C-9FBB-2AB9DE3743FB"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComDsoFileWrapper
    {
        /// <summary>
        ///     Method to get File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <param name="strPropName">Propery Name</param>
        /// <returns>return Propery Name</returns>
        object GetCustomDocumentProperty(string strFilename, string strPropName);

        /// <summary>
        ///     Method to get File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <returns>return Full property Name and values</returns>
        object[] GetAllCustomDocumentProperties(string strFilename);

        /// <summary>
        ///     Method to set File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <param name="strPropName">Propery Name</param>
        /// <param name="objValue">Property Value</param>
        void SetCustomDocumentProperty(string strFilename, string strPropName, object objValue);

        /// <summary>
        ///     Method to add File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <param name="strPropName">Propery Name</param>
        /// <param name="objValue">Property Value</param>
        void AddCustomDocumentProperty(string strFilename, string strPropName, object objValue);

        /// <summary>
        ///     Method to delete File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <param name="strPropName">Property Name</param>
        void DeleteCustomDocumentProperty(string strFilename, string strPropName);

        /// <summary>
        ///     Method to delete File's Custom File Property
        /// 
        /// </summary>
        /// <param name="strFilename">filepath</param>
        /// <param name="arrPropName">Property Name List</param>
        void DeleteCustomDocumentProperties(string strFilename, ref string[] arrPropName);
    }
}
