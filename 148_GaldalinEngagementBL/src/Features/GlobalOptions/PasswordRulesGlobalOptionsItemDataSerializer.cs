using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    public class PasswordRulesGlobalOptionsItemDataSerializer : IPasswordRulesGlobalOptionsItemDataSerializer
    {
        // start capacity of string builder
        private const int StartCapacity = 5000;

        private readonly XmlSerializer _xmlSerializer;

        public PasswordRulesGlobalOptionsItemDataSerializer()
        {
            // Built once and reused by both Serialize and Deserialize rather than created per
            // call.
            _xmlSerializer = new XmlSerializer(typeof(PasswordRulesGlobalOptionsItemData));
        }

        /// <summary> Serializes the specified data. </summary>
        /// <param name="data">The data.</param>
        /// <returns>A serialized string.</returns>
        /// <exception cref="ArgumentNullException">data</exception>
        public string Serialize(PasswordRulesGlobalOptionsItemData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            StringBuilder stringbuilder = new StringBuilder(StartCapacity);
            StringWriter stringWriter = new StringWriter(stringbuilder);
            // StringWriter reports UTF-16, so the XML declaration in the output names utf-16.
            _xmlSerializer.Serialize(stringWriter, data);
            return stringbuilder.ToString();
        }

        /// <summary>
        /// Method to deserialize given xml string to <see cref="PasswordRulesGlobalOptionsItemData" />.
        /// </summary>
        /// <param name="text">text to deserialize</param>
        /// <returns>A result holding a new (empty) instance or an instance filled with the deserialized values.</returns>
        public PasswordRulesGlobalOptionsItemDataDeserializeResult Deserialize(string text)
        {
            PasswordRulesGlobalOptionsItemData defaultData = new PasswordRulesGlobalOptionsItemData();

            // Null, empty or whitespace-only text counts as success with default rules, not as a
            // failure.
            if (string.IsNullOrWhiteSpace(text))
            {
                return PasswordRulesGlobalOptionsItemDataDeserializeResult.Success(defaultData);
            }

            // create a new string reader and deserialize the text in it to the object
            using (var reader = new StringReader(text))
            {
                // Malformed XML or a wrong root element throws here; it is traced and returned as
                // Fail rather than propagated.
                try
                {
                    PasswordRulesGlobalOptionsItemData data = _xmlSerializer.Deserialize(reader) as PasswordRulesGlobalOptionsItemData;
                    // A null result falls back to the default data, so a success from this method
                    // never has null Data.
                    return data == null
                        ? PasswordRulesGlobalOptionsItemDataDeserializeResult.Success(defaultData)
                        : PasswordRulesGlobalOptionsItemDataDeserializeResult.Success(data);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return PasswordRulesGlobalOptionsItemDataDeserializeResult.Fail(ex);
                }
            }
        }
    }
}
