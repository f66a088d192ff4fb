namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    /// <summary>
    /// Undefined is the default; each journal entry kind has a matching detail kind.
    /// </summary>
    public enum GaldalinTbElementType
    {
        Undefined,
        Period,
        Account,
        Lead,
        Sublead,
        TaxLine,
        Classification,
        Aje,
        Paje,
        Rje,
        Tje,
        Eje,
        AjeDetail,
        PajeDetail,
        RjeDetail,
        TjeDetail,
        EjeDetail,
        Uadjbl,
        // What Xpath.GetNodeType gives for an unrecognised name; numbered nowhere in the tree: takes the next free number.
        Unknown = 18
    }
}
