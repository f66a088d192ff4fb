using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Patterns.Diagnostics;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal class OptionCodeMapping
    {
        /// <summary>
        /// Runs only when the client has mappings for this year and entity type; otherwise nothing
        /// is inserted or executed.
        /// </summary>
        internal static void UpdateOptionCodes(TaxType taxEntityType, int fourDigitTaxYear, string tguOptionCodeMappingTableName, IGroupingListEntity groupingList, TaxGroupingUpdateContext tguContext, SqlConnection trialBalanceConnection)
        {
            // Gets the AOPTX table name according to the specified taxYear
            var aoptxTableName = AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry, fourDigitTaxYear - 1);

            // If this client has option code mappings, insert them to the temp table in the Trial Balance database
            if (tguContext.TaxGroupingUpdateMdb.HasOptionCodeMappings(tguOptionCodeMappingTableName, fourDigitTaxYear, taxEntityType))
            {
                // Inserts the AOPTX mappings into a temp table
                BulkInserter.BulkInsertToTempTableFromAoptx(taxEntityType, aoptxTableName, "#" + aoptxTableName, tguContext.TrialBalanceConnection, tguContext.AoptxMdbConnection);

                // Inserts the TGUW mappings into a temp table
                BulkInserter.BulkInsertToTempTableFromTguwMdb(taxEntityType, fourDigitTaxYear, tguOptionCodeMappingTableName, "#" + tguOptionCodeMappingTableName,
                    tguContext.TrialBalanceConnection, tguContext.TguMdbConnection);

                // Quotes are doubled because the names are embedded inside single-quoted string
                // literals in the EXEC text; a name with "'" would otherwise end the literal
                // early.
                var aoptxTempTableLiteral = ("#" + aoptxTableName).Replace("'", "''");
                var tguwTempTableLiteral = ("#" + tguOptionCodeMappingTableName).Replace("'", "''");

                // Using the Option Code mappings in the temp tables, update the Option Codes in the grouping list
                SqlCommandHelper.ExecuteNonQuery("EXEC USP_TB_BIN_GroupingUpdOptionCodefromAOPTXTGUW @i_iTrialBalanceIntID = " + tguContext.TrialBalanceIntId + ",@i_iGroupingListIntID = " + groupingList.Id + ",@i_sAOPTXTempTable = '" + aoptxTempTableLiteral + "',@i_sTGUWTempTable = '" + tguwTempTableLiteral + "'", tguContext.TrialBalanceConnection, 180);
            }
        }
    }
}
