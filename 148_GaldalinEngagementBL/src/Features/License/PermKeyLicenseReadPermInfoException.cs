/*
 * Signals a failed read of permanent key license information, keeping the numeric error code as a
 * property and in the message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.License
{
    public class PermKeyLicenseReadPermInfoException : Exception
    {
        public int ReadPermInfoErrorCode { get; private set; }

        public PermKeyLicenseReadPermInfoException(int errorCode)
            : base($"An error occurred while reading the permanent key license information. Error code: {errorCode}")
        {
            ReadPermInfoErrorCode = errorCode;
            // The HRESULT marks the failure type and stays the same whatever error code is passed
            // in.
            HResult = unchecked((int)0x80040103);
        }
    }
}
