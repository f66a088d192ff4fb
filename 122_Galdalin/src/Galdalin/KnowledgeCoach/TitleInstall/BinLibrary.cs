/*
 * Reads installation data with plain ADO.NET queries against SQL Server databases whose connection
 * strings come from CommonFunctions. It reads LocalAdmin for clients, binders, staff, LFRs, bins
 * and rights, KC_LocalAdmin for the bin database behind a KC binder, and per-bin databases for KC
 * binder GUIDs and workpaper title versions. Each method opens, uses and disposes its own
 * connection, command and reader, so the methods share no state and can be called in any order.
 * List methods map every row to a new object, and scalar lookups return string.Empty when no row
 * matches.
 */
namespace Galdalin.KnowledgeCoach.TitleInstall
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    public class BinLibrary
    {
        /// <summary>
        /// Gets the client info.
        /// </summary>
        public static List<Client> GetAllClientInfo()
        {
            // Rows come back ordered by name, and the list keeps that order. Each column is turned
            // into a string, so a NULL column becomes an empty string because DBNull.ToString
            // returns string.Empty.
            List<Client> clientList = new List<Client>();

            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"Select clientid, name, clientguid from dbo.Client order by name";
                    // CommandTimeout is in seconds, so the query may run about 16 minutes before
                    // SqlClient gives up; methods here that do not set it keep the 30-second
                    // default.
                    cmd.CommandTimeout = 1000;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Client client = new Client()
                            { 
                                ClientGuid = reader["clientguid"].ToString(),
                                ClientID = reader["clientid"].ToString(),
                                Name = reader["name"].ToString(),
                            };
                            clientList.Add(client);
                        }
                    }
                }
            }

            return clientList;
        }

        /// <summary>
        /// Gets All the Binders from the local LocalAdmin Database
        /// </summary>
        public static List<WMBinder> GetAllBinderInfo(string query)
        {
            // The caller supplies the whole SELECT text. The reader then looks up columns by name,
            // so the result set must include bid, clnt, dtcreated, lfrguid, finalizedby, bndindex
            // and name, or the indexer throws IndexOutOfRangeException.
            List<WMBinder> binderList = new List<WMBinder>();

            using (SqlConnection conn2 = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn2.Open();
                using (SqlCommand cmd2 = conn2.CreateCommand())
                {
                    cmd2.CommandText = query;
                    cmd2.CommandTimeout = 1000;
                    using (SqlDataReader reader2 = cmd2.ExecuteReader())
                    {
                        while (reader2.Read())
                        {
                            // A NULL column arrives as DBNull and is stored as an empty string
                            // through its ToString.
                            var binder = new WMBinder()
                            {
                                BinderGuid = reader2["bid"]?.ToString(),
                                ClientGuid = reader2["clnt"]?.ToString() ?? Guid.Empty.ToString(),
                                DateCreated = reader2["dtcreated"]?.ToString(),
                                LfrGuid = reader2["lfrguid"]?.ToString() ?? Guid.Empty.ToString(),
                                FinalizedBy = reader2["finalizedby"]?.ToString() ?? Guid.Empty.ToString(),
                                BinderIndex = reader2["bndindex"]?.ToString() ?? String.Empty,
                                Name = reader2["name"].ToString(),
                            };
                            binderList.Add(binder);
                        }
                    }
                }
            }

            return binderList;
        }

        /// <summary>
        /// Gets All the Binders from the local LocalAdmin Database
        /// </summary>
        public static List<WMBinder> GetAllBinderInfo()
        {
            // Selects exactly the columns the overload maps, with no filter or ordering, so every
            // Binder row is returned in whatever order the server yields.
            string query = @"Select Bid, name, bndindex, dtcreated, finalizedby, clnt, lfrguid from dbo.Binder";
            return GetAllBinderInfo(query);
        }

        /// <summary>
        /// Gets the staff info.
        /// </summary>
        public static List<Staff> GetAllStaffInfo()
        {
            // No ORDER BY, so staff come back in server order, with each column held as a string.
            List<Staff> staffList = new List<Staff>();

            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"Select lastName,firstName,staffguid from dbo.Staff";
                    cmd.CommandTimeout = 1000;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Staff staff = new Staff()
                            {
                                FirstName = reader["firstName"].ToString(),
                                LastName = reader["lastName"].ToString(),
                                StaffGuid = reader["staffguid"].ToString()
                            };
                            staffList.Add(staff);
                        }
                    }
                }
            }

            return staffList;

        }

        /// <summary>
        /// Gets the lfr info.
        /// </summary>
        public static List<Lfr> GetAllLfrInfo()
        {
            // LocalFlag is kept as the column's string form rather than parsed into a bool.
            List<Lfr> lfrList = new List<Lfr>();

            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"Select lfrguid,staffguid,lfrname,localflag from dbo.Lfr";
                    cmd.CommandTimeout = 1000;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Lfr lfr = new Lfr()
                            {
                                LfrGuid = reader["lfrguid"].ToString(),
                                StaffGuid = reader["staffguid"].ToString(),
                                LfrName = reader["lfrname"].ToString(),
                                LocalFlag = reader["localflag"].ToString()
                            };
                            lfrList.Add(lfr);
                        }
                    }
                }
            }


            return lfrList;
        }

        /// <summary>
        /// Gets the bin db.
        /// </summary>
        /// <param name="binderGuid">The binder unique identifier.</param>
        /// <param name="lfrGuid">The LFR unique identifier.</param>
        public static string GetLocalBinDB(string binderGuid, string lfrGuid)
        {
            // Bid and LfrGuid together pick the Bin_Binder row. ExecuteScalar returns the first
            // column of the first row, so with several matches only one BinGuid comes back, and no
            // row (null) becomes string.Empty. Null arguments are bound as empty strings because
            // AddWithValue with a null value leaves the parameter unsupplied and the command
            // fails.
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"Select BinGuid from Bin_Binder Where Bid = @binderGuid and LfrGuid = @lfrGuid";
                    cmd.Parameters.AddWithValue("@binderGuid", binderGuid ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lfrGuid", lfrGuid ?? string.Empty);
                    cmd.CommandTimeout = 1000;
                    object obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        return obj.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the kinowledge coach bindery unique identifier from bindery unique identifier.
        /// </summary>
        /// <param name="binderGuid">The binder unique identifier.</param>
        /// <param name="localBinDBName">Name of the local bin database.</param>
        /// <param name="lfrGuid">The LFR unique identifier.</param>
        public static string GetKCBinderGuidFromBinderGuid(string binderGuid, string localBinDBName, string lfrGuid)
        {
            // The database name is built by prefixing LocalBin_, so localBinDBName "abc" opens
            // catalog LocalBin_abc on the same instance; unlike GetTitleForBinder, the caller
            // passes only the suffix.
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetBinDatabaseConnectionString("LocalBin_" + localBinDBName)))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"select KCBid from dbo.KnowledgeCoach where Bid = @binderGuid and lfrguid = @lfrGuid";
                    cmd.Parameters.AddWithValue("@binderGuid", binderGuid ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lfrGuid", lfrGuid ?? string.Empty);
                    cmd.CommandTimeout = 1000;
                    object obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        return obj.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the wm bin for wm binder.
        /// </summary>
        /// <param name="binderGuid">The binder unique identifier.</param>
        /// <param name="lfrGuid">The LFR unique identifier.</param>
        public static string GetWMBinForWMBinder(string binderGuid, string lfrGuid)
        {
            // Runs the same Bin_Binder lookup as GetLocalBinDB but without setting CommandTimeout,
            // so it uses the 30-second default.
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"select binguid from dbo.Bin_Binder where Bid = @binderGuid and LfrGuid = @lfrGuid";
                    cmd.Parameters.AddWithValue("@binderGuid", binderGuid ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lfrGuid", lfrGuid ?? string.Empty);
                    object obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        return obj.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the title for binder.
        /// </summary>
        /// <param name="kcLocalBinDB">The kc local bin database.</param>
        /// <param name="kcBinderGuid">The kc binder unique identifier.</param>
        public static List<string> GetTitleForBinder(string kcLocalBinDB, string kcBinderGuid)
        {
            List<string> titleVersions = new List<string>();
            // kcLocalBinDB is used as the full catalog name with no prefix. DISTINCT makes each
            // TitleVersionID appear once, in no guaranteed order, and an empty list means no
            // Workpaper row carries this KC binder GUID.
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetBinDatabaseConnectionString(kcLocalBinDB)))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"select distinct(TitleVersionID) from BinderData.Workpaper Where KCBinderGuid = @kcBinderGuid";
                    cmd.Parameters.AddWithValue("@kcBinderGuid", kcBinderGuid ?? string.Empty);
                    cmd.CommandTimeout = 1000;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            titleVersions.Add(reader[0].ToString());
                        }
                    }
                }
            }

            return titleVersions;
        }

        /// <summary>
        /// Gets the LFR unique identifier for staff unique identifier.
        /// </summary>
        /// <param name="staffGuid">The staff unique identifier.</param>
        public static string GetLfrGuidForStaffGuid(string staffGuid)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The LFR row is matched by name. When the registry server value is "(local)"
                    // or empty, the local machine name is used instead; otherwise the configured
                    // server name is compared with lfrname as is. For example, "(local)" on
                    // machine PC1 looks up lfrname 'PC1'.
                    string lfrName = CommonFunctions.GetLocalDBServerPath();
                    if (lfrName.IsStringEqual("(local)") || lfrName.IsStringEqual(""))
                    {
                        lfrName = System.Environment.MachineName;
                    }

                    cmd.CommandText = @"select lfrguid from dbo.lfr where staffguid = @staffGuid and lfrname = @lfrName";
                    cmd.Parameters.AddWithValue("@staffGuid", staffGuid ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lfrName", lfrName ?? string.Empty);
                    var obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        return obj.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the kc bin for binder.
        /// </summary>
        /// <param name="KCbinderGuid">The K cbinder unque identifier .</param>
        public static string GetKCBinForBinder(string KCbinderGuid)
        {
            // Reads from KC_LocalAdmin, not LocalAdmin. The subquery must return at most one
            // BinIntID or SQL Server raises an error; if it returns none, the comparison with NULL
            // matches nothing and string.Empty comes back.
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetKCLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"select databasename from dbo.Bin where BinIntID = (select BinIntID from dbo.Binder where KCBinderGuid = @kcBinderGuid)";
                    cmd.Parameters.AddWithValue("@kcBinderGuid", KCbinderGuid ?? string.Empty);
                    var obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        return obj.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the rights.
        /// </summary>
        /// <param name="staffGuid">The staff unique identifier.</param>
        public static UserRights.GroupRights GetRights(string staffGuid)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {                    
                    // A staff member may belong to several rights groups, but only the first row
                    // read is turned into GroupRights, and no ORDER BY fixes which row that is.
                    cmd.CommandText = @"select rightsgroupid, rights from lu_rightsgroup where rightsgroupid in (select rightsgroupid from staff_rightsgroup where staffguid = @staffGuid)";
                    cmd.Parameters.AddWithValue("@staffGuid", staffGuid ?? string.Empty);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // rightsgroupid is parsed through its string form, with -1 when it
                            // does not parse. rights is cast straight to byte[], so the column
                            // must hold binary data for this row.
                            int rightsGroupIndex = CommonFunctions.GetIntSafely(reader["rightsgroupid"].ToString(), -1);
                            byte[] incomingRights = (byte[])reader["rights"];

                            UserRights.RightsBuilder rb = new UserRights.RightsBuilder();
                            return rb.BuildGroupRights(rightsGroupIndex, incomingRights);
                        }
                    }
                }

            }
            // null, rather than an empty rights object, signals that the staff GUID is in no
            // rights group.
            return null;
        }
    }
}
