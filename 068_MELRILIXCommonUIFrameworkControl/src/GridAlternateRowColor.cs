namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics.Windows.DataPresenter;

    /// <summary>
    /// This class determines the Alternate Grid Color
    /// </summary>
    public class GridAlternateRowColor
    {
        /// <summary>
        /// The alternate grid row color enum property
        /// </summary>
        public static readonly DependencyProperty AlternateGridRowColorEnumProperty =
            DependencyProperty.RegisterAttached(
                "AlternateGridRowColorEnum",
                typeof(RowColor),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(RowColor.LightGray, RowColorValueChanged));

        /// <summary>
        /// The alternate grid row color property
        /// </summary>
        public static readonly DependencyProperty AlternateGridRowColorProperty =
            DependencyProperty.RegisterAttached(
                "AlternateGridRowColor",
                typeof(SolidColorBrush),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(Brushes.LightGray, AlternateGridRowColorChanged));

        /// <summary>
        /// The show hide grid lines property
        /// </summary>
        public static readonly DependencyProperty ShowHideGridLinesProperty =
            DependencyProperty.RegisterAttached(
                "ShowHideGridLines",
                typeof(bool),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(true, ShowHideGridLinesChanged));

        /// <summary>
        /// The dark background selected property
        /// </summary>
        public static readonly DependencyProperty DarkBackgroundSelectedProperty =
            DependencyProperty.RegisterAttached(
                "DarkBackgroundSelected",
                typeof(bool),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(false, DarkBackgroundSelectedChanged));

        /// <summary>
        /// The selected row border colour property
        /// </summary>
        public static readonly DependencyProperty SelectedRowBorderColourProperty =
            DependencyProperty.RegisterAttached(
                "SelectedRowBorderColour",
                typeof(SolidColorBrush),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(Brushes.LightGray, SelectedRowBorderColourPropertyChanged));

        /// <summary>
        /// The selected row border thickness property
        /// </summary>
        public static readonly DependencyProperty SelectedRowBorderThicknessProperty =
            DependencyProperty.RegisterAttached(
                "SelectedRowBorderThickness",
                typeof(Thickness),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(new Thickness(1.0, 1.0, 1.0, 1.0), SelectedRowBorderThicknessPropertyChanged));

        /// <summary>
        /// The selected grid row colour property
        /// </summary>
        public static readonly DependencyProperty SelectedRowColourProperty =
            DependencyProperty.RegisterAttached(
                "SelectedRowColour",
                typeof(SolidColorBrush),
                typeof(GridAlternateRowColor),
                new UIPropertyMetadata(Brushes.LightGray, SelectedRowColourPropertyChanged));

        /// <summary>
        /// Gets the alternate grid row color enum.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>An integer value of the enum representing a colour.</returns>
        public static RowColor GetAlternateGridRowColorEnum(DependencyObject dependencyObject)
        {
            // Returns the enum value, not an integer; the cast assumes only RowColor values are
            // stored under this property.
            return (RowColor)dependencyObject.GetValue(AlternateGridRowColorEnumProperty);
        }

        /// <summary>
        /// Sets the alternate grid row color enum.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">An integer value of the enum representing a colour.</param>
        public static void SetAlternateGridRowColorEnum(DependencyObject dependencyObject, RowColor value)
        {
            dependencyObject.SetValue(AlternateGridRowColorEnumProperty, value);
        }

        /// <summary>
        /// Row colors the value changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage(
           "Microsoft.Globalization",
           "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        private static void RowColorValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attaching this property to anything other than a XamDataGrid stores the value but
            // changes nothing on screen.
            if (d != null && d is XamDataGrid)
            {
                XamDataGrid grid = d as XamDataGrid;

                // Alternate record highlighting is switched on here, so choosing a colour also
                // turns on alternating shading.
                grid.FieldLayoutSettings.HighlightAlternateRecords = true;

                // This style has no BasedOn, so it replaces any DataRecordCellArea style already
                // on the grid, including selected-row setters added by the dark background
                // handler.
                Style recordCellAreaStyle = new Style(typeof(DataRecordCellArea));

                Setter setter = null;

                // Any value outside the four named colours gets the same shade as Blue.
                switch ((RowColor)e.NewValue)
                {
                    case RowColor.Blue:
                        setter = new Setter(
                           DataRecordCellArea.BackgroundAlternateProperty,
                           new BrushConverter().ConvertFromString(@"#f4f8f9") as SolidColorBrush);
                        break;
                    case RowColor.LightGray:
                        setter = new Setter(
                            DataRecordCellArea.BackgroundAlternateProperty,
                            new BrushConverter().ConvertFromString(@"#f2f2f2") as SolidColorBrush);
                        break;
                    case RowColor.MediumGray:
                        setter = new Setter(
                            DataRecordCellArea.BackgroundAlternateProperty,
                            new BrushConverter().ConvertFromString(@"#d9d9d9") as SolidColorBrush);
                        break;
                    case RowColor.DarkGray:
                        setter = new Setter(
                            DataRecordCellArea.BackgroundAlternateProperty,
                            new BrushConverter().ConvertFromString(@"#a6a6a6") as SolidColorBrush);
                        break;
                    default:
                        setter = new Setter(
                            DataRecordCellArea.BackgroundAlternateProperty,
                            new BrushConverter().ConvertFromString(@"#f4f8f9") as SolidColorBrush);
                        break;
                }

                recordCellAreaStyle.Setters.Add(setter);

                // The chosen brush is written back through AlternateGridRowColor, so the enum and
                // the brush stay in step. This also triggers AlternateGridRowColorChanged, which
                // builds and assigns its own style before this method assigns the one below.
                SetAlternateGridRowColor(d, (new BrushConverter().ConvertFromString(setter.Value.ToString())) as SolidColorBrush);

                // This assignment comes after the brush property is set, so the style built here
                // is the one left on the grid.
                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;

                //recalculating the selected row color
                SelectedRowColourPropertyChanged(d, new DependencyPropertyChangedEventArgs(SelectedRowColourProperty, GetSelectedRowColour(d), GetSelectedRowColour(d)));
            }

        }

        /// <summary>
        /// Gets the alternate grid row color.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>The <see cref="SolidColorBrush"/> instance</returns>
        public static SolidColorBrush GetAlternateGridRowColor(DependencyObject dependencyObject)
        {
            return (SolidColorBrush)dependencyObject.GetValue(AlternateGridRowColorProperty);
        }

        /// <summary>
        /// Sets the alternate grid row color.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">The value.</param>
        public static void SetAlternateGridRowColor(DependencyObject dependencyObject, SolidColorBrush value)
        {
            dependencyObject.SetValue(AlternateGridRowColorProperty, value);
        }

        /// <summary>
        /// Alternates the grid row color changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void AlternateGridRowColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null brush is ignored, so the grid keeps its previous alternate colour.
            if (d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                grid.FieldLayoutSettings.HighlightAlternateRecords = true;

                // This is a fresh style with no BasedOn, so selected-row setters are lost. The
                // call below restores them when a dark background is selected.
                Style recordCellAreaStyle = new Style(typeof(DataRecordCellArea));

                var setter = new Setter(DataRecordCellArea.BackgroundAlternateProperty, e.NewValue as SolidColorBrush);

                recordCellAreaStyle.Setters.Add(setter);

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;

                //recalculating the selected row color
                SelectedRowColourPropertyChanged(d, new DependencyPropertyChangedEventArgs(SelectedRowColourProperty, GetSelectedRowColour(d), GetSelectedRowColour(d)));
            }
        }

        /// <summary>
        /// Gets the show hide grid lines.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>Boolean value based on whether to show grid lines or not</returns>
        public static bool GetShowHideGridLines(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(ShowHideGridLinesProperty);
        }

        /// <summary>
        /// Sets the show hide grid lines.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">Boolean value based on whether to show grid lines or not</param>
        public static void SetShowHideGridLines(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(ShowHideGridLinesProperty, value);
        }

        /// <summary>
        /// Shows the hide grid lines changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        [SuppressMessage(
          "Microsoft.Globalization",
          "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        private static void ShowHideGridLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                // The new style is based on the grid's current cell style, so setters from that
                // style are kept while the border setters here take precedence.
                Style cellValueCellPresenter = new Style(typeof(CellValuePresenter), grid.FieldSettings.CellValuePresenterStyle);

                Setter setter = null;

                Setter borderHoverBrushSetter = null;

                Setter thickness = null;

                // With grid lines shown, each cell gets a right border of 1 and a bottom border of
                // 2. Hidden lines use transparent brushes and zero thickness, so cell layout does
                // not shift.
                if ((bool)e.NewValue)
                {
                    setter = new Setter(Control.BorderBrushProperty, new BrushConverter().ConvertFromString(@"#FFCCCCCC") as SolidColorBrush);

                    borderHoverBrushSetter = new Setter(CellValuePresenter.BorderHoverBrushProperty, new BrushConverter().ConvertFromString(@"#FFCCCCCC") as SolidColorBrush);

                    thickness = new Setter(Control.BorderThicknessProperty, new Thickness(0, 0, 1, 2));
                }
                else
                {
                    setter = new Setter(Control.BorderBrushProperty, new BrushConverter().ConvertFromString(@"Transparent") as SolidColorBrush);

                    borderHoverBrushSetter = new Setter(CellValuePresenter.BorderHoverBrushProperty, new BrushConverter().ConvertFromString(@"Transparent") as SolidColorBrush);

                    thickness = new Setter(Control.BorderThicknessProperty, new Thickness(0, 0, 0, 0));
                }

                cellValueCellPresenter.Setters.Add(setter);

                cellValueCellPresenter.Setters.Add(borderHoverBrushSetter);

                cellValueCellPresenter.Setters.Add(thickness);

                // Clearing the style first forces the grid to see a change. Without this,
                // assigning a style could leave existing cells unrestyled.
                grid.FieldSettings.CellValuePresenterStyle = null;

                grid.FieldSettings.CellValuePresenterStyle = cellValueCellPresenter;
            }
        }

        /// <summary>
        /// Gets the dark background selected.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>Boolean value based on whether to show the selected row in dark background or not</returns>
       public static bool GetDarkBackgroundSelected(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(DarkBackgroundSelectedProperty);
        }

        /// <summary>
        /// Sets the dark background selected.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">Boolean value based on whether to show the selected row in dark background or not</param>
        public static void SetDarkBackgroundSelected(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(DarkBackgroundSelectedProperty, value);
        }

        /// <summary>
        /// Dark background selecteds the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void DarkBackgroundSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                // When the dark look is on, this style is based on the current cell area style, so
                // the alternate colour from the RowColor handlers is inherited. The alternate
                // setter below reapplies it explicitly.
                Style recordCellAreaStyle = (bool)e.NewValue
                    ? new Style(typeof(DataRecordCellArea), grid.FieldLayoutSettings.DataRecordCellAreaStyle)
                    : new Style(typeof(DataRecordCellArea));

                var setterAlternate = new Setter(DataRecordCellArea.BackgroundAlternateProperty, GetAlternateGridRowColor(d));

                var setter = new Setter(DataRecordCellArea.BorderSelectedBrushProperty, new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString("#7FB9D8FF")));

                Setter linearGradient = null;

                // Both stops are half-transparent, so the row content still shows through the
                // vertical top-to-bottom gradient.
                var stops = new GradientStopCollection { 
                    new GradientStop((Color)ColorConverter.ConvertFromString("#7FD3F5FF"), 0.0), 
                    new GradientStop((Color)ColorConverter.ConvertFromString("#7FB9D8FF"), 1.0) };

                var gradientBrush = new LinearGradientBrush
                {
                    GradientStops = stops,
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(0, 1)
                };

                // The gradient and border set here are fixed. The SelectedRowColour and
                // SelectedRowBorderColour values are not used until one of those properties
                // changes.
                linearGradient = new Setter(DataRecordCellArea.BackgroundSelectedProperty, gradientBrush);

                recordCellAreaStyle.Setters.Add(setterAlternate);
                if ((bool)e.NewValue)
                {
                    recordCellAreaStyle.Setters.Add(linearGradient);
                    recordCellAreaStyle.Setters.Add(setter);
                }

                // Setting the style to null and then reassigning it makes the grid apply the new
                // style even if it compares equal.
                grid.FieldLayoutSettings.DataRecordCellAreaStyle = null;

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;
            }
        }

        /// <summary>
        /// Gets the selected row border colour.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>Colour of the border</returns>
        public static SolidColorBrush GetSelectedRowBorderColour(DependencyObject dependencyObject)
        {
            return (SolidColorBrush)dependencyObject.GetValue(SelectedRowBorderColourProperty);
        }

        /// <summary>
        /// Sets the selected row border colour.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedRowBorderColour(DependencyObject dependencyObject, SolidColorBrush value)
        {
            dependencyObject.SetValue(SelectedRowBorderColourProperty, value);
        }

        /// <summary>
        /// Selecteds the row border colour property changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedRowBorderColourPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Border colour changes take effect only while DarkBackgroundSelected is true;
            // otherwise the value is only stored.
            if (GetDarkBackgroundSelected(d) && d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                grid.FieldLayoutSettings.HighlightAlternateRecords = true;

                Style recordCellAreaStyle = new Style(typeof(DataRecordCellArea));

                var setterAlternate = new Setter(DataRecordCellArea.BackgroundAlternateProperty, GetAlternateGridRowColor(d));

                var setterSelect = new Setter(DataRecordCellArea.BackgroundSelectedProperty, GetSelectedRowColour(d));

                var setterThickness = new Setter(Control.BorderThicknessProperty, GetSelectedRowBorderThickness(d));

                // The brush is rebuilt from its string form, for example "#FF0000FF". The
                // resulting brush is new, so it is not frozen or shared with the source brush.
                var setter = new Setter(DataRecordCellArea.BorderSelectedBrushProperty, new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString(e.NewValue.ToString())));

                recordCellAreaStyle.Setters.Add(setterAlternate);
                recordCellAreaStyle.Setters.Add(setterSelect);
                recordCellAreaStyle.Setters.Add(setterThickness);
                recordCellAreaStyle.Setters.Add(setter);

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = null;

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;
            }
        }

        /// <summary>
        /// Gets the selected row border thickness.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>The <see cref="Thickness"/> instance</returns>
        public static Thickness GetSelectedRowBorderThickness(DependencyObject dependencyObject)
        {
            return (Thickness)dependencyObject.GetValue(SelectedRowBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the selected row border thickness.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">The <see cref="Thickness"/> instance</param>
        public static void SetSelectedRowBorderThickness(DependencyObject dependencyObject, Thickness value)
        {
            dependencyObject.SetValue(SelectedRowBorderThicknessProperty, value);
        }

        /// <summary>
        /// Selecteds the row border thickness changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedRowBorderThicknessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // As with the border colour, thickness changes are applied only while
            // DarkBackgroundSelected is true.
            if (GetDarkBackgroundSelected(d) && d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                grid.FieldLayoutSettings.HighlightAlternateRecords = true;

                Style recordCellAreaStyle = new Style(typeof(DataRecordCellArea));

                var setterAlternate = new Setter(DataRecordCellArea.BackgroundAlternateProperty, GetAlternateGridRowColor(d));

                var setterSelect = new Setter(DataRecordCellArea.BackgroundSelectedProperty, GetSelectedRowColour(d));

                var setterThickness = new Setter(Control.BorderThicknessProperty, e.NewValue);

                var setter = new Setter(DataRecordCellArea.BorderSelectedBrushProperty, GetSelectedRowBorderColour(d));

                recordCellAreaStyle.Setters.Add(setterAlternate);
                recordCellAreaStyle.Setters.Add(setterSelect);
                recordCellAreaStyle.Setters.Add(setterThickness);
                recordCellAreaStyle.Setters.Add(setter);

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = null;

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;
            }
        }

        /// <summary>
        /// Gets the selected row colour.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>The <see cref="SolidColorBrush"/> instance</returns>
        public static SolidColorBrush GetSelectedRowColour(DependencyObject dependencyObject)
        {
            return (SolidColorBrush)dependencyObject.GetValue(SelectedRowColourProperty);
        }

        /// <summary>
        /// Sets the selected row colour.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">The <see cref="SolidColorBrush"/> instance</param>
        public static void SetSelectedRowColour(DependencyObject dependencyObject, SolidColorBrush value)
        {
            dependencyObject.SetValue(SelectedRowColourProperty, value);
        }

        /// <summary>
        /// Selecteds the row colour property changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedRowColourPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This handler is also called by the alternate-colour handlers to rebuild the
            // selected-row look, so it must read every other value from the grid rather than from
            // the event.
            if (GetDarkBackgroundSelected(d) && d != null && d is XamDataGrid && e.NewValue != null)
            {
                XamDataGrid grid = d as XamDataGrid;

                grid.FieldLayoutSettings.HighlightAlternateRecords = true;

                // The style is built from scratch, so all four values must be set here. Leaving
                // one out would drop it from the selected-row look.
                Style recordCellAreaStyle = new Style(typeof(DataRecordCellArea));

                var setterAlternate = new Setter(DataRecordCellArea.BackgroundAlternateProperty, GetAlternateGridRowColor(d));

                var setterSelect = new Setter(DataRecordCellArea.BackgroundSelectedProperty, e.NewValue as SolidColorBrush);

                var setterThickness = new Setter(Control.BorderThicknessProperty, GetSelectedRowBorderThickness(d));

                var setter = new Setter(DataRecordCellArea.BorderSelectedBrushProperty, GetSelectedRowBorderColour(d));

                recordCellAreaStyle.Setters.Add(setterAlternate);
                recordCellAreaStyle.Setters.Add(setterSelect);
                recordCellAreaStyle.Setters.Add(setterThickness);
                recordCellAreaStyle.Setters.Add(setter);

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = null;

                grid.FieldLayoutSettings.DataRecordCellAreaStyle = recordCellAreaStyle;
            }
        }
    }
}
