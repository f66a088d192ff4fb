/*
 * Exposes client group lookups. The raw data model comes from the client group data query, while
 * the entity is built by the factory from the client guid alone.
 */
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	/// <summary>
	/// ClientGroup entity queries implementation
	/// </summary>
	public class ClientGroupEntityQueries : IClientGroupEntityQueries
	{
		/// <summary>
		/// Holds the data query that only GetDataModel uses.
		/// </summary>
		private readonly IClientGroupDataQueries _clientGroupDataQueries;
		private readonly IEntityFactory _entityFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		public ClientGroupEntityQueries(IClientGroupDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_clientGroupDataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

		/// <summary>
		/// Returns a data model
		/// </summary>
		public ClientGroupDataModel GetDataModel(ClientGuid clientGuid)
		{
			return _clientGroupDataQueries.Get(clientGuid);
		}

		/// <summary>
		/// Return an entity
		/// </summary>
		public IClientGroupEntity Get(ClientGuid clientGuid)
		{
			// The data query is not consulted here; only the guid is handed to the factory.
			return _entityFactory.CreateClientGroup(clientGuid);
		}

	}
}
