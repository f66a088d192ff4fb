/*
 * Provides SQL Server CLR procedures and a function that let T-SQL reach the host's file system
 * and thread culture: reporting the culture, copying files, writing text or query output to files,
 * and testing whether a file exists. Each call stands alone with no shared state. Procedures
 * return 0 on success, and failures reach the SQL caller as the caught exception, rethrown.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

public class WindowsSystem
{
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int GetCurrentCulture()
    {

        try
        {
            // The UI culture supplies the language code while the formatting culture supplies the
            // date pattern, so the two columns can come from different cultures.
            string localeName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToString();
            string shotDatePattern = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString();

            //
            // Send the resultset: current culture values
            //
            SqlMetaData metaLocaleName = new SqlMetaData("LocaleName", SqlDbType.VarChar, 4096);
            SqlMetaData metaShotDatePattern = new SqlMetaData("ShortDatePattern", SqlDbType.VarChar, 4096);
            SqlDataRecord record = new SqlDataRecord(metaLocaleName, metaShotDatePattern);

            record.SetSqlString(0, localeName);
            record.SetSqlString(1, shotDatePattern);
            SqlContext.Pipe.Send(record);

            return 0;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }


    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int CopyFile(string sourceFile, string targetFile)
    {
        try
        {
            if (File.Exists(sourceFile))
            {
                // Existing targets are overwritten; a missing source raises an ArgumentException
                // whose parameter name is "FileNotFound".
                File.Copy(sourceFile, targetFile, true);
            }
            else
            {
                throw (new System.ArgumentException("CopyFile: Source File Not Found", "FileNotFound"));
            }

            return 0;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WriteSQLResultToXMLFile(string DatabaseName, string SqlQuery, string FileName )
    {
        try
        {
            // Any existing file is removed first, so a query that fails afterwards leaves no file
            // at all.
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }

            // Open context connection:
            using (SqlConnection connection = new SqlConnection("context connection=true"))
            {
                connection.Open();
                // The query runs against DatabaseName, so unqualified object names in SqlQuery
                // resolve there.
                connection.ChangeDatabase(DatabaseName);

                SqlCommand command = new SqlCommand(SqlQuery, connection);
                SqlDataReader dataReader = command.ExecuteReader();

                string rowData = "<ROOT>";
                while(dataReader.Read())
                {
                    // Only the first column of each row is read, and GetString needs it to be a
                    // non-null string; rows are concatenated, so rows "<a/>" and "<b/>" give
                    // "<ROOT><a/><b/></ROOT>", and no rows give "<ROOT></ROOT>".
                    string bufferString = dataReader.GetString(0);
                    rowData += bufferString.ToString();
                };
                rowData += "</ROOT>";

                StreamWriter sw = new StreamWriter(FileName);

                sw.Write(rowData);
                sw.Close();
                sw.Dispose();
            }
            return 0;
        }
        catch (System.Exception e)
        {
            throw e;
        }

    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WriteTextToFile(string TextData, string FileName)
    {
        try
        {
            // Deleting first means a failure while creating or writing the new file leaves no old
            // copy behind.
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }

            StreamWriter sw = new StreamWriter(FileName);

            sw.Write(TextData);
            sw.Close();
            sw.Dispose();
            return 0;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    [Microsoft.SqlServer.Server.SqlFunction(
            DataAccess = DataAccessKind.None,
            IsDeterministic = false,
            SystemDataAccess = SystemDataAccessKind.None,
            IsPrecise = true)]
    public static SqlInt32 FileExists(string FilePath)
    {
        try
        {
            SqlInt32 returnValue = 0;

            // Returns 1 when the path names an existing file and 0 otherwise; File.Exists returns
            // false rather than throwing for invalid, null or inaccessible paths.
            if (File.Exists(FilePath))
            {
                returnValue = 1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }
}
