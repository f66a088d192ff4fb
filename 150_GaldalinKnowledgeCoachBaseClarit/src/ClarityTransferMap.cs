/*
 * Holds the settings of one transfer read from the rollforward map: source and target container
 * keys and collections, flag options, and a map of property keys. The constructor creates an empty
 * PropertyMapList, so callers can add entries at once. ClarityMapHelper fills every member except
 * IsAfterOpenTransfer, which stays false unless a caller sets it.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public class ClarityTransferMap
    {
        public ClarityTransferMap()
        {
            PropertyMapList = new Dictionary<string, string>();
        }

        /// <summary>
        /// ClarityMapHelper fills this with trimmed, upper-cased source keys mapped to target keys.
        /// </summary>
        public Dictionary<string, string> PropertyMapList
        {
            get;
            set;
        }
        public string SourceContainer
        {
            get;
            set;
        }

        public string SourceCollection
        {
            get;
            set;
        }

        public string TargetContainer
        {
            get;
            set;
        }

        public string TargetCollection
        {
            get;
            set;
        }

        public bool IncludeCustom
        {
            get;
            set;
        }

        public bool IncludeAllRows
        {
            get;
            set;
        }

        public bool AssignNewIDForCustom
        {
            get;
            set;
        }

        public bool TransferAll
        {
            get;
            set;
        }

        public bool IsAfterOpenTransfer
        {
            get;
            set;
        }

        
    }
}
