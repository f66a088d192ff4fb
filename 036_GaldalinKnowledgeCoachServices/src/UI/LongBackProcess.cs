/*
 * Declares a void callback signature taking workpapers, binder details, a sender and licence XML.
 */
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Services.UI
{
    public delegate void LongBackProcess(BaseWorkpaperDefinitionList wplist, BinderInfo binderInfo, object sender, string licenceXML);
}
