/*
 * Describes a named data reference as settable strings for type, source, expression, setter
 * source, alias and base type, plus a DataSourceModel.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDataReferenceModel
    {
        string Name { get; set; }
        string Type { get; set; }
        string DataSource { get; set; }
        string Expression { get; set; }
        string SetterSource { get; set; }
        string AliasName { get; set; }
        string BaseType { get; set; }
        DataSourceModel DataSourceModel { get; set; }

        /// <summary>
        /// GetAliasName maps a name to an alias, and GetKeyForAliasName maps an alias value back to
        /// a key.
        /// </summary>
        string GetAliasName(string name);
        string GetKeyForAliasName(string value);
    }
}
