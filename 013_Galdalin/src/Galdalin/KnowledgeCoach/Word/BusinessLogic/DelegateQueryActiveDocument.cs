namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Делегат для запроса о том, является ли активный вордовский или раскрывающий html документ
    /// рабочей бумагой.
    /// </summary>
    public delegate bool DelegateQueryActiveDocument();
}
