/*
 * Delegate signatures for help requests, for selecting title, category or template tree nodes, and
 * for template processing, whose ref flag lets a handler cancel browsing.
 */
namespace Galdalin.TorreZa.Model
{
	//DEVDETAILS: Event delegates types and interfaces declared.
	public delegate void EventDisplayHelp();

	public delegate void EventTitleNodeSelected(KTEntityTitle selectedTitle, KTTreeNodeTitle titleTreeNode);
	public delegate void EventCategoryNodeSelected(KTEntityCategory selectedCategory, KTTreeNodeCateory categoryTreeNode);
	public delegate void EventTemplateNodeSelected(KTEntityTemplate selectedTemplate, KTTreeNodeTemplate templateTreeNode);

	public delegate void EventTemplateProcess(KTEntityTemplate selectedTemplate, ref bool CancelBrowse);

}
