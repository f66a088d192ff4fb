/*
 * Pairs a TaxonomyRowType with a TaxonomyCellConstraint through two settable properties. The
 * parameterless constructor sets neither, so callers must assign both.
 */
namespace Galdalin.TorreZa.DataAccess
{
    public class TaxonomyRowColumnJunction
    {
        private TaxonomyRowType m_RowType;
        private TaxonomyCellConstraint m_CellConstraint;

        public TaxonomyRowType JunctionRowType
        {
            get { return m_RowType; }
            set { m_RowType = value; }
        }

        public TaxonomyCellConstraint JunctionCellConstraint
        {
            get { return m_CellConstraint; }
            set { m_CellConstraint = value; }
        }

        public TaxonomyRowColumnJunction()
        {
        }
    }
}
