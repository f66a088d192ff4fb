using System;
using System.Data;
using System.Data.SqlClient;
using ADODB;
using Galdalin.TrialBalance.DAL.ADO;
using Xunit;

namespace Galdalin.TrialBalance.DAL.ADO.Tests
{
    public class DBManagerTests
    {
        // A DataTable becomes a disconnected recordset with the same columns in order, each given the ADO type of its
        // CLR type (strings and unlisted types as adVarChar, decimals as adCurrency), and every row and value.
        [Fact]
        public void ConvertToRecordset_CopiesColumnsTypesAndRows()
        {
            var table = new DataTable();
            table.Columns.Add("AccountIntID", typeof(int));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Balance", typeof(decimal));
            table.Columns.Add("Posted", typeof(DateTime));
            table.Columns.Add("Key", typeof(Guid));
            var posted = new DateTime(2020, 12, 31);
            var key = Guid.NewGuid();
            table.Rows.Add(1, "Cash", 125.50m, posted, key);
            table.Rows.Add(2, "Bank", DBNull.Value, posted, key);

            Recordset recordset = DBManager.ConvertToRecordset(table);

            Assert.Equal(5, recordset.Fields.Count);
            Assert.Equal(new[] { DataTypeEnum.adInteger, DataTypeEnum.adVarChar, DataTypeEnum.adCurrency, DataTypeEnum.adDate, DataTypeEnum.adVarChar },
                new[] { recordset.Fields[0].Type, recordset.Fields[1].Type, recordset.Fields[2].Type, recordset.Fields[3].Type, recordset.Fields[4].Type });
            Assert.Equal("Description", recordset.Fields[1].Name);
            Assert.Equal(2, recordset.RecordCount);
            recordset.MoveFirst();
            Assert.Equal(1, recordset.Fields["AccountIntID"].Value);
            Assert.Equal(125.50m, recordset.Fields["Balance"].Value);
            recordset.MoveNext();
            Assert.Equal("Bank", recordset.Fields["Description"].Value);
            Assert.Equal(DBNull.Value, recordset.Fields["Balance"].Value);
            recordset.MoveNext();
            Assert.True(recordset.EOF);
        }

        // The provider type picks the connection class (OleDb, which Mono lacks, is left out); a type with no provider
        // (Oracle) gets no connection, so setting it up fails.
        [Theory]
        [InlineData(DataProviderType.SqlServer, typeof(SqlConnection))]
        [InlineData(DataProviderType.Oracle, null)]
        public void SetAttribute_ConnectsThroughTheProviderOfItsType(DataProviderType providerType, Type connectionType)
        {
            const string connectionString = "Data Source=127.0.0.1\\PROFXENGAGEMENT;Initial Catalog=TB_LocalAdmin;Integrated Security=True";
            using (var manager = new DBManager())
            {
                if (connectionType == null)
                {
                    Assert.Throws<NullReferenceException>(() => manager.SetAttribute(providerType, connectionString));
                    return;
                }

                manager.SetAttribute(providerType, connectionString);

                Assert.IsType(connectionType, manager.Connection);
                Assert.Equal(connectionString, manager.Connection.ConnectionString);
                Assert.Equal(providerType, manager.dataProviderType);
            }
        }
    }
}
