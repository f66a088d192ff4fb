/*
 * Holds one entry of the data reference model: a dotted expression, its raw data-source string, a
 * base type name, an alias string and the parsed DataSourceModel. The alias string is a
 * '|'-separated list of 'key:value' pairs. It is parsed on first use into a private dictionary,
 * which GetAliasName reads from key to value and GetKeyForAliasName reads from value back to key.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class DataReferenceModel : IDataReferenceModel
    {
        /// <summary>
        /// Every string except SetterSource starts empty, so callers can Trim them without a null
        /// check.
        /// </summary>
        public DataReferenceModel()
    	{
            Name        = string.Empty;
            Type        = string.Empty;
            DataSource  = string.Empty;
            Expression  = string.Empty;
            AliasName   = string.Empty;
            BaseType    = string.Empty;
            AliasNameList = new Dictionary<string, string>();
    	}

    	public string Name { get; set; }

        public string Type { get; set; }

        public string DataSource { get; set; }

        public string Expression { get; set; }

        public string SetterSource { get; set; }

        public string AliasName { get; set; }

        public string BaseType { get; set; }

        /// <summary>
        /// Parsed AliasName keyed by trimmed upper-case key; once filled it is never cleared, so a
        /// later change to AliasName is ignored.
        /// </summary>
        private Dictionary<string, string> AliasNameList { get; set; }

        public DataSourceModel DataSourceModel { get; set; }

        /// <summary>
        /// For example AliasName 'Amount:Amt|Date:Dt' maps ' amount ' to 'Amt'; a null or unmapped
        /// name, a blank AliasName or an exception returns name unchanged.
        /// </summary>
        public string GetAliasName(string name)
        {
            try
            {
                if (!string.IsNullOrEmpty(AliasName) && AliasName.Trim() != string.Empty)
                {
                    // Parses only while the cache is empty, so a string with no valid pair is
                    // split again on each call; pieces that are not exactly two parts around ':'
                    // are skipped.
                    if (AliasNameList.Count == 0)
                    {
                        string[] alias = AliasName.Split(new[]
                        {
                            '|'
                        });
                        string[] split = null;
                        foreach (string s in alias)
                        {
                            split = s.Split(new[]
                            {
                                ':'
                            });
                            if (split.Length == 2 && !AliasNameList.ContainsKey(split[0]))
                            {
                                AliasNameList.Add(split[0].Trim().ToUpper(), split[1].Trim());
                            }
                        }
                    }
                    if (name != null && AliasNameList.ContainsKey(name.Trim().ToUpper()))
                    {
                        return AliasNameList[name.Trim().ToUpper()];
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return name;
        }

        /// <summary>
        /// Returns the trimmed upper-case key whose alias value matches value under
        /// ExtentionMethods.IsStringEqual; a blank AliasName, no match in a filled cache or an
        /// exception returns value itself.
        /// </summary>
        public string GetKeyForAliasName(string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(AliasName) && AliasName.Trim() != string.Empty)
                {
                    if (AliasNameList.Count == 0)
                    {
                        string[] alias = AliasName.Split(new[]
                        {
                            '|'
                        });
                        string[] split = null;
                        string results = string.Empty;
                        foreach (string item in alias)
                        {
                            split = item.Split(new[]
                            {
                                ':'
                            });
                            if (split.Length == 2 && !AliasNameList.ContainsKey(split[0]))
                            {
                                AliasNameList.Add(split[0].Trim().ToUpper(), split[1].Trim());
                            }
                            // On this parsing pass the last matching pair wins, and an empty
                            // string is returned when none match.
                            if (split.Length == 2 && ExtentionMethods.IsStringEqual(split[1], value))
                            {
                                results = split[0].Trim().ToUpper();
                            }
                        }
                        return results;
                    }
                    foreach (KeyValuePair<string, string> kvp in AliasNameList)
                    {
                        if (ExtentionMethods.IsStringEqual(kvp.Value, value))
                        {
                            return kvp.Key;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return value;
        }
    }
}
