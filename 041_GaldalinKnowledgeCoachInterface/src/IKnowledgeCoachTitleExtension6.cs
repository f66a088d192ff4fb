/*
 * Adds custom program step transfer per workpaper instance, passed in as an XML string and
 * returned as an XElement. It also adds content appending and two renaming lookups whose out flag
 * reports whether the name or tag changed.
 */
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension6 : IKnowledgeCoachTitleExtension5
    {
        void InsertAllCustomProgramSteps(string wpInstanceID, string customProgramStepsXML);
        XElement GetAllCustomProgramSteps(string wpInstanceID);
        void AppendContentThroughExtensionCode(IObjectCollection collection, IObjectCollection userCustomizationList);
        string GetNewPropertyName(string workpaperRefTag, string collectionName, string oldPropertyName, out bool bChanged);
        string GetNewObjectRefTag(string oldObjectRefTag, out bool bChanged);
    }
}
