// Stand-in for the vendor's data library (DevExpress.Data*): only the members the product and the first
// commit's GridView partial call.
using System;
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public interface IDataControllerRelationSupport
    {
        string GetRelationName(string name, int controllerRow, int relationIndex);
        string GetRelationDisplayName(string displayName, int controllerRow, int relationIndex);
        bool IsMasterRowEmpty(bool isEmpty, int controllerRow, int relationIndex);
        IList GetDetailList(int controllerRow, int relationIndex);
        int GetRelationCount(int relationCount, int controllerRow);
    }

    public interface IDataControllerValidationSupport
    {
        Control BoundControl { get; }
        void OnStartNewItemRow();
        void OnEndNewItemRow();
        void OnBeginCurrentRowEdit();
        void OnCurrentRowUpdated(ControllerRowEventArgs e);
        void OnValidatingCurrentRow(ValidateControllerRowEventArgs e);
        void OnPostRowException(ControllerRowExceptionEventArgs e);
        void OnPostCellException(ControllerRowCellExceptionEventArgs e);
        void OnCurrentControllerRowChanged();
    }

    public class ControllerRowEventArgs : EventArgs
    {
        public ControllerRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }

    public class ValidateControllerRowEventArgs : ControllerRowEventArgs
    {
        public ValidateControllerRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { Valid = true; ErrorText = string.Empty; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public class ControllerRowExceptionEventArgs : ControllerRowEventArgs
    {
        public ControllerRowExceptionEventArgs(int rowHandle, object row, Exception exception) : base(rowHandle, row) { Exception = exception; }
        public Exception Exception { get; private set; }
    }

    public class ControllerRowCellExceptionEventArgs : ControllerRowExceptionEventArgs
    {
        public ControllerRowCellExceptionEventArgs(int rowHandle, object row, int column, Exception exception) : base(rowHandle, row, exception) { Column = column; }
        public int Column { get; private set; }
    }

    /// <summary>Row handles and the current row of a view's data.</summary>
    public class BaseGridController
    {
        public const int InvalidRow = int.MinValue + 1;
        public const int NewItemRowHandle = int.MinValue + 2;
        public BaseGridController() { CurrentControllerRow = InvalidRow; }
        public int NewItemRow { get { return NewItemRowHandle; } }
        public int CurrentControllerRow { get; set; }
        public bool IsCurrentRowEditing { get; private set; }
        public void BeginCurrentRowEdit() { IsCurrentRowEditing = true; }
    }

    public partial class CustomSummaryEventArgs : EventArgs
    {
        public object TotalValue { get; set; }
    }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    public class CustomSummaryExistEventArgs : EventArgs
    {
        public bool Exists { get; set; }
    }
    public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);
}

namespace DevExpress.Data.Helpers
{
    /// <summary>Declared so that the namespace the GridView partial imports exists.</summary>
    public static class HelpersNamespace { }
}

namespace DevExpress.Data.Summary
{
    /// <summary>Declared so that the namespace exists.</summary>
    public static class SummaryNamespace { }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>A filter condition; its text form is the criteria language ("[Name] Like 'Sm%'").</summary>
    public abstract class CriteriaOperator
    {
        protected static string ValueToString(object value)
        {
            if (value == null || value is DBNull) return "null";
            if (value is string) return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool) return (bool)value ? "True" : "False";
            if (value is DateTime) return "#" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).Replace(" 00:00:00", "") + "#";
            if (value is IFormattable) return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("'", "''") + "'";
        }
    }

    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
        {
            PropertyName = propertyName; Value = value; OperatorType = type;
        }
        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }
        public override string ToString()
        {
            string op;
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: op = "="; break;
                case BinaryOperatorType.NotEqual: op = "<>"; break;
                case BinaryOperatorType.Greater: op = ">"; break;
                case BinaryOperatorType.Less: op = "<"; break;
                case BinaryOperatorType.LessOrEqual: op = "<="; break;
                case BinaryOperatorType.GreaterOrEqual: op = ">="; break;
                default: op = "Like"; break;
            }
            return "[" + PropertyName + "] " + op + " " + ValueToString(Value);
        }
    }
}
