// Stands in for Microsoft.Office.Tools.ICachedDataProvider (VSTO, Microsoft.Office.Tools.Common.dll): the document's
// data cache that the generated code of a document customization (038) fills and watches. The host implements it.
namespace Microsoft.Office.Tools
{
    public partial interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object component);
        void StartCaching(object component, string memberName);
        void StopCaching(object component, string memberName);
        bool IsCached(object component, string memberName);
        bool NeedsFill(object component, string memberName);
    }
}
