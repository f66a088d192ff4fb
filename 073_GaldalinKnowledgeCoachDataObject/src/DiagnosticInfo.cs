/*
 * Extends a diagnostic record with the location it refers to: element, row and cell identifiers
 * plus a table index, where empty strings and -1 mean no location. Serialize and Deserialize wrap
 * the base class's XML handling, writing or reading these four values as the attributes eid, cid,
 * rid and tableindex on the same element. Errors in either direction go to the trace instead of
 * propagating.
 */
using System;
using System.Xml;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class DiagnosticInfo:DiagnosticData
    {
        #region Constructor
        public DiagnosticInfo()
            : base()
        {
        }

        /// <summary>
        /// Copies the rule data from an existing diagnostic and resets the location to none, so a
        /// caller with a location must set it afterwards.
        /// </summary>
        public DiagnosticInfo(DiagnosticData data)
        {
            ElementID = string.Empty;
            RowID = string.Empty;
            CellID = string.Empty;
            TableIndex = -1;
            ID = data.ID;
            RuleID = data.RuleID;
            Description = data.Description;
            DiagnosticText = data.DiagnosticText;
            Expression = data.Expression;
            OtherInformation = data.OtherInformation;
            Type = data.Type;
        }
        #endregion

        #region Properties
        public string ElementID { get; set; }
        public string RowID { get; set; }
        public string CellID { get; set; }
        public int TableIndex { get; set; }
        #endregion

        public override XmlNode Serialize(XmlDocument xmlDoc)
        {
            try
            {
                // If the base node is not an element, the cast yields null, the next line throws,
                // and the catch returns null rather than a partial node.
                XmlElement diagnosticNode = base.Serialize(xmlDoc) as XmlElement;
                diagnosticNode.SetAttribute("eid", ElementID);
                diagnosticNode.SetAttribute("cid", CellID);
                diagnosticNode.SetAttribute("rid", RowID);
                diagnosticNode.SetAttribute("tableindex", TableIndex.ToString());
                return diagnosticNode;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return null;
            }
        }

        public override void Deserialize(XmlNode node)
        {
            try
            {
                base.Deserialize(node);
                ElementID = (node as XmlElement).GetAttribute("eid");
                CellID = (node as XmlElement).GetAttribute("cid");
                RowID = (node as XmlElement).GetAttribute("rid");
                // -1 is passed as the fallback, the same no-table value the constructors use.
                TableIndex = CommonFunctions.GetIntSafely((node as XmlElement).GetAttribute("tableindex"), -1);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Builds a diagnostic not produced by a rule: the description doubles as the text, RuleID
        /// is the literal "&lt;None&gt;" and no location is set.
        /// </summary>
        public static DiagnosticInfo GetStaticDiagnosticsInfo(string diagID, string diagDescription, string diagType)
        {
            DiagnosticInfo info = new DiagnosticInfo();
            try
            {
                info.ID = diagID;
                info.Description = diagDescription;
                info.DiagnosticText = diagDescription;
                info.RuleID = "<None>";
                info.Type = diagType;
                info.CellID = string.Empty;
                info.ElementID = string.Empty;
                info.RowID = string.Empty;
                info.TableIndex = -1;

                return info;
            }
            catch
            {
                return null;
            }
        }
    }
}
