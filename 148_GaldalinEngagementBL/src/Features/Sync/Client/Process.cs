/*
 * Copies one client's records between a local and a remote admin database, table by table. Execute
 * opens both data access layers, runs the version, product and firm checks through IValidation,
 * then walks _tablesToSync in list order. For each table it gets comparison, preserve and subset
 * patterns from the pattern factory and prepares both sides. It then builds a Table over both
 * connections, lets the event wirer attach handlers and runs Sync. The second constructor lets
 * callers supply their own validation and pattern factory.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.Sync.Client.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Constants;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Client
{
  public class Process
  {
    private readonly IPatternFactory _patternFactory;
    private readonly IEventWirer _eventWirer;
    private readonly IWmAdminDataAccessLayer _localDataAccessLayer;
    private readonly IWmAdminDataAccessLayer _remoteDataAccessLayer;
    private readonly IValidation _validation;
    private readonly ClientGuid _clientGuid;
    /// <summary>
    /// Tables are synced in exactly this order, starting with ClientGroup; ClientGroup is the only
    /// entry without its own case in the client pattern factory, so it gets the default subset
    /// pattern.
    /// </summary>
    private readonly List<string> _tablesToSync = new List<string>
      {
        TableName.ClientGroup,
        TableName.Client,
        TableName.ClientAddress,
        TableName.ClientPhone,
        TableName.ClientContact,
        TableName.ClientContactPhone,
        TableName.Client_ClientGroup
      };

    /// <summary>
    /// Supplies the default Validation and the client PatternFactory, whose subset patterns filter
    /// rows by the given client guid.
    /// </summary>
    public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
                   IEventWirer eventWirer, ClientGuid clientGuid)
      : this(localDataAccessLayer, remoteDataAccessLayer, new Validation.Validation(), new PatternFactory(),
             eventWirer,
             clientGuid)
    {
    }

    public Process(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
                   IValidation validation, IPatternFactory patternFactory, IEventWirer eventWirer, ClientGuid clientGuid)
    {
      _localDataAccessLayer = localDataAccessLayer;
      _remoteDataAccessLayer = remoteDataAccessLayer;
      _validation = validation;
      _patternFactory = patternFactory;
      _clientGuid = clientGuid;
      _eventWirer = eventWirer;
    }

    /// <summary>
    /// Both connections are opened before Validate because its checks read the computer name and
    /// database details from both layers.
    /// </summary>
    public void Execute()
    {
      _localDataAccessLayer.Connect();
      _remoteDataAccessLayer.Connect();
      Validate();
      SyncClientInformation();
    }

    private void Validate()
    {
      _validation.ValidateApplicationVersion(_remoteDataAccessLayer.ComputerName);
      _validation.ValidateDatabaseVersion(_localDataAccessLayer);
      _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
      _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
      _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);
    }

    private void SyncClientInformation()
    {
      foreach (string tableName in _tablesToSync)
      {
        var comparisonPattern = _patternFactory.CreateComparisonPattern(tableName);
        var preservePattern = _patternFactory.CreatePreservePattern(tableName);
        var subsetPattern = _patternFactory.CreateSubsetPattern(tableName, _clientGuid);
        // Keeps only the text before the first ':' as the table name, e.g. "Binder:DCDR" would
        // give "Binder"; none of the client table names contain a colon, so they pass through
        // unchanged.
        var len = tableName.Split(TableName.SubTableNameDelimiter,
                                  System.StringSplitOptions.RemoveEmptyEntries).First();
        // ClientGroup is prepared with a null guid instead of the client guid, matching its subset
        // pattern, which is not narrowed to one client.
        _localDataAccessLayer.PrepareAdminTableForSync(len, tableName == TableName.ClientGroup ? null : _clientGuid);
        _remoteDataAccessLayer.PrepareAdminTableForSync(len, tableName == TableName.ClientGroup ? null : _clientGuid);
        // The same preserve pattern and the same subset pattern are passed for both of their
        // paired arguments.
        var table = new Table(len, comparisonPattern, preservePattern,
                              preservePattern, subsetPattern, subsetPattern,
                              _localDataAccessLayer, _remoteDataAccessLayer);
        // Handlers are attached to each new Table before Sync runs, so they see that table's
        // events.
        _eventWirer.WireEvents(table);
        table.Sync(true, true, false, false);
      }
    }
  }
}
