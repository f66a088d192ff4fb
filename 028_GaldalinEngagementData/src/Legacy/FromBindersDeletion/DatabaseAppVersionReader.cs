/*
 * Reads the engagement application version from the CentralAdmin database on the local machine and
 * exposes it as a number. The static property hands Initialize to
 * _engagementAppVersionFromCentralAdmin.Get, and Initialize connects through DbAccessMgr, reads
 * the first VersionName row and parses its leading three characters with a fixed "." decimal
 * separator.
 */
using System;
using System.Globalization;
using Galdalin.CommonLibrary.Infrastructure;


namespace Galdalin.Engagement.Data.Legacy.FromBindersDeletion
{
    public class DatabaseAppVersionReader
    {
        /// <summary>
        /// The engagementVersion Property is not available in the componentInformation on the engagementWorkspace component.
        /// Thus it has to be read from the database.
        /// </summary>
        private static NumberFormatInfo _ni;
        private static readonly LazyProperty<double> _engagementAppVersionFromCentralAdmin = new LazyProperty<double>();
        public static double EngagementVersionFromCentralAdmin
        {
            get
            {
                return _engagementAppVersionFromCentralAdmin.Get(Initialize, 0);
            }
        }

        private static double Initialize()
        {
            // The culture's NumberFormat may be read-only, so a clone is taken before changing it;
            // forcing "." lets "7.2" parse the same on machines whose culture uses a comma.
            _ni = (NumberFormatInfo) CultureInfo.InstalledUICulture.NumberFormat.Clone( );
            _ni.NumberDecimalSeparator = ".";

			DbAccessMgr dam = new DbAccessMgr( Environment.MachineName, "CentralAdmin" );
			dam.ConnectToDb( );
			System.Data.DataSet ds = dam.ExecuteGenericSql( "SELECT TOP 1 VersionName FROM yDBVersion" );
			// A null DataSet means ExecuteGenericSql caught an error, giving "0.0" and so 0.
			// Otherwise only three characters are kept, e.g. "7.2.1" becomes "7.2" and then 7.2.
			string sVersion = ( ds != null ? ds.Tables[0].Rows[0][0].ToString( ).Substring( 0, 3 ) : "0.0" );
			dam.Close( );

			return double.Parse( sVersion, _ni );
        }
    }//DatabaseAppVersionReader
}
