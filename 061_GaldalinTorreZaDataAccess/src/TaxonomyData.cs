/*
 * Passes the fixed name "GaldalinTorreZaTaxonomy" to its base, either alone or together with a
 * caller-supplied XML path.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    #region Class TaxonomyData

    internal class TaxonomyData : KtXMLData
    {
        public TaxonomyData()
            : base("GaldalinTorreZaTaxonomy")
        {
        }

        public TaxonomyData(String strXMLPath)
            : base("GaldalinTorreZaTaxonomy", strXMLPath)
        {
        }
    }

    #endregion
}
