/*
 * Holds one trial balance record in memory: a numeric id, a TrialBalanceGuid, a bin database name,
 * a display name and an optional type id. Each public property reads or writes its own private
 * field directly, with no checks. Each field carries a PostSharp Log attribute with
 * AttributeExclude = true, which leaves that field out of the logging aspect.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;
namespace Galdalin.TrialBalance.Data.DataModels.TbAdmin
{
    /// <summary>
    /// Data model for tbAdmin table
    /// </summary>
    public class TrialBalanceDataModel
    {
        /// <summary>
        /// TrialBalanceIntId
        /// </summary>
        [Log(AttributeExclude = true)] private long _trialBalanceIntId;
        /// <summary>
        /// TrialBalanceGuid
        /// </summary>
        [Log(AttributeExclude = true)] private TrialBalanceGuid _guidId;
        /// <summary>
        /// BinDatabaseName
        /// </summary>
        [Log(AttributeExclude = true)] private string _binDatabaseName;
        /// <summary>
        /// Name
        /// </summary>
        [Log(AttributeExclude = true)] private string _name;
        /// <summary>
        /// TrialBalanceType
        /// </summary>
        [Log(AttributeExclude = true)] private short? _trialBalanceTypeIntId;
        /// <summary>
        /// TrialBalanceIntId
        /// </summary>
        public long TrialBalanceIntId
        {
            // Until it is set, this returns the long default of 0.
            get { return _trialBalanceIntId; }
            // The value is stored as given, so zero, negative or duplicate ids are not rejected
            // here.
            set { _trialBalanceIntId = value; }
        }
        /// <summary>
        /// TrialBalanceGuid
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _guidId; }
            set { _guidId = value; }
        }
        /// <summary>
        /// BinDatabaseName
        /// </summary>
        public string BinDatabaseName
        {
            get { return _binDatabaseName; }
            // Null and empty names are accepted unchanged.
            set { _binDatabaseName = value; }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            // The name is stored as given, with no trimming or length check.
            set { _name = value; }
        }
        /// <summary>
        /// TrialBalanceType
        /// </summary>
        public short? TrialBalanceTypeIntId
        {
            // Null means no type is set, and that is the value until one is assigned.
            get { return _trialBalanceTypeIntId; }
            // Any short value, or null, is stored without checking it against a list of known
            // types.
            set { _trialBalanceTypeIntId = value; }
        }
    }
}
