using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

// Consolidation: the consolidated grouping list takes its members from the overriding subsidiary's list, and a
// subsidiary trial balance is checked before it joins the consolidation.
public class ConsolidateTests
{
    [Fact]
    public void OverrideListOfA100sTaxEntityKeepsTheDefaultNameAndYear()
    {
        var overrideList = StandIn.Of<IGroupingListEntity>(new Dictionary<string, object>
        {
            { "TaxEntityNumber", (short)102 }, { "Name", "GIFI list" }, { "CreationYear", (short)2020 }
        });

        var members = new ConsolidatedOverrideGroupingListMemberBuilder().Get(overrideList);

        Assert.Equal(0, members.TaxType);
        Assert.Equal("Consolidation", members.GroupName);
        Assert.Equal(0, members.Year);
    }

    [Fact]
    public void SubsidiaryAlreadyInTheConsolidationIsReportedOnTheRequest()
    {
        var used = Guid.NewGuid();
        var errorHandler = StandIn.Of<IErrorHandler>(new Dictionary<string, object> { { "GetMessage", "already used" } });
        var request = new SubsidiaryTrialBalanceValidateRequest { UsedSubsidiaries = new List<Guid> { used }, ProposedSubsidiaryDocId = used };

        new SubsidiaryTrialBalanceValidateRequestHandler(errorHandler).Handle(request);

        Assert.False(request.Results.ValidationResult.IsValid);
        Assert.Equal("already used", request.Results.ValidationResult.AccumulateMessages());
    }
}
