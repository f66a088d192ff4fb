/*
 * Builds the LINQ to SQL data context from a connection string with the shared mapping source,
 * then runs the OnCreated hook.
 */
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;

namespace Galdalin.KnowledgeCoach.DAL
{
	public partial class Galdalin_KnowledgeCoach_KCDataContext : System.Data.Linq.DataContext
	{
		
		public Galdalin_KnowledgeCoach_KCDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
	}
}
#pragma warning restore 1591
