/*
 * Converts SendAlertDatabaseMaintenanceAndBackupItemData to and from XML text with one
 * XmlSerializer, built in the constructor and reused for every call. Deserialize does not throw
 * for bad input: blank text, a failed parse or a result of another type all give a new object with
 * constructor defaults.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    /// <summary>
    ///     Serializer for <see cref="SendAlertDatabaseMaintenanceAndBackupItemData" /> objects.
    /// </summary>
    public class SendAlertDatabaseMaintenanceAndBackupItemDataSerializer : ISendAlertDatabaseMaintenanceAndBackupItemDataSerializer
    {
        #region Private fields

        /// <summary>
        /// Initial character capacity of the output buffer; longer XML simply grows it.
        /// </summary>
        private const int StartCapacity = 5000;
        private readonly XmlSerializer _xmlSerializer;

        #endregion

        #region Constructors

        public SendAlertDatabaseMaintenanceAndBackupItemDataSerializer()
        {
            _xmlSerializer = new XmlSerializer(typeof(SendAlertDatabaseMaintenanceAndBackupItemData));
        }
        #endregion

        #region Serialization

        public SendAlertDatabaseMaintenanceAndBackupItemData Deserialize(string xmlText)
        {
            var anotherOne = new SendAlertDatabaseMaintenanceAndBackupItemData();
            if (string.IsNullOrWhiteSpace(xmlText))
                return anotherOne;

            using (var sr = new StringReader(xmlText))
            {
                try
                {
                    return (_xmlSerializer.Deserialize(sr) as SendAlertDatabaseMaintenanceAndBackupItemData) ??
                           anotherOne;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // The exception is traced and swallowed, so callers cannot tell a parse
                    // failure from blank input.
                    return anotherOne;
                }
            }
        }

        public string Serialize(SendAlertDatabaseMaintenanceAndBackupItemData data)
        {
            // Unlike Deserialize, which falls back to defaults, a null argument here is rejected.
            if (data == null)
                throw new ArgumentNullException("data");

            var sb = new StringBuilder(StartCapacity);
            using (var writer = new StringWriter(sb))
            {
                // The writer is disposed before the text is read, but the StringBuilder keeps its
                // contents.
                _xmlSerializer.Serialize(writer, data);
            }

            return sb.ToString();
        }
        #endregion
    }
}
