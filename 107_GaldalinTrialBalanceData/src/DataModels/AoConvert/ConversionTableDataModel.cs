/*
 * Holds the settings that describe one conversion table: its table name, import source, tax
 * vendor, converter index, tax year, a Canada flag and a table type. It is a plain mutable holder
 * with no logic of its own. Each property reads and writes only its own backing field, so callers
 * can fill it in any order and nothing is checked.
 */
using System;
using Galdalin.TrialBalance.Infrastructure.Enums;


namespace Galdalin.TrialBalance.Data.DataModels.AoConvert
{
    public class ConversionTableDataModel
    {
        #region Private Instance Variables

        /// <summary>
        /// A new instance leaves TableName null, TaxYear zero, IsCanada false and each enum field
        /// at its zero value until a caller sets them.
        /// </summary>
        private String _tableName;
        private ImportSourceType _importSource;
        private TaxVendorType _taxVendorType;
        private GaldalinTbTaxConverterIndex _converterIndex;
        private Int32 _taxYear;
        private Boolean _isCanada;
        private AoConvertTableType _aoConvertTableType;

        #endregion

        #region Public Properties

        public String TableName
        {
            set { _tableName = value; }
            get { return _tableName; }
        }

        public ImportSourceType ImportSource
        {
            set { _importSource = value; }
            get { return _importSource; }
        }

        public TaxVendorType TaxVendor
        {
            set { _taxVendorType = value; }
            get { return _taxVendorType; }
        }

        public GaldalinTbTaxConverterIndex ConverterIndex
        {
            set { _converterIndex = value; }
            get { return _converterIndex; }
        }

        public Int32 TaxYear
        {
            set { _taxYear = value; }
            get { return _taxYear; }
        }

        public Boolean IsCanada
        {
            set { _isCanada = value; }
            get { return _isCanada; }
        }

        public AoConvertTableType AoConvertTableType
        {
            get { return _aoConvertTableType; }
            set { _aoConvertTableType = value; }
        }

        #endregion
    }
}
