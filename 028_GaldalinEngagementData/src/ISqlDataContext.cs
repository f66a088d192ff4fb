/*
 * SQL Server form of IDataContext: it reports the SQL computer and instance names and whether it
 * is central, hands out SqlConnection objects for admin, master, bin and KC databases, and takes
 * binder and KC binder model bundles to cache.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data
{
    public interface ISqlDataContext : IDataContext
    {
        string SqlComputerName { get; }
        string SqlInstanceName { get; }
        bool IsCentral { get; }

        bool HasDatabaseConnectionBeenOpened();
        SqlConnection GetAdminConnection();
        SqlConnection GetTrustedAdminConnection();
        SqlConnection GetTrustedMasterConnection();
        void CacheBinderDataModels(BinderDataModels models);
        /// <summary>
        /// A bin database is reached either by file room guid and binder guid or by its database
        /// name; the KC bin overloads below follow the same pattern.
        /// </summary>
        SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid);
        SqlConnection GetBinConnection(string binDatabaseName);
        SqlConnection GetKcAdminConnection();
        List<BinDataModel> GetAllBins();
        SqlConnection GetKCBinConnection(Guid KCbinderGuid);
        SqlConnection GetKCBinConnection(string kcbinDatabaseName);
        void CacheKCBinderDataModels(KCBinderDataModels models);

        SqlConnection GetKCConnection(string dbName);
    }
}
