/*
 * Holds one password rule's settings, which are serialized to and from XML, along with its list of
 * named, typed string parameters. The parameter helpers look a parameter up by exact name. They
 * read it back either as text or as an int, each with its own fallback for missing or blank
 * values. Writes first check the name and type, then change the first matching parameter's value
 * in place or add a new entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    [Serializable]
    public class PasswordRuleData
    {
        public PasswordRuleData()
        {
            // Starting with an empty list lets the helpers search Parameters on a new object
            // without a null check.
            Parameters = new List<PasswordRuleParameterData>();
        }

        public PasswordRuleData(PasswordRuleData copyFrom)
        {
            Id = copyFrom.Id;
            // The copy gets its own list of new parameter objects, each built from the source's,
            // so adding or removing parameters on the copy leaves the source's list unchanged.
            Parameters = new List<PasswordRuleParameterData>(copyFrom.Parameters.Select(p=>new PasswordRuleParameterData(p)));
            Enabled = copyFrom.Enabled;
            ApplicableWhen = copyFrom.ApplicableWhen;
            ConfigurationLocation = copyFrom.ConfigurationLocation;
            Priority = copyFrom.Priority;
            ForRulesetType = copyFrom.ForRulesetType;
        }

        #region properties

        [XmlElement("id")]
        public PasswordRuleKeys Id { get; set; }

        [XmlArray("parameters"), XmlArrayItem(typeof(PasswordRuleParameterData), ElementName = "parameter", IsNullable = false)]
        public List<PasswordRuleParameterData> Parameters { get; set; }

        [XmlElement("enabled")]
        public bool Enabled { get; set; }

        [XmlElement("applicable-when")]
        public PasswordRuleApplicableWhen ApplicableWhen { get; set; }

        [XmlElement("configuration-location")]
        public PasswordConfigurationLocation ConfigurationLocation { get; set; }

        [XmlElement("priority")]
        public int Priority { get; set; }

        [XmlElement("for-ruleset-type")]
        public PasswordRulesetType ForRulesetType { get; set; }

        #endregion

        #region Parameter helpers

        public string GetParameterValue(string parameterName, string @default)
        {
            try
            {
                var parameter = Parameters.FirstOrDefault(p => p.Name == parameterName);
                if ( parameter == null ) return @default;

                if ( string.IsNullOrWhiteSpace(parameter?.Value) ) return null;

                if ( parameter.Type == "int" )
                {
                    var value = Convert.ToInt32(parameter.Value);
                    return value.ToString();
                }

                return parameter.Value;
            }
            catch
            {
                return @default;
            }
        }

        public int GetParameterIntValue(string parameterName, int @default)
        {
            var parameter = Parameters.FirstOrDefault(p => p.Name == parameterName);
            if ( parameter == null ) return @default;

            if ( string.IsNullOrWhiteSpace(parameter?.Value) ) return @default;

            if ( parameter.Type == "int" ) return Convert.ToInt32(parameter.Value);

            throw new Exception("parameter is not an int");
        }

        public void AddOrUpdateParameter(string parameterName, string value, string type)
        {
            // The name and type are checked before the list is touched, so a rejected call leaves
            // Parameters unchanged.
            if ( string.IsNullOrWhiteSpace(parameterName) ) throw new ArgumentOutOfRangeException(nameof(parameterName));

            PasswordRuleParameterData.ValidateType(type);

            // An existing parameter keeps its original Type; only its Value is replaced.
            if ( this.UpdateExistingParameter(parameterName, value) ) return;

            this.AddParameter(parameterName, value, type);
        }

        bool UpdateExistingParameter(string parameterName, string value)
        {
            // The == comparison is ordinal and case-sensitive, and only the first match is
            // updated.
            var parameter = this.Parameters.FirstOrDefault(p => p.Name == parameterName);

            if ( parameter == null ) return false;

            parameter.Value = value;

            return true;
        }

        public void AddOrUpdateIntParameter(string parameterName, int value)
        {
            AddOrUpdateParameter(parameterName, value.ToString(), "int");
        }

        public void AddOrUpdateStringParameter(string parameterName, string value)
        {
            AddOrUpdateParameter(parameterName, value, "string");
        }

        void AddParameter(string parameterName, string value, string type)
        {
            // Appends without a duplicate check, so it relies on the caller having already tried
            // to update.
            var parameter = new PasswordRuleParameterData { Name = parameterName, Type = type, Value = value };
            this.Parameters.Add(parameter);
        }

        #endregion
    }
}
