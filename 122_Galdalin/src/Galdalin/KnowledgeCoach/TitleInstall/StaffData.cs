/*
 * Reads staff records from the local admin database and holds staff, Lfr and binder data. GetStaff
 * looks up one staff row by login and returns a filled Staff or null. IsProfileValid then checks
 * that staff member's Lfr rows, and each of the two queries opens and disposes its own connection.
 * GetSupportStaff builds a staff object in memory without touching the database.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.TitleInstall;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class Staff
    {
        public string StaffGuid = string.Empty;
        public string LoginID = string.Empty;
        public string FirstName = string.Empty;
        public string MiddleName = string.Empty;
        public string LastName = string.Empty;
        /// <summary>
        /// Null unless the XMLData column held non-empty text; the login dialog treats null as an
        /// invalid profile.
        /// </summary>
        public XElement XMLData;

        public Staff()
        {
        }

        /// <summary>
        /// No query is made; StaffGuid is set to the text form of Guid.Empty, and MiddleName and
        /// XMLData keep their defaults.
        /// </summary>
        public static Staff GetSupportStaff()
        {
            Staff oStaff = new Staff();
            oStaff.FirstName = "Support";
            oStaff.LastName = "Support";
            oStaff.LoginID = "Support";

            Guid g = Guid.Empty;
            oStaff.StaffGuid = g.ToString();

            return oStaff;
        }
        public static Staff GetStaff(string loginID)
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();

                using(SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select staffguid, login, firstname, lastname, XMLData from Staff where login = @login";
                    // The login is sent as a parameter, with null mapped to an empty string so the
                    // parameter always carries a value.
                    cmd.Parameters.AddWithValue("@login", loginID ?? string.Empty);
                    using (SqlDataReader readerStaff = cmd.ExecuteReader())
                    {
                        // Only the first matching row is read, and any later rows are ignored;
                        // MiddleName is never filled from this query.
                        if (readerStaff.Read())
                        {
                            Staff oStaff = new Staff();
                            oStaff.StaffGuid = readerStaff["staffguid"].ToString();
                            oStaff.LoginID = readerStaff["login"].ToString();
                            oStaff.FirstName = readerStaff["firstname"].ToString();
                            oStaff.LastName = readerStaff["lastname"].ToString();

                            // A database NULL arrives as DBNull, whose ToString is empty, so it is
                            // skipped here; non-empty text that is not well-formed XML makes
                            // XElement.Parse throw.
                            if (readerStaff["XMLData"] != null && !string.IsNullOrEmpty(readerStaff["XMLData"].ToString()))
                            {
                                oStaff.XMLData = XElement.Parse(readerStaff["XMLData"].ToString());
                            }

                            return oStaff;
                        }
                    }
                }
            }
            return null;
        }

        public bool IsProfileValid()
        {
            using (SqlConnection conn = new SqlConnection(CommonFunctions.GetLocalAdminConnectionString()))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select count(*) from Lfr where staffguid = @staffguid and disabled = 0";
                    cmd.Parameters.AddWithValue("@staffguid", this.StaffGuid ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    // True only for a positive count of enabled Lfr rows for this staff guid; a
                    // count of 0 returns false.
                    if (oResult != null && CommonFunctions.GetIntSafely(oResult.ToString(), -1) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class Lfr
    {
        public Lfr()
        {
            LfrGuid = string.Empty;
            StaffGuid = string.Empty;
            LfrName = string.Empty;
            LocalFlag = string.Empty;
        }

        public string LfrGuid { get; set; }
        public string StaffGuid { get; set; }
        public string LfrName { get; set; }
        public string LocalFlag { get; set; }
    }

    /// <summary>
    /// Unlike Lfr, every property starts as null because no constructor sets them.
    /// </summary>
    public class WMBinder
    {
        public string BinderGuid { get; set; }
        public string LfrGuid { get; set; }
        public string ClientGuid { get; set; }
        public string Name { get; set; }
        public string DateCreated { get; set; }
        public string ClientName { get; set; }
        public string BinderIndex { get; set; }
        public string FinalizedBy { get; set; }
    }
}
