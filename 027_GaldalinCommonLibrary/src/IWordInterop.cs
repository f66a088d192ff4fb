/*
 * Two COM-visible interfaces let a ribbon side and an Office document side call each other; the
 * document registers itself by full path, passing its ICommunicateRibbonToOffice callback.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// The fixed Guid is this interface's COM identity; changing it breaks registered clients.
    /// </summary>
    [ComVisible(true), Guid("EEF8A2CB-8FBF-435f-83F2-0B906F0236F5"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommunicateRibbonToOffice
    {
        void ExecuteMethod(string methodName, string ribbonID, string sArg1, string sArg2);
        void ExecuteCommand(string commandID, out bool bCancel);
        bool GetEnabled(string ribbonID);
        bool GetVisible(string ribbonID);
        stdole.IPictureDisp GetImage(string ribbonID);
        bool GetPressed(string ribbonID);
    }

    [ComVisible(true), Guid("F461A95D-C9C5-4c7b-AA89-8420BE68F835"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommunicateOfficeToRibbon
    {
        void RegisterDocument(string fullPathWithName, ICommunicateRibbonToOffice objCommunicateRibbonToWord);
        void InvalidateControl(string ribbonID);
        void Invalidate();
    }
}
