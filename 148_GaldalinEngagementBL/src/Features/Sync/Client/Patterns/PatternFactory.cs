/*
 * Picks the subset filter that limits a client sync to one client's rows for each table name.
 * Client, ClientAddress, ClientContact, ClientPhone and Client_ClientGroup get a column match on
 * clientguid. ClientContactPhone is filtered through ClientContact: a SQL IN subquery with the
 * guid formatted into quotes. Every other name, ClientGroup included, falls back to the
 * one-argument CreateSubsetPattern.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.Constants;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Client.Patterns
{
  public class PatternFactory : Sync.Patterns.PatternFactory, IPatternFactory
  {
    public virtual ISubsetPattern CreateSubsetPattern(string tableName, ClientGuid clientGuid)
    {
      switch (tableName)
      {
        case TableName.Client:
        case TableName.ClientAddress:
        case TableName.ClientContact:
        case TableName.ClientPhone:
        case TableName.Client_ClientGroup:
          var subsetPattern = new SubsetPattern();
          subsetPattern.AddColumnValue("clientguid", (Guid)(EntityGuid)clientGuid);
          return subsetPattern;
        case TableName.ClientContactPhone:
          var expressionPattern = new SubsetPattern();
          expressionPattern.AddExpression(string.Format
                                          (
                                            "clientcontactguid IN (SELECT clientcontactguid " +
                                            "FROM ClientContact (NOLOCK) WHERE clientguid = '{0}')",
                                            clientGuid
                                          ));
          return expressionPattern;
        default:
          return CreateSubsetPattern(tableName);
      }
    }
  }
}
