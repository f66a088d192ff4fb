/*
 * Carries one row of a temporary table that describes a grouping: its int id, its name, the id of
 * its grouping list, a first-level index, a second-level index and its line number in a tax
 * return. Each property passes values straight to and from a private field, with no validation or
 * conversion. Each field carries a PostSharp Log attribute with AttributeExclude = true, which
 * leaves it out of the logging aspect.
 */
using PostSharp.Patterns.Diagnostics;
namespace Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables
{
    /// <summary>
    /// Data model for temporary table
    /// </summary>
    public class TempConsolidatedGroupingInsertDeleteUnionDataModel
    {
        /// <summary>
        /// GroupingIntId
        /// </summary>
        [Log(AttributeExclude = true)] private int _groupingIntId;
        /// <summary>
        /// Name
        /// </summary>
        [Log(AttributeExclude = true)] private string _name;
        /// <summary>
        /// GroupingListIntId
        /// </summary>
        [Log(AttributeExclude = true)] private int _groupingListIntId;
        /// <summary>
        /// FirstLevelIndex
        /// </summary>
        [Log(AttributeExclude = true)] private string _firstLevelIndex;
        /// <summary>
        /// SecondLevelIndex
        /// </summary>
        [Log(AttributeExclude = true)] private string _secondLevelIndex;
        /// <summary>
        /// LineNumInTaxReturn
        /// </summary>
        [Log(AttributeExclude = true)] private int _lineNumInTaxReturn;
        /// <summary>
        /// GroupingIntId
        /// </summary>
        public int GroupingIntId
        {
            get { return _groupingIntId; }
            // The value is not checked, so zero or repeated ids pass through.
            set { _groupingIntId = value; }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// GroupingListIntId
        /// </summary>
        public int GroupingListIntId
        {
            get { return _groupingListIntId; }
            // Until a value is assigned, this stays at the int default of 0.
            set { _groupingListIntId = value; }
        }
        /// <summary>
        /// FirstLevelIndex
        /// </summary>
        public string FirstLevelIndex
        {
            get { return _firstLevelIndex; }
            // Index values are held as text, so null, empty or non-numeric strings are stored
            // unchanged.
            set { _firstLevelIndex = value; }
        }
        /// <summary>
        /// SecondLevelIndex
        /// </summary>
        public string SecondLevelIndex
        {
            get { return _secondLevelIndex; }
            // Like the first-level index, this defaults to null until it is set.
            set { _secondLevelIndex = value; }
        }
        /// <summary>
        /// LineNumInTaxReturn
        /// </summary>
        public int LineNumInTaxReturn
        {
            // An unset row returns 0, so an unassigned line number reads the same as an explicit
            // 0.
            get { return _lineNumInTaxReturn; }
            set { _lineNumInTaxReturn = value; }
        }
    }
}
