/*
 * Loads application settings from KCConfig.xml beside the executable, or from a built-in default
 * document when that file is absent, and answers lookups from the parsed values. ReadConfig must
 * run before the getters: until it succeeds, the dictionaries and the version and binding address
 * are empty, and the binding type holds its default. GetBinding and GetEndPointAddress combine the
 * binding type and address read here with WcfBindingConfiguration and the per-user addresses in
 * EndPointConfiguration. Keys are stored and looked up trimmed and upper-cased, so lookups ignore
 * case and surrounding spaces.
 */
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using System.IO;
using System.Security.Principal;

namespace Galdalin.KnowledgeCoach.Configuration
{
    public class AppConfig : IConfiguration
    {
        private string m_FrameWorkpaperVersion = string.Empty;
        /// <summary>
        /// Assembly entries keyed by their trimmed, upper-cased key; when the file lists a key
        /// twice, the first entry is kept.
        /// </summary>
        private Dictionary<string, KCAssemblyInfo> m_AssemblyInfos;
        /// <summary>
        /// Every top-level element that ReadConfig does not handle by name, keyed by its trimmed,
        /// upper-cased element name and holding its inner text; the first occurrence wins.
        /// </summary>
        private Dictionary<string, string> m_OtherConfigInfos;
        private BindingType m_BindingType;
        /// <summary>
        /// Empty means GetEndPointAddress falls back to the fixed EndPointConfiguration address for
        /// the binding type.
        /// </summary>
        private string m_BindingAddress = string.Empty;
        /// <summary>
        /// Set only after a whole read succeeds, so ReadConfig parses at most once unless an
        /// earlier attempt threw.
        /// </summary>
        private bool m_ConfigFileRead;

        public AppConfig()
        {
            m_AssemblyInfos = new Dictionary<string, KCAssemblyInfo>();
            m_OtherConfigInfos = new Dictionary<string, string>();
            m_ConfigFileRead = false;    
        }

        public KCAssemblyInfo GetAssemblyInfo(string key)
        {
            try
            {
                KCAssemblyInfo objAssemblyInfo = null;
                // A null key throws inside the try. That is traced and gives a null result, the
                // same as an unknown key.
                if (m_AssemblyInfos.TryGetValue(key.Trim().ToUpper(), out objAssemblyInfo))
                {
                    return objAssemblyInfo;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public string GetFrameworkVersion()
        {
            return m_FrameWorkpaperVersion;
        }

        public BindingType GetBindingType()
        {
            return m_BindingType;
        }

        public string GetBindingAddress()
        {
            return m_BindingAddress;
        }

        public Binding GetBinding()
        {
            try
            {
                // Any type other than HTTP gets the TCP binding. Both builders trace their own
                // exceptions and return null, so this can return null without reaching the catch
                // below.
                if(GetBindingType() == BindingType.HTTP )
                    return WcfBindingConfiguration.GetHttpBinding();
                else
                    return WcfBindingConfiguration.GetTcpBinding();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return WcfBindingConfiguration.GetHttpBinding();
            }
        }

        public string GetEndPointAddress(string binderID)
        {
            try
            {
                string strEndPointAddress = string.Empty;
                if (GetBindingAddress() == string.Empty)
                {
                    if (GetBindingType() == BindingType.HTTP )
                    {
                        strEndPointAddress = EndPointConfiguration.HTTPEndPointAddress;
                    }
                    else
                    {
                        strEndPointAddress = EndPointConfiguration.TCPEndPointAddress;
                    }
                }
                else
                {
                    strEndPointAddress = GetBindingAddress();
                }
                strEndPointAddress += binderID;
                return strEndPointAddress;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // This fallback has no binderID appended.
                return  EndPointConfiguration.HTTPEndPointAddress;
            }
        }
        public string GetValue(string configKey)
        {
            string strRetValue = null;
            // A null configKey throws here, and with no catch in this method the exception reaches
            // the caller.
            if (m_OtherConfigInfos.TryGetValue(configKey.Trim().ToUpper(), out strRetValue) == false)
            {
                //if config file doesn't have this item, use following default value

                if (configKey.Trim().ToUpper() == "TITLEVERSIONFILE")
                {
                    strRetValue = @"https://titles.example/KC/TitleVersions.KC.xml";
                }
                else
                {
                    // Any other missing key yields an empty string, not null.
                    strRetValue = string.Empty;
                }

                
            }
            return strRetValue;
        }
        public void ReadConfig()
        {
            if (m_ConfigFileRead)
            {
                return;
            }

            using (new FunctionTimer())
            {
                try
                {
                    string strConfigFilePath = Path.Combine(CommonFunctions.GetAppPath(), "KCConfig.xml");

                    XmlDocument objXmlDocument = new XmlDocument();

                    // With no KCConfig.xml beside the executable, the embedded default
                    // configuration is parsed instead, so the loop below always has a document
                    // unless loading throws.
                    if (!File.Exists(strConfigFilePath))
                    {
                        objXmlDocument.LoadXml(Resource.DefaultKCConfig);
                    }
                    else
                    {
                        objXmlDocument.Load(strConfigFilePath);
                    }

                    // Only direct children of the root are read. Each child's name, trimmed and
                    // upper-cased, picks its handler.
                    foreach (XmlElement objXmlElement in objXmlDocument.DocumentElement.ChildNodes)
                    {
                        //process "assemblies" element
                        switch (objXmlElement.Name.Trim().ToUpper())
                        {
                            case "ASSEMBLIES":
                                {
                                    foreach (XmlElement childElement in objXmlElement.SelectNodes("assembly"))
                                    {
                                        KCAssemblyInfo objAssemblyInfo = new KCAssemblyInfo(childElement.GetAttribute("key"), childElement.GetAttribute("description"), childElement.GetAttribute("dllname"), childElement.GetAttribute("classname"), CommonFunctions.GetBoolSafely(childElement.GetAttribute("issingleton"), true));
                                        // Duplicate keys are skipped, so the first assembly
                                        // element with a given key wins.
                                        if (!m_AssemblyInfos.ContainsKey(objAssemblyInfo.Key.Trim().ToUpper()))
                                        {
                                            m_AssemblyInfos.Add(objAssemblyInfo.Key.Trim().ToUpper(), objAssemblyInfo);
                                        }
                                    }
                                    break;
                                }
                            case "FRAMEWORKVERSION":
                                {
                                    // Stores the inner text untrimmed. A repeated element
                                    // overwrites the earlier value, as happens for the two binding
                                    // elements below.
                                    m_FrameWorkpaperVersion = objXmlElement.InnerText;
                                    break;
                                }
                            case "BINDINGTYPE":
                                {
                                    // Only the text TCP, in any case, selects TCP; any other text,
                                    // including empty, selects HTTP.
                                    m_BindingType = objXmlElement.InnerText.Trim().ToUpper() == "TCP" ? BindingType.TCP : BindingType.HTTP;
                                    break;
                                }
                            case "BINDINGADDRESS":
                                {
                                    // The current user's SID is appended so that a configured
                                    // address gets the same per-user suffix as the defaults in
                                    // EndPointConfiguration.
                                    m_BindingAddress = objXmlElement.InnerText.Trim() + WindowsIdentity.GetCurrent().User.Value;
                                    break;
                                }
                            default:
                                {
                                    if (!m_OtherConfigInfos.ContainsKey(objXmlElement.Name.Trim().ToUpper()))
                                    {
                                        m_OtherConfigInfos.Add(objXmlElement.Name.Trim().ToUpper(), objXmlElement.InnerText);
                                    }
                                    break;
                                }
                        }
                    }
                    m_ConfigFileRead = true;
                }
                catch (Exception ex)
                {
                    // A failure leaves m_ConfigFileRead false, so the next call reads again.
                    // Dictionary entries already added stay, and the duplicate checks stop them
                    // being added twice, while the scalar fields are overwritten.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
