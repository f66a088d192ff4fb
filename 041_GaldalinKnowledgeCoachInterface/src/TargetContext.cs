using System;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Holds the context for one target at which it has to drilldown.
    /// </summary>
    public class TargetContext : IDisposable
    {
        /// <summary>
        /// WorkPaperDefinition that is to be drilled down to.
        /// </summary>
        public string WorkPaperDefination
        {
            get;
            set;
        }

        /// <summary>
        /// TableDefinition that is to be drilled down to.
        /// </summary>
        public string TableDefinationRefTag
        {
            get;
            set;
        }

        /// <summary>
        /// The row/cell that should be highlighted.
        /// </summary>
        public string RowID
        {
            get;
            set;
        }

        /// <summary>
        /// The rowKey of table after adding breakdown, which only change when add breakdown in table
        /// </summary>
        public string RowKey
        {
            get;
            set;
        }

        /// <summary>
        /// The cell to be highlinghted in addition to row.
        /// </summary>
        public string CellID
        {
            get;
            set;
        }

        /// <summary>
        /// Signature information of the table.
        /// </summary>
        public string DataInformation
        {
            get;
            set;
        }

        /// <summary>
        /// The DrillDownType
        /// </summary>
        public DrillDownTargetType DrillDownType
        {
            get;
            set;
        }

        /// <summary>
        /// Constructs the target context.
        /// The target context XML is supposed to look like the following.
        /// &lt;tgtcnt wpreftag="WorkPaperDefationForTb0.1" tablereftag="TableDefinationRefTag" cellid="cell0this" datainfo="rowIndexLookedUp:10" &gt;
        /// </summary>
        /// <param name="element">XmlElement that provides all the details</param>
        public void DeSerialize(XmlElement element)
        {
            try
            {
                //override the default type at construction time
                this.DrillDownType = DrillDownTargetType.DrillToCell;

                // GetAttribute returns an empty string for a missing attribute, so these fields
                // are never null after this. RowID is not read here.
                WorkPaperDefination = element.GetAttribute("wpreftag");
                TableDefinationRefTag = element.GetAttribute("tablereftag");
                CellID = element.GetAttribute("cellid");
                DataInformation = element.GetAttribute("datainfo");
                RowKey = element.GetAttribute("rowkey");

                string strDrillDownType = element.GetAttribute("drilltype");
                if (!string.IsNullOrEmpty(strDrillDownType))
                {
                    // Parsing ignores case; an unknown name throws, is traced, and leaves the
                    // DrillToCell default with every other field already set.
                    DrillDownType = (DrillDownTargetType)Enum.Parse(typeof(DrillDownTargetType), strDrillDownType, true);
                }
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
            }
        }


        #region IDisposable Members

        public void Dispose()
        {
            // Nothing to do currently.
        }

        #endregion
    }
}
