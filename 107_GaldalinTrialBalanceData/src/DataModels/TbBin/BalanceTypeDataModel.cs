/*
 * Holds one balance type row as a mutable data model, each value in a private field behind a plain
 * get/set property with no checks.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class BalanceTypeDataModel
    {
        private short _balanceTypeIntId;  

        public short BalanceTypeIntId
        {
            get => _balanceTypeIntId;
            set => _balanceTypeIntId = value;
        }

        private string _name; 

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private string _abbreviation;  

        public string Abbreviation
        {
            get => _abbreviation;
            set => _abbreviation = value;
        }

        private short _categoryIntId;  

        public short CategoryIntId
        {
            get => _categoryIntId;
            set => _categoryIntId = value;
        }

        /// <summary>
        /// TableName, TableColumnName, ViewName and ViewColumnName store names only as text;
        /// nothing here checks that they exist or are well formed, so readers get exactly what was
        /// assigned.
        /// </summary>
        private string _tableName; 
       
        public string TableName
        {
            get => _tableName;
            set => _tableName = value;
        }

        private string _tableColumnName; 
       
        public string TableColumnName
        {
            get => _tableColumnName;
            set => _tableColumnName = value;
        }

        private string _viewName;   
       
        public string ViewName
        {
            get => _viewName;
            set => _viewName = value;
        }

        private string _viewColumnName;  
       
        public string ViewColumnName
        {
            get => _viewColumnName;
            set => _viewColumnName = value;
        }

        /// <summary>
        /// Formula and TableColumnFormula are opaque strings; this model neither parses nor
        /// evaluates them.
        /// </summary>
        private string _formula;  
      
        public string Formula
        {
            get => _formula;
            set => _formula = value;
        }

        private string _tableColumnFormula;  
      
        public string TableColumnFormula
        {
            get => _tableColumnFormula;
            set => _tableColumnFormula = value;
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, since DateTime is a value type.
        /// </summary>
        private DateTime _lastUpdatedDtTm; 

        public DateTime LastUpdatedDtTm
        {
            get => _lastUpdatedDtTm;
            set => _lastUpdatedDtTm = value;
        }
    }
}
