/*
 * Converts the tax groupings of one trial balance for each request and returns a result; it is
 * disposable, so callers should dispose of it after use.
 */
using Galdalin.TrialBalance.BL.Models.TaxGroupingUpdate;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;
using System;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public interface ITaxGroupingUpdater : IDisposable
    {
        TaxGroupingUpdateResult ConvertTaxGroupingsForOneTrialBalance(TaxGroupingUpdateRequest request);
    }
}
