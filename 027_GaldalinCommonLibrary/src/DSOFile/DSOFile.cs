/*
 * Declares managed COM interop views of a document-properties component. An _OleDocumentProperties
 * object is opened on a file and hands out its CustomProperties collection, and it is then saved
 * or closed, optionally saving first. The collection can be counted, enumerated, indexed and
 * extended with Add. Each CustomProperty exposes its name and type, and holds a VARIANT value that
 * can be read, replaced or removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security;
using System.Reflection;
using System.ComponentModel;


namespace DSOFile
	{
    [ComImport(), Guid("58968145-CF01-4341-995F-2EE093F6ABA3"), 
        DefaultMember("Name")]
    public interface _OleDocumentProperties 
		{
        /// <summary>
        /// The DispIds must equal the component's dispatch ids; by default the file opens
        /// read-write with option value 0.
        /// </summary>
        [DispId(65537)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string sFileName, 
            [In] bool ReadOnly = false, 
            [In] dsoFileOpenOptions Options = dsoFileOpenOptions.dsoOptionDefault);

        [DispId(65538)]
        void Close([In] bool SaveBeforeClose = false);

        [DispId(65541)]
        void Save();

        [DispId(65543)]
        CustomProperties CustomProperties { [DispId(65543)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0)]
        string Name { [DispId(0)][return: MarshalAs(UnmanagedType.BStr)] get; }

		}

    [ComImport(), Guid("58968145-CF04-4341-995F-2EE093F6ABA3")]
    public interface CustomProperties : IEnumerable 
        {
        [DispId(196609)]
        int Count { [DispId(196609)] get; }

        /// <summary>
        /// The value is passed by reference as a VARIANT, so the caller boxes a string, number,
        /// bool or date; Add returns the new property.
        /// </summary>
        [DispId(196610)] 
        [return: MarshalAs(UnmanagedType.Interface)] 
        CustomProperty Add(
            [In, MarshalAs(UnmanagedType.BStr)] string sPropName, 
            [In, MarshalAs(UnmanagedType.Struct)] ref object Value);

        [DispId(0)] 
        CustomProperty this
            [[In, MarshalAs(UnmanagedType.Struct)] object Index]
            { [DispId(0)][return: MarshalAs(UnmanagedType.Interface)] get; }
        }

    [ComImport(), Guid("58968145-CF03-4341-995F-2EE093F6ABA3"), 
        DefaultMember("Value")]
    public interface CustomProperty 
        {
        [DispId(262145)] 
        string Name { [DispId(262145)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(262146)] 
        dsoFilePropertyType Type { [DispId(262146)] get; }

        /// <summary>
        /// The value is declared as a get_/set_ method pair on DispId 0, which is the interface's
        /// default member.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value();

        [DispId(0)]
        void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object pvValue);

        [DispId(262147)] 
        void Remove();
        }
		
	public enum dsoFileOpenOptions 
		{
		dsoOptionDefault = 0,
        /// <summary>
        /// Each option value is a distinct bit, so options combine with bitwise OR: 1 | 2 gives 3.
        /// </summary>
        dsoOptionOnlyOpenOLEFiles = 1,
		dsoOptionOpenReadOnlyIfNoWriteAccess = 2,
		dsoOptionDontAutoCreate = 4,
		dsoOptionUseMBCStringsForNewSets = 8
		}
		
	public enum dsoFilePropertyType
		{
		dsoPropertyTypeUnknown = 0 ,
		dsoPropertyTypeString = 1 ,
		dsoPropertyTypeLong = 2 ,
		dsoPropertyTypeDouble = 3 ,
		dsoPropertyTypeBool = 4 ,
		dsoPropertyTypeDate = 5 
		}
}
