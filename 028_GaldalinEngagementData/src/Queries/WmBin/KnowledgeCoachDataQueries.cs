/*
 * Looks up a KnowledgeCoach row in a binder's own database, either by file room and binder or by
 * its KCBid alone. The first lookup asks a fresh data context for that one binder's connection.
 * The second walks the bins returned by the bin queries and opens each bin database by name until
 * one holds a matching row. Each lookup maps the first row read through ToDataModel and returns
 * null when there is no connection or no match.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    [Log]
    public class KnowledgeCoachDataQueries : IKnowledgeCoachDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;
        private readonly IBinDataQueries _binDataQueries;

        /// <summary>
        /// Builds its own BinDataQueries over the same factory, so the bin list and the
        /// KnowledgeCoach rows both come from contexts made by one factory.
        /// </summary>
        public KnowledgeCoachDataQueries(
            Func<ISqlDataContext> dataContextFactory)
            : this(dataContextFactory, new BinDataQueries(dataContextFactory))
        { }

        /// <summary>
        /// Lets the source of the bin list be supplied; only the KCBid lookup uses it.
        /// </summary>
        public KnowledgeCoachDataQueries(
            Func<ISqlDataContext> dataContextFactory,
            IBinDataQueries binDataQueries)
        {
            _dataContextFactory = dataContextFactory;
            _binDataQueries = binDataQueries;
        }

        public KnowledgeCoachDataModel Get(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
            using (var dataContext = _dataContextFactory.Invoke())
            {
                var binConnection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                // A binder with no connection gives null, the same result as a binder that has no
                // KnowledgeCoach row.
                if (binConnection == null)
                    return null;

                using (var command = new SqlCommand(@"
select 
    * 
from 
     KnowledgeCoach with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
", binConnection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    // Only the first row is mapped, because returning inside the loop ends the
                    // read; any further matching rows are ignored.
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            return ToDataModel(reader);
                    return null;
                }
            }
        }

        public KnowledgeCoachDataModel Get(KnowledgeCoachBinderGuid kcBinderGuid)
        {
            foreach (var binDataModel in _binDataQueries.GetAll())
            {
                // Each bin gets its own context, which is disposed before the next bin is tried.
                using (var dataContext = _dataContextFactory.Invoke())
                {
                    var kcConnection = dataContext.GetBinConnection(binDataModel.BinDBName);
                    // A binder whose database cannot be opened is skipped, and the search goes on
                    // with the next binder.
                    if (kcConnection == null)
                        continue;

                    using (var command = new SqlCommand(@"
select 
    * 
from 
     KnowledgeCoach with (NOLOCK) 
where 
    KCBid = @KCBid 
", kcConnection))
                    {
                        command.AddWithValue("@KCBid", kcBinderGuid);
                        // The first match ends the whole search, so later bins are never opened;
                        // if two bins held the same KCBid, the one listed first by GetAll wins.
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                                return ToDataModel(reader);
                    }
                }
            }
            // Reached only when no binder database that could be opened held the id.
            return null;
        }

        /// <summary>
        /// Reads only the three id columns by name, so the other columns returned by select * are
        /// ignored.
        /// </summary>
        private KnowledgeCoachDataModel ToDataModel(
            SqlDataReader reader)
        {
            return new KnowledgeCoachDataModel
            {
                Bid = reader.GetGuid("Bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                KCBid = reader.GetGuid("KCBid")
            };
        }
    }
}
