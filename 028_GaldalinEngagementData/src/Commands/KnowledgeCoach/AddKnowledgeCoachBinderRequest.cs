/*
 * Wraps a single KnowledgeCoachDataModel as the payload of an add-binder request; the property
 * stores and returns that instance with no check or copy.
 */
using Galdalin.Engagement.Data.DataModels.WmBin;


namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    public class AddKnowledgeCoachBinderRequest
    {
        private KnowledgeCoachDataModel m_DataModel;
        public KnowledgeCoachDataModel DataModel
        {
            get
            {
                return m_DataModel;
            }
            set
            {
                m_DataModel = value;
            }
        }
    }
}
