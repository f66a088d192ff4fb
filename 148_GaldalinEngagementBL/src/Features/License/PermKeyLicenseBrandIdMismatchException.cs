using System;

namespace Galdalin.Engagement.BL.Features.License;


/// <summary>
/// Represents an exception that is thrown when the brand ID in the license file does not match the brand ID in the database.
/// </summary>
public class PermKeyLicenseBrandIdMismatchException : Exception
{
    public short ExpectedBrandId { get; private set; }
    public short ActualBrandId { get; private set; }
    /// <summary>
    /// HResult 0x80040105 separates this from the account (0x80040106) and download (0x80040101)
    /// exceptions. Match on HResult or type, not message text.
    /// </summary>
    public PermKeyLicenseBrandIdMismatchException(short expectedBrandId, short actualBrandId)
        :base($"Brand ID mismatch. Expected: {expectedBrandId}, Actual: {actualBrandId}")
    {
        ExpectedBrandId = expectedBrandId;
        ActualBrandId = actualBrandId;

        // This is a unique HResult for this exception
        HResult = unchecked((int)0x80040105);
    }
}
