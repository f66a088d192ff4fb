/*
 * Holds a template's mapping from source to target columns, plus a template version, and makes
 * them serializable as a data contract. The working dictionary is MappedColumns, which is not a
 * data member. Serialization goes through ColumnMap instead: its getter copies the dictionary into
 * a MappedColumnsDictionary, and its setter rebuilds a fresh dictionary from the deserialized one.
 * TemplateVersion is written first and ColumnMap second.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using System.Runtime.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    [DataContract]
    public class TemplateDataCommon : ITemplateDataCommon
    {
        /// <summary>
        /// Stays null after the parameterless constructor until MappedColumns or ColumnMap is
        /// assigned.
        /// </summary>
        private  Dictionary<IColumn, IColumn> mappedColumns = null;

        public TemplateDataCommon()
        {

        }

        public TemplateDataCommon(Dictionary<IColumn, IColumn> columns)
        {
            this.MappedColumns = columns;
        }

        public TemplateDataCommon(Dictionary<IColumn, IColumn> columns, TemplateVersions version)
        {
            this.MappedColumns = columns;
            this.TemplateVersion = version;
        }

        #region ITemplateDataCommon Members

        [DataMember(Order = 1)]
        public TemplateVersions TemplateVersion
        {
            get;set;
        }

        [DataMember(Order=2)]
        public MappedColumnsDictionary<IColumn, IColumn> ColumnMap
        {
            get
            {
                // As MappedColumns is a Dictionary it can not be serialized.
                // Therefore storing it in ColumnMap
                MappedColumnsDictionary<IColumn, IColumn> objToReturn = new MappedColumnsDictionary<IColumn, IColumn>();
                // MappedColumns must be set before ColumnMap is read, because foreach over a null
                // dictionary throws. Each read returns a new copy, so edits to that copy never
                // reach MappedColumns.
                foreach (KeyValuePair<IColumn, IColumn> pair in this.MappedColumns)
                {
                    objToReturn[pair.Key] = pair.Value;
                }
                return objToReturn;
            }
            set
            {
                // The setter builds a new dictionary instead of filling the old one, so a
                // dictionary a caller assigned earlier is no longer referenced.
                this.mappedColumns = new Dictionary<IColumn, IColumn>();
                // At the time of deserialization the rehydration will take
                // place using the ColumnMap property and the MappedColumns property is assigned
                // to the deserialized value
                foreach (KeyValuePair<IColumn, IColumn> pair in value)
                {
                    this.mappedColumns[pair.Key] = pair.Value;
                }
            }
        }
        public Dictionary<IColumn, IColumn> MappedColumns
        {
            get
            {
                return mappedColumns;
            }
            set
            {
                mappedColumns = value;
            }
        }

        #endregion
    }
}
