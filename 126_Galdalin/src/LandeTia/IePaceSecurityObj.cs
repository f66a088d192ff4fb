namespace LandeTia
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    /// <summary>
    /// COM interface of the security object.
    /// </summary>
    [ComImport, CompilerGenerated, GuidAttribute("128ED1A8-FCAA-4AAC-ACF5-ACA2CCBEB844"), TypeIdentifier]
    public interface IePaceSecurityObj
    {
        /// <summary>
        /// Encrypts the data stream; Proxy of IePaceSecurityObj's method EncryptDataStream().  (DISPID: 3).
        /// </summary>
        /// <param name="vByteArray">The v byte array.</param>
        /// <param name="bstrFileName">Name of the BSTR file.</param>
        /// <param name="bstrPassword">The BSTR password.</param>
        /// <param name="bstrMagicWord">The BSTR magic word.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        short EncryptDataStream([In, MarshalAs(UnmanagedType.Struct)] object vByteArray, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, MarshalAs(UnmanagedType.BStr)] string bstrMagicWord);
        
        /// <summary>
        /// Decrypts to data stream; Proxy of IePaceSecurityObj's method DecryptToDataStream().  (DISPID: 4).
        /// </summary>
        /// <param name="bstrFileName">Name of the BSTR file.</param>
        /// <param name="bstrPassword">The BSTR password.</param>
        /// <param name="bstrMagicWord">The BSTR magic word.</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        object DecryptToDataStream([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, MarshalAs(UnmanagedType.BStr)] string bstrMagicWord);
        
        /// <summary>
        /// Decrypts the data stream EX; Proxy of IePaceSecurityObj's method DecryptDataStreamEx().  (DISPID: 5).
        /// </summary>
        /// <param name="vByteArray">The v byte array.</param>
        /// <param name="bstrPassword">The BSTR password.</param>
        /// <param name="bstrMagicWord">The BSTR magic word.</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        object DecryptDataStreamEx([In, MarshalAs(UnmanagedType.Struct)] object vByteArray, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, MarshalAs(UnmanagedType.BStr)] string bstrMagicWord);
    }
}
