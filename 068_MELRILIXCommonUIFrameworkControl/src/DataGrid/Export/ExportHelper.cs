/*
 * Turns what an Infragistics DataPresenterBase shows into a GALDALINRecords list. Each row in it
 * holds text cells, and each cell carries a GALDALINStyle of brushes, fonts, alignment and size.
 * The constructor reads the grid's settings and builds three base styles from the application-wide
 * implicit styles for LabelPresenter, CellValuePresenter and DataRecordCellArea. PrepareData then
 * emits an optional header row, and for each data record an optional label row followed by its
 * value row. Group-by records become single indented description cells, and their children follow
 * through recursion. The createLabel field is state shared between these methods: it decides
 * whether label rows are written, and building a label row clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors.Events;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// Helper to export data grid
    /// </summary>
    public class ExportHelper
    {
        /// <summary>
        /// Data presenter control to be exported.
        /// </summary>
        private DataPresenterBase grid;

        /// <summary>
        /// Grid settings
        /// </summary>
        private FieldSettings gridSettings;

        /// <summary>
        /// Field layout settings
        /// </summary>
        private FieldSettings fieldLayoutFieldSettings;

        /// <summary>
        /// Field layout settings of the grid
        /// </summary>
        private FieldLayoutSettings fieldLayoutSettings;

        /// <summary>
        /// Label presenter default style
        /// </summary>
        private GALDALINStyle labelPresenterStyle;

        /// <summary>
        /// Cell Value Presenter default style
        /// </summary>
        private GALDALINStyle cellValuePresenterStyle;

        /// <summary>
        /// Data Record Cell area default style
        /// </summary>
        private GALDALINStyle dataRecordCellAreaStyle;

        /// <summary>
        /// create label
        /// </summary>
        private bool createLabel = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportHelper"/> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public ExportHelper(DataPresenterBase grid)
        {
            // The settings objects are captured once here, so every later export reads these same
            // instances. Application.Current is dereferenced by the three Prepare calls below, so
            // an application object must exist when this runs.
            this.grid = grid;
            this.gridSettings = this.grid.FieldSettings;
            this.fieldLayoutFieldSettings = this.grid.DefaultFieldLayout.FieldSettings;
            this.fieldLayoutSettings = this.grid.FieldLayoutSettings;
            // With labels hidden, label rows start switched off. PrepareData still turns them back
            // on for each group when the first viewable record is a group-by record, and the
            // InCells label location emits them regardless.
            if (this.fieldLayoutSettings.LabelLocation == LabelLocation.Hidden)
            {
                this.createLabel = false;
            }

            // These base styles must be ready before PrepareData, because row building clones them
            // and the indent cells copy their fonts from the label style.
            this.PrepareLabelPresenter();
            this.PrepareCellValuePresenter();
            this.PrepareDataRecordCellAreaPresenter();
        }

        /// <summary>
        /// Prepares the data record cell area presenter.
        /// </summary>
        private void PrepareDataRecordCellAreaPresenter()
        {
            this.dataRecordCellAreaStyle = new GALDALINStyle();
            // FindResource on the application throws when no resource is found for the key, so
            // exporting requires application resources with styles for all three presenter types.
            Style style = (Style)Application.Current.FindResource(typeof(DataRecordCellArea));
            this.PreparePresenter(this.dataRecordCellAreaStyle, style);
        }

        /// <summary>
        /// Prepares the cell value presenter.
        /// </summary>
        private void PrepareCellValuePresenter()
        {
            this.cellValuePresenterStyle = new GALDALINStyle();
            Style style = (Style)Application.Current.FindResource(typeof(CellValuePresenter));

            this.PreparePresenter(this.cellValuePresenterStyle, style);
        }

        /// <summary>
        /// Prepares the label presenter.
        /// </summary>
        private void PrepareLabelPresenter()
        {
            this.labelPresenterStyle = new GALDALINStyle();
            Style style = (Style)Application.Current.FindResource(typeof(LabelPresenter));

            this.PreparePresenter(this.labelPresenterStyle, style);
        }

        /// <summary>
        /// Prepares the presenter.
        /// </summary>
        /// <param name="contrlStyle">The contrl style.</param>
        /// <param name="desiredStyle">The desired style.</param>
        private void PreparePresenter(GALDALINStyle contrlStyle, Style desiredStyle)
        {
            // Only the style's own Setters are read, matched by property name alone. Setters
            // reached through BasedOn and any triggers are not read, unknown names are ignored,
            // and a later setter for the same name overwrites an earlier one.
            foreach (Setter setter in desiredStyle.Setters)
            {
                switch (setter.Property.Name)
                {
                    case "Foreground":
                        contrlStyle.ForeColor = setter.Value as Brush;
                        break;
                    case "Background":
                        contrlStyle.BackColor = setter.Value as Brush;
                        break;
                    // Height, Width and the font numbers are unboxed directly, so the setter value
                    // must already be a double. A XAML value of Auto arrives as NaN, and that is
                    // what later triggers the size fallbacks in CreateRecord and
                    // CreateLabelRecord.
                    case "Height":
                        contrlStyle.Height = (double)setter.Value;
                        break;
                    case "Width":
                        contrlStyle.Width = (double)setter.Value;
                        break;
                    case "FontFamily":
                        contrlStyle.FontFamily = setter.Value as FontFamily;
                        break;
                    case "FontSize":
                        contrlStyle.FontSize = (double)setter.Value;
                        break;
                    case "FontStretch":
                        contrlStyle.FontStretch = (FontStretch)setter.Value;
                        break;
                    case "FontStyle":
                        contrlStyle.FontStyle = (FontStyle)setter.Value;
                        break;
                    case "FontWeight":
                        contrlStyle.FontWeight = (FontWeight)setter.Value;
                        break;
                    case "VerticalContentAlignment":
                        contrlStyle.VerticalAlignment = (VerticalAlignment)setter.Value;
                        break;
                    case "HorizontalContentAlignment":
                        contrlStyle.HorizontalAlignment = (HorizontalAlignment)setter.Value;
                        break;
                    case "BorderThickness":
                        contrlStyle.BorderWidth = (Thickness)setter.Value;
                        break;
                    case "BorderBrush":
                    // Three different border brush names all feed the one BorderColor, so
                    // whichever of them comes last in the setter list wins.
                    case "InnerBorderBrush":
                    case "OuterBorderBrush":
                        contrlStyle.BorderColor = setter.Value as Brush;
                        break;
                    case "BorderAlternateBrush":
                        contrlStyle.BorderAlternateColor = setter.Value as Brush;
                        break;
                    case "BackgroundAlternate":
                        contrlStyle.BackAlternateColor = setter.Value as Brush;
                        break;
                }
            }

            // The fallbacks take a fresh TextBlock's defaults. They fire only while FontFamily is
            // null or FontSize is zero, so when PreparePresenter is called again on an already
            // prepared clone, the fonts filled earlier are kept unless a new setter replaces them.
            TextBlock textBlock = new TextBlock();
            if (contrlStyle.FontFamily == null)
            {
                contrlStyle.FontFamily = textBlock.FontFamily;
            }

            if (contrlStyle.FontSize == 0)
            {
                contrlStyle.FontSize = textBlock.FontSize;
            }
        }

        /// <summary>
        /// Prepares the style.
        /// </summary>
        public void PrepareStyle()
        {
            Style cellValuePresenterStyleLocal = (Style)this.grid.FindResource(typeof(CellValuePresenter));
            Style cellValuePresenterStyleApp = (Style)Application.Current.FindResource(typeof(CellValuePresenter));

            Style dataRecordCellAreaStyleLocal = (Style)this.grid.FindResource(typeof(DataRecordCellArea));
            Style dataRecordCellAreaStyleApp = (Style)Application.Current.FindResource(typeof(DataRecordCellArea));

            TextBlock textBlock = new TextBlock();
        }

        /// <summary>
        /// Prepares the data.
        /// </summary>
        /// <returns>Records to be exported.</returns>
        public GALDALINRecords PrepareData()
        {
            // A fresh collection is built on each call; rows are added in output order, header
            // first, then records in viewable order.
            GALDALINRecords data = new GALDALINRecords();

            // The header is skipped only when it is null, so an empty list still adds a header row
            // with no cells.
            List<Control> header = this.GetHeader(this.grid);
            if (header != null)
            {
                this.AddHeader(data, header);
            }

            // The kind of the first viewable record picks the branch. An empty grid yields null,
            // leaving only the header. Flat data records are exported with no indent, and group-by
            // records start the recursive walk.
            Record rcd = this.grid.ViewableRecords.Count > 0 ? this.grid.ViewableRecords[0] : null;
            if (rcd is DataRecord)
            {
                foreach (DataRecord dr in this.grid.ViewableRecords)
                {
                    // Indent 0 means no empty leading cells. createLabel is not reset in this
                    // branch, so once a label row clears it, later records get no label row unless
                    // labels are InCells. A second PrepareData call on the same helper starts from
                    // whatever value the previous call left.
                    this.AddRecord(data, dr, 0);
                }
            }
            else if (rcd is GroupByRecord)
            {
                foreach (GroupByRecord groupByRecord in this.grid.ViewableRecords)
                {
                    // Re-arming the flag for each top-level group gives the first data record
                    // under every group its own label row.
                    this.createLabel = true;
                    // A top-level group's description is indented by its NestingDepth and its
                    // children by one more. At depth 0 the description has no leading spaces, and
                    // the data rows below it get one empty indent cell.
                    this.AddGroupByRecord(data, groupByRecord, groupByRecord.NestingDepth);
                    this.ProcessRecord(groupByRecord, data, groupByRecord.NestingDepth + 1);
                }
            }

            return data;
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <param name="dataPresenterBase">The data presenter base.</param>
        /// <returns>Header field to be added</returns>
        private List<Control> GetHeader(DataPresenterBase dataPresenterBase)
        {
            // Grids of neither custom type return this empty list, which still produces an empty
            // header row.
            List<Control> headerField = new List<Control>();

            // Both type checks run, so a control matching both would end up with the
            // GALDALINDataPresenter header.
            if (dataPresenterBase is GALDALINDataGrid)
            {
                GALDALINDataGrid galdalinDataGrid = dataPresenterBase as GALDALINDataGrid;
                if (galdalinDataGrid != null)
                {
                    // A null Header falls back to labels built from the first field layout. With
                    // no field layouts the result stays null, and PrepareData writes no header
                    // row.
                    headerField = galdalinDataGrid.Header;
                    if (headerField == null && galdalinDataGrid.FieldLayouts.Count > 0)
                    {
                        headerField = this.GetHeader(galdalinDataGrid.FieldLayouts[0]);
                    }
                }
            }

            if (dataPresenterBase is GALDALINDataPresenter)
            {
                GALDALINDataPresenter galdalinDataPresenter = dataPresenterBase as GALDALINDataPresenter;
                if (galdalinDataPresenter != null)
                {
                    headerField = galdalinDataPresenter.Header;
                    if (headerField == null && galdalinDataPresenter.FieldLayouts.Count > 0)
                    {
                        headerField = this.GetHeader(galdalinDataPresenter.FieldLayouts[0]);
                    }
                }
            }

            return headerField;
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <param name="fieldLayout">The field layout.</param>
        /// <returns>Row of headers</returns>
        private List<Control> GetHeader(FieldLayout fieldLayout)
        {
            // These labels are never placed in a visual tree; they only carry the field label in
            // Tag for AddHeader. Only fields whose Visibility is Visible get a column.
            List<Control> headerField = new List<Control>();
            foreach (Field field in fieldLayout.Fields)
            {
                if (field.Visibility == Visibility.Visible)
                {
                    Label label = new Label();
                    label.Tag = field.Label;
                    headerField.Add(label);
                }
            }

            return headerField;
        }

        /// <summary>
        /// Adds the header.
        /// </summary>
        /// <param name="records">The records.</param>
        /// <param name="header">The header.</param>
        private void AddHeader(GALDALINRecords records, List<Control> header)
        {
            // All header cells go into one row; a Tag that is not a string gives a null cell
            // value.
            GALDALINRecord record = new GALDALINRecord();
            foreach (Control c in header)
            {
                GALDALINCell cell = new GALDALINCell();
                record.Fields.Add(cell);
                cell.Value = c.Tag as string;
                cell.Row = record;
                GALDALINStyle style = new GALDALINStyle();
                cell.Style = style;

                // Style values come straight from the control's properties. ActualHeight and
                // ActualWidth stay zero for a control that was never laid out, which is the case
                // for the labels GetHeader creates.
                style.BackColor = c.Background;
                style.FontFamily = c.FontFamily;
                style.BorderColor = c.BorderBrush;
                style.BorderWidth = c.BorderThickness;
                style.FontSize = c.FontSize;
                style.FontStretch = c.FontStretch;
                style.FontWeight = c.FontWeight;
                style.FontStyle = c.FontStyle;
                style.ForeColor = c.Foreground;
                style.Height = c.ActualHeight;

                style.VerticalAlignment = c.VerticalAlignment;
                style.HorizontalAlignment = c.HorizontalAlignment;
                style.Width = c.ActualWidth;
            }

            records.Add(record);
        }

        /// <summary>
        /// Adds the group by record.
        /// </summary>
        /// <param name="records">The records.</param>
        /// <param name="gr">The gr.</param>
        /// <param name="p">The p.</param>
        private void AddGroupByRecord(GALDALINRecords records, GroupByRecord gr, int p)
        {
            GALDALINRecord record = new GALDALINRecord();

            // Indent is five spaces per level; for example, p = 2 puts ten spaces before the
            // description.
            string description = gr.Description;
            for (int i = 0; i < p; i++)
            {
                description = "     " + description;
            }

            GALDALINCell cell = new GALDALINCell();
            cell.Value = description;
            // The single cell takes a clone of the base cell value style. No row style is
            // assigned, so this record's Style stays null.
            cell.Style = (GALDALINStyle)this.cellValuePresenterStyle.Clone();

            record.Fields.Add(cell);

            records.Add(record);
        }

        /// <summary>
        /// Adds the record.
        /// </summary>
        /// <param name="records">The records.</param>
        /// <param name="dr">The dr.</param>
        /// <param name="p">The p.</param>
        private void AddRecord(GALDALINRecords records, DataRecord dr, int p)
        {
            // The visible index decides in CreateRecord whether the row gets the alternate style.
            int visibleIndex = dr.VisibleIndex;

            // Only the label builder reads or changes createLabel, so building the data row first
            // does not affect which label row is produced.
            GALDALINRecord record = this.CreateRecord(dr, visibleIndex, p);

            // The label row goes ahead of its data row when it holds label cells beyond the indent
            // cells; building it also updates the createLabel flag.
            GALDALINRecord labelRecord = this.CreateLabelRecord(dr, p);
            if (labelRecord.Fields.Count > p)
            {
                records.Add(labelRecord);
            }

            // Fields holds p indent cells plus one per visible field, so a row is dropped only
            // when p is 0 and every field is hidden.
            if (record.Fields.Count > 0)
            {
                records.Add(record);
            }
        }

        /// <summary>
        /// Processes the record.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <param name="records">The records.</param>
        /// <param name="nestingDepth">The nesting depth.</param>
        [SuppressMessage(
            "MELRILIX.NextGen.Correctness",
            "NG1002:DirectRecursion",
            Justification = "TODO: Review suppression.")]
        private void ProcessRecord(GroupByRecord r, GALDALINRecords records, int nestingDepth)
        {
            // Recursion ends at groups without children; each nested level of groups adds one
            // call.
            if (!r.HasChildren)
            {
                return;
            }

            // Children are handled in viewable order, so each nested group's rows directly follow
            // its own description row.
            foreach (Record rcd in r.ViewableChildRecords)
            {
                if (rcd is DataRecord)
                {
                    this.AddRecord(records, rcd as DataRecord, nestingDepth);
                }
                else if (rcd is GroupByRecord)
                {
                    // A nested group's description and its data rows share the indent NestingDepth
                    // + 1. For a child group at depth 1, both get two levels: ten leading spaces
                    // on the description and two empty cells on each data row.
                    this.AddGroupByRecord(records, rcd as GroupByRecord, (rcd as GroupByRecord).NestingDepth + 1);
                    this.ProcessRecord(rcd as GroupByRecord, records, (rcd as GroupByRecord).NestingDepth + 1);
                }
            }
        }

        /// <summary>
        /// Creates the record.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <param name="visibleIndex">Index of the visible.</param>
        /// <param name="p">The p.</param>
        /// <returns>Record to be added.</returns>
        private GALDALINRecord CreateRecord(DataRecord dr, int visibleIndex, int p)
        {
            GALDALINRecord record = new GALDALINRecord();

            // Each indent level becomes an empty cell of width 0.1 using the label fonts, so
            // indented rows gain p leading columns.
            for (int i = 0; i < p; i++)
            {
                GALDALINCell cellEmpty = new GALDALINCell();
                GALDALINStyle emptyStyle = new GALDALINStyle();
                emptyStyle.Width = 0.1;
                emptyStyle.FontFamily = this.labelPresenterStyle.FontFamily;
                emptyStyle.FontSize = this.labelPresenterStyle.FontSize;
                emptyStyle.FontStretch = this.labelPresenterStyle.FontStretch;
                emptyStyle.FontStyle = this.labelPresenterStyle.FontStyle;
                emptyStyle.FontWeight = this.labelPresenterStyle.FontWeight;
                cellEmpty.Style = emptyStyle;

                record.Fields.Add(cellEmpty);
            }

            foreach (Cell cell in dr.Cells)
            {
                Field field = cell.Field;
                // Hidden and Collapsed fields are skipped, which matches the header, since that
                // holds only Visible fields.
                if (field.Visibility == Visibility.Hidden || field.Visibility == Visibility.Collapsed)
                {
                    continue;
                }

                // When this presenter is non-null, its actual size replaces every size found from
                // settings further down.
                CellValuePresenter pres = CellValuePresenter.FromRecordAndField(dr, field);
                GALDALINCell galdalinCell = new GALDALINCell();
                galdalinCell.Row = record;
                // Null values export as an empty string; otherwise the raw cell value's ToString
                // is used, not any on-screen text.
                galdalinCell.Value = cell.Value != null ? cell.Value.ToString() : string.Empty;
                // Starting from a clone leaves the shared base style untouched. Only the first
                // non-null style in the chain (field, field layout, grid, grid resource lookup) is
                // layered on top. For example, a field with its own CellValuePresenterStyle
                // ignores the layout and grid styles entirely.
                galdalinCell.Style = (GALDALINStyle)this.cellValuePresenterStyle.Clone();

                record.Fields.Add(galdalinCell);

                // This lookup starts at the grid, so it can find a style defined nearer than the
                // application one. It runs for each cell even when an earlier style in the chain
                // wins.
                Style style = (Style)this.grid.FindResource(typeof(CellValuePresenter));
                if (field.Settings.CellValuePresenterStyle != null)
                {
                    this.PreparePresenter(galdalinCell.Style, field.Settings.CellValuePresenterStyle);
                }
                else if (this.fieldLayoutFieldSettings.CellValuePresenterStyle != null)
                {
                    this.PreparePresenter(galdalinCell.Style, this.fieldLayoutFieldSettings.CellValuePresenterStyle);
                }
                else if (this.gridSettings.CellValuePresenterStyle != null)
                {
                    this.PreparePresenter(galdalinCell.Style, this.gridSettings.CellValuePresenterStyle);
                }
                else if (style != null)
                {
                    this.PreparePresenter(galdalinCell.Style, style);
                }

                // SetWidth fills Height and SetHeight fills Width, each from the larger of the
                // label and cell values in the field's own settings.
                this.SetWidth(galdalinCell.Style, field.Settings);
                this.SetHeight(galdalinCell.Style, field.Settings);

                // The style fields start at zero, so NaN remains only when a style setter supplied
                // it; the field layout settings and then the grid settings are then applied in
                // turn.
                if (double.IsNaN(galdalinCell.Style.Width))
                {
                    this.SetWidth(galdalinCell.Style, this.fieldLayoutFieldSettings);
                    if (double.IsNaN(galdalinCell.Style.Width))
                    {
                        this.SetWidth(galdalinCell.Style, this.gridSettings);
                    }
                }

                if (double.IsNaN(galdalinCell.Style.Height))
                {
                    this.SetHeight(galdalinCell.Style, this.fieldLayoutFieldSettings);
                    if (double.IsNaN(galdalinCell.Style.Height))
                    {
                        this.SetHeight(galdalinCell.Style, this.gridSettings);
                    }
                }

                // For a cell that has a presenter, the measured size replaces all values derived
                // above.
                if (pres != null)
                {
                    galdalinCell.Style.Width = pres.ActualWidth;
                    galdalinCell.Style.Height = pres.ActualHeight;
                }
            }

            // The row style starts from the application DataRecordCellArea style, with the
            // grid-level style for that type layered on it.
            GALDALINStyle locStyle = (GALDALINStyle)this.dataRecordCellAreaStyle.Clone();
            Style dataRecordCellAreaStyleLocal = (Style)this.grid.FindResource(typeof(DataRecordCellArea));
            if (dataRecordCellAreaStyleLocal != null)
            {
                this.PreparePresenter(locStyle, dataRecordCellAreaStyleLocal);
            }

            // There are two candidate row styles. The base one carries back colour, border width
            // and border colour; the alternate one carries the alternate back and border brushes
            // with the same border width.
            GALDALINStyle recordStyle = new GALDALINStyle();
            GALDALINStyle recordAlternateStyle = new GALDALINStyle();
            recordStyle.BackColor = locStyle.BackColor;
            recordStyle.BorderWidth = locStyle.BorderWidth;
            recordStyle.BorderColor = locStyle.BorderColor;

            recordAlternateStyle.BackColor = locStyle.BackAlternateColor;
            recordAlternateStyle.BorderColor = locStyle.BorderAlternateColor;
            recordAlternateStyle.BorderWidth = locStyle.BorderWidth;
            // Alternation applies only when HighlightAlternateRecords is explicitly true, and then
            // visible indices 0, 1, 2 get the base, alternate and base styles. Null or false
            // always uses the base style.
            if (this.fieldLayoutSettings.HighlightAlternateRecords.HasValue)
            {
                if (this.fieldLayoutSettings.HighlightAlternateRecords.Value)
                {
                    // if grid has alternate records highlight view alternate backcolor 
                    if (visibleIndex == 0 || visibleIndex % 2 == 0)
                    {
                        record.Style = recordStyle;
                    }
                    else
                    {
                        record.Style = recordAlternateStyle;
                    }
                }
                else
                {
                    record.Style = recordStyle;
                }
            }
            else
            {
                record.Style = recordStyle;
            }

            return record;
        }

        /// <summary>
        /// Creates the record.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <param name="p">The p.</param>
        /// <returns>record to be added</returns>
        private GALDALINRecord CreateLabelRecord(DataRecord dr, int p)
        {
            GALDALINRecord record = new GALDALINRecord();
            int count = 0;
            // These are the same indent cells as in CreateRecord, so label cells line up with
            // value cells. AddRecord keeps this row only if something follows these p cells.
            for (int i = 0; i < p; i++)
            {
                GALDALINCell cellEmpty = new GALDALINCell();
                GALDALINStyle style = new GALDALINStyle();
                style.Width = 0.1;
                style.FontFamily = this.labelPresenterStyle.FontFamily;
                style.FontSize = this.labelPresenterStyle.FontSize;
                style.FontStretch = this.labelPresenterStyle.FontStretch;
                style.FontStyle = this.labelPresenterStyle.FontStyle;
                style.FontWeight = this.labelPresenterStyle.FontWeight;
                cellEmpty.Style = style;

                record.Fields.Add(cellEmpty);
            }

            foreach (Cell cell in dr.Cells)
            {
                // count is incremented before the visibility check, so it counts hidden cells too
                // and reaches dr.Cells.Count only on the record's last cell.
                count++;
                Field field = cell.Field;
                if (field.Visibility == Visibility.Hidden || field.Visibility == Visibility.Collapsed)
                {
                    continue;
                }

                CellValuePresenter pres = CellValuePresenter.FromRecordAndField(dr, field);
                // The InCells location forces a label row for every record; otherwise the shared
                // flag decides.
                if (this.fieldLayoutSettings.LabelLocation == LabelLocation.InCells || this.createLabel)
                {
                    GALDALINCell galdalinCell = new GALDALINCell();
                    galdalinCell.Value = field.Label != null ? field.Label.ToString() : string.Empty;
                    galdalinCell.Style = (GALDALINStyle)this.labelPresenterStyle.Clone();
                    record.Fields.Add(galdalinCell);

                    // The flag is cleared when the record's last cell is reached and its field is
                    // visible. After that, records get no label row until PrepareData re-arms the
                    // flag for another group.
                    if (count == dr.Cells.Count)
                    {
                        this.createLabel = false;
                    }

                    // Label styling follows the same chain as data cells (field, layout, grid,
                    // grid resource), starting from a clone of the application label style.
                    Style style = (Style)this.grid.FindResource(typeof(LabelPresenter));
                    if (field.Settings.LabelPresenterStyle != null)
                    {
                        this.PreparePresenter(galdalinCell.Style, field.Settings.LabelPresenterStyle);
                    }
                    else if (this.fieldLayoutFieldSettings.LabelPresenterStyle != null)
                    {
                        this.PreparePresenter(galdalinCell.Style, this.fieldLayoutFieldSettings.LabelPresenterStyle);
                    }
                    else if (this.gridSettings.LabelPresenterStyle != null)
                    {
                        this.PreparePresenter(galdalinCell.Style, this.gridSettings.LabelPresenterStyle);
                    }
                    else if (style != null)
                    {
                        this.PreparePresenter(galdalinCell.Style, style);
                    }

                    this.SetWidth(galdalinCell.Style, field.Settings);
                    this.SetHeight(galdalinCell.Style, field.Settings);

                    if (double.IsNaN(galdalinCell.Style.Width))
                    {
                        this.SetWidth(galdalinCell.Style, this.fieldLayoutFieldSettings);
                        if (double.IsNaN(galdalinCell.Style.Width))
                        {
                            this.SetWidth(galdalinCell.Style, this.gridSettings);
                        }
                    }

                    if (double.IsNaN(galdalinCell.Style.Height))
                    {
                        this.SetHeight(galdalinCell.Style, this.fieldLayoutFieldSettings);
                        if (double.IsNaN(galdalinCell.Style.Height))
                        {
                            this.SetHeight(galdalinCell.Style, this.gridSettings);
                        }
                    }

                    if (pres != null)
                    {
                        // The visual siblings of the value presenter are searched for
                        // LabelPresenters; each one found overwrites the size, so the last match
                        // wins.
                        DependencyObject parent = pres.Parent;
                        if (parent != null)
                        {
                            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                            {
                                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                                if (child is LabelPresenter)
                                {
                                    LabelPresenter label = child as LabelPresenter;
                                    galdalinCell.Style.Width = label.ActualWidth;
                                    galdalinCell.Style.Height = label.ActualHeight;
                                }
                            }
                        }

                        // Width is then reset to the value presenter's width, so only the label's
                        // height survives from the loop, and the label cell gets the same width as
                        // the data cell.
                        galdalinCell.Style.Width = pres.ActualWidth;
                    }
                }
            }

            return record;
        }

        /// <summary>
        /// Sets the width from the label and cell widths.
        /// </summary>
        /// <param name="controlStyle">control style to be applied.</param>
        /// <param name="fieldSettings">The field settings.</param>
        private void SetHeight(GALDALINStyle controlStyle, FieldSettings fieldSettings)
        {
            // The larger of LabelWidth and CellWidth goes into Width. With LabelWidth 120 and
            // CellWidth 80 it becomes 120; with only CellWidth 80 it becomes 80. When both are NaN
            // the style is left unchanged.
            if (!double.IsNaN(fieldSettings.LabelWidth) && !double.IsNaN(fieldSettings.CellWidth))
            {
                if (fieldSettings.LabelWidth > fieldSettings.CellWidth)
                {
                    controlStyle.Width = fieldSettings.LabelWidth;
                }
                else
                {
                    controlStyle.Width = fieldSettings.CellWidth;
                }
            }
            else if (!double.IsNaN(fieldSettings.LabelWidth))
            {
                controlStyle.Width = fieldSettings.LabelWidth;
            }
            else if (!double.IsNaN(fieldSettings.CellWidth))
            {
                controlStyle.Width = fieldSettings.CellWidth;
            }
        }

        /// <summary>
        /// Sets the height from the label and cell heights.
        /// </summary>
        /// <param name="controlStyle">control style to be applied.</param>
        /// <param name="fieldSettings">The field settings.</param>
        private void SetWidth(GALDALINStyle controlStyle, FieldSettings fieldSettings)
        {
            // The same rule applies to heights: with LabelHeight NaN and CellHeight 22, Height
            // becomes 22, and when both are NaN Height keeps its current value.
            if (!double.IsNaN(fieldSettings.LabelHeight) && !double.IsNaN(fieldSettings.CellHeight))
            {
                if (fieldSettings.LabelHeight > fieldSettings.CellHeight)
                {
                    controlStyle.Height = fieldSettings.LabelHeight;
                }
                else
                {
                    controlStyle.Height = fieldSettings.CellHeight;
                }
            }
            else if (!double.IsNaN(fieldSettings.LabelHeight))
            {
                controlStyle.Height = fieldSettings.LabelHeight;
            }
            else if (!double.IsNaN(fieldSettings.CellHeight))
            {
                controlStyle.Height = fieldSettings.CellHeight;
            }
        }
    }
}
