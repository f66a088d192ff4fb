using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.DataAccess
{
    // What the TorreZa Word document (118) asks of the engagement and the tree declares nowhere. The binder's
    // workpaper rows come from its bin database (as GetWorkpapersInBinder); the rest goes to the engagement program's
    // automation server, as 011's calls do (DBAccessMgr.011.cs). Where the server cannot be reached the failure is
    // traced: no user, no password match, no workpapers inserted.
    public partial class DBAccessMgr
    {
        /// <summary>The binder's TorreZa (smart tool, doctype 1000) workpapers, as GetWorkpapersInBinder.</summary>
        public bool GetSmartToolWorkpapersInBinder(String strMachineName, Guid guidBinder, Guid guidProfile, bool bIncludeTrash,
                                                   ref DataSet myDataSet, ref string strErrMsg)
        {
            using (new FunctionTimer())
            {
                String strBinDB;
                if (!GetBinDBForBinder(strMachineName, AdminDBType.LocalAdmin, guidBinder, guidProfile, out strBinDB, out strErrMsg))
                {
                    return false;
                }
                SqlCommand mycom = new SqlCommand("SELECT * FROM DOC WHERE bid = @bid AND LfrGuid = @LfrGuid AND doctype = 1000"
                                                  + (bIncludeTrash ? "" : " AND dbflag & 1 = 0"));
                mycom.Parameters.AddWithValue("@bid", guidBinder.ToString());
                mycom.Parameters.AddWithValue("@LfrGuid", guidProfile.ToString());
                if (myDataSet == null)
                {
                    myDataSet = new DataSet();
                }
                return ExecuteCommandSQL(strMachineName, strBinDB, ref mycom, ref myDataSet, out strErrMsg);
            }
        }

        /// <summary>The GUID of the binder's workpaper with this index and name; Guid.Empty where there is none.</summary>
        public Guid GetWorkpaperGuidFromIndexName(Guid guidBinder, string strIndex, string strName)
        {
            using (new FunctionTimer())
            {
                DataSet ds = new DataSet();
                string strErrMsg;
                if (!GetWorkpapersInBinder(LocalDBServer, guidBinder, CurrentProfileGuid, false, ref ds, out strErrMsg) || ds.Tables.Count == 0)
                {
                    GaldalinTrace.WriteLine(strErrMsg);
                    return Guid.Empty;
                }
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row["indx"].ToString() == strIndex && row["name"].ToString() == strName)
                    {
                        return new Guid(row["did"].ToString());
                    }
                }
                return Guid.Empty;
            }
        }

        /// <summary>Whether the workpaper is in the binder's trash (bit 1 of its dbflag, as GetWorkpapersInBinder reads it).</summary>
        public bool IsWorkpaperInTrash(Guid guidBinder, Guid guidWorkpaper)
        {
            using (new FunctionTimer())
            {
                DataSet ds = new DataSet();
                string strErrMsg;
                if (!GetWorkpapersInBinder(LocalDBServer, guidBinder, CurrentProfileGuid, true, ref ds, out strErrMsg) || ds.Tables.Count == 0)
                {
                    GaldalinTrace.WriteLine(strErrMsg);
                    return false;
                }
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (new Guid(row["did"].ToString()) == guidWorkpaper)
                    {
                        return (Convert.ToInt32(row["dbflag"]) & 1) != 0;
                    }
                }
                return false;
            }
        }

        /// <summary>Whether the engagement holds the workpaper in conflict (false where it cannot be asked).</summary>
        public bool IsWorkpaperInConflict(Guid guidBinder, Guid guidWorkpaper)
        {
            return AskAutoApp(app => app.IsWorkpaperInConflict(guidBinder.ToString("B"), guidWorkpaper.ToString("B")), false);
        }

        /// <summary>Whether the staff member's password is right (false where it cannot be asked).</summary>
        public bool AuthenticateUser(string strLogin, string strPassword)
        {
            return AskAutoApp(app => app.AuthenticateUser(strLogin, strPassword), false);
        }

        /// <summary>The logged-on user's initials (empty where they cannot be asked).</summary>
        public string CurrentUserInitials
        {
            get { return AskAutoApp(app => app.GetCurrentUserInitials(), ""); }
        }

        /// <summary>The user's option at this XPath of the user's options document, a folder (empty where it cannot be asked).</summary>
        public string GetCurrentUserOptionsPath(string keyUserAppOptions)
        {
            return AskAutoApp(app => app.GetCurrentUserOptionsPath(keyUserAppOptions), "");
        }

        /// <summary>
        /// The engagement's sign-off options: the server gives them as an XML element whose attributes
        /// ShowDateWithUserInitials, ShowUserInitialsWithNAMark, ShowDateWithNAMark and Header hold them. Where they
        /// cannot be asked, nothing is shown with the initials and there is no header.
        /// </summary>
        public void GetSignOffGlobalOptions(string strMachineName, out bool bShowDateWithUserInitials, out bool bShowUserInitialsWithNAMark,
                                            out bool bShowDateWithNAMark, out string strHeader)
        {
            bShowDateWithUserInitials = bShowUserInitialsWithNAMark = bShowDateWithNAMark = false;
            strHeader = "";
            string strXml = AskAutoApp(app => app.GetSignOffGlobalOptions(), "");
            if (strXml.Length == 0)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strXml);
            XmlElement options = doc.DocumentElement;
            bShowDateWithUserInitials = options.GetAttribute("ShowDateWithUserInitials") == "1";
            bShowUserInitialsWithNAMark = options.GetAttribute("ShowUserInitialsWithNAMark") == "1";
            bShowDateWithNAMark = options.GetAttribute("ShowDateWithNAMark") == "1";
            strHeader = options.GetAttribute("Header");
        }

        /// <summary>Inserts the workpapers the insert-multiple-workpapers dialog chose (its XML) into the binder.</summary>
        public bool InsertMultipleWorkpapers(Guid guidBinder, string strWorkpapersXml, int iWorkpaperType, ref object objListOfFailedTemplates)
        {
            object failed = objListOfFailedTemplates;
            bool bResult = AskAutoApp(app => app.InsertMultipleWorkpapers(guidBinder.ToString("B"), strWorkpapersXml, iWorkpaperType, ref failed), false);
            objListOfFailedTemplates = failed;
            return bResult;
        }

        private static T AskAutoApp<T>(Func<GaldalinEngagement.AutoApp, T> ask, T whenUnreachable)
        {
            using (new FunctionTimer())
            {
                try
                {
                    return ask(CreateAutoApp());
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    return whenUnreachable;
                }
            }
        }
    }
}
