using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The original VB6 source used early binding with the Microsoft
// Scripting Runtime DLL.
namespace Scripting
{
    /// <summary>
    /// Early-bound view of the Scripting Runtime dictionary, exposing
    /// only the members used by this code.
    /// </summary>
    [ComImport]
    [Guid("42C642C1-97E1-11CF-978F-00A02463E06F")]
    [DefaultMember("Item")]
    [TypeIdentifier]
    public interface IDictionary : System.Collections.IEnumerable
    {
        void _VtblGap1_3();

        /// <summary>
        /// Used in VB6 code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Add([In, MarshalAs(UnmanagedType.Struct)] ref object Key, [In, MarshalAs(UnmanagedType.Struct)] ref object Item);

        void _VtblGap2_1();

        /// <summary>
        /// Used in VB6 code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        bool Exists([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
    }
}
