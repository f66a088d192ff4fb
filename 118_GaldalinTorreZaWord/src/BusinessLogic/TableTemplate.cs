using System;
using System.Collections;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Filters the stored table templates down to those that fit the table under the selection,
    /// then applies the chosen one. The selection is captured at construction time.
    /// </summary>
    internal class TableTemplate
    {
        #region Class Variables

        private SelectionSnapshot m_SelectionSnap;

        private System.Collections.Generic.SortedList<string, TaxonomyTableTemplate> slTableTemplate;

        private System.Collections.ArrayList listTableTemplate;
        private System.Collections.Generic.List<TaxonomyTableTemplate> listFilterTaxonomyTableTemplate;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TableTemplate()
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    m_SelectionSnap = new SelectionSnapshot();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #region Public Properties

        /// <summary>
        /// Returns the ArrayList of Table Template Names which can be used as the data source
        /// for 'Apply Table Template' combo box in Workpaper Styles.dll form.
        /// </summary>
        public ArrayList arrGetTableTemplatesComboDataSource
        {
            // Reading this property rebuilds both lists. listFilterTaxonomyTableTemplate stays
            // parallel to the returned names, so a combo box index maps straight to a template.
            get
            {
                // Get the sorted list of all table templates
                slTableTemplate = Globals.ThisDocument.KTDataAccess.GetAllTableTemplates();

                // Create the list of table template names
                listTableTemplate = new ArrayList(slTableTemplate.Count);

                // Initialize list of filtered table templates
                listFilterTaxonomyTableTemplate = new System.Collections.Generic.List<Galdalin.TorreZa.DataAccess.TaxonomyTableTemplate>();

                for (int i = 0; i < slTableTemplate.Count; ++i)
                {
                    // If the table templates satisfies the same widget types as selected
                    // table, add it to the array list
                    if (m_SelectionSnap.WpTable.Type.ToString() == slTableTemplate.Values[i].TableType.ToString())
                    {
                        // Check that the selected table has as many columns as the
                        // default column template of the table template
                        TaxonomyColumnTemplate taxonomyColumnTemplate = slTableTemplate.Values[i].DefaultColumnTemplate;

                        if (m_SelectionSnap.WpTable.Columns.Count == taxonomyColumnTemplate.TaxonomyColumnTypes.Count)
                        {
                            listTableTemplate.Add(slTableTemplate.Values[i].Name);
                            listFilterTaxonomyTableTemplate.Add(slTableTemplate.Values[i]);
                        }
                    }
                }

                return listTableTemplate;
            }
        }

        /// <summary>
        /// The index refers to the list from the most recent read of
        /// arrGetTableTemplatesComboDataSource. If that property was never read, the list is null
        /// and the call throws.
        /// </summary>
        public TaxonomyTableTemplate GetSelectedTaxoTableTemplate(int intSelectedIndex)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // An index outside the filtered list throws ArgumentOutOfRangeException, which
                    // is traced and then rethrown.
                    return listFilterTaxonomyTableTemplate[intSelectedIndex];
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Applies the table template to the selected table
        /// </summary>
        public void ApplyTableTemplate(int intSelectedIndex)
        {
            // The selection is captured again here, but the template list was filtered against the
            // selection captured when the constructor ran. If the user changed the selection in
            // between, the column counts may no longer agree.
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // Get the selection snap
                    m_SelectionSnap = new SelectionSnapshot();

                    ///////////////////////////
                    // Apply Column Template //
                    ///////////////////////////

                    for (int i = 0; i < m_SelectionSnap.WpColumns.Count; ++i)
                    {
                        // Get the column template
                        TaxonomyColumnType taxonomyColumnType = listFilterTaxonomyTableTemplate[intSelectedIndex].DefaultColumnTemplate.TaxonomyColumnTypes[i] as TaxonomyColumnType;

                        // Column i takes the type at position i in the template. This relies on
                        // the column count having matched during filtering; with more columns than
                        // types, the indexer throws.
                        m_SelectionSnap.WpColumns[i].Type = taxonomyColumnType.Type;
                    }
                    // This message appears after the columns are set and before the row template
                    // and style are applied, so it shows even if a later step throws.
                    WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_ColumnTemplate_Applied);

                    ////////////////////////
                    // Apply Row Template //
                    ////////////////////////
                    RowTemplate objRowTemplate = new RowTemplate();

                    // Get the row template
                    TaxonomyRowTemplate taxonomyRowTemplate = listFilterTaxonomyTableTemplate[intSelectedIndex].DefaultRowTemplate;
                    objRowTemplate.ApplyRowTemplate(taxonomyRowTemplate);

                    // Apply table template's formatting if its style exists.
                    if (WordLibrary.IsStyleExist(listFilterTaxonomyTableTemplate[intSelectedIndex].TableAutoFormat.ToString()))
                    {

                        WordLibrary.SetStyle(m_SelectionSnap.Selection.Tables[1].Range, listFilterTaxonomyTableTemplate[intSelectedIndex].TableAutoFormat.ToString());
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion
    }
}
