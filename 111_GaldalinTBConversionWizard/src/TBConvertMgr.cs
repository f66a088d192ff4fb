/*
 * Finds legacy trial-balance database files in binder folders and converts them to the current
 * trial-balance format. It also loads lookup data for the wizard's filter controls and resolves
 * the user who is signing in. TBConvertMgr holds the shared state for these steps: filter
 * parameters, lookup datasets, the selected TBs and the summary values. SetupAuthenticateUser sets
 * the login name, staff GUID, full name and, in local mode, the LFR GUID. LoadFilteredBinders then
 * runs the binder query and scans each binder's folder to fill SelectedTBs, and ConvertTBs locks
 * each visible binder, converts its TBs, updates the document tables and logs every result.
 * LocalFileRoom switches every step between plain .mdb files on the local share and zipped
 * .mdb.szp files on the central share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using DBAccessLib;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.Services;
using TBServices = Galdalin.TrialBalance.Services.Services;
using Font = System.Drawing.Font;

namespace Galdalin.TB.Conversion.Wizard
{
  /// <summary>
  /// Keeps one wizard session's state, so the same instance has to be used from sign-in through
  /// conversion. Its dictionaries are handed out by reference through the properties below, and
  /// callers change them in place.
  /// </summary>
  public class TBConvertMgr
  {
    /// <summary>
    /// Runs every SQL call against the machine in ComputerName, each time naming the target
    /// database explicitly.
    /// </summary>
    private readonly DBAccessMgr dbManager;
    /// <summary>
    /// Lookup datasets keyed by their DataSetName, such as "comboBox_Status". The lead-partner and
    /// client lookups also get a "_full" copy under the same key with that suffix.
    /// </summary>
    private readonly GaldalinDictionary collectionOfDatasets;
    /// <summary>
    /// Maps a stored-procedure parameter name to its value; LoadFilteredBinders skips any entry
    /// whose value is null.
    /// </summary>
    private readonly GaldalinDictionary collectionOfFilters;
    /// <summary>
    /// Maps the key "{fileroom}{binder}{document}", made of three GUIDs in "B" format, to a
    /// TBInfoObject. ConvertTBs finds a binder's TBs by the "{fileroom}{binder}" prefix.
    /// </summary>
    private readonly GaldalinDictionary collectionOfSelectedTBs;
    /// <summary>
    /// Holds the filter descriptions shown on the summary page; ConvertTBs writes them into the
    /// header of the conversion log.
    /// </summary>
    private readonly GaldalinDictionary collectionOfSummaryValues;

    /// <summary>
    /// Filled in the constructor and used as the server name for every database call, the bin
    /// database lookup and the binder lock.
    /// </summary>
    string computerName = String.Empty;
    string databaseName = String.Empty;
    string userLoginName = String.Empty;
    /// <summary>
    /// Set by LoadSelectedLFRInfo after a local sign-in; it prefixes SelectedTBs keys in local
    /// mode.
    /// </summary>
    Guid lfrGuid = System.Guid.Empty;
    /// <summary>
    /// Prefixes SelectedTBs keys and serves as the file-room GUID for locking in central mode; it
    /// can only be set through CFRGuid.
    /// </summary>
    Guid cfrGuid = System.Guid.Empty;
    Guid staffGuid = System.Guid.Empty;
    /// <summary>
    /// Filled by PopulateAuthenticationDictionary; the DataRows stored in the authentication
    /// dictionary belong to its first table.
    /// </summary>
    System.Data.DataSet dataSetOfStaffInfo = new DataSet();

    /// <summary>
    /// Format template where {0} is the computer name, {1} the database and {2} the password from
    /// DBPasswordManager. ConvertTBs uses it to open its own SqlConnection for the bin database
    /// lookup.
    /// </summary>
    protected string strConnection = "server={0}\\PROFXENGAGEMENT;database={1};user=se;pwd={2};timeout=5";
    /// <summary>
    /// True selects the local file room: .mdb files under lfrsharepath and the LocalAdmin database.
    /// False selects the central file room: .mdb.szp files under cfrsharepath and CentralAdmin.
    /// </summary>
    bool localFileRoom = true;

    /// <summary>
    /// Creates the empty dictionaries and resolves the computer name; any exception from that
    /// lookup reaches the caller.
    /// </summary>
    public TBConvertMgr()
    {
      dbManager = new DBAccessMgr();
      collectionOfDatasets = new GaldalinDictionary();
      collectionOfFilters = new GaldalinDictionary();
      collectionOfSelectedTBs = new GaldalinDictionary();
      collectionOfSummaryValues = new GaldalinDictionary();

      try
      {
        computerName = Utility.GetComputerName(true);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    #region Helper methods and properties

    /// <summary>
    /// Returns the live lookup dictionary, which LoadDataForControls fills and the wizard pages
    /// read.
    /// </summary>
    public GaldalinDictionary DataSetDictionary
    {
      get
      {
        try
        {
          return collectionOfDatasets;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Each non-null entry becomes "name = value" in the binder query text. The value's string form
    /// goes in as it stands, so any quoting it needs must already be part of the value.
    /// </summary>
    public GaldalinDictionary ParameterListDictionary
    {
      get
      {
        try
        {
          return collectionOfFilters;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Filled by FilterBindersByMdbExistance, emptied by it and by ClearAll, and read by
    /// ConvertTBs.
    /// </summary>
    public GaldalinDictionary SelectedTBs
    {
      get
      {
        try
        {
          return collectionOfSelectedTBs;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Its keys are created by InitializeSummaryValuesDictionary; ConvertTBs reads nine of them.
    /// </summary>
    public GaldalinDictionary SummaryValuesDictionary
    {
      get
      {
        try
        {
          return collectionOfSummaryValues;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Only code in this assembly can replace the name taken from the machine.
    /// </summary>
    public string ComputerName
    {
      get
      {
        try
        {
          return computerName;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      internal set
      {
        try
        {
          computerName = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Target database for the lookups, the binder query and the LFR lookup. ConvertTBs overwrites
    /// it with the AdminDBType name ("LocalAdmin" or "CentralAdmin"), and later calls on the same
    /// instance keep using that value.
    /// </summary>
    public string DatabaseName
    {
      get
      {
        try
        {
          return databaseName;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          databaseName = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Also serves as the file-room GUID passed to LockBinder in local mode.
    /// </summary>
    public Guid LFRGuid
    {
      get
      {
        try
        {
          return lfrGuid;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          lfrGuid = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    public Guid CFRGuid
    {
      get
      {
        try
        {
          return cfrGuid;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          cfrGuid = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Parsed from the authentication row at sign-in; it is passed to LockBinder and used to find
    /// the user's LFR.
    /// </summary>
    public Guid StaffGuid
    {
      get
      {
        try
        {
          return staffGuid;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          staffGuid = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Must be set before sign-in, because SetupAuthenticateUser chooses between loading the LFR
    /// and checking the rights group based on it.
    /// </summary>
    public bool LocalFileRoom
    {
      get
      {
        try
        {
          return localFileRoom;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          localFileRoom = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Used as the lookup key in the authentication dictionary and as part of the skipped-binders
    /// file name and the log file name.
    /// </summary>
    public string UserLoginName
    {
      get
      {
        try
        {
          return userLoginName;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          userLoginName = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    string m_LoggedInUserFullName;
    /// <summary>
    /// Written into the log header and passed to LockBinder as the name of the lock holder.
    /// </summary>
    public string LoggedInUserFullName
    {
      get
      {
        try
        {
          return m_LoggedInUserFullName;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
      set
      {
        try
        {
          m_LoggedInUserFullName = value;
        }
        catch (Exception ex)
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Finds the row for UserLoginName, so UserLoginName has to be set first. If no row is found,
    /// the full name keeps its previous value.
    /// </summary>
    public void SetLoggedInUserFullName(GaldalinDictionary userAuthenticaionDictionary)
    {
      try
      {
        DataRow dr = userAuthenticaionDictionary[UserLoginName] as DataRow;

        if (dr != null)
        {
          // Builds "last, first": lastname "X" and firstname "Y" give "X, Y". An empty or DBNull
          // lastname has a zero-length string form, so the comma is dropped and only "Y" remains.
          LoggedInUserFullName = dr["lastname"]?.ToString() + (dr["lastname"].ToString().Length > 0 ? ", " : "") + dr["firstname"]?.ToString();
        }
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Clears the caller's dataset, fills it with the binder query filtered by
    /// ParameterListDictionary, and trims it to binders that hold old-format TBs. The return value
    /// is the binder count from FilterBindersByMdbExistance. An exception is traced and the count
    /// reached so far is returned.
    /// </summary>
    public Int32 LoadFilteredBinders(ref DataSet dataset)
    {
      Int32 numberOfRows = 0;
      string errorMessage = String.Empty;

      try
      {
        using (new FunctionTimer())
        {
          dataset.Clear();
          string parameters = String.Empty;

          string sql = "exec USP_Admin_BinderSelForTBConversion";

          // With entries @a = 1 and @b = 2 the text becomes "exec
          // USP_Admin_BinderSelForTBConversion @a = 1, @b = 2,", and the trailing comma is handled
          // below.
          foreach (string paramName in ParameterListDictionary.Keys)
          {
            if (ParameterListDictionary[paramName] != null)
            {
              parameters = String.Format(" {0} = {1},", paramName, ParameterListDictionary[paramName]);
              sql += parameters;
              parameters = string.Empty;
            }
          }
          // Replaces the trailing comma with ";". When no parameter was added the last character
          // is not a comma, and the bare procedure call runs unchanged.
          char lastChar = sql[sql.Length - 1];
          if (lastChar.CompareTo(',') == 0)
          {
            parameters = sql.Remove(sql.Length - 1);
            sql = parameters + ";";
          }

          dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out errorMessage);
          // This row count is provisional; the next step replaces it.
          if (dataset.Tables != null && dataset.Tables.Count > 0)
          {
            numberOfRows = dataset.Tables[0].Rows.Count;
          }

          // Deletes binder rows without a convertible TB and rebuilds SelectedTBs as a side
          // effect.
          numberOfRows = FilterBindersByMdbExistance(ref dataset);
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return numberOfRows;
    }

    /// <summary>
    /// Scans the first table for the first row whose "did" equals didGUID, and on a match copies
    /// its indx, name and doctype into the ref arguments. tbindex and tbname are reset to "" on
    /// every call, but doctype keeps its old value when nothing matches. An exception inside the
    /// scan is traced and the result stays false.
    /// </summary>
    private bool BinderWorkpaperFind(ref string tbindex, ref string tbname, ref WorkPaperTypeEnum doctype, DataSet dataset, Guid didGUID)
    {
      bool found;
      try
      {
        found = false;
        try
        {
          tbindex = "";
          tbname = "";
          if (dataset.Tables.Count > 0)
          {
            int i;
            // Linear search over every row; doctype is read as Int16 and cast to the enum.
            for (i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
              if (dataset.Tables[0].Rows[i].Field<Guid>("did") == didGUID)
              {
                tbindex = dataset.Tables[0].Rows[i].Field<string>("indx");
                tbname = dataset.Tables[0].Rows[i].Field<string>("name");
                doctype = (WorkPaperTypeEnum)dataset.Tables[0].Rows[i].Field<Int16>("doctype");
                found = true;
                break;
              }
            }
            // The break leaves i below the row count, so this test is true only when the loop ran
            // to the end without a match.
            if (i >= dataset.Tables[0].Rows.Count)
            {
              found = false;
            }
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
      catch (Exception exc)
      {
        throw;
      }

      return found;
    }
    /// <summary>
    /// Works in two steps. It first asks the admin database (LocalAdmin or CentralAdmin, chosen by
    /// LocalFileRoom) for the binder's own database name, then reads the binder's doc and
    /// docconflict rows from that database into the two caller datasets. It returns 0 normally and
    /// -1 after a traced exception.
    /// </summary>
    private Int32 BinderWorkpapers(ref DataSet datasetdoc, ref DataSet datasetdocconflict, Guid binderGUID, Guid lfrGUID)
    {
      Int32 numberOfRows = 0;
      string errorMessage;
      try
      {
        errorMessage = string.Empty;

        DataSet dataSetPath = new DataSet();
        string sql = "";

        try
        {
          dataSetPath.Clear();

          sql = String.Format("exec USP_Admin_BinSelByBinder @i_bid = '{0}', @i_lfrguid = '{1}';", binderGUID, lfrGUID);
          dbManager.ExecuteGenericSQL(ComputerName, LocalFileRoom ? "LocalAdmin" : "CentralAdmin", sql, ref dataSetPath, out errorMessage);

          string dbname = "";
          if (dataSetPath.Tables != null && dataSetPath.Tables.Count > 0)
          {
            // Takes the bin database name from the first row. An empty result table throws here,
            // which leads to -1 before either document query runs.
            dbname = dataSetPath.Tables[0].Rows[0].Field<string>("bindbname");
          }


          datasetdoc.Clear();
          sql = String.Format("select did, indx, name, doctype from doc where lfrguid = '{0}' and bid = '{1}'", lfrGUID, binderGUID);
          dbManager.ExecuteGenericSQL(ComputerName, dbname, sql, ref datasetdoc, out errorMessage);

          datasetdocconflict.Clear();
          // newdocguid is aliased to "did", so BinderWorkpaperFind can search conflict rows the
          // same way as ordinary documents.
          sql = String.Format("select newdocguid did, indx, name, doctype from docconflict where lfrguid = '{0}' and bid = '{1}'", lfrGUID, binderGUID);
          dbManager.ExecuteGenericSQL(ComputerName, dbname, sql, ref datasetdocconflict, out errorMessage);

        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          numberOfRows = -1;
        }
      }
      catch (Exception exc)
      {
        throw;
      }
      return numberOfRows;
    }

    /// <summary>
    /// Empties SelectedTBs; binder datasets and lookups are left as they are.
    /// </summary>
    public void ClearAll()
    {
      try
      {
        SelectedTBs.Clear();
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Looks for TB files in the folder of each binder to ascertain which binders have associated TBs.
    /// Windows folder names within the Common Share for each binder **must be binder guids{BID}.
    /// </summary>
    private int FilterBindersByMdbExistance(ref DataSet dataset)
    {
      // Rebuilds SelectedTBs from the files on disk and deletes each binder row that yields no
      // old-format TB. Both branches walk the rows from last to first, so deleting the current row
      // leaves the indexes still to visit unchanged. The return value counts binders whose folder
      // held at least one candidate file, even if their row is deleted later.
      string fullPath = string.Empty;
      int binderCount = 0;
      try
      {
        using (FunctionTimer ft = new FunctionTimer())
        {
          SelectedTBs.Clear();
          try
          {
            string binderPath = string.Empty;
            DataSet dataset_docs = new DataSet();
            DataSet dataset_docs_conflict = new DataSet();

            string tbindex = "";
            string tbname = "";
            string key = String.Empty;
            WorkPaperTypeEnum workpaperDocType = WorkPaperTypeEnum.OTHER_WP;

            string skippedfolders = "";
            // Counts folders that could not be listed. Its post-increment also separates entries:
            // the first entry gets no prefix because the count is 0 at that point, and each later
            // one is preceded by "\r\n".
            Int32 fsink = 0;
            if (LocalFileRoom)
            {
              for (int i = dataset.Tables[0].Rows.Count - 1; i >= 0; i--)
              {
                DataRow selectRow = dataset.Tables[0].Rows[i];
                // The folder is the share path followed by "{bid}\", so lfrsharepath is expected
                // to end with a path separator.
                fullPath = selectRow["lfrsharepath"]?.ToString() +
                            "{" + selectRow["bid"]?.ToString() + "}\\";
                {
                  DirectoryInfo di = null;
                  FileInfo[] files = null;
                  try
                  {
                    di = new DirectoryInfo(fullPath);
                    // Lists only the top level of the binder folder. A missing or unreadable
                    // folder leaves files null, and that binder's row is deleted below.
                    files = di.GetFiles("*.mdb", SearchOption.TopDirectoryOnly);
                  }
                  catch (Exception ex)
                  {
                    GaldalinTrace.WriteException(ex);
                    skippedfolders = skippedfolders + (fsink++ > 0 ? "\r\n" : "") + fullPath;
                  }
                  bool tbForThisBinderFound = false;
                  if (files != null && files.Length > 0)
                  {
                    string mdbName = string.Empty;
                    Int32 firstindex = 0;
                    // Sets the twentieth column of the binder row to true as soon as any .mdb file
                    // exists. This happens before the document types are checked, so the row may
                    // still be deleted afterwards.
                    selectRow[19] = true;
                    binderCount++;
                    // Reloads the binder's document and conflict lists into the two reused
                    // datasets, which BinderWorkpapers clears first.
                    BinderWorkpapers(ref dataset_docs, ref dataset_docs_conflict, selectRow.Field<Guid>("bid"), selectRow.Field<Guid>("lfrguid"));
                    for (int j = 0; j < files.Length; j++)
                    {
                      try
                      {
                        mdbName = files[j].Name.ToUpper();
                        firstindex = mdbName.IndexOf(".MDB");
                        // The file name up to ".MDB" must parse as a GUID. A name that does not
                        // parse throws, is traced by the catch below, and skips only that file.
                        Guid docGuid = new Guid(mdbName.Substring(0, firstindex));
                        bool bDocConflict = false;
                        // Looks in doc first and in docconflict only when doc has no match, so
                        // IsTBConflict is true only for files that are known solely as conflict
                        // documents.
                        bool bDocFound = BinderWorkpaperFind(ref tbindex, ref tbname, ref workpaperDocType, dataset_docs, docGuid);
                        if (!bDocFound)
                          bDocConflict = BinderWorkpaperFind(ref tbindex, ref tbname, ref workpaperDocType, dataset_docs_conflict, docGuid);
                        // Files whose document is not one of the four old TB types are ignored,
                        // even when the document exists.
                        if ((bDocFound || bDocConflict) && IsOldTB(workpaperDocType))
                        {
                          TBInfoObject newTB = new TBInfoObject();
                          newTB.docGuid = mdbName.Substring(0, firstindex);
                          newTB.mdbName = files[j].Name;
                          newTB.mdbPath = di.FullName;
                          newTB.fileInfo = files[j];

                          Guid binderGuid = new Guid(selectRow["bid"].ToString());
                          docGuid = new Guid(newTB.docGuid);
                          newTB.TBIndex = tbindex;
                          newTB.TBName = tbname;
                          newTB.TBDocType = workpaperDocType;
                          newTB.IsTBConflict = bDocConflict;

                          // This key format has to match the prefix ConvertTBs builds from the
                          // file-room GUID and binder GUID.
                          key = LFRGuid.ToString("B") + binderGuid.ToString("B") + docGuid.ToString("B");
                          SelectedTBs.Add(key, newTB);
                          tbForThisBinderFound = true;
                        }
                      }
                      catch (Exception ex)
                      {
                        //Skip the bad row
                        GaldalinTrace.WriteException(ex);
                      }
                    }
                  }
                  // Removes the binder when its folder could not be listed, holds no candidate
                  // files, or yielded no old-format TB.
                  if (files == null || (files != null && files.Length == 0 || !tbForThisBinderFound))
                  {
                    dataset.Tables[0].Rows[i].Delete();
                  }
                }
              }
            }
            else
            {
              for (int i = dataset.Tables[0].Rows.Count - 1; i >= 0; i--)
              {
                DataRow selectRow = dataset.Tables[0].Rows[i];
                fullPath = selectRow["cfrsharepath"]?.ToString() +
                            "{" + selectRow["bid"]?.ToString() + "}\\";
                {
                  DirectoryInfo di = null;
                  FileInfo[] files = null;
                  try
                  {
                    di = new DirectoryInfo(fullPath);
                    // Central file rooms store TBs zipped as .mdb.szp. IndexOf(".MDB") still stops
                    // just before ".MDB.SZP", so the GUID is parsed the same way as in local mode.
                    files = di.GetFiles("*.mdb.szp", SearchOption.TopDirectoryOnly);
                  }
                  catch (Exception ex)
                  {
                    GaldalinTrace.WriteException(ex);
                    skippedfolders = skippedfolders + (fsink++ > 0 ? "\r\n" : "") + fullPath;
                  }
                  bool tbForThisBinderFound = false;
                  if (files != null && files.Length > 0)
                  {
                    string mdbName = string.Empty;
                    Int32 firstindex = 0;
                    selectRow[19] = true;
                    binderCount++;
                    // The document lists are read with the row's own lfrguid, while the key below
                    // uses CFRGuid.
                    BinderWorkpapers(ref dataset_docs, ref dataset_docs_conflict, selectRow.Field<Guid>("bid"), selectRow.Field<Guid>("lfrguid"));
                    for (int j = 0; j < files.Length; j++)
                    {
                      try
                      {
                        mdbName = files[j].Name.ToUpper();
                        firstindex = mdbName.IndexOf(".MDB");
                        Guid docGuid = new Guid(mdbName.Substring(0, firstindex));
                        bool bDocConflict = false;
                        bool bDocFound = BinderWorkpaperFind(ref tbindex, ref tbname, ref workpaperDocType, dataset_docs, docGuid);
                        if (!bDocFound)
                          bDocConflict = BinderWorkpaperFind(ref tbindex, ref tbname, ref workpaperDocType, dataset_docs_conflict, docGuid);
                        if ((bDocFound || bDocConflict) && IsOldTB(workpaperDocType))
                        {
                          TBInfoObject newTB = new TBInfoObject();
                          newTB.docGuid = mdbName.Substring(0, firstindex);
                          newTB.mdbName = files[j].Name;
                          newTB.mdbPath = di.FullName;
                          newTB.fileInfo = files[j];
                          newTB.TBIndex = tbindex;
                          newTB.TBName = tbname;
                          newTB.TBDocType = workpaperDocType;
                          newTB.IsTBConflict = bDocConflict;

                          Guid binderGuid = new Guid(selectRow["bid"].ToString());
                          // Keys use CFRGuid here, matching the file-room GUID ConvertTBs uses in
                          // central mode.
                          key = CFRGuid.ToString("B") + binderGuid.ToString("B") + docGuid.ToString("B");
                          SelectedTBs.Add(key, newTB);
                          tbForThisBinderFound = true;
                        }
                      }
                      catch (Exception ex)
                      {
                        //Skip the bad row
                        GaldalinTrace.WriteException(ex);
                      }
                    }
                  }
                  if (files == null || (files != null && files.Length == 0 || !tbForThisBinderFound))
                  {
                    dataset.Tables[0].Rows[i].Delete();
                  }
                }
              }
            }
            // Any unreadable folder leads to a list of the skipped paths, written to "TB
            // Conversion Skipped Binders_<login>.txt" in the startup folder, and a message giving
            // the count and file name. The message is shown even if writing the file fails.
            if (fsink > 0)
            {
              string filename = Application.StartupPath + "\\TB Conversion Skipped Binders_" + UserLoginName + ".txt";
              try
              {
                // The false argument means an existing file is overwritten rather than appended
                // to.
                StreamWriter outputfile = new StreamWriter(filename, false);
                outputfile.WriteLine(skippedfolders);
                outputfile.Close();
              }
              catch (Exception ex)
              {
                GaldalinTrace.WriteException(ex);
              }
              MessageBox.Show(string.Format(Properties.Resources.ResourceManager.GetString("STR_MSG_BINDER_FOLDER_ERROR"), fsink, filename),
                  Application.ProductName, MessageBoxButtons.OK);
            }
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
          // Returned from inside the timer block, so the timer is disposed on the way out.
          return binderCount;
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    /// <summary>
    /// checks if the documemnt type corresponds to one of the old TB document types
    /// </summary>
    public bool IsOldTB(WorkPaperTypeEnum oldid)
    {
      // Returns true for the four *_OLDMDBFORMAT document types and false for any other value.
      bool oldtb;
      try
      {


        switch (oldid)
        {
          case WorkPaperTypeEnum.SINGLE_COMPANY_TB_OLDMDBFORMAT:
            {
              oldtb = true;
              break;
            }
          case WorkPaperTypeEnum.CONSOLIDATED_TB_OLDMDBFORMAT:
            {
              oldtb = true;
              break;
            }
          case WorkPaperTypeEnum.FUNDED_TB_OLDMDBFORMAT:
            {
              oldtb = true;
              break;
            }
          case WorkPaperTypeEnum.WRITEUP_TB_OLDMDBFORMAT:
            {
              oldtb = true;
              break;
            }
          default:
            oldtb = false;
            break;
        }
      }
      catch (Exception exc)
      {
        throw;
      }
      return oldtb;
    }

    /// <summary>
    /// convert the document id to new values
    /// </summary>
    public WorkPaperTypeEnum ConvertTBsDocTypeID(WorkPaperTypeEnum oldid)
    {
      // Maps each old-format TB type to its current counterpart; any other value is returned
      // unchanged.
      WorkPaperTypeEnum newid;
      try
      {


        newid = oldid;
        switch (oldid)
        {
          case WorkPaperTypeEnum.SINGLE_COMPANY_TB_OLDMDBFORMAT:
            {
              newid = WorkPaperTypeEnum.SINGLE_COMPANY_TB;
              break;
            }
          case WorkPaperTypeEnum.CONSOLIDATED_TB_OLDMDBFORMAT:
            {
              newid = WorkPaperTypeEnum.CONSOLIDATED_TB;
              break;
            }
          case WorkPaperTypeEnum.FUNDED_TB_OLDMDBFORMAT:
            {
              newid = WorkPaperTypeEnum.FUNDED_TB;
              break;
            }
          case WorkPaperTypeEnum.WRITEUP_TB_OLDMDBFORMAT:
            {
              newid = WorkPaperTypeEnum.WRITEUP_TB;
              break;
            }
        }

      }
      catch (Exception exc)
      {
        throw;
      }
      return newid;
    }

    /// <summary>
    /// converts the selected TBs of each visible binder, locking the binder while its TBs are converted,
    /// and logs the result of each TB
    /// </summary>
    public Int32 ConvertTBs(DataGridView gridView, Object backWorker)
    {
      // Writes the log header, then walks the visible grid rows. For each binder it takes the
      // lock, converts every selected TB whose key starts with that binder's prefix, updates the
      // document table, logs the outcome and releases the lock. Converted source files are deleted
      // at the end, and a completion dialog shows the totals. It returns the number of TBs
      // converted, or -1 when the log cannot be started or its header cannot be written.
      Int32 successfulNumber = 0;

      try
      {
        using (FunctionTimer ft = new FunctionTimer())
        {
          List<TBInfoObject> tbListConverted = new List<TBInfoObject>();
          Int32 totalTBS = 0;
          Int32 successfulTBs = 0;
          Int32 failedTBs = 0;
          // The log file name includes the login name and is created in the application's startup
          // folder.
          string logFileName = "Trial Balance Conversion Log_" + UserLoginName + ".log";

          try
          {
            // The stream has to be assigned before LogInit.
            Log.LogStream = new FileLogMsgStream(Application.StartupPath + "\\" + logFileName);

            if (!Log.LogInit()) return -1;
            bool bErrors = false;

            // Each header line is written only if every earlier one succeeded. The first failure
            // skips the rest and returns -1; the finally block below still runs, but the dialog is
            // not shown.
            if (!bErrors) bErrors = !(Log.LogConversionStarted());
            if (!bErrors) bErrors = !(Log.LogLoginName(LoggedInUserFullName));
            if (!bErrors) bErrors = !(Log.LogComputerName(ComputerName));
            if (!bErrors) bErrors = !(Log.LogTBsCount(SelectedTBs.Count));
            // Reads keys that InitializeSummaryValuesDictionary created, so that method must have
            // run before conversion.
            if (!bErrors) bErrors = !(Log.LogBinderStatus(SummaryValuesDictionary["statusvalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderDateRange(SummaryValuesDictionary["daterangevalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderStartDate(SummaryValuesDictionary["startvalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderEndDate(SummaryValuesDictionary["endvalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderType(SummaryValuesDictionary["typevalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderLeadPartner(SummaryValuesDictionary["leadpartnervalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderClientGroup(SummaryValuesDictionary["clientgroupvalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderClient(SummaryValuesDictionary["clientvalue"].ToString()));
            if (!bErrors) bErrors = !(Log.LogBinderCFRName(SummaryValuesDictionary["centralfileroomvalue"].ToString()));
            if (bErrors) return -1;

            Guid lfrguid = Guid.Empty;
            // backWorker is expected to be a BackgroundWorker. Otherwise bw is null, the progress
            // call below throws, and the outer catch ends the run with no TB converted.
            BackgroundWorker bw = backWorker as BackgroundWorker;
            int maxProg = SelectedTBs.Count;
            // Starting at -1 means the first report sends -1 along with the total as user state.
            // Each TB then pre-increments the step, so with 4 TBs the progress goes 25, 50, 75 and
            // 100.
            int currentStep = -1;

            // Chooses the file-room GUID for keys and locks, and points DatabaseName at the
            // matching admin database for the rest of the session.
            if (LocalFileRoom)
            {
              lfrguid = LFRGuid;
              var dbType = DBAccessMgr.AdminDBType.LocalAdmin;
              DatabaseName = dbType.ToString();
            }
            else
            {
              lfrguid = CFRGuid;
              var dbType = DBAccessMgr.AdminDBType.CentralAdmin;
              DatabaseName = dbType.ToString();
            }

            bw.ReportProgress(currentStep++, maxProg);

            // One lock object serves every binder; binders are locked and unlocked one at a time
            // inside the loop.
            PFXPPROXYLib.CPFXLock lockObj = (PFXPPROXYLib.CPFXLock)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("1231456C-1976-4E63-AE4E-C3DA36CB1A45")));

            foreach (DataGridViewRow selectedRow in gridView.Rows)
            {
              if (bErrors) break;
              // Only rows that are still visible in the grid are converted. The grid must contain
              // the bid, client_id, client_name, clnt, binder_id, binder_name and enddate columns
              // read below.
              if (selectedRow.Visible)
              {
                // lock each binder before starting the TB conversion.
                Guid binderGuid = new Guid(selectedRow.Cells["bid"].Value.ToString());
                // Same "{fileroom}{binder}" form as the start of the SelectedTBs keys.
                string strKeyPrefix = lfrguid.ToString("B") + binderGuid.ToString("B");
                string strLockUser = "";
                string strRemark = "NOTREQUIRED";
                GaldalinTrace.WriteLine(4u, "Step 0.1");
                // A return of 0 is handled as the binder being held by someone else. Each of its
                // TBs is logged as failed with the lock holder's name, and the binder is skipped
                // without an unlock.
                if (0 == lockObj.LockBinder(binderGuid.ToString(), lfrguid.ToString(), StaffGuid.ToString(), LoggedInUserFullName, ComputerName, strRemark, 0, ref strLockUser))
                {
                  foreach (string key in SelectedTBs.Keys)
                  {
                    if (bErrors) break;
                    if (key.IndexOf(strKeyPrefix) >= 0)
                    {
                      // Incremented before logging, so each log line carries the running failure
                      // count.
                      failedTBs++;
                      TBInfoObject tbInfo = SelectedTBs[key] as TBInfoObject;
                      if (!Log.LogTB("Failed", "Binder locked by another process (" + strLockUser + ")", selectedRow.Cells["client_id"].Value.ToString(), selectedRow.Cells["client_name"].Value.ToString(), selectedRow.Cells["clnt"].Value.ToString(), selectedRow.Cells["binder_id"].Value.ToString(), selectedRow.Cells["binder_name"].Value.ToString(), selectedRow.Cells["bid"].Value.ToString(), selectedRow.Cells["enddate"].Value.ToString(), tbInfo.TBIndex, tbInfo.TBName, tbInfo.docGuid, totalTBS, failedTBs)) bErrors = true;
                    }
                  }
                  continue;
                }

                // Every key is scanned for every binder; only keys carrying this binder's prefix
                // are converted.
                foreach (string key in SelectedTBs.Keys)
                {
                  if (bErrors) break;
                  FileInfo fiCFR = null;
                  if (key.IndexOf(strKeyPrefix) >= 0)
                  {
                    TBInfoObject tbInfo = SelectedTBs[key] as TBInfoObject;
                    bool success = true;
                    string message = "";
                    string docname = string.Empty;
                    string mdbpath = string.Empty;
                    try
                    {
                      {
                        string ticker = String.Format("TB {0} of {1}", ++currentStep, maxProg);
                        bw.ReportProgress((currentStep * 100) / maxProg, ticker);

                        TBServices tb = new TBServices();
                        GaldalinTrace.WriteLine(4u, "Calling TB's CreateTrialBalanceFromMDB");
                        Guid uuid = Guid.Empty;
                        // A conflict TB keeps its existing document GUID as the new TB id. Any
                        // other TB gets a fresh GUID, which the TrialBalance insert below links to
                        // its document.
                        if (!tbInfo.IsTBConflict)
                        {
                          uuid = Guid.NewGuid();
                        }
                        else
                        {
                          uuid = new Guid(tbInfo.docGuid);
                        }
                        docname = tbInfo.fileInfo.Name;
                        mdbpath = tbInfo.fileInfo.DirectoryName;
                        GaldalinTrace.WriteLine(4u, "Step 0.2");
                        // In central mode the zip is unpacked into a Temp subfolder. The
                        // conversion then reads the extracted .mdb, whose folder and name replace
                        // the original path and name.
                        if (!LocalFileRoom)
                        {
                          mdbpath = PrepareCFRTBForConversion(tbInfo, ref docname, ref fiCFR);
                        }
                        GaldalinTrace.WriteLine(4u, "Step 1");
                        tb.CreateTrialBalanceFromMDB(uuid.ToString(), docname, mdbpath, ComputerName, LocalFileRoom);
                        GaldalinTrace.WriteLine(4u, "Step 2");

                        Guid docuuid = new Guid(tbInfo.docGuid);

                        string pwd = DBPasswordManager.GetPassword(ComputerName);
                        // The connection string is built from strConnection with the current
                        // DatabaseName, that is, the admin database chosen above.
                        string connection = String.Format(this.strConnection, ComputerName, DatabaseName, pwd);
                        string sql = String.Empty;
                        int numberOfRows = 0;
                        string errorMessage = String.Empty;

                        GaldalinTrace.WriteLine(4u, "Step 3");
                        SqlConnection conn = new SqlConnection(connection);
                        conn.Open();
                        // The stored procedure returns the binder's own database name through the
                        // @BinDBName output parameter, which holds up to 255 characters.
                        SqlCommand cmd = new SqlCommand("USP_BAL_GetBinInfo", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@BinderID", SqlDbType.UniqueIdentifier);  // set the param name and database parameter data type
                        cmd.Parameters["@BinderID"].Value = binderGuid;	// Populate the parameter with the data value.
                        cmd.Parameters.Add("@LFRID", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@LFRID"].Value = lfrguid;
                        SqlParameter paramOutput = cmd.Parameters.Add("@BinDBName", SqlDbType.VarChar);
                        paramOutput.Direction = ParameterDirection.Output;
                        paramOutput.Size = 255;
                        cmd.ExecuteNonQuery();   // Get the value of the output parameter
                        GaldalinTrace.WriteLine(4u, "Step 4");
                        string strBinDBName = String.Empty;
                        strBinDBName = paramOutput.Value.ToString();
                        conn.Close();
                        // Without a bin database name nothing more can be updated, so the TB is
                        // counted as failed.
                        if (strBinDBName == String.Empty) throw new Exception("Bin db not found");

                        if (!tbInfo.IsTBConflict)
                        {
                          GaldalinTrace.WriteLine(4u, "Step 5");

                          // Arguments in order: binder, file room, old document GUID, new TB GUID.
                          // Conflict TBs skip this insert because they reuse their document GUID.
                          sql = String.Format("exec USP_TrialBalance_Ins '{0}','{1}','{2}','{3}';",
                            binderGuid.ToString(),
                            lfrguid.ToString(),
                            docuuid.ToString(),
                            uuid.ToString());
                          if (!dbManager.ExecuteNonQuery(ComputerName, strBinDBName, sql, out numberOfRows, out errorMessage))
                          {
                            throw new Exception(String.Format("Failed to create new entry in TB table.\r\n{0}", errorMessage));
                          }
                          GaldalinTrace.WriteLine(4u, "Step 6");
                        }
                        GaldalinTrace.WriteLine(4u, "Step 7");

                        // Sets the document's type to the new TB type. For a plain TB this gives
                        // "update dbo.doc set doctype = N where bid = 'B' and lfrguid = 'L' and
                        // did = 'D';", and a conflict TB uses docconflict and newdocguid instead.
                        sql = String.Format("update dbo.{4} set doctype = {3} where bid = '{0}' and lfrguid = '{1}' and {5} = '{2}';",
                          binderGuid.ToString(),
                          lfrguid.ToString(),
                          docuuid.ToString(),
                          (int)(ConvertTBsDocTypeID(tbInfo.TBDocType)),
                          tbInfo.IsTBConflict ? "docconflict" : "doc",
                          tbInfo.IsTBConflict ? "newdocguid" : "did");
                        if (!dbManager.ExecuteNonQuery(ComputerName, strBinDBName, sql, out numberOfRows, out errorMessage))
                        {
                          throw new Exception(String.Format("Failed to update the doc table.\r\n{0}", errorMessage));
                        }
                        GaldalinTrace.WriteLine(4u, "Step 8");
                        successfulTBs++;
                        // Converted TBs are collected so their source files can be deleted after
                        // every binder has been handled.
                        tbListConverted.Add(tbInfo);
                      }
                    }
                    catch (Exception ex)
                    {
                      success = false;
                      // The full exception text, stack trace included, goes into this TB's log
                      // line.
                      message = ex.ToString();
                      GaldalinTrace.WriteException(ex);
                    }
                    finally
                    {
                      // totalTBS counts successes here; it is passed to the log and shown as the
                      // number of successful TBs.
                      if (success)
                        totalTBS++;
                      else
                        failedTBs++;

                      // Removes the extracted .mdb and then the Temp folder. Directory.Delete
                      // without the recursive flag removes the folder only if it is empty, and any
                      // failure is traced without changing the TB's outcome.
                      if (!LocalFileRoom)
                      {
                        try
                        {
                          if (fiCFR != null)
                          {
                            fiCFR.Delete();
                          }
                          Directory.Delete(mdbpath);
                        }
                        catch (Exception ex)
                        {
                          GaldalinTrace.WriteException(ex);
                        }
                      }
                      // A failed log write sets bErrors, which stops both the TB loop and the
                      // binder loop.
                      if (!Log.LogTB((success ? "Successful" : "Failed"), message, selectedRow.Cells["client_id"].Value.ToString(), selectedRow.Cells["client_name"].Value.ToString(), selectedRow.Cells["clnt"].Value.ToString(), selectedRow.Cells["binder_id"].Value.ToString(), selectedRow.Cells["binder_name"].Value.ToString(), selectedRow.Cells["bid"].Value.ToString(), selectedRow.Cells["enddate"].Value.ToString(), tbInfo.TBIndex, tbInfo.TBName, tbInfo.docGuid, totalTBS, failedTBs)) bErrors = true;
                    }
                  }
                }
                //unlock
                lockObj.UnlockBinder();
                GaldalinTrace.WriteLine(4u, "Step 10");
              }
            }
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
          finally
          {
            // Deletes the source file of each converted TB (the .mdb in local mode, the .szp in
            // central mode). This runs after the loops or after an exception, and also on the
            // early -1 returns.
            foreach (TBInfoObject deleteMDB in tbListConverted)
            {
              try
              {
                deleteMDB.fileInfo.Delete();
              }
              catch (Exception ex)
              {
                GaldalinTrace.WriteException(ex);
              }
            }
            Log.LogFini();
          }

          // Shown after any run that got past the log header, even one stopped by an exception.
          // The total is successes plus failures.
          TBCoversionComplete dlg = new TBCoversionComplete();
          dlg.m_total_tb = totalTBS + failedTBs;
          dlg.m_successful_tb = totalTBS;
          dlg.m_failed_tb = failedTBs;
          dlg.m_log_name = logFileName;
          dlg.m_log_location = Application.StartupPath;
          dlg.ShowDialog();

          successfulNumber = successfulTBs;
        }
      }
      catch (Exception exc)
      {
        throw;
      }

      return successfulNumber;
    }
    #endregion

    #region DataRelated methods

    /// <summary>
    /// Loads all six lookup datasets in turn; a failure in one is traced inside
    /// LoadDataForControls(Controls) and does not stop the others.
    /// </summary>
    public void LoadDataForControls()
    {
      try
      {
        LoadDataForControls(Controls.Status);
        LoadDataForControls(Controls.Type);
        LoadDataForControls(Controls.LeadPartner);
        LoadDataForControls(Controls.FileRoom);
        LoadDataForControls(Controls.ClientGroup);
        LoadDataForControls(Controls.Client);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Each branch queries DatabaseName and stores the dataset under its DataSetName, which
    /// InsertBlankRow uses to pick the key column. A failed query leaves success false; its message
    /// is traced in the finally block, and any exception from reading the missing table is traced
    /// as well.
    /// </summary>
    public void LoadDataForControls(Controls control)
    {
      try
      {
        using (new FunctionTimer())
        {
          bool success = true;
          string message = string.Empty;

          try
          {
            if (control == Controls.Status)
            {
              string dataSetKey = "comboBox_Status";
              DataSet dataset = new DataSet(dataSetKey);

              string sql = "exec USP_Admin_VW_LU_BinderStatus_Sel";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              // The sort is set on the DefaultView only; the rows keep their query order.
              dataset.Tables[0].DefaultView.Sort = "Name";
              // Deletes the first "Archived" status row found from the end and stops there.
              for (int i = dataset.Tables[0].Rows.Count - 1; i >= 0; i--)
              {
                if (dataset.Tables[0].Rows[i].Field<string>("Name").Equals("Archived"))
                {
                  dataset.Tables[0].Rows[i].Delete();
                  break;
                }
              }

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;
            }
            if (control == Controls.Type)
            {
              string dataSetKey = "comboBox_Type";
              DataSet dataset = new DataSet(dataSetKey);

              // The argument 2 is passed to the procedure as it stands.
              string sql = "exec USP_LU_BinderType_MasterList_Sel 2";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              dataset.Tables[0].DefaultView.Sort = "description";

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;
            }
            if (control == Controls.LeadPartner)
            {
              string dataSetKey = "comboBox_LeadPartner";
              DataSet dataset = new DataSet(dataSetKey);
              // One row per lead partner, name and file room, as "last, first" in fullname.
              // Binders with the lowest bit of dbflagex set are excluded.
              string sql = "SELECT leadpartner, " +
                           " s.lastname + ', ' + s.firstname AS fullname, b.lfrguid as lfrguid FROM Binder b (NOLOCK) INNER JOIN Staff s ON(b.leadpartner = s.staffguid)" +
                           " WHERE b.dbflagex & 0x1 = 0" +
                           " GROUP BY leadpartner, s.lastname, s.firstname, lfrguid ORDER BY s.lastname, s.firstname ";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              dataset.Tables[0].DefaultView.Sort = "fullname";

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;

              // The "_full" copy is taken after the blank row is added, so it keeps that row too.
              // DataSet.Copy duplicates both structure and data.
              DataSet p_dataset = dataset.Copy();
              DataSetDictionary[dataSetKey + "_full"] = p_dataset;
            }
            if (control == Controls.FileRoom)
            {
              string dataSetKey = "comboBox_FileRoom";
              DataSet dataset = new DataSet(dataSetKey);

              string sql = "exec USP_CFRSelAllByLocalServer";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              dataset.Tables[0].DefaultView.Sort = "cfrname";

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;
            }
            if (control == Controls.ClientGroup)
            {
              string dataSetKey = "comboBox_ClientGroup";
              DataSet dataset = new DataSet(dataSetKey);

              string sql = "exec USP_ClientGroupSelAll";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              dataset.Tables[0].DefaultView.Sort = "Name";

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;
            }
            if (control == Controls.Client)
            {
              string dataSetKey = "lookUpEdit_Client";
              DataSet dataset = new DataSet(dataSetKey);

              // Lists each client that has at least one binder and whose DBFlag has the lowest bit
              // clear. The alias x duplicates clientguid.
              string sql = "SELECT distinct c.clientguid x, c.*, b.lfrguid lfrguid FROM Client c, binder b WHERE c.clientguid = b.clnt and c.DBFlag & 1 = 0 ORDER BY [name]";
              success = dbManager.ExecuteGenericSQL(ComputerName, databaseName, sql, ref dataset, out message);

              InsertBlankRow(ref dataset);
              DataSetDictionary[dataSetKey] = dataset;

              DataSet p_dataset = dataset.Copy();
              DataSetDictionary[dataSetKey + "_full"] = p_dataset;
            }
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
          finally
          {
            if (!success)
            {
              GaldalinTrace.WriteLine(message);
            }
          }
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    /// <summary>
    /// Adds a row at position 0 whose key column is 0 or Guid.Empty, giving the control an empty
    /// first choice. A dataset with any other name gets no row, and a table that rejects the other
    /// columns being left empty raises an error, which is traced.
    /// </summary>
    private void InsertBlankRow(ref DataSet dset)
    {
      try
      {
        using (new FunctionTimer())
        {
          try
          {
            DataRow dr = null;

            switch (dset.DataSetName)
            {
              case "comboBox_Status":
                dr = dset.Tables[0].NewRow();
                dr["StatusID"] = 0;
                break;
              case "comboBox_Type":
                dr = dset.Tables[0].NewRow();
                dr["BinderTypeid"] = 0;
                break;
              case "comboBox_LeadPartner":
                dr = dset.Tables[0].NewRow();
                dr["leadpartner"] = Guid.Empty;
                break;
              case "comboBox_FileRoom":
                dr = dset.Tables[0].NewRow();
                dr["cfrguid"] = Guid.Empty;
                break;
              case "comboBox_ClientGroup":
                dr = dset.Tables[0].NewRow();
                dr["ClientGroupGuid"] = Guid.Empty;
                break;
              case "lookUpEdit_Client":
                dr = dset.Tables[0].NewRow();
                dr["clientguid"] = Guid.Empty;
                break;
            }
            if (dr != null)
            {
              dset.Tables[0].Rows.InsertAt(dr, 0);
            }
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }
    #endregion

    #region Summary Page methods
    /// <summary>
    /// Adds the ten summary keys with empty strings; ConvertTBs reads nine of them, but not
    /// "numoftbs".
    /// </summary>
    public void InitializeSummaryValuesDictionary()
    {
      try
      {
        using (new FunctionTimer())
        {
          try
          {
            SummaryValuesDictionary.Add("statusvalue", string.Empty);
            SummaryValuesDictionary.Add("daterangevalue", string.Empty);
            SummaryValuesDictionary.Add("startvalue", string.Empty);
            SummaryValuesDictionary.Add("endvalue", string.Empty);
            SummaryValuesDictionary.Add("typevalue", string.Empty);
            SummaryValuesDictionary.Add("leadpartnervalue", string.Empty);
            SummaryValuesDictionary.Add("clientgroupvalue", string.Empty);
            SummaryValuesDictionary.Add("clientvalue", string.Empty);
            SummaryValuesDictionary.Add("centralfileroomvalue", string.Empty);
            SummaryValuesDictionary.Add("numoftbs", string.Empty);
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
          }
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    #endregion Summary Page methods

    #region User authentication

    /// <summary>
    /// Loads all staff rows and looks up the given login name; an unknown name returns
    /// eUserNameError. In local mode it then loads the user's LFR GUID, and any failure there
    /// returns eUnknownError. In central mode a RightsGroupID of 0 returns eNoError and any other
    /// value returns eCFRAdmin.
    /// </summary>
    public LoginError SetupAuthenticateUser(string strUserName)
    {
      try
      {
        using (new FunctionTimer())
        {
          try
          {
            GaldalinDictionary userAuthenticationDictionary = PopulateAuthenticationDictionary();
            DataRow dataRow = userAuthenticationDictionary[strUserName] as DataRow;

            if (dataRow == null)
            {
              return LoginError.eUserNameError;
            }

            // Set before SetLoggedInUserFullName, which looks up the row by this name.
            UserLoginName = strUserName;
            StaffGuid = new Guid(dataRow["StaffGuid"].ToString());
            SetLoggedInUserFullName(userAuthenticationDictionary);

            if (LocalFileRoom)
            {
              LoadSelectedLFRInfo(StaffGuid);
            }
            else
            {
              // The rights group column is cast to short, so it must come back as a 16-bit
              // integer.
              return ((short)dataRow["RightsGroupID"] == 0 ? LoginError.eNoError : LoginError.eCFRAdmin);
            }

            return LoginError.eNoError;
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
            return LoginError.eUnknownError;
          }
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    /// <summary>
    /// Takes the lfrguid of the first row that USP_LFRSelByStaffID returns. No rows raises the
    /// resource message STR_ERR_LOGIN_NO_USER_PROFILE, which is traced and passed on to the caller.
    /// </summary>
    private void LoadSelectedLFRInfo(Guid staffGuid)
    {
      try
      {
        using (new FunctionTimer())
        {
          string errorMessage = string.Empty;
          string sql = string.Empty;

          try
          {
            DataSet dataset = new DataSet("Profile_Info");

            sql = String.Format("EXEC USP_LFRSelByStaffID '{0}';", staffGuid.ToString());

            dbManager.ExecuteGenericSQL(ComputerName, DatabaseName, sql, ref dataset, out errorMessage);

            if (dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0)
            {
              LFRGuid = new Guid(dataset.Tables[0].Rows[0]["lfrguid"].ToString());
            }
            else
            {
              throw new Exception(Properties.Resources.ResourceManager.GetString("STR_ERR_LOGIN_NO_USER_PROFILE"));
            }
          }
          catch (Exception ex)
          {
            GaldalinTrace.WriteException(ex);
            throw;
          }
        }
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    /// <summary>
    /// Sends one batch that creates a temporary function, selects the staff rows through it, and
    /// drops it again. Each row is added under its LOGIN value, and a failed row or query is
    /// traced. If the query fails, the returned dictionary is empty.
    /// </summary>
    private GaldalinDictionary PopulateAuthenticationDictionary()
    {
      try
      {
        GaldalinDictionary authenticationData = new GaldalinDictionary();

        try
        {
          // Create and execute a SQL batch so we can drop the decryption function at the end of execution
          StringBuilder sql = new StringBuilder();
          // The three variables hold the create, select and drop statements as text. The closing
          // EXEC calls run them in order, so the function exists only while this batch runs.
          sql.Append("DECLARE @l_SQLCmd1		nvarchar(4000),");
          sql.AppendFormat(" {0}", "@l_SQLCmd2		nvarchar(400),");
          sql.AppendFormat(" {0}", "@l_SQLCmd3		nvarchar(200)");
          // A format ending in a quote opens or closes the string literal stored in the variable.
          // Inside the literal, the four quotes become two, which is the empty string the
          // function's result starts from.
          sql.AppendFormat(" {0}'", "SELECT @l_SQLCmd1 = ");
          sql.AppendFormat(" {0}", "CREATE FUNCTION UDF_DecryptPassword (@encpwd AS VARCHAR(17))");
          sql.AppendFormat(" {0}", "RETURNS VARCHAR(17) AS");
          sql.AppendFormat(" {0}", "BEGIN");
          sql.AppendFormat(" {0}", "DECLARE @i INT");
          sql.AppendFormat(" {0}", "DECLARE @decpwd VARCHAR(17)");
          sql.AppendFormat(" {0}", "DECLARE @key VARCHAR (17)");
          sql.AppendFormat(" {0}", "SELECT @key = <PASSWORD_DECRYPTION_KEY> ");
          sql.AppendFormat(" {0}", "SELECT @i = 1 SELECT @decpwd = ''''");
          // The loop covers positions 1 to 16. At each position it combines the stored character
          // with the key character by XOR and appends the result only when it is not zero.
          sql.AppendFormat(" {0}", "WHILE @i < 17");
          sql.AppendFormat(" {0}", "BEGIN");
          sql.AppendFormat(" {0}", "IF (ASCII(SUBSTRING(@encpwd, @i, 1)) ^ ASCII(SUBSTRING(@key, @i, 1))) != 0");
          sql.AppendFormat(" {0}", "SELECT @decpwd = @decpwd + CHAR(ASCII(SUBSTRING(@encpwd, @i, 1)) ^ ASCII(SUBSTRING(@key, @i, 1)))");
          sql.AppendFormat(" {0}", "SELECT @i = @i + 1");
          sql.AppendFormat(" {0}", "END");
          sql.AppendFormat(" {0}", "RETURN @decpwd");
          sql.AppendFormat(" {0}'", "END");
          sql.AppendFormat(" {0}'", "SELECT @l_SQLCmd2 =");
          sql.AppendFormat(" {0}", "SELECT s.LOGIN, dbo.UDF_DecryptPassword(s.pwd) AS PASSWORD, sr.rightsgroupid AS RightsGroupID, s.staffguid AS StaffGuid, s.firstname as Firstname, s.lastname as Lastname FROM STAFF s");
          sql.AppendFormat(" {0}", "INNER JOIN Staff_RightsGroup sr ON (s.staffguid = sr.staffguid)");
          sql.AppendFormat(" {0}'", "WHERE s.dbflag & 1 = 0 ORDER BY s.LOGIN");
          sql.AppendFormat(" {0}'", "SELECT @l_SQLCmd3 =");
          sql.AppendFormat(" {0}'", "DROP FUNCTION UDF_DecryptPassword");
          sql.AppendFormat(" {0}", "EXEC(@l_SQLCmd1) EXEC(@l_SQLCmd2) EXEC(@l_SQLCmd3)");

          string errorMessage = string.Empty;
          // Fills the shared staff dataset; its rows become the values of the returned dictionary.
          if (dbManager.ExecuteGenericSQL(ComputerName, DatabaseName, sql.ToString(), ref dataSetOfStaffInfo, out errorMessage))
          {
            foreach (DataRow dr in dataSetOfStaffInfo.Tables[0].Rows)
            {
              try
              {
                authenticationData.Add(dr["LOGIN"].ToString(), dr);
              }
              catch (Exception ex)
              {
                GaldalinTrace.WriteException(ex);
              }
            }
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }

        return authenticationData;
      }
      catch (Exception exc)
      {
        throw;
      }
    }

    /// <summary>
    /// reads the CFR binary and retrieves the database
    /// </summary>
    private string PrepareCFRTBForConversion(TBInfoObject obj, ref string strTBFilename, ref FileInfo cfrFileinfo)
    {
      // Unzips the .szp into a Temp subfolder next to it, using the password from PasswordMgr. It
      // returns "<folder>\Temp\" and passes back the name and FileInfo of the first .mdb found
      // there. An archive without an .mdb throws, and ConvertTBs records that TB as failed.
      try
      {


        string TempFolder = String.Empty;
        string szpPassword = String.Empty;

        TempFolder = obj.fileInfo.DirectoryName + "\\Temp\\";
        // Creating a subdirectory that already exists does not fail, so a Temp folder left by an
        // earlier TB is reused.
        obj.fileInfo.Directory.CreateSubdirectory("Temp");
        szpPassword = PasswordMgr.GetPassword(PasswordMgr.PASSWORD_ID.ID_PFS);
        ZipProviderFactory zipProviderFactory = new ZipProviderFactory();
        IZipProvider zipProvider = zipProviderFactory.CreateZipProvider();
        zipProvider.UnZip(obj.fileInfo.FullName, "*", TempFolder, szpPassword, false);
        DirectoryInfo di = new DirectoryInfo(TempFolder);
        FileInfo[] files = di.GetFiles("*.mdb", SearchOption.TopDirectoryOnly);
        if (files.Length != 0)
        {
          strTBFilename = files[0].Name;
          cfrFileinfo = files[0];
        }
        else
        {
          throw new Exception(String.Format("The zipped file [{0}] does not contain a TB file.", obj.fileInfo.FullName));
        }
        return TempFolder;
      }
      catch (Exception exc)
      {
        throw;
      }
    }
    #endregion

  }
}
