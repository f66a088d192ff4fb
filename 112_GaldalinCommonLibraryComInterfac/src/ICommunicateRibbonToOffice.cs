using System.Linq;
using System.Runtime.InteropServices;
using stdole;

namespace Galdalin.CommonLibrary.ComInterfaces {
    /// <summary>
    /// Interface called by the ribbon to execute actions and to retrieve the status of its
    /// controls. See <see cref="ICommunicateOfficeToRibbon"/> for the opposite direction.
    /// </summary>
    [ComVisible(true), GuidAttribute("AAB567FF-1EAA-4B32-837E-DAD019FDDC5D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommunicateRibbonToOffice {

        /// <summary>
        /// Executes a ribbon method.
        /// </summary>
        /// <param name="methodName">Method name, matches the "onAction" callback name in the 
        /// "customUI9" part in XML.</param>
        /// <param name="ribbonID">JScript ActiveX will try to fill this argument but it is not
        /// defined by Ribbon intarface. ActiveX based Addis should always handle the ribbonID
        /// correctly because it is the ID of the ribbon currently being used (and not necessarily
        /// the one from which the interface was called.)</param>
        /// <param name="sArg1">Is currently always be empty.</param>
        /// <param name="sArg2">Is currently always be false.</param>
        void ExecuteMethod(
            string methodName, string ribbonID, string sArg1, string sArg2);

       
        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="commandID">ID</param>
        /// <param name="bCancel">false</param>
        void ExecuteCommand(string commandID, out bool bCancel);

        /// <summary>
        /// Returns the enabled state of a specifiec control. 
        /// </summary>
        /// <param name="ribbonID">The ID of the control.</param>
        /// <returns>True for enabled.</returns>
        bool GetEnabled(string ribbonID);

        /// <summary>
        /// Returns whether the control with this ID is shown, and it is asked again after
        /// Invalidate or InvalidateControl.
        /// </summary>
        bool GetVisible(string ribbonID);
        /// <summary>
        /// Returns the image for the control as an OLE picture, because only that type can cross
        /// the COM boundary to the ribbon.
        /// </summary>
        IPictureDisp GetImage(string ribbonID);
        /// <summary>
        /// Returns whether a toggle control is pressed, and it is asked again after an invalidate
        /// call, like the other state getters.
        /// </summary>
        bool GetPressed(string ribbonID);
    }
}
