using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Templated editor for Infragistics grid cells that shows RenderDataTemplate or
    /// EditDataTemplate content and swallows keyboard focus when the hosted grid is tagged "Check".
    /// </summary>
    [TemplatePart(Name = "PART_FocusBefore", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_FocusAfter", Type = typeof(FrameworkElement))]
    public class GALDALINGridHostControl : Infragistics.Windows.Editors.ValueEditor
    {
        #region Initialization

        static GALDALINGridHostControl()
        {
            // Without the default style key the control would pick up the ValueEditor style and
            // PART_FocusSite would never be found.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata ( typeof (GALDALINGridHostControl) ) );
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(KnownBoxes.HorizontalAlignmentStretchBox));
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(KnownBoxes.VerticalAlignmentStretchBox));
            // ValueType is object so the editor accepts any cell value, in line with CanEditType
            // and CanRenderType returning true.
            ValueEditor.ValueTypeProperty.OverrideMetadata(typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(typeof(object)));
            // Not focusable by default, so the grid moves focus into the templated content instead
            // of onto this editor.
            UIElement.FocusableProperty.OverrideMetadata(typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
        }

        public GALDALINGridHostControl()
        {
            this.PreviewGotKeyboardFocus += GALDALINGridHostControl_PreviewGotKeyboardFocus;
            this.Initialized += GALDALINGridHostControl_Initialized;
        }

        /// <summary>
        /// On initialization the owning record's Tag is reset to null; this needs the control to
        /// already sit under a CellValuePresenter and RecordPresenter, otherwise nothing happens.
        /// </summary>
        void GALDALINGridHostControl_Initialized(object sender, System.EventArgs e)
        {
            var cellPresenter = FindVisualParent<CellValuePresenter>(this);
            if (cellPresenter != null)
            {
                var recordPresenter = FindVisualParent<RecordPresenter>(cellPresenter);

                if (recordPresenter != null)
                {
                    recordPresenter.Record.Tag = null;
                }
            }
        }

        /// <summary>
        /// Marking the event handled cancels the focus change before it lands, so cells whose
        /// template grid has Tag "Check" can never take keyboard focus.
        /// </summary>
        void GALDALINGridHostControl_PreviewGotKeyboardFocus (object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // GetContent throws if the template has not been applied yet or PART_FocusSite is
            // missing, because content is dereferenced without a null check.
            Grid grid = GetContent;

            if (grid != null && grid.Tag != null && grid.Tag.ToString ( ) == "Check")
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Properties


        /// <summary>
        /// Determines whether or not the data type can be edited by this editor.
        /// </summary>
        /// <param name="type">Data type of the object to be edited.</param>
        /// <remarks>
        /// <p class="body">This method is called by the host editor to confirm that this editor can edit the data type of its <see cref="ValueEditor.ValueProperty"/>.</p>
        /// </remarks>
        public override bool CanEditType(System.Type type)
        {
            return true;
        }

        /// <summary>
        /// Determines whether or not the data type can be rendered by this editor when not in edit mode.
        /// </summary>
        /// <param name="type">Data type of the object to be edited.</param>
        /// <remarks>
        /// <p class="body">This method is called by the host editor to confirm that this editor can render the data type of its <see cref="ValueEditor.ValueProperty"/>.</p>
        /// </remarks>
        public override bool CanRenderType(System.Type type)
        {
            return true;
        }

        /// <summary>
        /// Identifies the <see cref="BindingPath"/> dependency property
        /// </summary>
        public static readonly DependencyProperty BindingPathProperty = DependencyProperty.Register("BindingPath", typeof(string), typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata((PropertyChangedCallback)null, (CoerceValueCallback)null));

        /// <summary>
        /// Returns or sets the template used to provide the template when in edit mode
        /// </summary>
        /// <seealso cref="BindingPathProperty"/>
        [Description("Returns or sets the template used to provide the template when in edit mode")]
        [Category("Behavior")]
        [Bindable(true)]
        public string BindingPath
        {
            get { return (string)this.GetValue(GALDALINGridHostControl.BindingPathProperty); }
            set { this.SetValue(GALDALINGridHostControl.BindingPathProperty, value); }
        }

        /// <summary>
        /// Looks for a Grid named "Grid1", then "Grid2", then "Grid3" in the PART_FocusSite content
        /// template and returns the first match, or null if none exists.
        /// </summary>
        public Grid GetContent
        {
            get
            {
                ContentPresenter content = this.GetTemplateChild("PART_FocusSite") as ContentPresenter;
                DataTemplate dataTemplate = content.ContentTemplate;
                // FindName resolves names inside the template instance produced for content, so
                // the presenter has to be passed as the templated parent.
                var focusGrid = (Grid)dataTemplate.FindName("Grid1", content);
                if (focusGrid == null)
                {
                    focusGrid = (Grid)dataTemplate.FindName("Grid2", content);
                }
                if (focusGrid == null)
                {
                    focusGrid = (Grid)dataTemplate.FindName("Grid3", content);
                }
                return focusGrid;
            }
        }

        /// <summary>
        /// Identifies the <see cref="HasRenderDataTemplate"/> dependency property
        /// </summary>
        private static readonly DependencyPropertyKey HasRenderDataTemplatePropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("HasRenderDataTemplate", typeof(bool), typeof(GALDALINGridHostControl), new System.Windows.FrameworkPropertyMetadata(Infragistics.KnownBoxes.FalseBox));

        /// <summary>
        /// Identifies the <see cref="HasRenderDataTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HasRenderDataTemplateProperty = GALDALINGridHostControl.HasRenderDataTemplatePropertyKey.DependencyProperty;

        /// <summary>
        /// Returns a boolean indicating if the RenderDataTemplate was set.
        /// </summary>
        /// <seealso cref="HasRenderDataTemplateProperty"/>
        [Description("Returns a boolean indicating if the RenderDataTemplate was set.")]
        [Category("Behavior")]
        [Bindable(true)]
        [ReadOnly(true)]
        public bool HasRenderDataTemplate
        {
            get { return (bool)base.GetValue(GALDALINGridHostControl.HasRenderDataTemplateProperty); }
        }

        /// <summary>
        /// Identifies the <see cref="RenderDataTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty RenderDataTemplateProperty = DependencyProperty.Register("RenderDataTemplate", typeof(DataTemplate), typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(GALDALINGridHostControl.OnRenderDataTemplateChanged)));

        /// <summary>
        /// Setting UnsetValue rather than false clears the local value, so HasRenderDataTemplate
        /// returns to its false default whenever the template is null.
        /// </summary>
        private static void OnRenderDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(GALDALINGridHostControl.HasRenderDataTemplatePropertyKey, e.NewValue != null ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue);
        }


        /// <summary>
        /// Returns or sets the template used to provide the template when in edit mode
        /// </summary>
        /// <seealso cref="RenderDataTemplateProperty"/>
        [Description("Returns or sets the template used to provide the template when in edit mode")]
        [Category("Behavior")]
        [Bindable(true)]
        public System.Windows.DataTemplate RenderDataTemplate
        {
            get { return (System.Windows.DataTemplate)this.GetValue(GALDALINGridHostControl.RenderDataTemplateProperty); }
            set { this.SetValue(GALDALINGridHostControl.RenderDataTemplateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="HasEditDataTemplate"/> dependency property
        /// </summary>
        private static readonly DependencyPropertyKey HasEditDataTemplatePropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("HasEditDataTemplate", typeof(bool), typeof(GALDALINGridHostControl), new System.Windows.FrameworkPropertyMetadata(Infragistics.KnownBoxes.FalseBox));

        /// <summary>
        /// Identifies the <see cref="HasEditDataTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HasEditDataTemplateProperty = GALDALINGridHostControl.HasEditDataTemplatePropertyKey.DependencyProperty;

        /// <summary>
        /// Returns a boolean indicating if the EditDataTemplate was set.
        /// </summary>
        /// <seealso cref="HasEditDataTemplateProperty"/>
        [Description("Returns a boolean indicating if the EditDataTemplate was set.")]
        [Category("Behavior")]
        [Bindable(true)]
        [ReadOnly(true)]
        public bool HasEditDataTemplate
        {
            get { return (bool)base.GetValue(GALDALINGridHostControl.HasEditDataTemplateProperty); }
        }

        /// <summary>
        /// Identifies the <see cref="EditDataTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty EditDataTemplateProperty = DependencyProperty.Register("EditDataTemplate", typeof(DataTemplate), typeof(GALDALINGridHostControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(GALDALINGridHostControl.OnEditDataTemplateChanged)));

        /// <summary>
        /// Same pattern as the render template: non-null sets true, null clears back to the false
        /// default.
        /// </summary>
        private static void OnEditDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(GALDALINGridHostControl.HasEditDataTemplatePropertyKey, e.NewValue != null ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue);
        }


        /// <summary>
        /// Returns or sets the template used to provide the template when in edit mode
        /// </summary>
        /// <seealso cref="EditDataTemplateProperty"/>
        [Description("Returns or sets the template used to provide the template when in edit mode")]
        [Category("Behavior")]
        [Bindable(true)]
        public System.Windows.DataTemplate EditDataTemplate
        {
            get { return (System.Windows.DataTemplate)this.GetValue(GALDALINGridHostControl.EditDataTemplateProperty); }
            set { this.SetValue(GALDALINGridHostControl.EditDataTemplateProperty, value); }
        }



        #endregion


        #region Public Methods
        /// <summary>
        /// Walks up the visual tree and returns the first FrameworkElement ancestor of the
        /// requested type; it stops early at the first non-FrameworkElement ancestor, such as a
        /// ContentElement, and returns null.
        /// </summary>
        public static parentItem FindVisualParent<parentItem>(DependencyObject obj) where parentItem : class
        {
            do
            {
                obj = VisualTreeHelper.GetParent(obj);

                if (obj == null) break;

                if (obj is FrameworkElement)
                {
                    var item = obj as parentItem;

                    if (item != null)

                        return item;
                }
                else
                {
                    break;
                }
            } while (true);

            return null;
        }

        /// <summary>
        /// Depth-first search that checks each child before descending into it, so the first match
        /// in document order wins; it returns null if there are no children.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child as childItem != null)
                    return child as childItem;

                childItem childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }
        #endregion
    }
}
