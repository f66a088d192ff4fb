/*
 * Reads title version data through the "KC" connection that a data context supplies. Each public
 * method creates its own context from the injected factory and disposes it at the end. Each method
 * throws if no connection comes back. GetCurrentKCTitle runs a stored procedure and maps its first
 * row through ToTitleDataModel. GetNextYearKCTile runs inline SQL that searches each version's XML
 * for one pointing back at the given version. Both read at most one row and fall back to a default
 * when nothing matches.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.KCAdmin;
using System;
using System.Data.SqlClient;
using System.Text;

namespace Galdalin.Engagement.Data.Queries.KCAdmin.impl
{
  public class KCTitleDataQueries : IKCTitleDataQueries
  {
    /// <summary>
    /// Invoked at the start of each query; the context it returns is disposed by that query's using
    /// block.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public KCTitleDataQueries(Func<ISqlDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    /// <summary>
    /// Returns a new, empty model rather than null when the procedure yields no row for the ID.
    /// </summary>
    public KCTitleDataModel GetCurrentKCTitle( Guid titleVersionID )
    {
      KCTitleDataModel titleDataModel = new KCTitleDataModel();
      using( ISqlDataContext sqlDataContext = _dataContextFactory() )
      {
        SqlConnection sqlConnection = sqlDataContext.GetKCConnection("KC");
        if( sqlConnection == null )
        {
          // Stops the query before any command is built when the context gives no connection.
          throw new Exception( "unable to acquire db connection" );
        }

        using( SqlCommand command = new SqlCommand( "ContentLibrary.USP_KC_GetTitleVersion", sqlConnection ) )
        {
          command.CommandType = System.Data.CommandType.StoredProcedure;
          command.Parameters.AddWithValue( "@i_uTitleVersion", titleVersionID );
          SqlDataReader reader = command.ExecuteReader();
          // Only the first row is mapped; the break leaves any further rows unread.
          while(reader.Read() )
          {
            titleDataModel = ToTitleDataModel( reader );
            break;
          }
        }
      }

      return titleDataModel;
    }

    public string GetNextYearKCTile( Guid titleVersionID)
    {
      string nextYearTitle = string.Empty;
      using( ISqlDataContext sqlDataContext = _dataContextFactory() )
      {
        SqlConnection sqlConnection = sqlDataContext.GetKCConnection( "KC" );
        if( sqlConnection == null )
        {
          throw new Exception( "unable to acquire db connection" );
        }

        // The CTE casts ItemXML to XML and takes the previousyeartitleid attribute of the first
        // info element as text. A row matches when that text equals the given ID, so the result is
        // the version whose previous-year title is the input.
        using( SqlCommand command = new SqlCommand( @"
 WITH TitleQuery AS (SELECT cast(ItemXML as XML).query('string(info[1]/@previousyeartitleid)') 
AS PreviousTitle, TitleVersionID,Year FROM Ecosystem.TitleVersion)
 SELECT TitleVersionID FROM TitleQuery
where cast(PreviousTitle as nvarchar(max))= @titleVersionID;
", sqlConnection ) )
        {
          // Guid.ToString() gives the hyphenated "D" form, so the stored attribute text must use
          // that layout for the string comparison to match.
          command.AddWithValue( "@titleVersionID" , titleVersionID.ToString() );
          SqlDataReader reader = command.ExecuteReader();
          while( reader.Read() )
          {
            nextYearTitle = reader[ "TitleVersionID" ].ToString();
            break;
          }
        }
      }

      // Empty string when no version names the input as its previous-year title.
      return nextYearTitle;
    }

    #region private
    /// <summary>
    /// Every column named below must be in the result set; for the reads that go through
    /// GetOrdinal, a missing column throws IndexOutOfRangeException.
    /// </summary>
    private KCTitleDataModel ToTitleDataModel( SqlDataReader reader )
    {
      KCTitleDataModel instance = new KCTitleDataModel
      {
        TitleVersionID = reader.GetGuid( "TitleVersionID" ),
        TitleID = reader.GetInt32( reader.GetOrdinal( "TitleID" ) ),
        Name = reader.GetString( "TitleVersionName" ),
        Version = reader.GetString( "Version" ),
        Year = reader.GetInt32( reader.GetOrdinal( "Year" ) ),
        Status = reader.GetInt32( reader.GetOrdinal( "Status" ) ),
        DateApproved = reader.GetDateTime( "DateApproved" ),
        MELRILIXReleaseDate = reader.GetDateTime( "MELRILIXReleaseDate" ),
        ApprovedBy = reader.GetGuid( "ApprovedBy" ),
        DateReleasedToStaff = reader.GetDateTime( "DateReleasedToStaff" ),
        ReleasedToStaffBy = reader.GetGuid( "ReleasedToStaffBy" ),
        ItemXML = reader.GetString( "TitleVersionItemXML" ),
        DateCreated = reader.GetDateTime( "DateCreated" ),
        CreatedBy = reader.GetGuid( "CreatedBy" ),
        DateModified = reader.GetDateTime( "DateModified" ),
        ModifiedBy = reader.GetGuid( "ModifiedBy" ),

        MainTitleID = reader.GetInt32( reader.GetOrdinal( "MainTitleID" ) ),
        TitleName = reader.GetString( "TitleName" ),
        TitleDescription = reader.GetString( "TitleDescription" ),
        TitleItemXML = reader.GetString( "TitleItemXML" ),
        DateCreated_Title = reader.GetDateTime( "DateCreated" ),
        CreatedBy_Title = reader.GetGuid( "CreatedBy" ),
        DateChanged_Title = reader.GetDateTime( "DateChanged" ),
        ModifiedBy_Title = reader.GetGuid( "ModifiedBy" )
      };

      return instance;
    }
    #endregion
  }
}
