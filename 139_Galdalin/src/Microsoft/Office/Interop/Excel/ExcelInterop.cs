#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection; 
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices; 
    using IEnumerator = System.Collections.IEnumerator;

    // Summary:
    //     Specifies the state of the window assigned to the application object.
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWindowState")]
    public enum XlWindowState
    {
        // Summary:
        //     Maximized window
        xlMaximized = -4137,
        //
        // Summary:
        //     Minimized window
        xlMinimized = -4140,
        //
        // Summary:
        //     Normal window
        xlNormal = -4143,
    }

    // Summary:
    //     Represents a single add-in, either installed or not installed.
    [ComImport, Guid("00020857-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AddIn
    {
        //
        // Summary:
        //     Returns or sets a System.Boolean value that indicates whether the add-in
        //     is loaded.
        [DispId(550)]
        bool Installed { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(550)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(550)] set; }
    }

    // Summary:
    //     Represents a collection of AddIn objects.
    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00020858-0000-0000-C000-000000000046")]
    public interface AddIns : IEnumerable
    {
        // Summary:
        //     Returns an individual AddIn in the collection.
        //
        // Parameters:
        //   Index:
        //     The index value.
        [DispId(170)]
        AddIn this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [TypeLibFunc(1 | 0x40), DispId(170), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)] get; }

        // Summary:
        //     Gets an enumerator that can iterate through a collection.
        //
        // Returns:
        //     An System.Collections.IEnumerator that can be used to iterate through the
        //     collection.
        [DispId(-4), TypeLibFunc(65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    // Summary:
    //     Represents a collection of the currently open workbooks in the application.
    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsDual), DefaultMember("_Default"), TypeIdentifier]
    public interface Workbooks : IEnumerable
    {
        // Summary:
        //     Opens a workbook and adds it to the Workbooks collection.
        //
        // Parameters:
        //   Filename:
        //     Required System.String. The filename of the workbook to be opened.
        //
        //   UpdateLinks:
        //     Optional System.Object. Specifies the way links are updated when the file
        //     is opened. If this argument is omitted, the user is prompted for the way to
        //     update the links. If format is specified, the setting of this argument determines
        //     whether remote references (links to documents on other computers) will be updated
        //     when the file is opened. If this argument is omitted, the user is prompted to
        //     specify how links should be updated. If format is specified and is 1, links
        //     to remote documents are updated. If 0, remote references remain unchanged.
        //     If format is omitted, 0 is specified for this argument and the user is not
        //     prompted.
        //
        //   ReadOnly:
        //     Optional System.Object. True to open the workbook in read-only mode.
        //
        //   Format:
        //     Optional System.Object. If Microsoft Excel is opening a text file, this argument
        //     specifies the delimiter character. If this argument is omitted, the current
        //     delimiter is used.
        //
        //   Password:
        //     Optional System.Object. A password to read the file (if the file needs a password).
        //
        //   WriteResPassword:
        //     Optional System.Object. A password for writing to the file, if the file is
        //     write-reserved. If the wrong password is supplied and notification was not
        //     specified, the file is opened as read-only. If the wrong password is supplied
        //     and Notify is True, the user is prompted to re-enter the password. If the
        //     correct password cannot be provided within three tries, the file is opened
        //     as read-only.
        //
        //   IgnoreReadOnlyRecommended:
        //     Optional System.Object. If True, the Excel will not display the read-only
        //     recommended message (if the file was saved with the Read-only recommended option).
        //
        //   Origin:
        //     Optional System.Object. If the file is a text file, this argument indicates
        //     its origin so that code page and end-of-line information can be properly determined.
        //
        //   Delimiter:
        //     Optional System.Object. A string that specifies the character to use as the
        //     delimiter when the _Delimiter is true. For example, use Chr(9) for tabs, use
        //     "," for commas, use ";" for semicolons, or use a custom character. Only the
        //     first character of the string is used.
        //
        //   Editable:
        //     Optional System.Object. If True and the file is a Microsoft Excel 4.0 add-in,
        //     the add-in will be opened as an editable file instead of as an add-in (Microsoft
        //     Excel cannot display or edit Microsoft Excel 4.0 add-ins in a window).
        //
        //   Notify:
        //     Optional System.Object. If the file cannot be accessed in read/write mode,
        //     notification of the file is added to the queue and the file is opened as read-only.
        //     When the file becomes available, the user is notified. If False (or omitted),
        //     the notification queue will not be set up and the file will simply be opened
        //     as read-only.
        //
        //   Converter:
        //     Optional System.Object. The index of the first file converter to try when
        //     opening the file. The specified file converter is tried first; if it fails,
        //     all other converters are tried. The converters are returned by the _FileConverters
        //     method.
        //
        //   AddToMru:
        //     Optional System.Object. True to add the workbook to the list of recently used
        //     files. The default value is False.
        //
        //   Local:
        //     Optional System.Object. True saves files against the language of Microsoft
        //     Excel (including control panel settings). False (default) saves files against
        //     Visual Basic for Applications (VBA) language (U.S.).
        //
        //   CorruptLoad:
        //     Optional System.Object. XlRecoverReason can be one of these XlCorruptLoad
        //     constants: xlNormalLoad, xlRepairFile, or xlExtractData. The default value
        //     is xlNormalLoad.
        //
        // Returns:
        //     An Excel.Workbook object.
        [DispId(1923), TypeLibFunc((short)(1 | 0x200 | 0x10)), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [LCIDConversion(15)]
        Workbook Open([MarshalAs(UnmanagedType.BStr), In] string Filename, [Optional, MarshalAs(UnmanagedType.Struct), In] object UpdateLinks, [MarshalAs(UnmanagedType.Struct), In, Optional] object ReadOnly, [MarshalAs(UnmanagedType.Struct), Optional, In] object Format, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, MarshalAs(UnmanagedType.Struct), In] object WriteResPassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Origin, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Delimiter, [MarshalAs(UnmanagedType.Struct), Optional, In] object Editable, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Notify, [MarshalAs(UnmanagedType.Struct), In, Optional] object Converter, [MarshalAs(UnmanagedType.Struct), Optional, In] object AddToMru, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local, [In, MarshalAs(UnmanagedType.Struct), Optional] object CorruptLoad);
    }
}
