/*
 * Wraps System.DirectoryServices access to an Active Directory domain: Authenticate turns a dotted
 * domain name into a DC= path, binds either as the current process or with a domain\login and
 * password, and confirms the login exists by sAMAccountName. The credentials, path and
 * authenticated flag it stores are shared state read by GetGroups, GetMembersUserInfo,
 * GetMembersDE, GetUserProperties and the private searcher helper, and each of these returns early
 * unless Authenticate has succeeded first. Results go into caller-supplied dictionaries, either as
 * DirectoryEntry objects or as AD_GroupInfo and AD_UserInfo snapshots keyed by GUID or CN, with
 * AD_DATA_TYPE choosing the shape.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Text;

using Galdalin.CommonLibrary.Tracing;

using CommonLib;

namespace ActiveDirLib
{
    /// <summary>
    /// The Guid attribute fixes the COM identity of this type, so the value must stay unchanged for
    /// any COM client that refers to it.
    /// </summary>
    [Guid("144ECEA7-45B1-49f7-9A86-042D52E800A1")]
    public class ActiveDir
    {
        /// <summary>
        /// Domain name exactly as passed to Authenticate, kept for the later binds.
        /// </summary>
        private string m_strDomain;
        private string m_strLogin;
        /// <summary>
        /// The password is kept after Authenticate because every later non-Windows bind passes it
        /// again together with m_strDomainAndUsername.
        /// </summary>
        private string m_strPassword;
        /// <summary>
        /// Holds the "domain\login" form, with only the domain part lowercased, and is used as the
        /// user name for explicit-credential binds.
        /// </summary>
        private string m_strDomainAndUsername;
        private string m_szDN;
        /// <summary>
        /// Gate for most public methods. It is reset to false at the start of each Authenticate
        /// call and set to true only after a successful lookup.
        /// </summary>
        private bool m_bAuthenticated;
        /// <summary>
        /// When true, binds pass no credentials and so run as the identity of the current process,
        /// and the stored login and password are ignored.
        /// </summary>
        private bool m_bWinAuthentication;

        public ActiveDir()
        {
            m_bAuthenticated = false;
        }

        /// <summary>
        /// Returns true only when the bind succeeds and exactly one entry with this sAMAccountName
        /// is found. A null strDomain throws before the try block, so that exception reaches the
        /// caller instead of producing false.
        /// </summary>
        public bool Authenticate(
            string strDomain,
            string strLogin,
            string strPassword,
            bool bWinAuthenticate)
        {
            // The flag is cleared first so that a failed re-authentication also blocks methods
            // that an earlier successful call had enabled.
            m_bAuthenticated = false;
            m_strDomain = strDomain;
            m_strLogin = strLogin;
            m_strPassword = strPassword;

            m_szDN = DNfromHostname(m_strDomain).ToLower();
            m_bWinAuthentication = bWinAuthenticate;
            m_strDomainAndUsername = strDomain.ToLower() + "\\" + strLogin;

            string szPath = "LDAP://";
            szPath += m_szDN;
            DirectoryEntry de;
            if (m_bWinAuthentication)
            {
                de = new DirectoryEntry(szPath);
            }
            else
            {
                de = new DirectoryEntry(szPath, m_strDomainAndUsername, m_strPassword);
            }

            try
            {
                // Reading NativeObject forces the actual bind, so bad credentials or an
                // unreachable domain throw here and the catch turns that into false.
                object obj = de.NativeObject;
                DirectorySearcher ds = new DirectorySearcher(de);

                // The login is escaped so that characters such as '*' or '(' cannot widen or break
                // the filter.
                ds.Filter = "(SAMAccountName=" + EscapeLdapFilterValue(strLogin) + ")";
                ds.PropertiesToLoad.Add("cn");
                ds.ReferralChasing = ReferralChasingOption.None;
                SearchResult results = ds.FindOne();

                if (results == null)
                {
                    return false;
                }

                string szADPath = results.Path;
                // Indexing cn[0] throws when the entry has no cn value, and the catch then turns
                // that into false.
                string szLogin = (string)results.Properties["cn"][0];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return false;
            }

            m_bAuthenticated = true;

            return m_bAuthenticated;
        }

        /// <summary>
        /// Fills dictGroupInfo with every group under the domain root. eDataType chooses both the
        /// filter and the shape: CN mapped to DirectoryEntry, or GUID mapped to AD_GroupInfo.
        /// Unlike the other methods, it rethrows bind, search and processing failures, and it
        /// returns silently with the dictionary unchanged when not authenticated.
        /// </summary>
        public void GetGroups(ref GaldalinDictionary dictGroupInfo, AD_DATA_TYPE eDataType)
        {
            System.Diagnostics.Trace.WriteLine(@"==> GetGroups");
            if (false == m_bAuthenticated)
            {
                return;
            }

            DirectoryEntry de;
            DirectoryEntry deGroup;
            DirectorySearcher ds;
            SearchResultCollection results;

            string szPath = @"LDAP://";
            szPath += m_szDN;
            Console.WriteLine("GetGroups: Bind to [{0}]", szPath);

            try
            {
                if (m_bWinAuthentication)
                {
                    de = new DirectoryEntry(szPath);
                }
                else
                {
                    de = new DirectoryEntry(szPath, m_strDomainAndUsername, m_strPassword);
                }
                // RefreshCache forces the bind here, so that a credential or path failure is
                // reported as a bind error rather than later as a search error.
                de.RefreshCache();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: Bind failed [{0}].", ex.Message);
                throw ex;
            }

            try
            {
                ds = new DirectorySearcher(de);
                // DT_SECURITY: only security groups (groupType has the security bit 0x80000000 set).
                ds.Filter = eDataType == AD_DATA_TYPE.DT_SECURITY ? "(&(objectClass=group)(groupType:1.2.840.113556.1.4.803:=2147483648))" : "(&(objectClass=group))";
                ds.SearchScope = SearchScope.Subtree;
                ds.ReferralChasing = System.DirectoryServices.ReferralChasingOption.None;
                ds.PropertiesToLoad.Add(@"CN");
                // Only attribute names come back from the search. Each group's values are read
                // afterwards through GetDirectoryEntry.
                ds.PropertyNamesOnly = true;

                results = ds.FindAll();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: Search failed [{0}].", ex.Message);
                throw ex;
            }

            try
            {
                if (results.Count == 0)
                {
                    Console.WriteLine("Results: No groups found.");
                }
                else
                {
                    foreach (SearchResult result in results)
                    {
                        deGroup = result.GetDirectoryEntry();
                        object obj;

                        // In DirectoryEntry mode, groups keyed by CN are added only when the group
                        // has exactly one CN value. Groups without one are skipped.
                        if (eDataType == AD_DATA_TYPE.eDataTypeDirectoryEntry)
                        {
                            if (deGroup.Properties["CN"].Count == 1)
                            {
                                obj = deGroup.Properties["CN"][0];
                                dictGroupInfo.Add(obj.ToString(), deGroup);
                            }
                        }
                        else if (eDataType == AD_DATA_TYPE.eDataTypeClassInfo || eDataType == AD_DATA_TYPE.DT_SECURITY)
                        {
                            AD_GroupInfo groupInfo = new AD_GroupInfo(ref deGroup);
                            dictGroupInfo.Add(deGroup.Guid.ToString(), groupInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: GetGroup failed [{0}].", ex.Message);
                throw ex;
            }

            Trace.WriteLine("Success: GetGroup complete.");
            System.Diagnostics.Trace.WriteLine(@"<== GetGroups");
        }

        public DirectoryEntry GetGroup(Guid guidGroup)
        {
            DirectoryEntry deGroup = null;

            string szPath = String.Format(@"LDAP://<GUID={0}>", guidGroup.ToString());

            try
            {
                deGroup = new DirectoryEntry(szPath);
                deGroup.RefreshCache();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                deGroup = null;
            }

            return deGroup;
        }

        /// <summary>
        /// Walks the group's member attribute in ranged chunks of 500 and, for each member DN,
        /// looks up the user entry by CN and adds an AD_UserInfo keyed by GUID if that GUID is not
        /// already present. Search failures end the walk quietly, keeping whatever was added before
        /// them.
        /// </summary>
        public void GetMembersUserInfo(string strADGroupPath, ref GaldalinDictionary dictUserInfo)
        {
            Trace.WriteLine(@" ==> GetMembersUserInfo");

            uint maxRange = (uint)500;
            uint lowRange = (uint)0;
            // The first window is 0 to 499. Each step moves it up by maxRange, so 500 to 999 comes
            // next, and so on.
            uint highRange = lowRange + (maxRange - 1);
            bool lastQuery = false;
            bool quitLoop = false;
            DirectoryEntry groupDE = null;

            if (m_bAuthenticated == false)
            {
                return;
            }

            Trace.WriteLine(String.Format("GetMembersUserInfo: Bind to [{0}]", strADGroupPath));
            if (m_bWinAuthentication)
            {
                groupDE = new DirectoryEntry(strADGroupPath);
            }
            else
            {
                groupDE = new DirectoryEntry(strADGroupPath, m_strDomainAndUsername, m_strPassword);
            }
            // A failure to bind to the group path is not caught here, so it reaches the caller.
            groupDE.RefreshCache();

            DirectorySearcher dirSearcher = new DirectorySearcher(groupDE);
            dirSearcher.Filter = "objectClass=*";

            do
            {
                string attributeWithRange;

                // Form the attuibuteWithRange -- with member ranges.
                if (lastQuery == false)
                {
                    attributeWithRange = String.Format("member;range={0}-{1}", lowRange, highRange);
                }
                else
                {
                    attributeWithRange = String.Format("member;range={0}-*", lowRange);
                    // The open-ended request is the final one: quitLoop is set before the query,
                    // so the loop ends after this pass whatever comes back.
                    quitLoop = true;
                }
                Trace.WriteLine(attributeWithRange);

                // Setup the query.
                dirSearcher.PropertiesToLoad.Clear();
                dirSearcher.PropertiesToLoad.Add(attributeWithRange);

                // Execute the query.
                SearchResult result;
                try
                {
                    result = dirSearcher.FindOne();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    string szErrorMsg = String.Format("Error: GetMembersUserInfo failed [{0}].", ex.Message);
                    Trace.WriteLine(szErrorMsg);
                    return;
                }

                // Evaluate the result
                string name = string.Empty;

                // The reply carries the attribute under the requested name only while the window
                // is filled exactly. A differently named reply, such as the final chunk, means the
                // open-ended "low-*" request is needed next. Example with 700 members: 0-499
                // matches and adds 500, then 500-999 does not match, and then 500-* adds the
                // remaining 200.
                if (result.Properties.Contains(attributeWithRange))
                {
                    Trace.WriteLine(@"result.Properties.Contains(attributeWithRange)==true");

                    // One root searcher is shared by all member lookups in this chunk. GetMember
                    // overwrites its filter on each call.
                    DirectorySearcher ds = GetDirectorySearcher();
                    foreach (string member in result.Properties[attributeWithRange])
                    {
                        string strCNvalue = GroupMemberFromDN(member);
                        DirectoryEntry deMember = new DirectoryEntry();
                        GetMember(strCNvalue, ref ds, ref deMember);

                        // If GetMember found nothing, deMember is the empty entry created above,
                        // so what its Guid yields depends on that unbound entry.
                        if (dictUserInfo.Contains(deMember.Guid.ToString()) == false)
                        {
                            AD_UserInfo userInfo = new AD_UserInfo(deMember);
                            dictUserInfo.Add(deMember.Guid.ToString(), userInfo);
                        }
                    }

                    if (lastQuery)
                    {
                        Trace.WriteLine(@"quitLoop = true");
                        quitLoop = true;
                    }
                }
                else
                {
                    Trace.WriteLine(@"lastQuery = true");
                    Trace.WriteLine(@"result.Properties.Contains(attributeWithRange)==false");
                    if (lastQuery) quitLoop = true;
                    // lastQuery stops the window from advancing, so the next pass asks for
                    // "member;range=low-*" from the same lowRange.
                    lastQuery = true;
                }

                if (!lastQuery)
                {
                    lowRange = highRange + 1;
                    highRange = lowRange + (maxRange - 1);
                }
            } while (quitLoop == false);

            Trace.WriteLine(@"<== GetMembersUserInfo");

            return;
        }

        /// <summary>
        /// Same ranged member walk as GetMembersUserInfo, but it stores each member's
        /// DirectoryEntry keyed by GUID without checking for an existing key. Here quitLoop is set
        /// only after the open-ended request has been evaluated.
        /// </summary>
        public void GetMembersDE(string strGroupPath, ref GaldalinDictionary dicADUserDE)
        {
            Trace.WriteLine(@"GetMembersDE");

            uint maxRange = (uint)500;
            uint lowRange = (uint)0;
            uint highRange = lowRange + (maxRange - 1);
            bool lastQuery = false;
            bool quitLoop = false;
            DirectoryEntry groupDE = null;

            if (m_bAuthenticated == false)
            {
                return;
            }
            Trace.WriteLine(String.Format("GetMembersDE: Bind to [{0}]", strGroupPath));
            if (m_bWinAuthentication)
            {
                groupDE = new DirectoryEntry(strGroupPath);
            }
            else
            {
                groupDE = new DirectoryEntry(strGroupPath, m_strDomainAndUsername, m_strPassword);
            }
            groupDE.RefreshCache();

            DirectorySearcher dirSearcher = new DirectorySearcher(groupDE);
            // The search is based at the group entry itself, so this filter just returns that one
            // entry, with the requested member range loaded.
            dirSearcher.Filter = "(objectClass=*)";

            do
            {
                string attributeWithRange;

                // Form the attuibuteWithRange -- with member ranges.
                if (lastQuery == false)
                {
                    attributeWithRange = String.Format("member;range={0}-{1}", lowRange, highRange);
                }
                else
                {
                    attributeWithRange = String.Format("member;range={0}-*", lowRange);
                }
                Trace.WriteLine(attributeWithRange);

                // Setup the query.
                dirSearcher.PropertiesToLoad.Clear();
                dirSearcher.PropertiesToLoad.Add(attributeWithRange);

                // Execute the query.
                SearchResult result;
                try
                {
                    result = dirSearcher.FindOne();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    string szErrorMsg = String.Format("Error: GetMembersUserInfo failed [{0}].", ex.Message);
                    Trace.WriteLine(szErrorMsg);
                    return;
                }
                // Evaluate the result
                string name = string.Empty;

                // When the reply name matches the request, the chunk is consumed. When it does
                // not, the next pass switches to the open-ended range, as traced in
                // GetMembersUserInfo.
                if (result.Properties.Contains(attributeWithRange))
                {
                    DirectorySearcher ds = GetDirectorySearcher();
                    foreach (string member in result.Properties[attributeWithRange])
                    {
                        string strCNvalue = GroupMemberFromDN(member);
                        DirectoryEntry deMember = new DirectoryEntry();
                        GetMember(strCNvalue, ref ds, ref deMember);
                        dicADUserDE.Add(deMember.Guid.ToString(), deMember);
                    }

                    if (lastQuery) quitLoop = true;
                }
                else
                {
                    if (lastQuery) quitLoop = true;
                    lastQuery = true;
                }

                if (!lastQuery)
                {
                    lowRange = highRange + 1;
                    highRange = lowRange + (maxRange - 1);
                }

            } while (quitLoop == false);

            Trace.WriteLine(@"Success: GetMembersDE complete.");
            return;
        }

        /// <summary>
        /// Builds a searcher rooted at the authenticated domain DN with the stored bind mode. It
        /// returns null when not authenticated or when the bind fails, and callers pass that result
        /// on to GetMember as it is.
        /// </summary>
        private DirectorySearcher GetDirectorySearcher()
        {
            if (m_bAuthenticated == false)
            {
                return null;
            }

            DirectoryEntry de;
            DirectorySearcher ds;

            string szPath = @"LDAP://";
            szPath += m_szDN;

            try
            {
                if (m_bWinAuthentication)
                {
                    de = new DirectoryEntry(szPath);
                }
                else
                {
                    de = new DirectoryEntry(szPath, m_strDomainAndUsername, m_strPassword);
                }
                de.RefreshCache();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error:   Bind failed.");
                Trace.WriteLine("         {0}", ex.Message);
                return null;
            }

            ds = new DirectorySearcher(de);
            return ds;
        }

        /// <summary>
        /// Finds user objects whose CN equals strMember, in the subtree under the searcher's root,
        /// and sets deMember to the entry of the last match. With no match, or when any step throws
        /// (including a null searcher), deMember is left as passed in.
        /// </summary>
        public void GetMember(string strMember,
                              ref DirectorySearcher dirSearcher,
                              ref DirectoryEntry deMember)
        {
            SearchResultCollection results;

            try
            {
                // The CN comes from GroupMemberFromDN and may be empty, in which case the filter
                // becomes "(CN=)".
                dirSearcher.Filter = "(&(objectClass=user)(CN=" + EscapeLdapFilterValue(strMember) + "))";
                dirSearcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                dirSearcher.ReferralChasing = System.DirectoryServices.ReferralChasingOption.None;
                dirSearcher.PropertiesToLoad.Add(@"CN");

                results = dirSearcher.FindAll();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error:   Search failed.");
                Trace.WriteLine("         {0}", ex.Message);
                return;
            }

            try
            {

                if (results.Count != 0)
                {
                    foreach (SearchResult result in results)
                    {
                        // With several users sharing a CN, each one overwrites the previous, so
                        // the last result wins.
                        deMember = result.GetDirectoryEntry();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error:   Search failed.");
                Console.WriteLine("{0}", ex.Message);
                return;
            }

        }

        /// <summary>
        /// Discovers the attribute schema of a user by example: it takes the first person/user
        /// object found under the domain root and records each attribute name it carries. Each name
        /// maps to the .NET type name of its first value, for example "System.String". It returns
        /// false when no user exists, leaving errorMsg untouched in that case.
        /// </summary>
        public bool GetUserProperties(ref GaldalinDictionary dictUserProperties, ref string errorMsg)
        {
            if (false == m_bAuthenticated)
            {
                return false;
            }

            DirectoryEntry de;
            DirectorySearcher ds;
            SearchResultCollection results;

            string szPath = @"LDAP://";
            szPath += m_szDN;
            Console.WriteLine("GetUserProperties: Bind to [{0}]", szPath);

            try
            {
                if (m_bWinAuthentication)
                {
                    de = new DirectoryEntry(szPath);
                }
                else
                {
                    de = new DirectoryEntry(szPath, m_strDomainAndUsername, m_strPassword);
                }
                de.RefreshCache();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: Bind failed [{0}].", ex.Message);
                errorMsg = ex.Message;
                return false;
            }

            try
            {
                ds = new DirectorySearcher(de);
                ds.Filter = "(&(objectCategory=Person)(objectClass=User))";
                results = ds.FindAll();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: Search failed [{0}].", ex.Message);
                errorMsg = ex.Message;
                return false;
            }

            try
            {
                if (results.Count == 0)
                {
                    return false;
                }

                SearchResult result = results[0];

                ResultPropertyCollection propertyCollection = result.Properties;
                Console.WriteLine("User properties:");
                foreach (string PropertyName in propertyCollection.PropertyNames)
                {
                    foreach (object PropertyValue in propertyCollection[PropertyName])
                    {
                        // The Contains check keeps only the first value's type for multi-valued
                        // attributes, and it also skips names the caller had already put in the
                        // dictionary.
                        if (dictUserProperties.Contains(PropertyName) == false)
                        {
                            string s = PropertyValue.GetType().ToString();
                            dictUserProperties.Add(PropertyName, s);
                            Console.WriteLine(PropertyName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                errorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends the name of every domain object under the stored DN to domainList. It skips the
        /// authentication check and always binds with the process identity. Any failure returns
        /// false with the message, and names added before the failure stay in the list.
        /// </summary>
        public bool GetDomainList(ref System.Collections.Specialized.StringCollection domainList, ref string errorMsg)
        {
            DirectoryEntry de;
            DirectorySearcher ds;

            string szPath = @"LDAP://";
            szPath += m_szDN;
            Console.WriteLine("GetDomainList: Bind to [{0}]", szPath);

            try
            {
                de = new DirectoryEntry(szPath);
                de.RefreshCache();

                ds = new DirectorySearcher(de);
                ds.Filter = "(objectCategory=Domain)";

                SearchResultCollection results = ds.FindAll();

                foreach (SearchResult result in results)
                {
                    ResultPropertyCollection propertyCollection = result.Properties;
                    foreach (object prop in propertyCollection["name"])
                    {
                        domainList.Add(prop.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                Console.WriteLine("Error: Bind failed [{0}].", ex.Message);
                errorMsg = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Escapes the characters that have meaning in an LDAP search filter as backslash plus two
        /// hex digits, so that "a*(b)" becomes "a\2a\28b\29". Null comes back as null, and string
        /// concatenation in the callers then treats it as empty.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    // The backslash is handled as its own case, so each input character is escaped
                    // once and the backslashes added by the other cases are never escaped again.
                    case '\\': sb.Append(@"\5c"); break;
                    case '*': sb.Append(@"\2a"); break;
                    case '(': sb.Append(@"\28"); break;
                    case ')': sb.Append(@"\29"); break;
                    case '\0': sb.Append(@"\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Takes the text between the DN's first '=' and the next ',' when exactly one comma
        /// follows it there. "CN=Jane,OU=Users,DC=x" gives "Jane". A name holding an escaped comma,
        /// such as "CN=Doe\, Jane,OU=..", gives more than two parts and returns "". A DN without
        /// '=' throws on split1[1].
        /// </summary>
        private string GroupMemberFromDN(string szDN)
        {
            string szGroupMember = "";

            string[] split1 = szDN.Split(new Char[] { '=' });
            string[] split2 = split1[1].Split(new Char[] { ',' });

            int nParts = split2.Length;

            if (nParts == 2)
            {
                szGroupMember = split2[0];
            }

            return szGroupMember;
        }

        /// <summary>
        /// Builds one DC= component for each non-blank dot-separated label, trimmed, so
        /// "corp.example.com" gives "DC=corp,DC=example,DC=com" and "a..b" gives "DC=a,DC=b". Names
        /// with fewer than two labels give "".
        /// </summary>
        private string DNfromHostname(string szHostName)
        {
            string szDN = "";

            string[] split1 = szHostName.Split(new Char[] { '.' });

            int nParts = split1.Length;

            if (nParts >= 2)
            {
                for (int i = 0; i < nParts; i++)
                {
                    if (split1[i].Trim().Length > 0)
                    {
                        if (szDN.Length == 0)
                        {
                            szDN = @"DC=" + split1[i].Trim();
                        }
                        else
                        {
                            szDN = szDN + @"," + @"DC=" + split1[i].Trim();
                        }
                    }
                }
            }

            return szDN;
        }

        /// <summary>
        /// Returns the first label only for two-label names: "corp.com" gives "corp", while "a.b.c"
        /// and "corp" give "".
        /// </summary>
        private string DomainFromHostname(string szHostName)
        {
            string szDomain = "";

            string[] split = szHostName.Split(new Char[] { '.' });

            int nParts = split.Length;

            if (nParts == 2)
            {
                szDomain = split[0];
            }

            return szDomain;
        }
    }

    /// <summary>
    /// Small snapshot of a group, taken by GetGroups in GUID-keyed modes: its objectGUID text and
    /// its single CN.
    /// </summary>
    public class AD_GroupInfo
    {
        public string m_strGuid;
        public string m_strGroupName;

        /// <summary>
        /// The GUID is read straight from the entry. The name stays null unless the entry has
        /// exactly one CN value.
        /// </summary>
        public AD_GroupInfo(ref DirectoryEntry de)
        {
            // Always valid
            m_strGuid = de.Guid.ToString();

            if (de.Properties["CN"].Count == 1)
            {
                m_strGroupName = de.Properties["CN"][0].ToString() == null ? "" : de.Properties["CN"][0].ToString();
            }
        }

        /// <summary>
        /// Stores both values as given, with no checks.
        /// </summary>
        public AD_GroupInfo(string strGuid,
                            string strGroupName)
        {
            m_strGuid = strGuid;
            m_strGroupName = strGroupName;
        }

        public string GroupName
        {
            get { return m_strGroupName; }
        }

        public string GroupGuid
        {
            get { return m_strGuid; }
        }
    }

    #region 'AD_UserInfo'

    /// <summary>
    /// Flat, string-only snapshot of a user entry, filled by GetMembersUserInfo. Each field holds
    /// the text of a single-valued attribute, or "" when that attribute is absent or multi-valued.
    /// </summary>
    [Guid("D214D0FF-96C3-4f5d-ADCD-187120FAC008")]
    public class AD_UserInfo
    {
        public string m_strGuid;
        public string m_strCanonicalName;
        public string m_strLogon;
        public string m_strPersonalTitle;
        public string m_strFirstName;
        public string m_strLastName;
        public string m_strMiddleName;
        public string m_strInitials;
        public string m_strWorkEmail;
        public string m_strDepartment;
        public string m_strTelephoneNumber;
        public string m_strJobTitle;
        public string m_strModifiedDate;
        /// <summary>
        /// Neither constructor sets this flag, so it starts as false.
        /// </summary>
        public bool m_bLinkedUI;

        /// <summary>
        /// Produces an empty record with a newly generated random GUID, so two default instances
        /// never share a key.
        /// </summary>
        public AD_UserInfo()
        {
            m_strGuid = System.Guid.NewGuid().ToString();
            m_strCanonicalName = "";
            m_strLastName = "";
            m_strFirstName = "";
            m_strMiddleName = "";
            m_strWorkEmail = "";
            m_strInitials = "";
            m_strDepartment = "";
            m_strTelephoneNumber = "";
            m_strPersonalTitle = "";
            m_strLogon = "";
            m_strJobTitle = "";
            m_strModifiedDate = "";
        }

        /// <summary>
        /// Copies each attribute only when it has exactly one value, which keeps the output a plain
        /// string. whenChanged holds the text form of whatever object the property returns.
        /// </summary>
        public AD_UserInfo(DirectoryEntry de)
        {

            // Always valid
            m_strGuid = de.Guid.ToString();

            m_strCanonicalName = "";
            if (de.Properties["CN"].Count == 1)
            {
                m_strCanonicalName = de.Properties["CN"][0].ToString() == null ? "" : de.Properties["CN"][0].ToString();
            }

            m_strLastName = "";
            if (de.Properties["SN"].Count == 1)
            {
                m_strLastName = de.Properties["SN"][0].ToString() == null ? "" : de.Properties["SN"][0].ToString();
            }

            m_strFirstName = "";
            if (de.Properties["givenName"].Count == 1)
            {
                m_strFirstName = de.Properties["givenName"][0].ToString() == null ? "" : de.Properties["givenName"][0].ToString();
            }

            m_strMiddleName = "";
            if (de.Properties["middleName"].Count == 1)
            {
                m_strMiddleName = de.Properties["middleName"][0].ToString() == null ? "" : de.Properties["middleName"][0].ToString();
            }

            m_strWorkEmail = "";
            if (de.Properties["mail"].Count == 1)
            {
                m_strWorkEmail = de.Properties["mail"][0].ToString() == null ? "" : de.Properties["mail"][0].ToString();
            }

            m_strInitials = "";
            if (de.Properties["initials"].Count == 1)
            {
                m_strInitials = de.Properties["initials"][0].ToString() == null ? "" : de.Properties["initials"][0].ToString();
            }

            m_strDepartment = "";
            if (de.Properties["department"].Count == 1)
            {
                m_strDepartment = de.Properties["department"][0].ToString() == null ? "" : de.Properties["department"][0].ToString();
            }

            m_strTelephoneNumber = "";
            if (de.Properties["telephoneNumber"].Count == 1)
            {
                m_strTelephoneNumber = de.Properties["telephoneNumber"][0].ToString() == null ? "" : de.Properties["telephoneNumber"][0].ToString();
            }

            m_strPersonalTitle = "";
            if (de.Properties["personalTitle"].Count == 1)
            {
                m_strPersonalTitle = de.Properties["personalTitle"][0].ToString() == null ? "" : de.Properties["personalTitle"][0].ToString();
            }

            m_strLogon = "";
            // The logon comes from sAMAccountName, the same attribute that Authenticate searches
            // on.
            if (de.Properties["sAMAccountName"].Count == 1)
            {
                m_strLogon = de.Properties["sAMAccountName"][0].ToString() == null ? "" : de.Properties["sAMAccountName"][0].ToString();
            }

            m_strJobTitle = "";
            if (de.Properties["title"].Count == 1)
            {
                m_strJobTitle = de.Properties["title"][0].ToString() == null ? "" : de.Properties["title"][0].ToString();
            }

            m_strModifiedDate = "";
            if (de.Properties["whenChanged"].Count == 1)
            {
                m_strModifiedDate = de.Properties["whenChanged"][0].ToString() == null ? "" : de.Properties["whenChanged"][0].ToString();
            }
        }

        private string getWorkEmail(string strMailAddresses)
        {
            string _workEmail = "";

            string[] split = strMailAddresses.Split(new Char[] { '=' });

            return _workEmail;
        }
    }

    #endregion


    #region 'AD_DATA_TYPE'

    [Guid("688BDF9C-0714-4c54-ACC3-94331B25541C")]
    public enum AD_DATA_TYPE
    {
        /// <summary>
        /// GetGroups keys these entries by GUID and stores AD_GroupInfo, listing all groups.
        /// </summary>
        eDataTypeClassInfo = 1,
        /// <summary>
        /// GetGroups keys these entries by CN and stores the group's DirectoryEntry.
        /// </summary>
        eDataTypeDirectoryEntry = 2,
        // 029 (EvteVio) lists the security groups by this member; the tree never numbers it: 3 collides with no other.
        DT_SECURITY = 3
    }
    #endregion
}
