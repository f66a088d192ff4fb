/*
 * Loads binders together with the bin each one points to by BinIntID, reading both from the KC
 * admin connection. Each query sends a batch of two statements. The first result set holds binder
 * rows and the second holds the bin rows joined to those binders, with NextResult moving the
 * reader between them. The single-binder path fills one KCBinderDataModels directly and passes it
 * to the context's CacheKCBinderDataModels. The all-binders path collects both sets in a
 * KCDataModelLists and then pairs each binder with its bin in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.KCAdmin;
using Galdalin.Engagement.Data.DataModels.Binder;

namespace Galdalin.Engagement.Data.Queries.KCAdmin.impl
{
    public class KCBinderDataQueries : IKCBinderDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public KCBinderDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        public KCBinderDataModels Get(Guid kcBinderGuid)
        {
            var dm = new KCBinderDataModels();

            using (var context = _dataContextFactory())
            {
                var binderDb = context.GetKcAdminConnection();

                const string GET_INFO = @"
select
    * 
from 
    binder with (NOLOCK)
	where KCBinderGuid = @kcBid
select 
    b.* 
from 
    bin b with (NOLOCK), 
    binder bb  with (NOLOCK)
where
	bb.KCBinderGuid = @kcBid and
    b.BinIntID = bb.BinIntID;";

                using (var command = new SqlCommand(GET_INFO, binderDb))
                {
                    command.AddWithValue("@kcBid", kcBinderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        // Each row overwrites the previous one, so the last row read wins; with no
                        // matching binder, KC_Binder keeps whatever the new KCBinderDataModels
                        // set.
                        while (reader.Read())
                        {
                            dm.KC_Binder = this.ToBinderDataModel(reader);
                        }

                        // Moves from the binder set to the bin set; the batch has two SELECTs, so
                        // this second set exists even when it has no rows.
                        reader.NextResult();

                        while (reader.Read())
                        {
                            dm.KC_Bin = this.ToBinDataModel(reader);
                        }
                    }
                }

                // This call runs even when no binder was found, so an empty result is also passed
                // to CacheKCBinderDataModels.
                context.CacheKCBinderDataModels(dm);
            }
            return dm;
        }

        public List<KCBinderDataModels> GetAll()
        {
            var dm = new List<KCBinderDataModels>();

            using (var context = _dataContextFactory())
            {
                var binderDb = context.GetKcAdminConnection();

                // The second statement joins every binder to its bin, so a bin shared by several
                // binders comes back once per binder; three binders on bin 7 give three bin-7
                // rows.
                const string GET_INFO = @"
select 
    * 
from 
    binder with (NOLOCK);
select 
    b.* 
from 
    bin b with (NOLOCK), 
    binder bb  with (NOLOCK)
where
    b.BinIntID = bb.BinIntID;
";

                using (var command = new SqlCommand(GET_INFO, binderDb))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        var dataModelLists = ReadDataModels(reader);

                        // The pairing works only on the lists already read, and the reader stays
                        // open until it finishes.
                        dm = WireUpAndCacheDataModels(context, dataModelLists);
                    }
                }
            }
            return dm;
        }

        private List<KCBinderDataModels> WireUpAndCacheDataModels(ISqlDataContext dataContext, KCDataModelLists dataModelLists)
        {
            var dm = new List<KCBinderDataModels>();

            foreach (var binder in dataModelLists.KCBinderDataModels)
            {
                var binderDataModel = new KCBinderDataModels()
                {
                    KC_Binder = binder,
                    KC_Bin = dataModelLists.KCBinDataModels.FirstOrDefault(b => b.BinIntID == binder.BinIntId)
                };

                dm.Add(binderDataModel);
            }

            return dm;
        }

        private KCDataModelLists ReadDataModels(SqlDataReader reader)
        {
            var lists = new KCDataModelLists();

            while (reader.Read())
            {
                var binderDataModel = this.ToBinderDataModel(reader);

                lists.KCBinderDataModels.Add(binderDataModel);
            }

            // If no second result set arrives, the bin list stays empty and every binder later
            // gets a null KC_Bin.
            if (reader.NextResult())
            {
                while (reader.Read())
                {
                    var binDataModel = this.ToBinDataModel(reader);

                    lists.KCBinDataModels.Add(binDataModel);
                }
            }

            return lists;
        }

        /// <summary>
        /// Uses the same mapping as the bin query class, so IsFullFlg keeps only the first
        /// character of the stored text.
        /// </summary>
        private KCBinDataModel ToBinDataModel(SqlDataReader reader)
        {
            var dataModel = new KCBinDataModel()
            {
                BinIntID = reader.GetInt("BinIntID"),
                BinName = reader.GetString("BinName"),
                DataBaseName = reader.GetString("DataBaseName"),
                DataBaseSize = reader.GetInt("DataBaseSize"),
                IsFullFlg = reader.GetString("IsFullFlg")[0],
            };

            return dataModel;
        }

        /// <summary>
        /// The CreatedDtTm column fills the CreatedDateTime property; the other properties read
        /// columns of the same name.
        /// </summary>
        private KCBinderDataModel ToBinderDataModel(SqlDataReader reader)
        {
            var dataModel = new KCBinderDataModel()
            {
                KCBinderGuid = reader.GetGuid("KCBinderGuid"),
                BinIntId = reader.GetInt("BinIntId"),
                CreatedDateTime = reader.GetDateTime("CreatedDtTm"),
                LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
            };

            return dataModel;
        }
    }

    /// <summary>
    /// Holds the two result sets read by ReadDataModels. The lists start empty and the fields
    /// cannot be reassigned, but callers add to the lists directly through the properties.
    /// </summary>
    public class KCDataModelLists
    {
        private readonly List<KCBinDataModel> kcBinDataModels = new List<KCBinDataModel>();
        private readonly List<KCBinderDataModel> kcBinderDataModels = new List<KCBinderDataModel>();

        public List<KCBinDataModel> KCBinDataModels => kcBinDataModels;
        public List<KCBinderDataModel> KCBinderDataModels => kcBinderDataModels;
    }
}
