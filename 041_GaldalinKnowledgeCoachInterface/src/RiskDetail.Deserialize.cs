namespace Galdalin.KnowledgeCoach.Interface
{
    public partial class RiskDetail
    {
        /// <summary>The full Deserialize of a risk's XML string, which Deserialize(string, bool) names (declared
        /// nowhere in the tree): the whole risk is read.</summary>
        public void Deserialize(string xmlNodeString)
        {
            Deserialize(xmlNodeString, true);
        }
    }
}
