using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.ComServer32
{
   /// <summary>
   /// Interface description
   /// </summary>
   [ComVisible(true)]
   [Guid("1E669436-572D-4B11-A945-AE7B86EDC9AB")]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   public interface IComTickmarkData
   {
      /// <summary>
      /// The database directory
      /// </summary>
      /// <returns>
      /// A String value...
      /// </returns>
      string TickmarkDatabaseDirectory { get; }
      /// <summary>
      /// The path and file name of the tickmark database
      /// </summary>
      /// <returns>
      /// A String value...
      /// </returns>
      string TickmarkMdbPath { get; }

      /// <summary>
      /// Get a string() of all of the tickmarks, ufTickmarkId_TickmarkId
      /// </summary>
      /// <returns>
      /// A String array value...
      /// </returns>
      string[] AllTickmarks();

      /// <summary>
      /// Write the variables to the tickmark database, table tblTickmarks, fields: intTickmarkId, strName, strDescription, strFilename
      /// </summary>
      /// <returns>
      /// A Int32 value...
      /// </returns>
      int InsertNewTickmark(int tickmarkId, string name, string description, string filename);

      /// <summary>
      /// Update tickmark
      /// </summary>
      /// <returns>
      /// A Int32 value...
      /// </returns>
      int UpdateTickmark(int tickmarkId, string name, string description, string filename);

      /// <summary>
      /// Delete a tickmark
      /// </summary>
      /// <returns>
      /// A Int32 value...
      /// </returns>
      int DeleteTickmark(int tickmarkId);

      /// <summary>
      /// Get a new tickmark id
      /// </summary>
      /// <returns>
      /// A Int32 value...
      /// </returns>
      int NewTickmarkId();

      /// <summary>
      /// Tickmark with this tickmarkId exists
      /// </summary>
      /// <returns>
      /// A Boolean value...
      /// </returns>
      bool TickmarkExists(int tickmarkId);

      /// <summary>
      /// The name is already in use --returns true
      /// </summary>
      /// <param name="excludeTickmarkId">exclude the current id, so users are able to edit the name and keep it the same</param>
      /// <returns>
      /// A Boolean value...
      /// </returns>
      bool TickmarkNameIsUsed(int excludeTickmarkId, string name);

      /// <summary>
      /// Schema is ok --returns true
      /// </summary>
      /// <param name="tickmarkMdbPath">path and file name of the database</param>
      /// <returns>
      /// A Boolean value...
      /// </returns>
      bool SchemaIsValid(string tickmarkMdbPath);

      /// <summary>
      /// Returns true or false if the ShowIndex column exists
      /// </summary>
      /// <returns>Boolean</returns>
      bool ShowIndexColumnExists();

      /// <summary>
      /// Updates the table adding the missing column
      /// </summary>
      void AddShowIndexColumn();
   }

}
