/*
 * Declares local COM interop definitions of the Office ribbon interfaces: a control that reports
 * its Id, an extensibility hook that returns custom UI text for a ribbon ID, and a ribbon handle
 * that can be invalidated whole or per control.
 */
namespace Microsoft.Office.Core
{
	/// <summary>
	/// ComImport with this GUID binds the interface to the existing COM interface, and
	/// TypeIdentifier lets the runtime treat it as equivalent to other same-GUID declarations.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("000C0395-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifierAttribute()]
	public interface IRibbonControl
	{
		/// <summary>
		/// Dispatch IDs must match the COM interface's members, or late-bound calls reach the wrong
		/// member.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		string Id
		{
			[System.Runtime.InteropServices.DispIdAttribute(1)]
			[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}
	}

	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("000C0396-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifierAttribute()]
	public interface IRibbonExtensibility
	{
		/// <summary>
		/// BStr marshaling converts both the returned text and the RibbonID argument between COM
		/// BSTR and .NET strings.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		string GetCustomUI([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string RibbonID);
	}

	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("000C03A7-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.TypeIdentifierAttribute()]
	public interface IRibbonUI
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Invalidate();

		/// <summary>
		/// Unlike Invalidate, only the control with this ID is refreshed.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void InvalidateControl([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ControlID);
	}
}
