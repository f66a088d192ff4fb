using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 108

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Local COM type-equivalence stub, so only the members declared here can be called on the
	/// document property collection.
	/// </summary>
	[ComImport]
	[Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
	[DefaultMember("Item")]
	[TypeIdentifier]
	public interface DocumentProperties : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
}
