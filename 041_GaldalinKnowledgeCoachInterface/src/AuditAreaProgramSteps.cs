/*
 * Ties one audit area's name and key to its tree of program steps. It round-trips them as an
 * auditarea XML element, supports a deep Clone, and offers an ID lookup through a dictionary. The
 * dictionary starts empty and nothing in this class fills it, so SearchProgramStepData finds only
 * entries other code has added, under trimmed upper-case IDs. Serialize, Deserialize and Clone
 * rethrow after tracing, while the constructor, UpdateLibraryToWorkpaper and Dispose trace and
 * swallow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class AuditAreaProgramSteps : IDisposable
    {
        #region Constructor
        /// <summary>
        /// ProgramSteps starts null here, and Serialize and Clone dereference it, so a default
        /// instance needs Deserialize or an assigned list before either is called. Deserialize
        /// creates the list when it is null.
        /// </summary>
        public AuditAreaProgramSteps()
        {
            this.AuditName = string.Empty;
            this.AuditKey = string.Empty;
            this.ProgramSteps = null;
            this.ProgramStepSearchDictonary = new Dictionary<string, IProgramStepData>();
        }


        /// <summary>
        /// Keeps the given step list by reference rather than copying it.
        /// </summary>
        public AuditAreaProgramSteps(string auditName, string auditKey, BaseProgramStepDataList programStepDataList)
        {
            try
            {
                this.AuditName = auditName;
                this.AuditKey = auditKey;
                this.ProgramSteps = programStepDataList;
                this.ProgramStepSearchDictonary = new Dictionary<string, IProgramStepData>();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Properties
        public string AuditName
        {
            get;
            set;
        }

        public string AuditKey
        {
            get;
            set;
        }
        public BaseProgramStepDataList ProgramSteps
        {
            get;
            set;
        }

        public Dictionary<string, IProgramStepData> ProgramStepSearchDictonary
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Normalizes the id by trimming and upper-casing, so entries must be stored under keys
        /// already in that form; for example " ps1 " looks up "PS1". A null id throws here, and
        /// nothing in this method catches it.
        /// </summary>
        public IProgramStepData SearchProgramStepData(string id)
        {
            IProgramStepData result = null;

            if (this.ProgramStepSearchDictonary != null
                && this.ProgramStepSearchDictonary.TryGetValue(id.Trim().ToUpper(), out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Copies IsSelected from each source step onto the step with the same ID in this area's
        /// list. It recurses into the source step's children only when a matching step was found
        /// and is not deleted. The children are looked up through the same ProgramSteps indexer.
        /// </summary>
        public void UpdateLibraryToWorkpaper(BaseProgramStepDataList sourceProgramSteps)
        {
            try
            {
                IProgramStepData progStep = null;
                if (sourceProgramSteps != null && sourceProgramSteps.Count > 0)
                {
                    foreach (IProgramStepData data in sourceProgramSteps)
                    {
                        if (data.ID != null)
                            progStep = this.ProgramSteps[data.ID];
                        if (progStep != null && !progStep.IsDeleted)
                        {
                            progStep.IsSelected = data.IsSelected;
                            this.UpdateLibraryToWorkpaper(data.ChildProgramSteps);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion



        #region Cloning
        /// <summary>
        /// The steps are deep-copied through Clone(null). The copy gets a fresh, empty search
        /// dictionary from the default constructor, since no entries are carried over.
        /// </summary>
        public AuditAreaProgramSteps Clone()
        {
            try
            {
                AuditAreaProgramSteps newObj = new AuditAreaProgramSteps();
                newObj.AuditName = this.AuditName;
                newObj.AuditKey = this.AuditKey;
                //Deep copy the program steps
                newObj.ProgramSteps = this.ProgramSteps.Clone(null);

                return newObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Serialize DeSerialize
        /// <summary>
        /// Writes key and name attributes on a new auditarea element, then appends the step list's
        /// node only when that node is not null.
        /// </summary>
        public System.Xml.XmlNode Serialize(ref System.Xml.XmlDocument xmlDocument, bool bIsRefresh)
        {

            try
            {
                // create the root node
                System.Xml.XmlNode newNode = xmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "auditarea", string.Empty);

                //create the properties
                System.Xml.XmlAttribute attrib = (System.Xml.XmlAttribute)xmlDocument.CreateNode(System.Xml.XmlNodeType.Attribute, "key", string.Empty);
                attrib.InnerText = this.AuditKey;

                newNode.Attributes.Append(attrib);

                attrib = (System.Xml.XmlAttribute)xmlDocument.CreateNode(System.Xml.XmlNodeType.Attribute, "name", string.Empty);
                attrib.InnerText = this.AuditName;

                newNode.Attributes.Append(attrib);
                System.Xml.XmlNode programStepNode = this.ProgramSteps.Serialize(ref xmlDocument);
                if (programStepNode != null)
                    newNode.AppendChild(programStepNode);

                return newNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// A null element is ignored. The step list deserializes from the auditarea element itself,
        /// mirroring Serialize, which appends the steps' node directly under it.
        /// </summary>
        public void Deserialize(System.Xml.XmlElement xmlNode)
        {
            try
            {

                if (ReferenceEquals(xmlNode, null))
                {
                    return;
                }
                this.AuditKey = xmlNode.GetAttribute("key");
                this.AuditName = xmlNode.GetAttribute("name");
                if (this.ProgramSteps == null)
                {
                    this.ProgramSteps = new BaseProgramStepDataList(null);
                }
                this.ProgramSteps.Deserialize(xmlNode);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the step list and clears the dictionary, then nulls both; a second call does
        /// nothing because both are null-checked.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.ProgramSteps != null)
                {
                    this.ProgramSteps.Dispose();
                }
                this.ProgramSteps = null;
                if (this.ProgramStepSearchDictonary != null)
                {
                    this.ProgramStepSearchDictonary.Clear();
                }
                this.ProgramStepSearchDictonary = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
