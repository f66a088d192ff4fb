using System;

namespace Galdalin.Engagement.BL.Features.License;

/// <summary>
/// Represents an exception that is thrown when the account number in the license file does not match the account number in the database.
/// </summary>
public class PermKeyLicenseAccountNumberMismatchException : Exception
{
    /// <summary>
    /// Both numbers are kept as properties as well as in the message, so handlers can read them
    /// without parsing text.
    /// </summary>
    public int ExpectedAccountNumber { get; private set; }
    public int ActualAccountNumber { get; private set; }
    /// <summary>
    /// HResult 0x80040106 separates this exception from the brand (0x80040105) and download
    /// (0x80040101) exceptions.
    /// </summary>
    public PermKeyLicenseAccountNumberMismatchException(int expectedAccountNumber, int actualAccountNumber)
        : base($"Account number mismatch. Expected: {expectedAccountNumber}, Actual: {actualAccountNumber}")
    {
        ExpectedAccountNumber = expectedAccountNumber;
        ActualAccountNumber = actualAccountNumber;

        // This is a unique HResult for this exception
        HResult = unchecked((int)0x80040106);
    }
}
