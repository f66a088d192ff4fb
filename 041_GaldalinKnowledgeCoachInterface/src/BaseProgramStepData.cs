using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Base class for program step containing its properties and child program steps 
    /// </summary>
    public class BaseProgramStepData : IProgramStepData, IDisposable
    {
        /// <summary>
        /// initializes data member for ProgramStepData
        /// </summary>
        public BaseProgramStepData(BaseProgramStepDataList parentProgramStepList)
        {
            // Failures while setting defaults are only traced, so a caller can receive a step
            // whose later fields are still unset, including a null ChildProgramSteps.
            try
            {
                // Every string field starts empty rather than null, so Serialize can write
                // attributes and string comparisons can run on a new step.
                this.ID = String.Empty;
                this.Name = String.Empty;
                this.Description = String.Empty;
                this.Assertion = String.Empty;
                this.IsRecommended = false;
                this.IsApplicable = false;
                this.IsSelected = false;
                this.IsDeleted = false;
                this.IsCustomStep = false;
                this.IsStepModified = false;
                this.IsPSFromCSL = false;
                this.IsConvertedStep = false;
                this.TMA = string.Empty;
                this.AuditIds = new List<string>();
                // The parentProgramStepList argument is never stored here, so
                // ParentProgramStepList stays null unless a caller sets it.
                ChildProgramSteps = new BaseProgramStepDataList(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Read and Write program step Id
        /// </summary>
        public string ID
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write program step Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        ///  Read and write program step Description
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        ///  Read and write program step Assertion
        /// </summary>
        public string Assertion
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write whether program step is recommended
        /// </summary>
        public bool IsRecommended
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write whether program step is Applicable or not 
        /// </summary>
        public bool IsApplicable
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write whther program step is Selected or not
        /// </summary>
        public bool IsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Read and set whther program step is Deleted or not
        /// </summary>
        public bool IsDeleted
        {
            get;
            set;
        }


        /// <summary>
        /// Read and set whther program step is a converted step or not
        /// </summary>
        public bool IsConvertedStep
        {
            get;
            set;
        }


        /// <summary>
        /// Read and set whther program step is Custom Step or not
        /// </summary>
        public bool IsCustomStep
        {
            get;
            set;
        }

        /// <summary>
        /// Read and set whther program step is modified or not
        /// </summary>
        public bool IsStepModified
        {
            get;
            set;
        }
        /// <summary>
        /// Read and set whether PS from CSL
        /// </summary>
        public bool IsPSFromCSL
        {
            get;
            set;
        }
        /// <summary>
        /// Read and write the TMA string of the program step
        /// </summary>
        public string TMA
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write the Audt ids
        /// </summary>
        [Obsolete]
        public List<string> AuditIds
        {
            get;
            set;
        }
        /// <summary>
        /// Read and write program step parent's reference
        /// </summary>
        public BaseProgramStepDataList ParentProgramStepList
        {
            get;
            set;
        }

        /// <summary>
        /// Read and write child program steps
        /// </summary>
        public BaseProgramStepDataList ChildProgramSteps
        {
            get;
            set;
        }

        /// <summary>
        /// This escaping does not match standard XML entities: "&amp;" turns into two "&amp;amp;"
        /// tokens, "&lt;" into "&amp;lt:" with a colon, and "&gt;" into " &amp;gt" with a leading
        /// space and no semicolon.
        /// </summary>
        private string ReplaceInvalidCharForXml(string strData)
        {
            try
            {
                if (strData != null && strData != string.Empty)
                {
                    // Ampersands are replaced first so that the ampersands added by the later
                    // replacements are not escaped a second time.
                    strData = strData.Replace("&", "&amp;&amp;");
                    strData = strData.Replace("<", "&lt:");
                    strData = strData.Replace(">", " &gt");
                    strData = strData.Replace("\"", "&quot;");
                    strData = strData.Replace("'", "&apos;");
                }
                return strData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This reverses the custom tokens for display; it is applied to name and desc on load but
        /// not to assertion or tma.
        /// </summary>
        private string ReplaceInvalidCharForRendering(string strData)
        {
            try
            {
                if (strData != null && strData != string.Empty)
                {
                    // Each "&amp;" becomes one "&", so the doubled "&amp;&amp;" token comes back
                    // as "&&" rather than a single "&".
                    strData = strData.Replace("&amp;", "&");
                    strData = strData.Replace("&lt:", "<");
                    strData = strData.Replace(" &gt", ">");
                    strData = strData.Replace("&quot;", "\"");
                    strData = strData.Replace("&apos;", "'");
                }
                return strData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Make the copy of this ProgramStepData class object.
        /// </summary>
        /// <param name="parentProgramStepList">parent program step's reference.</param>
        /// <returns>copied program step</returns>
        public BaseProgramStepData Clone(BaseProgramStepDataList parentProgramStepList)
        {
            // AuditIds is not copied, so the clone keeps the constructor default for it.
            try
            {
                BaseProgramStepData programstep = new BaseProgramStepData(parentProgramStepList);
                programstep.ID = this.ID;
                programstep.Name = this.Name;
                programstep.Description = this.Description;
                programstep.Assertion = this.Assertion;
                programstep.IsRecommended = this.IsRecommended;
                programstep.IsSelected = this.IsSelected;
                programstep.IsApplicable = this.IsApplicable;
                programstep.IsDeleted = this.IsDeleted;
                programstep.IsCustomStep = this.IsCustomStep;
                programstep.IsStepModified = this.IsStepModified;
                programstep.IsPSFromCSL = this.IsPSFromCSL;
                programstep.IsConvertedStep = this.IsConvertedStep;
                programstep.TMA = this.TMA;
                // With a null parent list the copy is built but not attached to any list, and the
                // caller holds the only reference.
                if (parentProgramStepList != null)
                    parentProgramStepList.Add(programstep);
                if (ChildProgramSteps != null)
                {
                    // A fresh list owned by the copy replaces the one the constructor made, so the
                    // cloned children never share a list with the source step.
                    programstep.ChildProgramSteps = new BaseProgramStepDataList(programstep);
                    foreach (IProgramStepData prgStep in ChildProgramSteps)
                    {
                        // The return value is ignored because Clone adds each child to the list
                        // passed in.
                        prgStep.Clone(programstep.ChildProgramSteps);
                    }
                }
                return programstep;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Serializes the program step data and its child program steps.
        /// </summary>
        /// <param name="xmlDocument">xml document that will contain a 'programstep' node</param>
        /// <returns>'programstep' node with the program step's attributes and child program steps</returns>
        public XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlElement programStepDataNode = xmlDocument.CreateElement("programstep");
                programStepDataNode.SetAttribute("id", this.ID);
                programStepDataNode.SetAttribute("name", this.Name);
                programStepDataNode.SetAttribute("desc", this.Description);
                programStepDataNode.SetAttribute("assertion", this.Assertion);
                // Flags are written with bool.ToString(), giving "True" or "False", and
                // Deserialize reads them back with GetBoolSafely.
                programStepDataNode.SetAttribute("recomm", this.IsRecommended.ToString());
                programStepDataNode.SetAttribute("selected", this.IsSelected.ToString());
                programStepDataNode.SetAttribute("applicable", this.IsApplicable.ToString());
                programStepDataNode.SetAttribute("custom", this.IsCustomStep.ToString());
                programStepDataNode.SetAttribute("stepmod", this.IsStepModified.ToString());
                programStepDataNode.SetAttribute("stepfromcsl", this.IsPSFromCSL.ToString());
                programStepDataNode.SetAttribute("cnvtdstep", this.IsConvertedStep.ToString());
                programStepDataNode.SetAttribute("tma", this.TMA);
                // Child steps are appended directly under this element with no "programsteps"
                // wrapper. ChildProgramSteps.Deserialize reads only "programsteps/programstep", so
                // children written here are not found on load.
                if (ChildProgramSteps != null && ChildProgramSteps.Count > 0)
                {
                    foreach (IProgramStepData programstepdata in ChildProgramSteps)
                    {
                        // The cast requires every child to be a BaseProgramStepData; any other
                        // IProgramStepData throws, and the exception is caught below, which
                        // returns null for this whole step.
                        XmlNode node = ((BaseProgramStepData)programstepdata).Serialize(ref xmlDocument);
                        if (node != null)
                        {
                            programStepDataNode.AppendChild(node);
                        }
                    }
                }
                return programStepDataNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Serializes the selection state of the program step and its child program steps.
        /// </summary>
        /// <param name="xmlDocument">xml document that will contain a 'programstep' node</param>
        /// <returns>'programstep' node with 'id' and 'selected' attributes</returns>
        public XmlNode SerializeSelected(ref XmlDocument xmlDocument)
        {
            try
            {

                XmlElement programStepDataNode = xmlDocument.CreateElement("programstep");
                programStepDataNode.SetAttribute("id", this.ID);
                programStepDataNode.SetAttribute("selected", this.IsSelected.ToString());
                if (ChildProgramSteps != null && ChildProgramSteps.Count > 0)
                {
                    // Unlike Serialize, children here are wrapped in a "programsteps" element,
                    // which is the path the list's Deserialize expects.
                    XmlElement childProgramStepsNode = xmlDocument.CreateElement("programsteps");
                    foreach (IProgramStepData programstepdata in ChildProgramSteps)
                    {
                        XmlNode node = ((BaseProgramStepData)programstepdata).SerializeSelected(ref xmlDocument);
                        if (node != null)
                        {
                            childProgramStepsNode.AppendChild(node);
                        }
                    }
                    programStepDataNode.AppendChild(childProgramStepsNode);
                }
                return programStepDataNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Un-serializes the "programstep" node and copies the attribute value in ProgramStepData.
        /// </summary>
        /// <param name="xmlNode">a 'programstep' node</param>
        public void Deserialize(XmlElement xmlNode)
        {
            try
            {
                // A step without an id is left untouched, and BaseProgramStepDataList.Deserialize
                // then drops it because its ID is still empty.
                if (String.IsNullOrEmpty(xmlNode.GetAttribute("id")))
                    return;

                this.ID = xmlNode.GetAttribute("id");
                this.Name = ReplaceInvalidCharForRendering(xmlNode.GetAttribute("name"));
                this.Description = ReplaceInvalidCharForRendering(xmlNode.GetAttribute("desc"));
                this.Assertion = xmlNode.GetAttribute("assertion");
                // A missing or unparsable flag attribute falls back to false.
                this.IsRecommended = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("recomm"), false);

                this.IsCustomStep = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("custom"), false);
                this.IsSelected = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("selected"), false);
                this.IsApplicable = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("applicable"), false);
                this.IsStepModified = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("stepmod"), false);
                this.IsPSFromCSL = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("stepfromcsl"), false);
                this.IsConvertedStep = CommonFunctions.GetBoolSafely(xmlNode.GetAttribute("cnvtdstep"), false);
                this.TMA = xmlNode.GetAttribute("tma");
                // Dispose sets ChildProgramSteps to null, so the list is recreated here before
                // child steps are read into it.
                if (ChildProgramSteps == null)
                    ChildProgramSteps = new BaseProgramStepDataList(this);
                // Children are appended to the existing list without clearing it first, so calling
                // Deserialize twice on one step duplicates its children.
                ChildProgramSteps.Deserialize(xmlNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// clean up the data member
        /// </summary>
        public void Dispose()
        {
            // Children are released before both references are cleared; after this the step must
            // not be serialized or cloned.
            try
            {
                if (ChildProgramSteps != null)
                    ChildProgramSteps.Dispose();
                ChildProgramSteps = null;
                ParentProgramStepList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }

}
