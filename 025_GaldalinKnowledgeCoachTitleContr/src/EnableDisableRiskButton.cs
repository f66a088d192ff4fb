using System;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// A custom delegate 
    /// </summary>
    [Serializable]
    public delegate void EnableDisableRiskButton(bool isEnabled);
}
