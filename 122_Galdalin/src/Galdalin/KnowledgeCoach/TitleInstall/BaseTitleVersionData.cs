/*
 * Holds metadata for one title version and fills part of it from the attributes of an XML
 * document's root element. The constructor gives every string property an empty value, Status None
 * and Type Financial. ShortNameToDisplayInWorkpaperFooter and PreviousYearTitleVersionID are the
 * exceptions and stay null until ReadMetaDataXML runs. ReadMetaDataXML substitutes fixed defaults
 * for empty pane assembly and class names and for the footer text, but never touches ID, Year,
 * Name, Version, Status or the date fields. CanUse gates by release status, and CompareTo lets
 * List.Sort order instances by MELRILIXReleaseDate.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class BaseTitleVersionData : IDisposable, IComparable<BaseTitleVersionData>
    {
        public BaseTitleVersionData()
        {
            this.BaseID = string.Empty;
            this.ID = string.Empty;
            this.Year = string.Empty;
            this.Name = string.Empty;
            this.Version = string.Empty;
            this.MELRILIXReleaseDate = string.Empty;
            this.DateReleased = string.Empty;
            this.Status = TitleStatus.None;
            this.DateCreated = string.Empty;
            this.DateApproved = string.Empty;
            this.LicenceGuid = string.Empty;
            this.ShortProductName = string.Empty;
            this.BuildDateTime = string.Empty;
            this.ShortNameDisplay = string.Empty;
            this.ExtensionDLL = string.Empty;
            this.MainTitleID = string.Empty;
            this.MainTitleName = string.Empty;
            this.KCVersionApp = string.Empty;
            this.KCVersionContent = string.Empty;
            this.InCompatibleTitles = new List<string>();
            this.AllowThisTitleWithOnlyOtherTitleInBinder = false;
            this.Type = TitleType.Financial;
            this.ProgramStepPaneAssemblyName = string.Empty;
            this.ProgramStepPaneClassName = string.Empty;
            this.RiskPaneAssemblyName = string.Empty;
            this.RiskPaneClassName = string.Empty;
            this.TipPaneAssemblyName = string.Empty;
            this.TipPaneClassName = string.Empty;
            this.DiagnosticPaneAssemblyName = string.Empty;
            this.DiagnosticPaneClassName = string.Empty;
            this.CustomPSLPaneAssemblyName = string.Empty;
            this.CustomPSLPaneClassName = string.Empty;
            this.IsBaseTitle = false;
            this.DoesTitleContainValueKeyFramework = false;
            this.FooterTextForCompanyName = string.Empty;
            this.DoesTitleUseNewDataReferenceModel = false;
            this.ReferenceTag = string.Empty;
        }

        public string BaseID { get; set; }
        public string ID { get; set; }
        public string Year { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string MELRILIXReleaseDate { get; set; }
        public string DateReleased { get; set; }
        /// <summary>
        /// None by default; CanUse compares it with Released.
        /// </summary>
        public TitleStatus Status { get; set; }
        public string DateCreated { get; set; }
        public string DateApproved { get; set; }
        public string LicenceGuid { get; set; }
        public string ShortProductName { get; set; }
        public string BuildDateTime { get; set; }
        public string ShortNameDisplay { get; set; }
        public string ExtensionDLL { get; set; }
        /// <summary>
        /// After ReadMetaDataXML its entries are upper-cased; Dispose empties it.
        /// </summary>
        public List<string> InCompatibleTitles { get; set; }
        public string MainTitleID { get; set; }
        public string MainTitleName { get; set; }
        public string KCVersionApp { get; set; }
        public string KCVersionContent { get; set; }
        public bool AllowThisTitleWithOnlyOtherTitleInBinder { get; set; }
        public TitleType Type { get; set; }
        public string ProgramStepPaneAssemblyName { get; set; }
        public string ProgramStepPaneClassName { get; set; }
        public string RiskPaneAssemblyName { get; set; }
        public string RiskPaneClassName { get; set; }
        public string TipPaneAssemblyName { get; set; }
        public string TipPaneClassName { get; set; }
        public string DiagnosticPaneAssemblyName { get; set; }
        public string DiagnosticPaneClassName { get; set; }
        public string CustomPSLPaneAssemblyName { get; set; }
        public string CustomPSLPaneClassName { get; set; }
        public string ShortNameToDisplayInWorkpaperFooter{ get; set; }
        public bool IsBaseTitle { get; set; }
        public bool DoesTitleContainValueKeyFramework { get; set; }
        public bool DoesTitleUseNewDataReferenceModel { get; set; }
        public string FooterTextForCompanyName { get; set; }
        public string PreviousYearTitleVersionID { get; set; }
        public string ReferenceTag { get; set; } // *** DO_NOT_CHANGE_THIS_PROPERTY_NAME ***
        public void ReadMetaDataXML(string metaDataXML)
        {
            var xmlDoc = new XmlDocument();
            // LoadXml throws on malformed XML before any property is assigned, leaving the object
            // unchanged. A later failure, such as an unknown type at Enum.Parse, keeps the
            // properties already assigned above it.
            xmlDoc.LoadXml(metaDataXML);

            // GetAttribute returns an empty string for a missing attribute, so absent values
            // become empty rather than null.
            this.LicenceGuid = xmlDoc.DocumentElement.GetAttribute("licenceguid");
            this.BuildDateTime = xmlDoc.DocumentElement.GetAttribute("buildDateTime");
            // Only the whole string is trimmed, e.g. "a, b" gives ["A", " B"]; a missing attribute
            // gives a single empty entry.
            this.InCompatibleTitles = xmlDoc.DocumentElement.GetAttribute("incompatibletitles").Trim().ToUpper().Split(',').ToList();

            // True for the marker X as judged by IsStringEqual, or for any value GetBoolSafely
            // reads as true.
            this.AllowThisTitleWithOnlyOtherTitleInBinder = xmlDoc.DocumentElement.GetAttribute("allowtitlewithothertitle").IsStringEqual("X") || CommonFunctions.GetBoolSafely(xmlDoc.DocumentElement.GetAttribute("allowtitlewithothertitle").Trim(), false);
            this.ShortNameToDisplayInWorkpaperFooter = xmlDoc.DocumentElement.GetAttribute("shortnameforfooter").Trim();
            var tmp = xmlDoc.DocumentElement.GetAttribute("type").Trim();
            if (!string.IsNullOrEmpty(tmp))
            {
                // The name match ignores case; a value that is not a TitleType member throws
                // ArgumentException. An empty attribute keeps the current Type.
                this.Type = (TitleType)Enum.Parse(typeof(TitleType), xmlDoc.DocumentElement.GetAttribute("type").Trim(), true);
            }
            this.IsBaseTitle = CommonFunctions.GetBoolSafely(xmlDoc.DocumentElement.GetAttribute("isbasetitle").Trim(), false);
            // Trimmed and upper-cased, like the InCompatibleTitles entries.
            this.BaseID = xmlDoc.DocumentElement.GetAttribute("basetitleid").Trim().ToUpper();

            string strDoesTitleContainValueKeyFramework = xmlDoc.DocumentElement.GetAttribute("doestitlecontainvaluekeyframework");
            if (string.IsNullOrEmpty(strDoesTitleContainValueKeyFramework))
            {
                // Without an explicit value the flag is inferred from the KCVersionApp attribute,
                // read directly because the property is only assigned further down. "7.2" gives
                // true, while "6.5" or a missing attribute gives false.
                this.DoesTitleContainValueKeyFramework = xmlDoc.DocumentElement.GetAttribute("KCVersionApp").StartsWith("7.");
            }
            else
            {
                this.DoesTitleContainValueKeyFramework = CommonFunctions.GetBoolSafely(strDoesTitleContainValueKeyFramework, false);
            }

            // A missing or unparsable value leaves DoesTitleUseNewDataReferenceModel false.
            var strDoesTitleUseNewDataReferenceModel = xmlDoc.DocumentElement.GetAttribute("doestitleusenewdatareferencemodel");
            this.DoesTitleUseNewDataReferenceModel = CommonFunctions.GetBoolSafely(strDoesTitleUseNewDataReferenceModel.Trim(), false);
            string strFooterTextForCompanyName = xmlDoc.DocumentElement.GetAttribute("footertextcompanyname");
            // Only a missing or empty attribute gets the default text; whitespace-only text is
            // kept as given.
            if (string.IsNullOrEmpty(strFooterTextForCompanyName))
            {
                this.FooterTextForCompanyName = "Solritia Dalnovik. All Rights Reserved.";
            }
            else
            {
                this.FooterTextForCompanyName = strFooterTextForCompanyName;
            }

            // Taken as given with no default, so it is empty when absent.
            this.ExtensionDLL = xmlDoc.DocumentElement.GetAttribute("ExtensionDLL");

            this.ProgramStepPaneAssemblyName = xmlDoc.DocumentElement.GetAttribute("pspaneassemblyname");
            // Each of the five pane assembly names falls back to the same control library DLL when
            // its attribute is missing or empty.
            if (string.IsNullOrEmpty(this.ProgramStepPaneAssemblyName))
            {
                this.ProgramStepPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
            }

            this.RiskPaneAssemblyName = xmlDoc.DocumentElement.GetAttribute("riskpaneassemblyname");
            if (string.IsNullOrEmpty(this.RiskPaneAssemblyName))
            {
                this.RiskPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
            }

            this.TipPaneAssemblyName = xmlDoc.DocumentElement.GetAttribute("tippaneassemblyname");
            if (string.IsNullOrEmpty(this.TipPaneAssemblyName))
            {
                this.TipPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
            }

            this.DiagnosticPaneAssemblyName = xmlDoc.DocumentElement.GetAttribute("diagnosticpaneassemblyname");
            if (string.IsNullOrEmpty(this.DiagnosticPaneAssemblyName))
            {
                this.DiagnosticPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
            }

            this.CustomPSLPaneAssemblyName = xmlDoc.DocumentElement.GetAttribute("custompslpaneassemblyname");
            if (string.IsNullOrEmpty(this.CustomPSLPaneAssemblyName))
            {
                this.CustomPSLPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
            }




            // class names
            this.ProgramStepPaneClassName = xmlDoc.DocumentElement.GetAttribute("pspaneclassname");
            // Class names follow the same rule, each with its own fallback class.
            if (string.IsNullOrEmpty(this.ProgramStepPaneClassName))
            {
                this.ProgramStepPaneClassName = "ProgramStepHelper";
            }

            this.RiskPaneClassName = xmlDoc.DocumentElement.GetAttribute("riskpaneclassname");
            if (string.IsNullOrEmpty(this.RiskPaneClassName))
            {
                this.RiskPaneClassName = "AddRiskControl";
            }

            this.TipPaneClassName = xmlDoc.DocumentElement.GetAttribute("tippaneclassname");
            if (string.IsNullOrEmpty(this.TipPaneClassName))
            {
                this.TipPaneClassName = "TipControl";
            }

            this.DiagnosticPaneClassName = xmlDoc.DocumentElement.GetAttribute("diagnosticpaneclassname");
            if (string.IsNullOrEmpty(this.DiagnosticPaneClassName))
            {
                this.DiagnosticPaneClassName = "DiagnosticGrid";
            }

            this.CustomPSLPaneClassName = xmlDoc.DocumentElement.GetAttribute("custompslpaneclassname");
            if (string.IsNullOrEmpty(this.CustomPSLPaneClassName))
            {
                this.CustomPSLPaneClassName = "CustomLibraryControl";
            }



            // These three are copied raw with no trimming and no default; previousyeartitleid is
            // the only place PreviousYearTitleVersionID gets a value.
            this.KCVersionApp = xmlDoc.DocumentElement.GetAttribute("KCVersionApp");
            this.KCVersionContent = xmlDoc.DocumentElement.GetAttribute("KCVersionContent");
            this.PreviousYearTitleVersionID = xmlDoc.DocumentElement.GetAttribute("previousyeartitleid");

            this.ReferenceTag = xmlDoc.DocumentElement.GetAttribute("refTag");

        }

        /// <summary>
        /// Holds no other resources; it only empties InCompatibleTitles, and throws if that
        /// property was set to null.
        /// </summary>
        public void Dispose()
        {
            this.InCompatibleTitles.Clear();
        }

        /// <summary>
        /// Released titles are always usable; any other status, including None, needs
        /// canUserInsertUnReleased true. E.g. Status None with false returns false.
        /// </summary>
        public bool CanUse(bool canUserInsertUnReleased)
        {
            if (this.Status != TitleStatus.Released && !canUserInsertUnReleased)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins Year and Name with a space, e.g. Year 2021 and Name Audit give "2021 Audit".
        /// </summary>
        public override string ToString()
        {
            return this.Year + " " + this.Name;
        }

        /// <summary>
        /// Parses both dates on every comparison using the current culture. An empty or badly
        /// formed MELRILIXReleaseDate throws, which breaks any sort that includes it.
        /// </summary>
        public int CompareTo(BaseTitleVersionData other)
        {
            // A null other throws NullReferenceException before this instance's date is parsed.
            DateTime dtReleaseB = DateTime.Parse(other.MELRILIXReleaseDate);
            return DateTime.Parse(this.MELRILIXReleaseDate).CompareTo(dtReleaseB);
        }
    }
}
