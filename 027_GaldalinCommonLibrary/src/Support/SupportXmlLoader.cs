using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Schema;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Instrumentation;
using Galdalin.CommonLibrary.Security.Cryptography;
using Galdalin.CommonLibrary.Xml;


namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Loads a <see cref="SupportXml"/> instance and validates a support.xml file
    /// </summary>
    public static class SupportXmlLoader
    {
        /// <summary>
        /// Cached lazily so that the support settings are loaded once, on first access, and then
        /// shared.
        /// </summary>
        static readonly LazyProperty<SupportXml> SupportXml = new LazyProperty<SupportXml>();

        /// <summary>
        /// The full path to this machine's supportXml file
        /// </summary>
        [Trace(Verbosity.Debug)]
        public static string LocalFilePath
        {
            get { return Path.Combine(AppDataHelper.LocalProductDir, "Galdalin.Engagement.Support.13e.xml"); }
        }

        /// <summary>
        /// The one and only running instance of a <see cref="SupportXml"/> class
        /// </summary>
        [Trace(Verbosity.Verbose)]
        public static SupportXml RuntimeInstance
        {
            // The first read runs LoadRuntimeInstance; later reads return the cached instance
            // without touching the file again.
            get { return SupportXml.Get(LoadRuntimeInstance); }
        }

        /// <summary>
        /// Load the runtime <see cref="SupportXml"/> instance
        /// </summary>
        /// <returns></returns>
        [Trace(Verbosity.Critical)]
        static SupportXml LoadRuntimeInstance()
        {
            // With no local file on this machine, the embedded defaults are used unchanged.
            if (File.Exists(LocalFilePath))
            {
                var instance = LoadFromLocalFile(LocalFilePath);
                // A non-null local instance wins, but its notice defaults are merged with the
                // embedded ones under the local key, so fields the local file leaves out can still
                // come from the embedded resource. This parses the embedded resource a second
                // time.
                if (instance != null)
                {
                    // merge the support notice defaults with those of the embedded resource
                    instance.SupportNoticeDefaults =
                        SupportNoticeFactory.Merge(instance.SupportNoticeDefaults.Key, LoadFromDefaultResource().SupportNoticeDefaults, instance.SupportNoticeDefaults);
                    return instance;
                }
            }

            // Reached when the local file is absent or yields null. Exceptions from a corrupt
            // local file are not caught here, so they propagate to the caller.
            return LoadFromDefaultResource();
        }

        /// <summary>
        /// Load a <see cref="SupportXml"/> instance from the embedded resource
        /// </summary>
        /// <returns></returns>
        [Trace(Verbosity.Critical)]
        public static SupportXml LoadFromDefaultResource()
        {
            // The embedded defaults are a string constant. They are parsed fresh on every call and
            // not cached.
            var document = XDocument.Parse(SupportXmlVersion.GaldalinEngagementSupportDefaultsXml);
            return LoadFrom(document);
        }

        /// <summary>
        /// Load a <see cref="SupportXml"/> instance from the given xml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        [Trace(Verbosity.Critical)]
        public static SupportXml LoadFromXml(string xml)
        {
            var document = XDocument.Parse(xml);
            return LoadFrom(document);
        }

        /// <summary>
        /// Load a <see cref="SupportXml"/> instance from a local file
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        [Trace(Verbosity.Verbose)]
        public static SupportXml LoadFromLocalFile(string filepath)
        {
            // XDocument.Load throws on a missing file or malformed XML. Nothing here catches it.
            var document = XDocument.Load(filepath);
            return LoadFrom(document);
        }

        /// <summary>
        /// Validate a <see cref="SupportXml"/> instance from a local file
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        [Trace(Verbosity.Error)]
        public static bool ValidateFile(string filepath)
        {
            bool valid;
            try
            {
                // Any failure counts as invalid: a missing file, bad XML, a failed signature or
                // decryption, or a schema error.
                valid = LoadFromLocalFile(filepath) != null;
            }
            catch (Exception)
            {
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Load a <see cref="SupportXml"/> instance from the given document
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        [Trace(Verbosity.Error)]
        static SupportXml LoadFrom(XDocument document)
        {
            // An empty document has no root, and the steps below all need one.
            if (document.Root == null)
                throw new ArgumentNullException("document");
            // Encrypted content is verified and decrypted before validation. The schema describes
            // the plaintext, so validating first would reject every encrypted file.
            if (document.Root.Name.LocalName == "EncryptedData")
                document = new XmlRsaSignedEncryption(RsaKeyset.DefaultInternal).VerifyAndDecrypt(document);
            ValidateAgainstCurrentSchema(document);
            // The instance is stamped with the version of the executing assembly, not with any
            // version inside the document.
            return new SupportXml(document, Assembly.GetExecutingAssembly().GetName().Version);
        }

        /// <summary>
        /// Validates the given support.xml file, against the embedded schema
        /// </summary>
        /// <param name="document"></param>
        [Trace(Verbosity.Error)]
        public static void ValidateAgainstCurrentSchema(XDocument document)
        {
            // The schema is read from an embedded string and rebuilt on every validation.
            using (var reader = new System.Xml.XmlTextReader(new StringReader(SupportXmlVersion.GaldalinEngagementSupportXsd)))
            {
                var schemaSet = new XmlSchemaSet();
                schemaSet.Add(null, reader);
#pragma warning disable 612

                // With no handler, the first validation error throws XmlSchemaValidationException
                // instead of being reported and skipped.
                document.Validate(schemaSet, null);
#pragma warning restore 612
            }
        }
    }
}
