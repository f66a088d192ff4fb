using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface {

    /// <summary>
    /// This class contains the data for a particular Version of a Title.
    /// </summary>
    public class BaseTitleVersionData : IDisposable, IComparable<BaseTitleVersionData> {

        #region Constructors

        /// <summary>
        /// default class constructor
        /// </summary>
        public BaseTitleVersionData() {
            //reserve space and defaults             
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
            // Starts as an empty list. ReadMetaDataXML replaces it, and Dispose clears it.
            this.InCompatibleTitles = new List<string>();
            this.AllowThisTitleWithOnlyOtherTitleInBinder = false;
            // Financial stays the type when the metadata has no type attribute or a blank one.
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

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets or sets the BaseID
        /// </summary>
        public string BaseID { get; set; }// A generic title ID
        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        public string ID { get; set; }// Now called TitleVersionID
        /// <summary>
        /// Gets or sets the Year
        /// </summary>
        public string Year { get; set; }
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Gets or sets the MELRILIXReleaseDate
        /// </summary>
        public string MELRILIXReleaseDate { get; set; }//MUST BE ISO FORMAT
        /// <summary>
        /// Gets or sets the DateReleased
        /// </summary>
        public string DateReleased { get; set; }//MUST BE ISO FORMAT
        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public TitleStatus Status { get; set; }
        /// <summary>
        /// Gets or sets the DateCreated
        /// </summary>
        public string DateCreated { get; set; }//MUST BE ISO FORMAT
        /// <summary>
        /// Gets or sets the DateApproved
        /// </summary>
        public string DateApproved { get; set; }//MUST BE ISO FORMAT
        /// <summary>
        /// Gets or sets the LicenceGuid
        /// </summary>
        public string LicenceGuid { get; set; }
        /// <summary>
        /// Gets or sets the ShortProductName
        /// </summary>
        public string ShortProductName { get; set; }
        /// <summary>
        /// Gets or sets the BuildDateTime
        /// </summary>
        public string BuildDateTime { get; set; }
        /// <summary>
        /// Gets or sets the ShortNameDisplay
        /// </summary>
        public string ShortNameDisplay { get; set; }
        /// <summary>
        /// Gets or sets the ExtensionDLL
        /// </summary>
        public string ExtensionDLL { get; set; }
        /// <summary>
        /// Gets or sets the InCompatibleTitles
        /// </summary>
        public List<string> InCompatibleTitles { get; set; }
        /// <summary>
        /// Gets or sets the MainTitleID
        /// </summary>
        public string MainTitleID { get; set; }
        /// <summary>
        /// Gets or sets the MainTitleName
        /// </summary>
        public string MainTitleName { get; set; }
        /// <summary>
        /// Gets or sets the KCVersionApp
        /// </summary>
        public string KCVersionApp { get; set; }//The KC application version the title was created in
        /// <summary>
        /// Gets or sets the KCVersionContent
        /// </summary>
        public string KCVersionContent { get; set; } //The KC content schema version the title was created in


        /// <summary>
        /// Gets or sets the Title allows insertion into a binder with another title.
        /// i.e if true, then, this title can be inserted in to a binder with any other title.
        /// if false, then this title can only be inserted in to the binder with other similar
        /// types of titles, i.e in the same inheritance hierarchy.
        /// </summary>
        public bool AllowThisTitleWithOnlyOtherTitleInBinder { get; set; }

        /// <summary>
        /// Gets or sets the type of the Title
        /// </summary>
        public TitleType Type { get; set; }

        /// <summary>
        /// Gets or sets the DLL Name of the Program Step Meta Data Control
        /// </summary>
        public string ProgramStepPaneAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the Class Name of the Program Step Meta Data Control
        /// </summary>
        public string ProgramStepPaneClassName { get; set; }

        /// <summary>
        /// Gets or sets the DLL Name of the Risk Meta Data Control
        /// </summary>
        public string RiskPaneAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the Class Name of the Risk Meta Data Control
        /// </summary>
        public string RiskPaneClassName { get; set; }

        /// <summary>
        /// Gets or sets the DLL Name of the Tip Meta Data Control
        /// </summary>
        public string TipPaneAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the Class Name of the Tip Meta Data Control
        /// </summary>
        public string TipPaneClassName { get; set; }
        /// <summary>
        /// Gets or sets the DLL Name of the Diagnostic Meta Data Control/ Grid in specific case
        /// </summary>
        public string DiagnosticPaneAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the Class Name of the Diagnostic Meta Data Control
        /// </summary>
        public string DiagnosticPaneClassName { get; set; }
        /// <summary>
        /// Gets or sets the DLL Name of the Custom PSL Meta Data Control/ Grid in specific case
        /// </summary>
        public string CustomPSLPaneAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the Class Name of the Custom PSL Meta Data Control
        /// </summary>
        public string CustomPSLPaneClassName { get; set; }

        /// <summary>
        /// Gets the short name that will be displayed in the workpaper footer.
        /// </summary>
        public string ShortNameToDisplayInWorkpaperFooter { get; set; }

        public bool IsBaseTitle { get; set; }

        /// <summary>
        /// check what we are reading, is the title ContainValueKeyFramework or not.
        /// </summary>
        public bool DoesTitleContainValueKeyFramework { get; set; }

        /// <summary>
        /// Gets or sets whether the title uses the new data reference model
        /// </summary>
        public bool DoesTitleUseNewDataReferenceModel { get; set; }

        /// <summary>
        /// footer text for the company name in external files
        /// </summary>
        public string FooterTextForCompanyName { get; set; }

        public string PreviousYearTitleVersionID { get; set; }
        public string ReferenceTag { get; set; } //CPRMulti  3.1: Added this property for saving the Reference tag for non-base titles.

        #endregion

        #region "Public Functions"

        /// <summary>
        /// This method will return the primary attributes describing the title
        /// Id, Name, Version, Release date, and released status.
        /// </summary>
        /// <param name="metaDataXML"></param>
        public void ReadMetaDataXML(string metaDataXML) {
            // Any failure, such as malformed XML or an unknown type name, is only traced.
            // Properties assigned before the failure keep their new values, and later ones keep
            // their previous values, so a read can be partial.
            try {

                //load the metadata node
                XmlDocument xmld = new XmlDocument();
                xmld.LoadXml(metaDataXML);

                this.LicenceGuid = xmld.DocumentElement.GetAttribute("licenceguid");
                this.BuildDateTime = xmld.DocumentElement.GetAttribute("buildDateTime");
                // The whole string is upper-cased and split on commas without trimming each entry.
                // For example, "a, b" gives ["A", " B"], and an absent attribute gives a list
                // holding one empty string.
                this.InCompatibleTitles = xmld.DocumentElement.GetAttribute("incompatibletitles").Trim().ToUpper().Split(',').ToList();

                //CPRMULTI_2.6 - 080614 - Changing from Yes or No to True and False
                // For backward compatibility, we still have to handle  X as True and Space as false from existing title pack xmls.
                this.AllowThisTitleWithOnlyOtherTitleInBinder = xmld.DocumentElement.GetAttribute("allowtitlewithothertitle").IsStringEqual("X") ? true : xmld.DocumentElement.GetAttribute("allowtitlewithothertitle").Trim().GetBoolSafely(false);

                // This is the only property that the constructor does not give a value, so it
                // stays null unless this read succeeds up to here.
                ShortNameToDisplayInWorkpaperFooter = xmld.DocumentElement.GetAttribute("shortnameforfooter").Trim();

                //this is also a new attribute, need to be backwards compatible
                if (!string.IsNullOrEmpty(xmld.DocumentElement.GetAttribute("type").Trim()))
                {
                    // The type name is matched without regard to case. An unrecognised name
                    // throws, which abandons the remaining assignments.
                    this.Type = (TitleType)Enum.Parse(typeof(TitleType), xmld.DocumentElement.GetAttribute("type").Trim(), true);
                }

                this.IsBaseTitle = xmld.DocumentElement.GetAttribute("isbasetitle").Trim().GetBoolSafely(false);
                // BaseID is stored trimmed and upper-cased.
                this.BaseID = xmld.DocumentElement.GetAttribute("basetitleid").Trim().ToUpper();

                //check if the title contain value keyframework
                //this we had done based on KCVersionApp tag, now we are storing it on the title xml
                if (string.IsNullOrEmpty(xmld.DocumentElement.GetAttribute("doestitlecontainvaluekeyframework")))
                    this.DoesTitleContainValueKeyFramework = xmld.DocumentElement.GetAttribute("KCVersionApp").StartsWith("7.");
                else
                    this.DoesTitleContainValueKeyFramework = xmld.DocumentElement.GetAttribute("doestitlecontainvaluekeyframework").GetBoolSafely(false);


                //check if the title uses new DRE model or not
                if (string.IsNullOrEmpty(xmld.DocumentElement.GetAttribute("doestitleusenewdatareferencemodel")))
                {

                    //CPRMULTI_2.7 - 080614 - To Check the test regkeys for testing purpose
                    //this only is for 2015 title not for 2016
                    if (Year == "2015" && RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "Test", false))
                        this.DoesTitleUseNewDataReferenceModel = true;
                }
                else
                    this.DoesTitleUseNewDataReferenceModel = xmld.DocumentElement.GetAttribute("doestitleusenewdatareferencemodel").GetBoolSafely(false);

                // Falls back to a fixed footer text when the attribute is absent or empty.
                this.FooterTextForCompanyName = xmld.DocumentElement.GetAttribute("footertextcompanyname");
                if (string.IsNullOrEmpty(this.FooterTextForCompanyName))
                {
                    //use the default value according to the base year. We can change
                    //defaults if we need to
                    this.FooterTextForCompanyName = "Solritia Dalnovik. All Rights Reserved.";
                }



                //now the rest
                this.ExtensionDLL = xmld.DocumentElement.GetAttribute("ExtensionDLL");
                //Add the version number to the extensionDLL attribute
                if (!string.IsNullOrEmpty(this.ExtensionDLL))
                    this.ExtensionDLL = Path.GetFileNameWithoutExtension(this.ExtensionDLL) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.ExtensionDLL);

                // A named assembly gets the product version inserted before its extension, e.g.
                // "Panes.dll" with version "7.1" becomes "Panes-7.1.dll". The default library name
                // is used without a version suffix. The same rule applies to the risk, tip,
                // diagnostic and custom PSL assemblies below.
                this.ProgramStepPaneAssemblyName = xmld.DocumentElement.GetAttribute("pspaneassemblyname");
                if (string.IsNullOrEmpty(this.ProgramStepPaneAssemblyName))
                {
                    //backwards compatible 
                    this.ProgramStepPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
                }
                else
                {
                    //Add the version number to the extensionDLL attribute
                    this.ProgramStepPaneAssemblyName = Path.GetFileNameWithoutExtension(this.ProgramStepPaneAssemblyName) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.ProgramStepPaneAssemblyName);
                }

                this.RiskPaneAssemblyName = xmld.DocumentElement.GetAttribute("riskpaneassemblyname");
                if (string.IsNullOrEmpty(this.RiskPaneAssemblyName))
                {
                    //backwards compatible 
                    this.RiskPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
                }
                else
                {
                    //Add the version number to the extensionDLL attribute
                    this.RiskPaneAssemblyName = Path.GetFileNameWithoutExtension(this.RiskPaneAssemblyName) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.RiskPaneAssemblyName);
                }

                this.TipPaneAssemblyName = xmld.DocumentElement.GetAttribute("tippaneassemblyname");
                if (string.IsNullOrEmpty(this.TipPaneAssemblyName))
                {
                    //backwards compatible 
                    this.TipPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
                }
                else
                {
                    //Add the version number to the extensionDLL attribute
                    this.TipPaneAssemblyName = Path.GetFileNameWithoutExtension(this.TipPaneAssemblyName) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.TipPaneAssemblyName);
                }

                this.DiagnosticPaneAssemblyName = xmld.DocumentElement.GetAttribute("diagnosticpaneassemblyname");
                if (string.IsNullOrEmpty(this.DiagnosticPaneAssemblyName))
                {
                    //backwards compatible 
                    this.DiagnosticPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
                }
                else
                {
                    //Add the version number to the extensionDLL attribute
                    this.DiagnosticPaneAssemblyName = Path.GetFileNameWithoutExtension(this.DiagnosticPaneAssemblyName) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.DiagnosticPaneAssemblyName);
                }

                this.CustomPSLPaneAssemblyName = xmld.DocumentElement.GetAttribute("custompslpaneassemblyname");
                if (string.IsNullOrEmpty(this.CustomPSLPaneAssemblyName))
                {
                    //backwards compatible 
                    this.CustomPSLPaneAssemblyName = "Galdalin.KnowledgeCoach.TitleControlLibrary.dll";
                }
                else
                {
                    //Add the version number to the extensionDLL attribute
                    this.CustomPSLPaneAssemblyName = Path.GetFileNameWithoutExtension(this.CustomPSLPaneAssemblyName) + "-" + CommonFunctions.GetProductVersionToString() + Path.GetExtension(this.CustomPSLPaneAssemblyName);
                }

                // Class names fall back to fixed defaults only when the attribute is absent or
                // empty. Unlike assembly names, they are used exactly as given.
                this.ProgramStepPaneClassName = xmld.DocumentElement.GetAttribute("pspaneclassname");
                if (string.IsNullOrEmpty(this.ProgramStepPaneClassName))
                {
                    //old way hard coded  
                    this.ProgramStepPaneClassName = "ProgramStepHelper";
                }

                this.RiskPaneClassName = xmld.DocumentElement.GetAttribute("riskpaneclassname");
                if (string.IsNullOrEmpty(this.RiskPaneClassName))
                {
                    //old way hard coded 
                    this.RiskPaneClassName = "AddRiskControl";
                }

                this.TipPaneClassName = xmld.DocumentElement.GetAttribute("tippaneclassname");
                if (string.IsNullOrEmpty(this.TipPaneClassName))
                {
                    //old way hard coded 
                    this.TipPaneClassName = "TipControl";
                }

                this.DiagnosticPaneClassName = xmld.DocumentElement.GetAttribute("diagnosticpaneclassname");
                if (string.IsNullOrEmpty(this.DiagnosticPaneClassName))
                {
                    //old way hard coded and backwards compatible 
                    this.DiagnosticPaneClassName = "DiagnosticGrid";
                }

                this.CustomPSLPaneClassName = xmld.DocumentElement.GetAttribute("custompslpaneclassname");
                if (string.IsNullOrEmpty(this.CustomPSLPaneClassName))
                {
                    //old way hard coded and backwards compatible 
                    this.CustomPSLPaneClassName = "CustomLibraryControl";
                }


                // These values are read raw, without trimming.
                this.KCVersionApp = xmld.DocumentElement.GetAttribute("KCVersionApp");
                this.KCVersionContent = xmld.DocumentElement.GetAttribute("KCVersionContent");
                this.PreviousYearTitleVersionID = xmld.DocumentElement.GetAttribute("previousyeartitleid");

                this.ReferenceTag = xmld.DocumentElement.GetAttribute("refTag"); //CPRMulti  3.1: Added to create the reference tag for non-base titles

            }
            catch (Exception err) {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Serializes the title entry to an xml string.
        /// </summary>
        /// <returns></returns>
        public string Serialize() {
            // Returns an empty string instead of throwing. When the inner Serialize fails it
            // returns null, and the OuterXml access then throws into this catch.
            try {
                var xmlDoc = new XmlDocument();
                return Serialize(xmlDoc).OuterXml;
            }
            catch (Exception err) {
                GaldalinTrace.WriteException(err);
            }

            return string.Empty;

        }

        /// <summary>
        /// Writes the title entry to the binder
        /// </summary>
        /// <param name="xmlDoc"></param>
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            try
            {
                // A null document throws here, which is traced, and the method returns null.
                var titleElement = (XmlElement)xmlDoc.CreateElement("title");
                titleElement.SetAttribute("titleid", this.ID);
                titleElement.SetAttribute("licenseid", this.LicenceGuid);
                titleElement.SetAttribute("year", this.Year);
                titleElement.SetAttribute("name", this.Name);
                // The "cchreleasedate" attribute carries MELRILIXReleaseDate.
                titleElement.SetAttribute("cchreleasedate", this.MELRILIXReleaseDate);
                titleElement.SetAttribute("datereleased", this.DateReleased);
                titleElement.SetAttribute("status", this.Status.ToString());
                titleElement.SetAttribute("datecreated", this.DateCreated);
                titleElement.SetAttribute("dateapproved", this.DateApproved);
                titleElement.SetAttribute("version", this.Version);

                //3.0 - 110613 - Added ExtensionDLL, on a title level attribute
                titleElement.SetAttribute("extensiondll", this.ExtensionDLL);
                // Written as "True" or "False". The reader also accepts "X" as true for older XML.
                // Only this subset of properties is written; type, pane names and version tags are
                // not.
                titleElement.SetAttribute("allowtitlewithothertitle", this.AllowThisTitleWithOnlyOtherTitleInBinder.ToString());

                return titleElement;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return null;
        }

        #endregion

        #region "IDisposable"

        /// <summary>
        /// dispose our resources
        /// </summary>
        public void Dispose() {
            try
            {
                // The list is cleared, not nulled, so calling Dispose twice does no harm.
                this.InCompatibleTitles.Clear();
            }
            catch (Exception err) {
                GaldalinTrace.WriteException(err);
            }
        }

        #endregion

        /// <summary>
        /// A released title is always usable. Any other status is usable only when the caller
        /// permits unreleased titles.
        /// </summary>
        public bool CanUse(bool canUserInsertUnReleased) {
            //check to see if this title can be used or not
            if (this.Status != TitleStatus.Released && !canUserInsertUnReleased) {
                //return false, this has no access permissions
                return false;
            }

            //return true, this is released or permissions were granted
            return true;
        }


        /// <summary>
        /// This method ensures this is nice for databinding
        /// Display Year and name
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            //return the contents
            return this.Year + " " + this.Name;
        }

        #region "IComparable"

        /// <summary>
        /// implementation of the Icomparable interface
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(BaseTitleVersionData other) {

            //return the comparator here, get the date
            DateTime otherReleaseDate = DateTime.Parse(other.MELRILIXReleaseDate);
            // Both release dates must parse with DateTime.Parse under the current culture; the
            // empty default throws FormatException. Titles are ordered by release date, earliest
            // first.
            DateTime thisReleaseDate = DateTime.Parse(this.MELRILIXReleaseDate);

            return thisReleaseDate.CompareTo(otherReleaseDate);
        }

        #endregion

    }

}
