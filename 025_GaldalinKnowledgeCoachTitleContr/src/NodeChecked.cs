/*
 * Declares a callback taking a checked flag, an INodeRowData and a column name.
 */
using Galdalin.CommonControls;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public delegate void NodeChecked(bool isChecked, INodeRowData nodeData, string columnName);
}
