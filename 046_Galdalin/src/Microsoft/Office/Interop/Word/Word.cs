using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 108

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Setting Cancel to true in a handler stops Word from closing the document.
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler")]
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler([In] [MarshalAs(UnmanagedType.Interface)] Document Doc, [In] [Out] ref bool Cancel);
}

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentOpenEventHandler")]
	public delegate void ApplicationEvents4_DocumentOpenEventHandler([In] [MarshalAs(UnmanagedType.Interface)] Document Doc);
}

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_WindowActivateEventHandler")]
	public delegate void ApplicationEvents4_WindowActivateEventHandler([In] [MarshalAs(UnmanagedType.Interface)] Document Doc, [In] [MarshalAs(UnmanagedType.Interface)] Window Wn);
}

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdViewType")]
	[Guid("32FB36EF-2E57-345C-98BA-051FB07F8F6C")]
	public enum WdViewType
	{
		/// <summary>
		/// The values must stay equal to Word's own WdViewType numbers, because they cross the COM
		/// boundary as plain integers.
		/// </summary>
		wdNormalView = 1,
		wdOutlineView = 2,
		wdPrintView = 3,
		wdPrintPreview = 4,
		wdMasterView = 5,
		wdWebView = 6,
		wdReadingView = 7,
		wdConflictView = 8
	}

	/// <summary>
	/// Local stub of Word's View interface that declares only the view type and field-code toggle.
	/// </summary>
	[ComImport]
	[DefaultMember("Type")]
	[Guid("000209A5-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface View
	{
		[DispId(0)]
		WdViewType Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			set;
		}

		/// <summary>
		/// Setting ShowFieldCodes to true shows field codes instead of field results in this
		/// window's view.
		/// </summary>
		[DispId(4)]
		bool ShowFieldCodes
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: In]
			set;
		}
	}
}
