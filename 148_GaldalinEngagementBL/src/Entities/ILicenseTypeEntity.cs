/*
 * A licensed product with total and assigned license counts, an over-allocation flag and its list
 * of license assignments; input arrives through the untyped Handle.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface ILicenseTypeEntity : IComparable
    {
        LicenseGuid LicenseGuid { get; }
        string ProductName { get; }
        int LicenseCount { get; }
        int AssignedLicenses { get; }
        bool IsOverAllocated { get; }
        int ProductCode { get; }
        int AccountNo { get; }
        short ProductId { get; }
        DateTime LastChangedDate { get; }

        List<ILicenseEntity> Licenses { get; }

        void Handle(object request);
        /// <summary>
        /// Turns a license count and an account number into a byte array; this interface does not
        /// define the byte layout.
        /// </summary>
        byte[] EncryptLicense(int licenseCount, int accountNo);
    }
}
