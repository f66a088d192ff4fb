namespace Melrilix.Galdalin.Portal.Services.PortalSearchService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "SearchResultList", Namespace = "http://Galdalin.Net/Portal/BaseList", ItemName = "SearchResult")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchResultList : System.Collections.Generic.List<Melrilix.Galdalin.Portal.Services.PortalSearchService.SearchResult>
    {
    }
}
