/*
 * Keeps the two interface GUIDs as compile-time string constants.
 */
namespace Galdalin.CommonLibrary.ComInterfaces {
    public class InterfaceGuids {

        #region GUID interface strings, public

        /// <summary>
        /// Each value repeats its interface's GuidAttribute text, so change both together.
        /// </summary>
        public const string ICommunicateOfficeToRibbon = "5BAE4B2D-DEE5-46CA-814F-D981318CA2BD";
        public const string ICommunicateRibbonToOffice = "AAB567FF-1EAA-4B32-837E-DAD019FDDC5D";

        #endregion
    }
}
