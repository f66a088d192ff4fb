/*
 * Reads tax grouping data from an OLE DB database through a connection the caller supplies. The
 * class never opens, closes or disposes that connection, and its methods share nothing else. Each
 * method builds a command on the connection, opens it through ADORecordSetHelper and reads the
 * current row of the result.
 */
using System;
using System.Data.OleDb;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal class TaxGroupingUpdateMdb
    {
        readonly OleDbConnection _connection;

        public TaxGroupingUpdateMdb(OleDbConnection tguMdbConnection)
        {
            _connection = tguMdbConnection;
        }

        /// <summary>
        /// OLE DB matches `?` placeholders by position, not by name, so the three parameters fill
        /// the three iTax slots in order. Example: if Groups_Add peaks at 2021, Groups_Change at
        /// 2023 and Groups_Delete has no rows for this type, the outer max returns 2023.
        /// </summary>
        internal short GetGifiMaxYear(string taxEntityType)
        {
            string sqlSelect = " Select max(MaxYear) as LatestTaxYear from(  Select max(iYear) as MaxYear " +
                               "from Groups_Add where iTax=?" +
                               " Union  Select max(iYear) as MaxYear " +
                               "from Groups_Change where iTax=?" +
                               " Union  Select max(iYear) as MaxYear " +
                               "from Groups_Delete where iTax=?" +
                               ")";

            using (var olecommand = _connection.CreateCommand())
            {
                olecommand.CommandText = sqlSelect;
                olecommand.Parameters.AddWithValue("@iTaxAdd", taxEntityType);
                olecommand.Parameters.AddWithValue("@iTaxChange", taxEntityType);
                olecommand.Parameters.AddWithValue("@iTaxDelete", taxEntityType);

                using (var adoTaxYear = ADORecordSetHelper.Open(olecommand))
                {
                    // If no table has a row for this tax type the max is null, and zero is
                    // returned in place of a real year.
                    var latestTaxYear = adoTaxYear["LatestTaxYear"];
                    return Convert.IsDBNull(latestTaxYear) ? (short)0 : Convert.ToInt16(latestTaxYear);
                }
            }
        }

        /// <summary>
        /// Only the current row is read, so if several rows match the type and year, the name comes
        /// from whichever row the recordset is on when it opens.
        /// </summary>
        internal string GetGroupingListName(TaxType taxEntityType, int iYear)
        {
            string sqlSelect = " Select * from GroupingList_Name where iTax=" +
                               Convert.ToInt32(taxEntityType).ToString() + " And Year=" + iYear.ToString();

            using (var olecommand = _connection.CreateCommand())
            {
                olecommand.CommandText = sqlSelect;

                using (var adoGrpingList = ADORecordSetHelper.Open(olecommand))
                {
                    // A null or empty Version still leaves a leading space. For example, Version
                    // "" and Name "Corp" give " Corp", while Version "V2" gives "V2 Corp".
                    var groupingListName = string.IsNullOrEmpty(Convert.ToString(adoGrpingList["Version"]))
                        ? $" {Convert.ToString(adoGrpingList["Name"])}"
                        : $"{Convert.ToString(adoGrpingList["Version"])} {Convert.ToString(adoGrpingList["Name"])}";

                    return groupingListName;
                }
            }
        }

        /// <summary>
        /// The table name comes from the caller and becomes part of the SQL text, so it must name a
        /// table that has iTax and Year columns.
        /// </summary>
        internal bool HasOptionCodeMappings(string tguOptionCodeMappingTableName, int fourDigitTaxYear, TaxType taxEntityType)
        {
            string sqlSelect;

            using (var olecommand = _connection.CreateCommand())
            {
                sqlSelect = "Select count(*) from " + tguOptionCodeMappingTableName + 
                            " where iTax=" + Convert.ToInt32(taxEntityType).ToString() + 
                            " and Year=" + fourDigitTaxYear.ToString() + "";

                olecommand.CommandText = sqlSelect;


                using (var rs = ADORecordSetHelper.Open(olecommand))
                {
                    // The count query returns one row with one unnamed column, so it is read by
                    // position.
                    var optionCodeCount = rs.GetInt(0);

                    return optionCodeCount > 0;
                }
            }
        }
    }
}
