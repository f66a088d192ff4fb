/*
 * Declares, for COM interop, the late-bound interface of a zip archive component and the enums its
 * members take and return. A caller sets state on the COM object through the properties, such as
 * the archive name, file masks, base and target folders, and compression and encryption choices.
 * It then runs Zip, Unzip or TestZipFile, each of which returns an xcdError. That code can be
 * passed back as an int, with an xcdValueType, to GetErrorDescription for text. The TypeIdentifier
 * attributes let these declarations match other declarations of the same COM types by type
 * equivalence.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XceedZipLib
{
    /// <summary>
    /// The Guid is the interface identifier the runtime asks the COM object for when casting to
    /// this type, so it must stay exactly as written; any other value makes the cast fail with
    /// InvalidCastException.
    /// </summary>
    [ComImport]
    [Guid("6CC24AD7-458C-45E6-B63C-8CC268A61EF7")]
    [TypeIdentifier]
    public interface IXceedZip
    {
        /// <summary>
        /// Each property uses one DispId for both accessors, and string values cross as BSTR in
        /// both directions; a wrong DispId would reach a different member of the COM object.
        /// </summary>
        [DispId(200)]
        string BasePath { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(200)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall), DispId(200)] set; }

        [DispId(400)]
        xcdCompressionLevel CompressionLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(400)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(400)] set; }

        [DispId(402)]
        string EncryptionPassword { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(402)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall), DispId(402)] set; }

        [DispId(300)]
        string FilesToProcess { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall), DispId(300)] set; }

        [DispId(201)]
        bool PreservePaths { [MethodImpl(MethodImplOptions.InternalCall), DispId(201)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(201)] set; }

        [DispId(202)]
        bool ProcessSubfolders { [MethodImpl(MethodImplOptions.InternalCall), DispId(202)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(202)] set; }

        [DispId(103)]
        bool UseTempFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] set; }

        [DispId(203)]
        string UnzipToFolder { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(203)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall), DispId(203)] set; }

        [DispId(100)]
        string ZipFilename { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(100)] get; [param: MarshalAs(UnmanagedType.BStr), In] [MethodImpl(MethodImplOptions.InternalCall), DispId(100)] set; }

        [DispId(102)]
        xcdDiskSpanning SpanMultipleDisks { [MethodImpl(MethodImplOptions.InternalCall), DispId(102)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(102)] set; }

        [DispId(401)]
        xcdExtraHeader ExtraHeaders { [MethodImpl(MethodImplOptions.InternalCall), DispId(401)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(401)] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3000)]
        void AddFilesToProcess([MarshalAs(UnmanagedType.BStr), In] string sFileMask);
        /// <summary>
        /// Zip, Unzip and TestZipFile report their outcome as a returned xcdError, so the caller
        /// must compare it with xerSuccess (0); a nonzero result such as xerWarnings arrives as an
        /// ordinary return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3103)]
        xcdError Zip();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3104)]
        xcdError Unzip();
        /// <summary>
        /// Omitting the argument passes true; C# writes the default into each call site at compile
        /// time, so changing it here affects only callers that are recompiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3106)]
        xcdError TestZipFile([In] bool bCheckCompressedData = true);
        /// <summary>
        /// Returns only a bool, so this call gives no code that could be passed to
        /// GetErrorDescription.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5999)]
        bool License([MarshalAs(UnmanagedType.BStr), In] string sLicense);
        /// <summary>
        /// The code is a plain int, so an xcdError must be cast; for example,
        /// (int)xcdError.xerNotAZipFile is 0x207, that is 519, passed with xType set to xvtError.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5000)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDescription([In] xcdValueType xType, [In] int lValue);

        [DispId(406)]
        xcdCompressionMethod CompressionMethod { [MethodImpl(MethodImplOptions.InternalCall), DispId(406)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(406)] set; }

        [DispId(407)]
        xcdEncryptionMethod EncryptionMethod { [MethodImpl(MethodImplOptions.InternalCall), DispId(407)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(407)] set; }
    }

    /// <summary>
    /// The values reach the COM object as their integers, so each must keep its number, while
    /// member order does not matter; only 0, 1, 6 and 9 are named.
    /// </summary>
    [Guid("94BA0EF0-64FD-11D2-9C0D-0060082AE372")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdCompressionLevel")]
    public enum xcdCompressionLevel
    {
        xclLow = 1,
        xclMedium = 6,
        xclNone = 0,
        xclHigh = 9
    }

    [Guid("94BA0EF3-64FD-11D2-9C0D-0060082AE372")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdCompressionMethod")]
    public enum xcdCompressionMethod
    {
        /// <summary>
        /// 0x12 is 18, not 12, so this is a different value from xcmBZip2 despite the similar
        /// digits.
        /// </summary>
        xcmBurrowsWheeler = 0x12,
        xcmBZip2 = 12,
        xcmDeflated = 8,
        xcmDeflated64 = 9,
        xcmStored = 0
    }

    [Guid("94BA0EFA-64FD-11D2-9C0D-0060082AE372")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdDiskSpanning")]
    public enum xcdDiskSpanning
    {
        xdsAlways = 1,
        xdsNever = 0,
        xdsRemovableDrivesOnly = 2
    }

    [Guid("EF1471E1-AEF8-4196-8B3B-7C53EC394554")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdEncryptionMethod")]
    public enum xcdEncryptionMethod
    {
        xemCompatible = 0,
        xemWinZipAES = 1
    }

    /// <summary>
    /// Hex and decimal literals share one numeric scale: xerEmptyZipFile is 500, xerSeekInZipFile
    /// 0x1f5 is 501, xerNotLicensed 530 is 0x212, and xerInternalError 0x3e7 is 999.
    /// </summary>
    [Guid("94BA0EF8-64FD-11D2-9C0D-0060082AE372")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdError")]
    public enum xcdError
    {
        xerBusy = 0x204,
        xerCannotAccessArray = 0x20c,
        xerCannotUpdateAndSpan = 510,
        xerCannotUpdateSpanned = 0x203,
        xerCreateTempFile = 0x1f8,
        xerDiskNotEmptyAbort = 0x210,
        xerEmptyZipFile = 500,
        xerEndOfZipFile = 0x1f6,
        xerFilesSkipped = 0x20f,
        xerInsertDiskAbort = 0x205,
        xerInternalError = 0x3e7,
        xerInvalidArrayDimensions = 0x20a,
        xerInvalidArrayType = 0x20b,
        xerInvalidSfxProperty = 0x213,
        xerMemory = 0x1ff,
        xerMoveTempFile = 0x1fc,
        xerNothingToDo = 0x1fd,
        xerNotAZipFile = 0x207,
        xerNotLicensed = 530,
        xerOpenZipFile = 0x1f7,
        xerProcessStarted = 1,
        xerReadSfxBinary = 0x202,
        xerReadZipFile = 0x1f9,
        xerRemoveWithoutTemp = 0x211,
        xerSeekInZipFile = 0x1f5,
        xerSfxBinaryNotFound = 0x201,
        xerSplitSizeTooSmall = 0x200,
        xerSuccess = 0,
        xerUninitializedArray = 0x209,
        xerUninitializedString = 520,
        xerUnsupportedDataType = 0x20d,
        xerUserAbort = 0x206,
        xerWarnings = 0x20e,
        xerWriteTempZipFile = 0x1fa,
        xerWriteZipFile = 0x1fb
    }

    /// <summary>
    /// Each named value is a distinct bit (1, 2, 4, 8) and xehNone is 0, so OR-ing them keeps each
    /// one recoverable, for example xehExtTimeStamp | xehUnicode = 9; the enum lacks the Flags
    /// attribute, so ToString shows such a combination as the number.
    /// </summary>
    [Guid("94BA0EFB-64FD-11D2-9C0D-0060082AE372")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdExtraHeader")]
    public enum xcdExtraHeader
    {
        xehExtTimeStamp = 1,
        xehFileTimes = 2,
        xehNone = 0,
        xehSecurityDescriptor = 4,
        xehUnicode = 8
    }

    /// <summary>
    /// Tells GetErrorDescription which kind of code its int argument holds; the values are 0 for
    /// xvtError, 1 for xvtWarning and 2 for xvtSkippingReason.
    /// </summary>
    [Guid("39956E20-EB8D-11D2-A5CD-00105A9C91C6")]
    [TypeIdentifier("db797681-40e0-11d2-9bd5-0060082ae372", "XceedZipLib.xcdValueType")]
    public enum xcdValueType
    {
        xvtError = 0,
        xvtSkippingReason = 2,
        xvtWarning = 1
    }
}
