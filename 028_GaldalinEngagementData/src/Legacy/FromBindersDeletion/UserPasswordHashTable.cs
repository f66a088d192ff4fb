/*
 * Loads active staff logins from CentralAdmin into a Hashtable keyed by login, with each whole
 * DataRow as the value. Rows whose dbflag has bit 1 set are left out.
 */
using System;
using System.Collections;
using System.Data;
using Galdalin.CommonLibrary.Tracing;




namespace Galdalin.Engagement.Data.Legacy.FromBindersDeletion
{
	public class UserPasswordHashTable
	{
		public Hashtable PopulateUsers()
		{
			var hashtable = new Hashtable(); 
            var dbam = new DbAccessMgr(Environment.MachineName, @"CentralAdmin");
            dbam.ConnectToDb();
            var ds = dbam.ExecuteGenericSql(
                @"
SELECT s.LOGIN, sr.rightsgroupid AS RightsGroupID, s.staffguid AS StaffGuid, s.firstname as Firstname, s.lastname as Lastname 
FROM STAFF s
INNER JOIN Staff_RightsGroup sr 
   ON (s.staffguid = sr.staffguid)
WHERE s.dbflag & 1 = 0 
ORDER BY s.LOGIN");

			// A failed query returns an empty table rather than null.
			if (ds != null)
                foreach (DataRow dr in ds.Tables[0].Rows)
				{
					try
					{
						// A staff member in two rights groups yields two rows with the same LOGIN.
						// Add keeps the first and throws on the second, which is traced and
						// skipped.
						hashtable.Add( dr["LOGIN"].ToString(), dr );
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException( ex );
					}
				}
			return hashtable;				
		}
	}
}
