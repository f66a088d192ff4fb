using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace Microsoft.SplashScreenSample.Wic.ComTypes
{
    /// <summary>
    /// Only the vertical flip is declared. It is used to turn a bottom-up image upright.
    /// </summary>
    internal enum WICBitmapTransformOptions
    {
        WICBitmapTransformFlipVertical = 0x00000010,
    };

    internal enum WICPaletteType
    {
        /// <summary>
        /// Used with a null palette when the conversion needs no palette.
        /// </summary>
        WICPaletteTypeCustom = 0 // Arbitrary custom palette provided by client. 
    }

    internal enum DitherType
    { 
        DitherTypeNone = 0
    }

    internal enum WICDecodeOptions
    {
        /// <summary>
        /// Metadata is read only when it is asked for, which keeps decoding fast.
        /// </summary>
        WICDecodeMetadataCacheOnDemand = 0,
    }

    #region NativeMethods
    /// <summary>
    ///  Exposes the extern methods from the native imaging DLL's.
    /// </summary>
    internal static class NativeMethods
    {
        #region Pre-Vista Painting

        /// <summary>
        /// Releases a reference to a Unmanaged IUnknown
        /// </summary>
        /// <param name="pIUnkown"> The unmanaged object.</param>
        /// <returns>S_OK if succeeded in releasing the reference, else false</returns>
        /// <exception cref="InvalidComObjectException">THe passed in pIUnkown was null</exception>
        /// <exception cref="InvalidOperationException">The cominterface was not unavailable, or an unknown platform error occured</exception>
        [DllImport("MilCore.dll", EntryPoint = "MILRelease")]
        [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
        internal extern static int Release(IntPtr pIUnkown);

        #endregion

        /// <summary>
        /// Gets a decoded frame.
        /// </summary>
        /// <param name="THIS_PTR">The unmanaged pointer to this interface instance.</param>
        /// <param name="index">Zero-based index of the frame to retrieve.</param>
        /// <param name="ppIFrameDecode">Address of a pointer to the decoded frame.</param>
        /// <returns>
        /// Returns an HRESULT: , S_OK.
        /// </returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICBitmapDecoder_GetFrame_Proxy")]
        internal static extern int GetFrame([In] IntPtr THIS_PTR,
            [In, MarshalAs(UnmanagedType.U4)]
            uint index,
            [Out] out IntPtr ppIFrameDecode);

        /// <summary>
        /// Gets the number of frames in the image.
        /// </summary>
        /// <param name="THIS_PTR">The unmanaged pointer to this interface instance.</param>
        /// <param name="pFrameCount">Receives the number of frames.</param>
        /// <returns>
        /// Returns an HRESULT: , S_OK.
        /// </returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICBitmapDecoder_GetFrameCount_Proxy")]
        internal static extern int GetFrameCount([In] IntPtr THIS_PTR,
            [Out, MarshalAs(UnmanagedType.U4)]
        out uint pFrameCount);

        /// <summary>
        /// Initializes the bitmap flip/rotator with the supplied image source
        /// </summary>
        /// <param name="THIS_PTR">The unmanaged pointer to this interface instance.</param>
        /// <param name="pISource">Pointer to the source image for the conversion.</param>
        /// <param name="options">Rotation or flip option to apply.</param>
        /// <returns>
        /// Returns an HRESULT: , S_OK.
        /// </returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICBitmapFlipRotator_Initialize_Proxy")]
        internal extern static int Initialize([In] IntPtr THIS_PTR,
            [In] IntPtr pISource,
            [In] WICBitmapTransformOptions options);

        /// <summary>
        /// Configures a bitmap converter.
        /// </summary>
        /// <param name="THIS_PTR">The unmanaged pointer to this interface instance.</param>
        /// <param name="pISource">Pointer to the source image for the conversion.</param>
        /// <param name="dstPixelFormatGuid">The pixel format of the destination bitmap. The destination pixel format must be a format
        ///  supported by the WIC converter, see Remarks.</param>
        /// <param name="dither">The desired WICBitmapDitherType.</param>
        /// <param name="pIPalette">Pointer to the destination palette.</param>
        /// <param name="alphaThresholdPercent">Specifies the alpha channel threshold for the conversion, [0.0f, 1.0f]. The alpha 
        /// channel is thresholded to zero or one and added to the destination image. This value is ignored if the source pixel 
        /// format does not have an alpha channel or if the destination pixel format does not have an alpha channel.</param>
        /// <param name="paletteTranslate">WICPaletteType</param>
        /// <returns>
        /// Returns an HRESULT: , S_OK.
        /// </returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICFormatConverter_Initialize_Proxy")]
        internal extern static int Initialize([In] IntPtr THIS_PTR,
            [In] IntPtr pISource,
            [In] ref Guid dstPixelFormatGuid,
            [In] DitherType dither,
            [In] IntPtr pIPalette,
            [MarshalAs(UnmanagedType.R8)]
            [In] double alphaThresholdPercent,
            [In] WICPaletteType paletteTranslate);

        /// <summary>
        /// Creates an WICImagingFactory
        /// </summary>
        /// <param name="SDKVersion">The SDK version</param>
        /// <param name="ppICodecFactory">Pointer to WICImagingFactory</param>
        /// <returns>HResult</returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "WICCreateImagingFactory_Proxy")]
        public extern static int CreateImagingFactory([In, MarshalAs(UnmanagedType.U4)] uint SDKVersion,
            [Out] out IntPtr ppICodecFactory);        
        
        /// <summary>
        /// Decodes and Image from a Stream
        /// </summary>
        /// <param name="pICodecFactory">The objects unmanaged pointer.</param>
        /// <param name="pIStream">The source Stream</param>
        /// <param name="guidVendor">Guid.Empty</param>
        /// <param name="metadataFlags">Metadata decode options.</param>
        /// <param name="ppIDecode">Pointer to IWICBitmapDecoder interface</param>
        /// <returns>HResult</returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateDecoderFromStream_Proxy")]
        internal extern static int CreateDecoderFromStream(IntPtr pICodecFactory,
            System.Runtime.InteropServices.ComTypes.IStream pIStream,
            [In] ref Guid guidVendor,
            [In, MarshalAs(UnmanagedType.U4)] WICDecodeOptions metadataFlags,
            [Out] out IntPtr ppIDecode);

        /// <summary>
        /// Create a Format converter.
        /// </summary>
        /// <param name="pICodecFactory">The object's unmanaged pointer.</param>
        /// <param name="ppFormatConverter">Pointer to IWICFormatConverter interface</param>
        /// <returns>HResult</returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateFormatConverter_Proxy")]
        internal extern static int CreateFormatConverter(IntPtr pICodecFactory,
            [Out] out IntPtr ppFormatConverter);

        /// <summary>
        /// Creates a IWICBitmapFlipRotator
        /// </summary>
        /// <param name="pICodecFactory">The object's unmanaged pointer</param>
        /// <param name="ppBitmapFlipRotator">Pointer to IWICBitmapFlipRotator</param>
        /// <returns>HResult</returns>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateBitmapFlipRotator_Proxy")]
        internal extern static int CreateBitmapFlipRotator(IntPtr pICodecFactory,
            [Out] out IntPtr ppBitmapFlipRotator);
    }

    #endregion //NativeMethods

    /// <summary>
    /// Constants for WIC codec.
    /// </summary>
    internal static class WICCodec
    {
        /// <summary>
        /// SDK version value passed to CreateImagingFactory.
        /// </summary>
        internal const int WINCODEC_SDK_VERSION = 0x0236;
    };

}
