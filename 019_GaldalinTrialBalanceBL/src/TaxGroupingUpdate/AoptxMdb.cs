/*
 * Checks whether a table in an OLE DB database has a given column, by selecting from the table and
 * reading the field metadata of the result.
 */
using System.Data.OleDb;
using PostSharp.Patterns.Diagnostics;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
	/// <summary>
	/// Summary description for AoptxMdb.
	/// </summary>
	internal class AoptxMdb
	{
        [Log(AttributeExclude=true)]
		internal static bool CheckFieldExists(string tableName, string fieldName, OleDbConnection aoptxMdbConnection)
		{
			using (OleDbCommand csqlCommand = aoptxMdbConnection.CreateCommand())
			{
				// Doubling any "]" keeps the table name inside the bracketed identifier.
				string query = " SELECT  * FROM [" + tableName.Replace("]", "]]") + "]";
				csqlCommand.CommandText = query;
				using (ADORecordSetHelper rsQuery2 = ADORecordSetHelper.Open(csqlCommand, string.Empty))
				{
					// The comparison is case-sensitive and returns at the first matching column.
					for (int i = 0; i <= rsQuery2.FieldsMetadata.Count - 1; i++)
						if (rsQuery2.FieldsMetadata[i].ColumnName == fieldName) return true;
				}
			}

			return false;
		}

	}
}
