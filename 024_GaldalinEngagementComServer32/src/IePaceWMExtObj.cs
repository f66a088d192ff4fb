/*
 * Defines a dual COM interface, callable both through IDispatch and through direct vtable binding,
 * for inserting workpapers from a file path, Outlook attachments, a binder package or XML, and for
 * reporting the engagement version.
 */
using System;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{
    /// <summary>
    /// External COM compatibility interface for workpaper insertion.<br/><br/><b>Please do not alter the order and/or the amount of the 
    /// class methods!</b>
    /// </summary>    
    [ComVisible(true), Guid("214D8415-5B94-408C-A2F7-A7304039660F"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IePaceWMExtObj
    {

        /// <summary>
        /// The ref string parameters let the implementation pass workpaper and binder values back
        /// to the COM caller.
        /// </summary>
        Int16 InsertWorkPaper(string magicWord, string applicationName, string userName, string password,
                                                string filePath, ref string workpaperName, ref string workpaperIndex, ref string workpaperGuid,
                                                ref string binderName, ref string binderIndex, ref string binderGuid);


        string InsertFromOutLook(int insertType, string filePath, ref object attachmentList, int hwnd,out string attachmentName);


        object ReceiveBinderPackage(int hwnd,string filePath);

        Int16 InsertWorkpapersByXML(string xmlWorkpapers, int hwnd,out string xmlOut);

        string GetEngagementVersion();

    }
}
