/*
 * Carries one tax option code and the five entity-type flags it applies to, and converts it to and
 * from attributes on a single XML element. ReadXml and WriteXml mirror each other: every property
 * maps to an attribute of the same name, and the booleans are written as True or False text. Index
 * is written only when it has a value, so an object written out reads back with the same values.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.Data.DataModels.Aoptx
{
    public class TaxOptionCodeDataModel : IXmlSerializable
    {
        #region Private Instance Variables

        /// <summary>
        /// Null means no index; WriteXml then omits the attribute and ReadXml restores null.
        /// </summary>
        private int? _index;
        private string _id;
        private string _code;
        private string _description;
        private bool _cCorp;
        private bool _sCorp;
        private bool _partnership;
        private bool _exempt;
        private bool _individual;

        #endregion
        #region Public Properties

        public int? Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool CCorp
        {
            get { return _cCorp; }
            set { _cCorp = value; }
        }

        public bool SCorp
        {
            get { return _sCorp; }
            set { _sCorp = value; }
        }

        public bool Partnership
        {
            get { return _partnership; }
            set { _partnership = value; }
        }

        public bool Exempt
        {
            get { return _exempt; }
            set { _exempt = value; }
        }

        public bool Individual
        {
            get { return _individual; }
            set { _individual = value; }
        }

        #endregion


        /// <summary>
        /// Returns null, the usual value for IXmlSerializable, so the XML layout comes only from
        /// ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing or empty Index attribute yields null; otherwise int.Parse must succeed, so
            // Index="3" gives 3 and Index="x" throws FormatException.
            Index = !String.IsNullOrEmpty(reader["Index"]) ? int.Parse(reader["Index"]) : default(int?);
            Id = reader["Id"];
            Code = reader["Code"];
            Description = reader["Description"];
            // Boolean.Parse accepts True or False in any letter case but throws if the attribute
            // is absent or holds anything else, so all five flag attributes are required.
            CCorp = Boolean.Parse(reader["CCorp"]);
            SCorp = Boolean.Parse(reader["SCorp"]);
            Partnership = Boolean.Parse(reader["Partnership"]);
            Exempt = Boolean.Parse(reader["Exempt"]);
            Individual = Boolean.Parse(reader["Individual"]);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (Index.HasValue)
            {
                writer.WriteAttributeString("Index", Index.ToString());
            }

            writer.WriteAttributeString("Id", Id);
            writer.WriteAttributeString("Code", Code);
            writer.WriteAttributeString("Description", Description);
            writer.WriteAttributeString("CCorp", CCorp.ToString());
            writer.WriteAttributeString("SCorp", SCorp.ToString());
            writer.WriteAttributeString("Partnership", Partnership.ToString());
            writer.WriteAttributeString("Exempt", Exempt.ToString());
            writer.WriteAttributeString("Individual", Individual.ToString());
        }
    }
}
