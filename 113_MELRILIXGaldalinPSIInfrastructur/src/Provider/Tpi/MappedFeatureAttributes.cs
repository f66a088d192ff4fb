/*
 * Pairs a source column with a target column as one column mapping, with both set by the
 * constructor and neither checked for null.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class MappedFeatureAttributes : IMappedColumns
    {
        private IColumn sourceColumn;
        private IColumn targetColumn;

        public MappedFeatureAttributes(IColumn sourceColumn, IColumn targetColumn)
        {
            this.SourceColumn = sourceColumn;
            this.TargetColumn = targetColumn;
        }

        #region Implementation of IMappedColumns

        public IColumn SourceColumn
        {
            get { return this.sourceColumn; }
            set
            {
                this.sourceColumn = value;
            }
        }

        public IColumn TargetColumn
        {
            get { return this.targetColumn; }
            // Only code inside this class can set the target, so after construction a mapping's
            // target stays put while its source can still be replaced.
            private set { this.targetColumn = value; }
        }

        #endregion
    }
}
