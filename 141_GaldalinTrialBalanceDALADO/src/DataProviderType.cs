/*
 * Declares an enumeration that names three kinds of database data provider.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.DAL.ADO
{
	public enum DataProviderType
	{
		Oracle,
		SqlServer,
		OleDb
	}

}
