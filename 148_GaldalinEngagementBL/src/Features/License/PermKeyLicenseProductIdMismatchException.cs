/*
 * Signals that a permanent key license carries a different product ID than expected, keeping both
 * short IDs as properties and in the message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.License
{
    public class PermKeyLicenseProductIdMismatchException : Exception
    {
        public short ExpectedProductId { get; private set; }
        public short ActualProductId { get; private set; }

        public PermKeyLicenseProductIdMismatchException(short expectedProductId, short actualProductId)
            : base($"Product ID mismatch. Expected: {expectedProductId}, Actual: {actualProductId}")
        {
            ExpectedProductId = expectedProductId;
            ActualProductId = actualProductId;
            // A fixed HRESULT lets callers tell this failure apart by code; it differs from the
            // read-info exception's value.
            HResult = unchecked((int)0x80040104);
        }
    }
}
