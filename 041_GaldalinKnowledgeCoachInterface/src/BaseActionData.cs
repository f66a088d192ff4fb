/*
 * Base for action data with no-op serialization hooks: Serialize returns an empty string and
 * Deserialize ignores its input, both virtual for derived types to override.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class BaseActionData
    {
        #region Public Methods

        public virtual string Serialize()
        {
            return string.Empty;
        }

        public virtual void Deserialize(string nodeXML)
        {

        }

        #endregion
    }
}
