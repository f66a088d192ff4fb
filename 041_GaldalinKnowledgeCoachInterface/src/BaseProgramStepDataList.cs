/*
 * Holds one level of a tree of program steps as an observable collection; each step's
 * ChildProgramSteps is another list of this type, and ParentProgramStepData points back at the
 * step that owns the level. The ID, name and parent lookups all walk the tree depth-first,
 * checking a step before its descendants and returning the first hit. Serialize and
 * SerilaizeSelected wrap each step's own XML in a "programsteps" element, while Deserialize reads
 * the "programsteps/programstep" children of a node and lets each new step read its own nested
 * levels. Serialize, SerilaizeSelected and Clone cast every item to BaseProgramStepData, so an
 * item of another type raises an exception that is traced.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using System.Collections.ObjectModel;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Base class for list of program steps.
    /// Has indexer which can be used to get the specific Isntance of ProgramStepData 
    /// </summary>
    public class BaseProgramStepDataList : ObservableCollection<IProgramStepData>, IDisposable
    {

        /// <summary>
        /// Initializes the data member for ProgramStepDataList with the parent program step's reference.
        /// </summary>
        /// <param name="psParentData">parent program step's reference</param>
        public BaseProgramStepDataList(IProgramStepData psParentData)
        {
            // Only the reference is kept; the constructor does not attach this list to the
            // parent's ChildProgramSteps.
            ParentProgramStepData = psParentData;
        }

        #region Property

        /// <summary>
        /// Indexer which can be used to get the specific Isntance of ProgramStepData
        /// </summary>
        public IProgramStepData this[string programStepId]
        {
            // Searches the whole subtree in pre-order, not just this level. For example, with
            // [A(children [B]), C], looking up "B" fails on A's ID, then searches A's children and
            // returns B before C is ever checked. The result is null when nothing matches.
            get
            {
                IProgramStepData programstepData = null;
                foreach (IProgramStepData t_progarmStepData in this)
                {
                    if (t_progarmStepData.ID.IsStringEqual(programStepId))
                        return t_progarmStepData;
                    if (t_progarmStepData.ChildProgramSteps != null && t_progarmStepData.ChildProgramSteps.Count > 0)
                    {
                        // Descends only when the step has at least one child; the helper recurses
                        // through all deeper levels.
                        programstepData = SearchInChildProgramStep(t_progarmStepData.ChildProgramSteps, programStepId);
                        if (programstepData != null)
                            return programstepData;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Has no access modifier, so it is private; Dispose clears it.
        /// </summary>
        IProgramStepData ParentProgramStepData { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the first step in pre-order whose Name matches. Exceptions rethrown by the
        /// recursive helper are traced here and turn into a null result.
        /// </summary>
        public IProgramStepData GetProgramStepByName(string programStepName)
        {
            try
            {
                return SearchInProgramStepsByName(this, programStepName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns null for a null or empty list, so it can be called on any step's
        /// ChildProgramSteps without checking it first. Exceptions are rethrown to
        /// GetProgramStepByName.
        /// </summary>
        private IProgramStepData SearchInProgramStepsByName(BaseProgramStepDataList programStepList, string programStepName)
        {
            try
            {
                IProgramStepData programstepData = null;
                if (programStepList == null || programStepList.Count == 0)
                    return null;
                foreach (IProgramStepData t_progarmStepData in programStepList)
                {
                    if (t_progarmStepData.Name.IsStringEqual(programStepName))
                        return t_progarmStepData;
                    programstepData = SearchInProgramStepsByName(t_progarmStepData.ChildProgramSteps, programStepName);
                    if (programstepData != null)
                        return programstepData;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }
        /// <summary>
        /// ID search used by the indexer; same pre-order walk as the name search, and a null list
        /// ends that branch with null.
        /// </summary>
        private IProgramStepData SearchInChildProgramStep(BaseProgramStepDataList programStepList, string programStepId)
        {
            try
            {
                IProgramStepData programstepData = null;
                if (programStepList == null)
                    return null;
                foreach (IProgramStepData t_progarmStepData in programStepList)
                {
                    if (t_progarmStepData.ID.IsStringEqual(programStepId))
                        return t_progarmStepData;
                    programstepData = SearchInChildProgramStep(t_progarmStepData.ChildProgramSteps, programStepId);
                    if (programstepData != null)
                        return programstepData;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// A match at the top level returns null; otherwise the step whose direct child has the
        /// given ID is returned.
        /// </summary>
        public IProgramStepData GetParentProgramStepData(string programStepId, BaseProgramStepDataList programStepDataList)
        {
            // Looks at the direct children with Any before recursing, so the step that owns the
            // match is returned. For example, with [A(children [B(children [C])])] and ID "C": A
            // does not match and its children hold no C, so the search recurses into [B]; B's
            // children contain C, so B is returned. Exceptions are rethrown, not traced.
            try
            {
                foreach (IProgramStepData programstepdata in programStepDataList)
                {
                    if (programstepdata.ID.IsStringEqual(programStepId))
                        return null;
                    if (programstepdata.ChildProgramSteps != null && programstepdata.ChildProgramSteps.Count > 0)
                    {
                        if (programstepdata.ChildProgramSteps.Any(child => child.ID.IsStringEqual(programStepId)))
                            return programstepdata;
                        IProgramStepData t_progarmStepData = GetParentProgramStepData(programStepId, programstepdata.ChildProgramSteps);
                        if (t_progarmStepData != null)
                            return t_progarmStepData;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }
        /// <summary>
        /// Returns programStepData when one of its direct children has the ID; otherwise it
        /// recurses into each child in turn, treating that child as the candidate parent.
        /// </summary>
        private IProgramStepData GetParentProgramStepData(IProgramStepData programStepData, string programStepId)
        {
            try
            {
                IProgramStepData t_programStepData = null;
                foreach (IProgramStepData t_progarmStepData in programStepData.ChildProgramSteps)
                {
                    if (t_progarmStepData.ID.IsStringEqual(programStepId))
                        return programStepData;
                    if (programStepData.ChildProgramSteps != null && programStepData.ChildProgramSteps.Count > 0)
                    {
                        t_programStepData = GetParentProgramStepData(t_progarmStepData, programStepId);
                        if (t_programStepData != null)
                            return t_programStepData;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Serializes the ProgramStepDataList to create an "programsteps" node for contained program steps.
        /// </summary>
        /// <param name="xmlDocument">xml document that can be used to create the node</param>
        /// <returns>'programsteps' node for contained program steps</returns>
        public virtual XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                // Created with an empty namespace; an empty list still yields an empty
                // "programsteps" element.
                XmlNode programStepDataListNode = xmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "programsteps", string.Empty);
                foreach (IProgramStepData programStepData in this)
                {
                    // A step whose own serialization failed returns null and is left out; the
                    // other steps are still written.
                    XmlNode node = ((BaseProgramStepData)programStepData).Serialize(ref xmlDocument);
                    if (node != null)
                    {
                        programStepDataListNode.AppendChild(node);
                    }
                }
                return programStepDataListNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Serializes the selection state of the ProgramStepDataList to create an "programsteps" node for contained program steps.
        /// </summary>
        /// <param name="xmlDocument">xml document that can be used to create the node</param>
        /// <returns>'programsteps' node for contained program steps</returns>
        public virtual XmlNode SerilaizeSelected(ref XmlDocument xmlDocument)
        {
            try
            {
                // Writes only id and selected per step. BaseProgramStepData.SerializeSelected
                // nests children in their own "programsteps" element, so the output has the same
                // shape Deserialize reads.
                XmlNode programStepDataListNode = xmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "programsteps", string.Empty);
                foreach (IProgramStepData programStepData in this)
                {
                    XmlNode node = ((BaseProgramStepData)programStepData).SerializeSelected(ref xmlDocument);
                    if (node != null)
                    {
                        programStepDataListNode.AppendChild(node);
                    }
                }
                return programStepDataListNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// deserializes the node to create the ProgramStepDataList with contained program steps.
        /// </summary>
        /// <param name="node">node with the 'programsteps/programstep' nodes</param>
        public virtual void Deserialize(XmlNode node)
        {
            try
            {
                // The relative path matches only programstep elements under a direct
                // "programsteps" child of node, so the caller passes the parent element, not the
                // "programsteps" element itself. Deeper levels are read when
                // BaseProgramStepData.Deserialize calls this method again on its own element.
                XmlNodeList nodeList = node.SelectNodes(@"programsteps/programstep");
                BaseProgramStepData programStepData = null;
                if (nodeList != null && nodeList.Count > 0)
                {
                    foreach (XmlNode childNode in nodeList)
                    {
                        programStepData = new BaseProgramStepData(this);
                        programStepData.Deserialize(childNode as XmlElement);
                        // BaseProgramStepData.Deserialize returns early, leaving ID empty, when
                        // the "id" attribute is missing or empty, so such nodes are dropped here.
                        if (programStepData.ID != string.Empty)
                            this.Add(programStepData);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Make the copy of this ProgramStepDataList class object.
        /// </summary>
        /// <param name="parentProgramStep">parent program step's reference.</param>
        /// <returns>copied program step list.</returns>
        public BaseProgramStepDataList Clone(BaseProgramStepData parentProgramStep)
        {
            try
            {
                // BaseProgramStepData.Clone adds each copy to the list it is given, so this loop
                // needs no Add of its own.
                BaseProgramStepDataList programStepDataList = new BaseProgramStepDataList(parentProgramStep);
                foreach (IProgramStepData programstepdata in this)
                {
                    ((BaseProgramStepData)programstepdata).Clone(programStepDataList);
                }
                return programStepDataList;
            }
            catch (Exception ex)
            {
                // Unlike most methods here, the exception is traced and then rethrown to the
                // caller.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns ProgramStepData object based on the programstep id.
        /// </summary>
        /// <param name="programStepList">list of program steps</param>
        /// <param name="strPSID">program step id</param>
        /// <returns>program step</returns>
        public IProgramStepData GetProgramStepBasedOnID(BaseProgramStepDataList programStepList, string strPSID)
        {
            try
            {
                // Recurses in pre-order like the indexer. A null strPSID or step ID throws inside
                // the loop; the exception is traced and the search ends with null.
                foreach (IProgramStepData programstepdata in programStepList)
                {
                    // The step is returned when its trimmed, upper-cased ID equals the trimmed,
                    // upper-cased strPSID.
                    if (strPSID.Trim().ToUpper() == programstepdata.ID.Trim().ToUpper())
                    {
                        return programstepdata;
                    }
                    if (programstepdata.ChildProgramSteps != null && programstepdata.ChildProgramSteps.Count > 0)
                    {
                        IProgramStepData t_progarmStepData = GetProgramStepBasedOnID(programstepdata.ChildProgramSteps, strPSID);
                        if (t_progarmStepData != null)
                        {
                            return t_progarmStepData;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Copies the IsSelected flag of the program to the target destination
        /// </summary>
        /// <param name="targetList"></param>
        public void CopyIsSelected(BaseProgramStepDataList targetList)
        {
            try
            {
                // For each source step, the target indexer searches the whole target tree, so a
                // step is matched by ID wherever it sits there. The source step's children are
                // then copied against the same full target list, and they are visited only when
                // their parent was found. Any exception stops the whole copy.
                foreach (IProgramStepData ps in this)
                {
                    IProgramStepData targetps = targetList[ps.ID];
                    if (targetps != null)
                    {
                        targetps.IsSelected = ps.IsSelected;
                        (ps.ChildProgramSteps as BaseProgramStepDataList).CopyIsSelected(targetList);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Clean-up the data members
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Clear removes the steps from this list without disposing them, and raises the
                // collection's reset notification.
                this.Clear();
                ParentProgramStepData = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

    }
}
