/*
 * Reads binder records from the admin database, together with their bin_binder link rows and the
 * bins those links point to, and assembles them into BinderDataModels aggregates. Each public
 * method creates its own data context from the factory. It runs one SqlCommand holding three
 * select statements and walks the result sets in order with NextResult. The private mappers turn
 * the reader's current row into a data model by column name. Get returns one aggregate or null,
 * while GetAll fills three lists and joins them in memory. Every select uses NOLOCK hints, so
 * reads can see uncommitted rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public class BinderDataQueries : IBinderDataQueries
    {
        /// <summary>
        /// Invoked once per query and disposed at the end of it, so the instance keeps no context
        /// or connection open between calls.
        /// </summary>
        private readonly Func<ISQLWMDataContext> _dataContextFactory;

        public BinderDataQueries(Func<ISQLWMDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns null when no binder row matches both the file room and the binder id. Otherwise
        /// AdminBinder is always set, and BinBinder and Bin stay null when their result sets are
        /// empty. Only the first row of each later set is used, so a binder linked to several bins
        /// gets whichever link and bin the server returns first.
        /// </summary>
        public BinderDataModels Get(FileRoomGuid lfrGuid, BinderGuid id)
        {
            BinderDataModels binderDataModels = new BinderDataModels();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                // The statement order must match the reader code below, which consumes result sets
                // by position: binder rows, then bin_binder rows, then bins reached through
                // bin_binder.
                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from 
    binder  with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    * 
from 
    bin_binder  with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    b.* 
from 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK) 
where  
        bb.lfrguid = @lfrguid 
    and bb.bid = @bid 
    and b.BinGuid = bb.BinGuid;
", conn))
                {
                    // Each parameter is declared once but referenced by all three statements,
                    // because the batch shares one parameter set.
                    sqlCommand.AddWithValue("@lfrguid", lfrGuid);
                    sqlCommand.AddWithValue("@bid", id);
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            binderDataModels.AdminBinder = ToAdminBinderDataModel(reader);
                        }
                        else
                        {
                            // Returning from inside the using blocks still disposes the reader,
                            // command and data context.
                            return null;
                        }
                        // NextResult must be called to move past the binder set. The &&
                        // short-circuit skips Read when the batch produced no further set.
                        if (reader.NextResult() && reader.Read())
                        {
                            binderDataModels.BinBinder = ToBindBinderDataModel(reader);
                        }

                        if (reader.NextResult() && reader.Read())
                        {
                            binderDataModels.Bin = ToBinDataModel(reader);
                        }
                    }
                }
            }

            return binderDataModels;
        }

        /// <summary>
        /// Builds one aggregate per binder row in the file room, so binders with no link row come
        /// back with null BinBinder and Bin. An empty file room yields an empty list, not null.
        /// </summary>
        public List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid)
        {
            var retVal = new List<BinderDataModels>();
            var binderDataModels = new List<BinderDataModel>();
            var binBinderDataModels = new List<Bin_BinderDataModel>();
            var binDataModels = new List<BinDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                using (var sqlCommand = new SqlCommand(@"
select 
    * 
from 
    binder with (NOLOCK) 
where 
    lfrguid = @lfrguid;
select 
    * 
from 
    bin_binder with (NOLOCK) 
where 
    lfrguid = @lfrguid;
select 
    b.* 
from 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK)
where  
        bb.lfrguid = @lfrguid 
    and b.binguid = bb.binguid;
", conn))
                {
                    sqlCommand.AddWithValue("@lfrguid", fileRoomGuid);
                    // A SqlDataReader only moves forward, so each set is read to the end before
                    // NextResult advances to the next one.
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var binderDataModel = ToAdminBinderDataModel(reader);
                            binderDataModels.Add(binderDataModel);
                        }

                        if (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                                var bindBinderDataSource = ToBindBinderDataModel(reader);
                                binBinderDataModels.Add(bindBinderDataSource);
                            }
                        }

                        if (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                                var binDataModel = ToBinDataModel(reader);
                                binDataModels.Add(binDataModel);
                            }
                        }
                    }
                }
            }

            // Joins the three lists in memory. For example, with binders A and B and a single link
            // row for A, A gets that link and the bin whose BinGuid equals the link's, while B
            // gets null for both. Each lookup is a linear scan, so cost grows with binders times
            // links.
            foreach (var v in binderDataModels)
            {
                var adminBinderDataModel = v;
                var binderDataModel = new BinderDataModels()
                {
                    AdminBinder = v
                };
                retVal.Add(binderDataModel);
                // The link is matched on binder id alone. If several link rows share that id, the
                // first one read wins.
                var binBinderDataModel = binBinderDataModels.FirstOrDefault(bb => bb.Bid == adminBinderDataModel.BinderId);
                binderDataModel.BinBinder = binBinderDataModel;
                // The null check inside the predicate prevents a NullReferenceException for
                // binders without a link. In that case no bin matches and Bin stays null.
                binderDataModel.Bin = binDataModels.FirstOrDefault(bin => binderDataModel.BinBinder != null && bin.BinGuid == binderDataModel.BinBinder.BinGuid);
            }

            return retVal;
        }

        /// <summary>
        /// Maps the current row of the bin result set. The column names must appear in the b.*
        /// output. Only LastChangedDate, MDBSize and ServerGuid are read with nullable getters.
        /// </summary>
        private BinDataModel ToBinDataModel(SqlDataReader reader)
        {
            return new BinDataModel
            {
                DBFlag = reader.GetShort("DBFlag"),
                BinGuid = reader.GetGuid("BinGuid"),
                CreateDateTime= reader.GetDateTime("CreateDateTime"),
                BinDBName = reader.GetString("BinDBName"),
                BinName = reader.GetString("BinName"),
                Full = reader.GetBool("Full"),
                LastChangedDate = reader.GetNullableDateTime("LastChangedDate"),
                MDBSize = reader.GetNullableInt("MDBSize"),
                MaxBinders = reader.GetInt("MaxBinders"),
                Offline = reader.GetBool("Offline"),
                Path = reader.GetString("Path"),
                ServerGuid= reader.GetNullableGuid("ServerGuid")
            };
        }

        /// <summary>
        /// Maps the current bin_binder row. Bid and BinGuid are the two keys GetAll uses to chain a
        /// binder to its bin.
        /// </summary>
        private Bin_BinderDataModel ToBindBinderDataModel(SqlDataReader reader)
        {
            return new Bin_BinderDataModel
            {
                Bid = reader.GetGuid("Bid"),
                BinGuid = reader.GetGuid("BinGuid"),
                CreateDateTime = reader.GetDateTime("CreateDateTime"),
                DBFlag = reader.GetShort("DBFlag"),
                LfrGuid = reader.GetGuid("LfrGuid")
            };
        }

        /// <summary>
        /// Maps the current binder row. Most properties share their column's name, but bid, clnt,
        /// pwd and rfbndguid fill BinderId, ClientId, Password and RfBinderGuid. The nullable
        /// getters are used only for the date, guid and double columns read that way.
        /// </summary>
        private BinderDataModel ToAdminBinderDataModel(SqlDataReader reader)
        {
            return new BinderDataModel
            {
                createdby = reader.GetGuid("createdby"),
                dbflag = reader.GetShort("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                name = reader.GetString("name"),
                CustomStatus = reader.GetShort("CustomStatus"),
                DCD = reader.GetDateTime("DCD"),
                DCDOverridden = reader.GetBool("DCDOverridden"),
                DCDPeriodDays = reader.GetShort("DCDPeriodDays"),
                DCDPeriodStartDateTypeID = reader.GetShort("DCDPeriodStartDateTypeID"),
                DCDRLastChangedDate = reader.GetDateTime("DCDRLastChangedDate"),
                DateOfReport = reader.GetDateTime("DateOfReport"),
                FinancialStatmtsSubmitDate = reader.GetDateTime("FinancialStatmtsSubmitDate"),
                ReportReleaseDate = reader.GetDateTime("ReportReleaseDate"),
                RetentionOverridden = reader.GetBool("RetentionOverridden"),
                RetentionPeriodEndDate = reader.GetDateTime("RetentionPeriodEndDate"),
                RetentionPeriodStartDateTypeID = reader.GetShort("RetentionPeriodStartDateTypeID"),
                RetentionPeriodYears = reader.GetShort("RetentionPeriodYears"),
                archivedby = reader.GetGuid("archivedby"),
                archivedfilename = reader.GetString("archivedfilename"),
                archivedlocation = reader.GetString("archivedlocation"),
                begdate = reader.GetNullableDateTime("begdate"),
                BinderId = reader.GetGuid("bid"),
                bndindex = reader.GetString("bndindex"),
                bndtemplateguid = reader.GetGuid("bndtemplateguid"),
                bndtype = reader.GetShort("bndtype"),
                cfrid = reader.GetGuid("cfrid"),
                chrgcode = reader.GetString("chrgcode"),
                ClientId = reader.GetGuid("clnt"),
                consolid = reader.GetBool("consolid"),
                converteddate = reader.GetNullableDateTime("converteddate"),
                dbflagex = reader.GetInt("dbflagex"),
                destCFR = reader.GetNullableGuid("destCFR"),
                dtarchived = reader.GetNullableDateTime("dtarchived"),
                dtcreated = reader.GetNullableDateTime("dtcreated"),
                dtdeliv = reader.GetNullableDateTime("dtdeliv"),
                dtfinalized = reader.GetNullableDateTime("dtfinalized"),
                enddate = reader.GetNullableDateTime("enddate"),
                finalizedby = reader.GetGuid("finalizedby"),
                finalizeversion = reader.GetNullableDouble("finalizeversion"),
                firmguid = reader.GetGuid("firmguid"),
                lastchangeddateDestCFR = reader.GetNullableDateTime("lastchangeddateDestCFR"),
                lastchangeddateNewCFR = reader.GetNullableDateTime("lastchangeddateNewCFR"),
                leadpartner = reader.GetNullableGuid("leadpartner"),
                lfrguid = reader.GetGuid("lfrguid"),
                location = reader.GetNullableGuid("location"),
                periodnum = reader.GetInt("periodnum"),
                periodseqtypeid = reader.GetShort("periodseqtypeid"),
                permbinder = reader.GetBool("permbinder"),
                Password = reader.GetString("pwd"),
                pybid = reader.GetGuid("pybid"),
                RfBinderGuid = reader.GetGuid("rfbndguid"),
                status = reader.GetShort("status"),
                title = reader.GetString("title"),
                writeup = reader.GetBool("writeup"),
                yedate = reader.GetNullableDateTime("yedate")
            };
        }
    }
}
