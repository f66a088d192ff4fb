using System;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// 
    /// Program Step Pane Delegates
    /// 
    /// </summary>

    [Serializable]
    public delegate void EditRiskDetail(RiskType riskType, string riskXML);
}
