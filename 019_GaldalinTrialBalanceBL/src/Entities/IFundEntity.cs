/*
 * Declares a fund: integer and character ids, description, sequence, creation time, and links to
 * its fund type and fund subtype.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IFundEntity
    {
        int FundIntId { get; }
        string FundCharId { get; }
        string Description { get; }
        int Sequence { get; }
        DateTime CreatedDtTm { get; }
        IFundTypeEntity FundType { get; }
        IFundSubTypeEntity FundSubType { get; }
    }
}
