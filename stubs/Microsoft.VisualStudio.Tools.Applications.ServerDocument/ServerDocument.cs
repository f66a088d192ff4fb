// Stands in for Microsoft.VisualStudio.Tools.Applications.ServerDocument (VSTO 4 runtime): the members part 104
// (Galdalin.KnowledgeCoach.WordWorkPaperManager) calls. A VSTO customization is held in an Office Open XML
// document as the custom document properties _AssemblyName ("*") and _AssemblyLocation ("<manifest url>|vstolocal");
// this stand-in reads and writes those two properties of a .docx (or .xlsx) with DocumentFormat.OpenXml.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Microsoft.VisualStudio.Tools.Applications
{
    public partial class ServerDocument : IDisposable
    {
        /// <summary>
        /// Close has an empty body here, unlike the real ServerDocument, which keeps the document
        /// open from construction until Close or Dispose. This stub opens the package anew for each
        /// read and write, so it holds nothing to release.
        /// </summary>
        private const string AssemblyNameProperty = "_AssemblyName";
        private const string AssemblyLocationProperty = "_AssemblyLocation";
        private const string FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        private readonly string m_documentPath;

        public ServerDocument(string documentPath)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            m_documentPath = documentPath;
        }

        /// <summary>The deployment manifest the document's customization names, or null when it has none.</summary>
        public Uri DeploymentManifestUrl
        {
            get
            {
                string location = ReadProperty(m_documentPath, AssemblyLocationProperty);
                if (string.IsNullOrEmpty(location))
                    return null;
                return new Uri(location.Split('|')[0]);
            }
        }

        public static bool IsCustomized(string documentPath)
        {
            return !string.IsNullOrEmpty(ReadProperty(documentPath, AssemblyNameProperty))
                && !string.IsNullOrEmpty(ReadProperty(documentPath, AssemblyLocationProperty));
        }

        /// <summary>3 for a VSTO 3.0 or later customization ("*" as assembly name), 0 when none is attached.</summary>
        public static int GetCustomizationVersion(string documentPath)
        {
            if (!IsCustomized(documentPath))
                return 0;
            return ReadProperty(documentPath, AssemblyNameProperty) == "*" ? 3 : 2;
        }

        public static void AddCustomization(string documentPath, Uri deploymentManifestUrl)
        {
            if (IsCustomized(documentPath))
                throw new InvalidOperationException("The document '" + documentPath + "' already has a customization.");
            WriteProperty(documentPath, AssemblyNameProperty, "*");
            WriteProperty(documentPath, AssemblyLocationProperty, deploymentManifestUrl.AbsoluteUri + "|vstolocal");
        }

        public static void RemoveCustomization(string documentPath)
        {
            if (!IsCustomized(documentPath))
                throw new InvalidOperationException("The document '" + documentPath + "' has no customization.");
            WriteProperty(documentPath, AssemblyNameProperty, null);
            WriteProperty(documentPath, AssemblyLocationProperty, null);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }

        private static string ReadProperty(string documentPath, string name)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            using (OpenXmlPackage document = OpenPackage(documentPath, false))
            {
                CustomFilePropertiesPart part = document.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault();
                if (part == null || part.Properties == null)
                    return null;
                CustomDocumentProperty property = part.Properties.Elements<CustomDocumentProperty>().FirstOrDefault(p => p.Name == name);
                return property == null ? null : property.InnerText;
            }
        }

        /// <summary>Sets the text property, or removes it when value is null.</summary>
        private static void WriteProperty(string documentPath, string name, string value)
        {
            using (OpenXmlPackage document = OpenPackage(documentPath, true))
            {
                CustomFilePropertiesPart part = document.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault();
                if (part == null)
                {
                    if (value == null)
                        return;
                    part = document.AddNewPart<CustomFilePropertiesPart>();
                    part.Properties = new Properties();
                }
                Properties properties = part.Properties;
                CustomDocumentProperty existing = properties.Elements<CustomDocumentProperty>().FirstOrDefault(p => p.Name == name);
                if (existing != null)
                    existing.Remove();
                if (value != null)
                {
                    properties.AppendChild(new CustomDocumentProperty(new VTLPWSTR(value)) { FormatId = FormatId, Name = name });
                }
                int pid = 2;
                foreach (CustomDocumentProperty property in properties.Elements<CustomDocumentProperty>())
                    property.PropertyId = pid++;
                properties.Save();
            }
        }
    }
}
