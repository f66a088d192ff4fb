/*
 * Helpers for SqlCommand: one adds a string parameter that is never sent as NULL, the other maps
 * null to DBNull.
 */
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Helpers
{
  public static class SqlCommandExtentions
  {
    public static SqlParameter AddWithNotNullStringValue( this SqlCommand command,
                    string parameterName, string value )
    {
      SqlParameter parm = command.CreateParameter();
      parm.ParameterName = parameterName;
      // Null, empty and whitespace-only input such as "  " all become an empty string of size 0.
      if( string.IsNullOrWhiteSpace( value ) )
      {
        parm.SqlValue = string.Empty;
        parm.Size = 0;
      }
      else
      {
        parm.SqlValue = value;
      }

      command.Parameters.Add( parm );
      return parm;
    }

    internal static object ToDb<T>( T value )
    {
      // A Nullable<T> without a value also compares equal to null here.
      return value != null ? (object)value : DBNull.Value;
    }
  }
}
