/*
 * A collapsible panel that draws its own clickable header band across the top and can shrink to
 * just that band or grow back to a remembered full height. Mouse clicks in the band, Space or
 * Return while focused, or calls to Expand and Collapse all lead into the private Expand(bool) and
 * Collapse(bool) routines. Those routines raise cancellable before-events, resize step by step or
 * in one jump while the parent's layout is suspended, and then raise after-events. SetBoundsCore,
 * the AutoSize override and fullyExpandedHeight work together so that the full height survives
 * while the panel is collapsed. OnPaint fills the body only when expanded, then paints the header
 * gradient, text and arrow glyph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Galdalin.CommonLibrary;

namespace CollapsiblePanel
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Panel))]
    public class Subpane : Panel
    {
        private const int curveRadius = 1;
        private const int animateSpeed = 5;
        private const int titlePadding = 12;
        private const LinearGradientMode headerGradientMode = LinearGradientMode.Vertical;

        #region fields

        private Font headerFont;
        private Color headerBeginGradientColor;
        private Color headerEndGradientColor;
        private Color headerTextHighlightColor;
        private Color headerBeginHilightGradientColor;
        private Color headerEndHilightGradientColor;
        private string headerText;
        private bool isHeaderSelected;
        /// <summary>
        /// Starts true, so a new panel shows its header and reacts to clicks and hovering in the
        /// header band.
        /// </summary>
        private bool isHeaderRequired = true;
        private bool isHeaderArrowRequired = true;
        private bool isHeaderNonCollapsible;
        private bool isExpanded;
        /// <summary>
        /// Seeded in the constructor from the system menu-animation setting; when true, size
        /// changes happen in 5-pixel steps instead of one jump.
        /// </summary>
        private bool isAnimated;
        private bool isAutosized;
        /// <summary>
        /// Height to return to on expand; SetBoundsCore rewrites it whenever a height is set, so
        /// Expand and Collapse save and restore it around their own resizing.
        /// </summary>
        private int fullyExpandedHeight;
        /// <summary>
        /// Cursor that OnMouseMove applies; it switches to the hand while the pointer is over the
        /// header band.
        /// </summary>
        private Cursor currentCursor;
        private Color backColor;

        private CancelEventHandler beforeExpandEvent;
        private CancelEventHandler beforeCollapseEvent;
        private EventHandler afterExpandEvent;
        private EventHandler afterCollapseEvent;

        private IContainer components;

        #endregion fields

        /// <summary>
        /// Sets up a user-painted, double-buffered, selectable container that starts expanded, with
        /// default fonts and colours, and reserves room at the top for the header.
        /// </summary>
        public Subpane()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.CacheText, true);
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.UseTextForAccessibility, true);

            HeaderFont = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            GradientColorBegin = ProfessionalColors.MenuStripGradientBegin;
            GradientColorEnd = ProfessionalColors.MenuStripGradientEnd;
            GradientHilightColorBegin = ProfessionalColors.MenuStripGradientBegin;
            GradientHilightColorEnd = ProfessionalColors.MenuStripGradientEnd;
            HighlightColor = ForeColor;
            // InitializeComponent has just set Name, so the header reads "Subpane" until Text is
            // assigned.
            Text = this.Name;
            isHeaderSelected = false;
            isExpanded = true;
            isAnimated = IsUserMenuScroll();
            isAutosized = base.AutoSize;
            // The default panel height at construction becomes the first expand target.
            fullyExpandedHeight = Height;
            currentCursor = Cursor;
            PanelColor = ProfessionalColors.MenuStripGradientEnd;
            
            // panels don't normally tab stop but if we don't then the header
            // doesn't get focus. So we tab stop here but we don't normally
            // tab stop on the containter of a sub pane ... so we override the
            // process dialog key to defer tabbing decisions
            TabStop = true;

            // clear and replace the padding
            base.Padding = new Padding(0, Font.Height + titlePadding, 0, 0);

            // any sub panes float above the page background
            base.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Gets or Sets the Text (Heading) of the SubPane
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            // The heading lives in headerText, not in the base Text, and it is painted by
            // DrawHeader.
            get { return headerText; }
            set
            {
                headerText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Get/Set the padding
        /// </summary>
        new public Padding Padding
        {
            get
            {
                // need to account for the cpation vertical padding offset
                Padding p = base.Padding;
                // Hides the header space reserved in base.Padding, so callers see only their own
                // padding. With Font.Height 14 the header takes 26 pixels, so a base top of 30
                // reads back as 4.
                return new Padding(p.Left, p.Top - (this.Font.Height + titlePadding), p.Right, p.Bottom);
            }
            set
            {
                // Adds the header height back on, so child layout always starts below the header
                // band; setting Top 4 stores 30 when Font.Height is 14.
                base.Padding = new Padding(value.Left, value.Top + this.Font.Height + titlePadding, value.Right, value.Bottom);
            }
        }

        /// <summary>
        /// Remembers the requested value but passes it to the base only while expanded, so
        /// auto-sizing cannot grow a collapsed panel back out; Expand re-applies it afterwards.
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                return isAutosized;            
            }
            set
            {
                isAutosized = value;
                if (IsExpanded)
                {
                    base.AutoSize = isAutosized;
                }
            }
        }

        /// <summary>
        /// Assignments are discarded, so the transparent background set in the constructor stays;
        /// PanelColor is the colour actually painted under the body.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { }
        }

        #region Event Handling

        /// <summary>
        /// Tracks whether the pointer is over the header band, which is the top Font.Height +
        /// titlePadding pixels, and picks the hand cursor there.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Applied before the state is updated, so a cursor change made below shows from the
            // next mouse move.
            Cursor.Current = currentCursor;

            if (isHeaderSelected && e.Y > Font.Height + titlePadding)
            {
                isHeaderSelected = false;
                currentCursor = Cursor;
            }
            else if (!isHeaderSelected && e.Y <= Font.Height + titlePadding)
            {
                if (isHeaderRequired)
                {
                    currentCursor = Cursors.Hand;
                    isHeaderSelected = true;
                }
            }
        }

        /// <summary>
        /// A press anywhere in the header band toggles the panel; presses lower down pass through
        /// unchanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (! isHeaderRequired) return;

            if (e.Y <= Font.Height + titlePadding)
            {
                ToggleExpansion();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isHeaderSelected = false;
            base.OnMouseLeave(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // When collapsed, the children are out of sight, so focus is moved to the panel itself
            // rather than to whichever child was entered.
            if (!IsExpanded) Focus();
        }

        // process keyboard events
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // if we are the focused control the process expnad and collapse keys
            if (Focused && (keyData == Keys.Space || keyData == Keys.Return))
            {
                ToggleExpansion();
                return true;
            }

            // if our container has focus, forced tab navigation from the parent
            if (!IsExpanded && keyData == Keys.Tab)
            {
                // Tabbing out of a collapsed panel restarts navigation from its highest-index
                // tab-stop child at the outermost ancestor, so the hidden children are skipped.
                Control lastControl = GetLastControl();
                Control containerControl = GetTopLevelParent();
                if (containerControl != null)
                    return containerControl.SelectNextControl(lastControl, true, true, true, true);
            }

            // handle tab backwards too
            if (!IsExpanded && keyData == (Keys.Shift | Keys.Tab))
            {
                // Same as the forward case, with SelectNextControl told to move backwards from
                // that control.
                Control lastControl = GetLastControl();
                Control containerControl = GetTopLevelParent();
                if (containerControl != null)
                    return containerControl.SelectNextControl(lastControl, false, true, true, true);
            }

            return base.ProcessDialogKey(keyData);
        }

        #endregion Event Handling

        #region Overrides

        /// <summary>
        /// Every height assignment, including those made during animation, becomes the new
        /// remembered full height.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // if height has been specified, update the fullyexpandedheight ie resizing has occured
            if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                fullyExpandedHeight = height;

            if (IsExpanded)
            {
                base.SetBoundsCore(x,y,width,height,specified);
            }
            else
            {
                // While collapsed, the current header-only height is kept; only position and width
                // follow the request.
                base.SetBoundsCore(x,y,width,Height,specified);
            }
        }

        /// <summary>
        /// The body is drawn before the header, so the header gradient sits on top at the boundary.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            DrawBackground(e.Graphics);
            DrawHeader(e.Graphics);
        }

        #endregion Overrides

        #region Helper Members

        /// <summary>
        /// Header text is kept to one vertically centred line, and long headings are cut off with
        /// an ellipsis.
        /// </summary>
        private TextFormatFlags FormatFlags
        {
            get
            {
                return TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | 
                    TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            }
        }

        #endregion Helper Members

        #region Properties
        /// <summary>
        /// Gets or Sets the Font of the Header Panel
        /// </summary>
        public Font HeaderFont
        {
            get { return headerFont; }
            set { headerFont = value; }
        }
        /// <summary>
        /// Gets or Sets Gradient Color Begin of Header Panel
        /// </summary>
        public Color GradientColorBegin
        {
            get { return headerBeginGradientColor; }
            set
            {
                headerBeginGradientColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets  Gradient Color End of the Header Panel
        /// </summary>
        public Color GradientColorEnd
        {
            get { return headerEndGradientColor; }
            set
            {
                headerEndGradientColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets Gradient Hilight Color Begin of the Header Panel
        /// </summary>
        public Color GradientHilightColorBegin
        {
            get { return headerBeginHilightGradientColor; }
            set
            {
                headerBeginHilightGradientColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets Gradient Hilight Color End of the Header Panel
        /// </summary>
        public Color GradientHilightColorEnd
        {
            get { return headerEndHilightGradientColor; }
            set
            {
                headerEndHilightGradientColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets the Highlight Color of the Header Panel
        /// </summary>
        public Color HighlightColor
        {
            get { return headerTextHighlightColor; }
            set
            {
                headerTextHighlightColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or Sets the HeaderRequired flag
        /// </summary>
        public bool HeaderRequired
        {
            // Turning this off stops the header from being painted and makes mouse presses ignore
            // the header band; the padding still reserves its space.
            get { return isHeaderRequired; }
            set { isHeaderRequired = value; }
        }

        /// <summary>
        /// Gets or Sets the HeaderArrowRequired flag
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool HeaderArrowRequired
        {
            get { return isHeaderArrowRequired; }
            set
            {
                isHeaderArrowRequired = value;
                // Refresh repaints at once, unlike the other setters, which only invalidate.
                this.Refresh();
            }
        }

        public bool HeaderNonCollapsible
        {
            get { return isHeaderNonCollapsible; }
            set { isHeaderNonCollapsible = value; }
        }

        /// <summary>
        /// Gets the Header Height 
        /// </summary>
        public int HeaderHeight
        {
            // Derived from the control's Font, not HeaderFont; it is the same band height used for
            // hit-testing, padding and collapsing.
            get { return Font.Height + titlePadding; }
        }

        /// <summary>
        /// Gets or Sets the Panel Color
        /// </summary>
        public Color PanelColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the panel is Expanded
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public bool IsExpanded
        {
            get { return isExpanded; }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the panel is Animated during Expanding/Collapsing
        /// </summary>
        public bool IsAnimated
        {
            get { return isAnimated; }
            set { isAnimated = value; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        new BorderStyle BorderStyle { get { return base.BorderStyle; } }

        /// <summary>
        /// Setter-only switch used by Expand and Collapse; it invalidates so the gradient and arrow
        /// match the new state on the next paint.
        /// </summary>
        bool IsExpandedInternal
        {
            set
            {
                isExpanded = value;
                Invalidate();
            }
        }

        #endregion Properties

        #region Events/Delegates

        /// <summary>
        /// Fires before the panel is Expanded
        /// </summary>
        public event CancelEventHandler BeforeExpanding
        {
            add { beforeExpandEvent += value; }
            remove { beforeExpandEvent -= value; }
        }

        /// <summary>
        /// Fires before the panel is Collapsed
        /// </summary>
        public event CancelEventHandler BeforeCollapsing
        {
            add { beforeCollapseEvent += value; }
            remove { beforeCollapseEvent -= value; }
        }

        /// <summary>
        /// Fires after expanding
        /// </summary>
        public event EventHandler AfterExpand
        {
            add { afterExpandEvent += value; }
            remove { afterExpandEvent -= value; }
        }

        /// <summary>
        /// Fires after collapsing
        /// </summary>
        public event EventHandler AfterCollapse
        {
            add { afterCollapseEvent += value; }
            remove { afterCollapseEvent -= value; }
        }

        /// <summary>
        /// Returns true when a handler set Cancel; all handlers share one CancelEventArgs, so the
        /// last value written wins, and with no subscribers the result is false.
        /// </summary>
        private bool BeforeExpandingEvent()
        {
            if (beforeExpandEvent != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                beforeExpandEvent(this, e);
                return e.Cancel;
            }
            return false;
        }

        private void AfterExpandingEvent()
        {
            if (afterExpandEvent != null)
                afterExpandEvent(this, new EventArgs());
        }

        /// <summary>
        /// Collapse counterpart of BeforeExpandingEvent, with the same shared-argument and
        /// no-subscriber rules.
        /// </summary>
        private bool BeforeCollapsingEvent()
        {
            if (beforeCollapseEvent != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                beforeCollapseEvent(this, e);
                return e.Cancel;
            }
            return false;
        }

        private void AfterCollapsingEvent()
        {
            if (afterCollapseEvent != null)
                afterCollapseEvent(this, new EventArgs());

        }

        #endregion Events

        /// <summary>
        /// Expand the panel
        /// </summary>
        public void Expand()
        {
            // Does nothing if already expanded or if disabled; the Refresh below repaints once the
            // resize has finished.
            if (IsExpanded || ! Enabled)
                return;

            Expand(IsAnimated);
            Refresh();
        }

        private void Expand(bool animate)
        {
            // A handler that cancels leaves the panel and its height untouched.
            if (BeforeExpandingEvent())
                return;

            // Marked expanded before resizing, because SetBoundsCore ignores height changes while
            // collapsed.
            IsExpandedInternal = true;

            // Layout is suspended so siblings are laid out once at the end, not at every animation
            // step.
            Parent.SuspendLayout();

            int endheight = fullyExpandedHeight;

            // Animation grows the height by 5 pixels per step and repaints each one: from 26 to
            // 100 it runs 31, 36, up to 96, and then Min(101, 100) gives 100.
            if (animate)      
                while (Height < endheight)
                {
                    Height = Math.Min(Height + animateSpeed, endheight);
                    Refresh();
                }
            else
            {
                Height = endheight;
                Refresh();
            }

            // Gives the stored auto-size setting back to the base now that IsExpanded is true.
            AutoSize = isAutosized;
            // Every intermediate Height assignment went through SetBoundsCore and overwrote
            // fullyExpandedHeight, so the saved target is written back.
            fullyExpandedHeight = endheight;
 
            
            Parent.ResumeLayout(true);

            AfterExpandingEvent();
        }

        /// <summary>
        /// Collapses the Panel
        /// </summary>
        public void Collapse()
        {
            // Skipped when already collapsed, when disabled, or when the panel is marked
            // non-collapsible.
            if (!IsExpanded || ! Enabled || HeaderNonCollapsible)
                return;

            Collapse(IsAnimated);
        }

        private void Collapse(bool animate)
        {
            if (BeforeCollapsingEvent())
                return;

            Parent.SuspendLayout();
            
            // Saved before any resizing, because each Height change below is recorded by
            // SetBoundsCore.
            int endheight = fullyExpandedHeight;
            
            // The AutoSize getter returns isAutosized, so the remembered choice is unchanged; base
            // auto-sizing is switched off so it cannot undo the shrink.
            isAutosized = AutoSize;
            base.AutoSize = false;
            
            // The panel shrinks in 5-pixel steps down to the header height: from 100 with a
            // 26-pixel header it runs 95 down to 30, and then Max(25, 26) gives 26.
            if (animate)
                while (Height > Font.Height + titlePadding)
                {
                    Height = Math.Max(Height - animateSpeed, Font.Height + titlePadding);
                    Refresh();
                }
            else
            {
                Height = Font.Height + titlePadding;
                Refresh();
            }

            // Marked collapsed only after shrinking, since SetBoundsCore applies heights only
            // while expanded; from here on the panel holds its header height.
            IsExpandedInternal = false;
            // Restores the full height that the step-by-step resizing overwrote, so the next
            // Expand returns to it.
            fullyExpandedHeight = endheight;

            
            Parent.ResumeLayout(true);

            AfterCollapsingEvent();
        }

        /// <summary>
        /// Paints PanelColor only below the header band, and only while expanded; the rest stays
        /// transparent.
        /// </summary>
        private void DrawBackground(Graphics graphics)
        {
            if (isExpanded)
            {
                RectangleF rectangle = new RectangleF(0, Font.Height + titlePadding, Width, Height - (Font.Height + titlePadding));
                graphics.FillRectangle(new SolidBrush(PanelColor), rectangle);
            }
        }

        private void DrawHeader(Graphics graphics)
        {
            if (!isHeaderRequired) return;

            Rectangle rectangle = new Rectangle(0, 0, Width, Font.Height + titlePadding);
            GraphicsPath path = GetPath(rectangle);

            // The highlight gradient pair is used while expanded, the plain pair while collapsed.
            if (IsExpanded)
                graphics.FillPath(new LinearGradientBrush(rectangle, headerBeginHilightGradientColor, headerEndHilightGradientColor, headerGradientMode), path);
            else
                graphics.FillPath(new LinearGradientBrush(rectangle, headerBeginGradientColor, headerEndGradientColor, headerGradientMode), path);

            // Text area is inset titlePadding from both sides: with Width 200 it runs from x 12
            // and is 176 wide.
            rectangle = new Rectangle(titlePadding, 0, Width - (titlePadding * 2), Font.Height + titlePadding);
            DrawHeaderText(graphics, rectangle);
        }

        private void DrawHeaderText(Graphics graphics, Rectangle rectangle)
        {
            DrawString(graphics, headerText, HeaderFont, rectangle, FormatFlags);

            DrawArrows(graphics, rectangle);
        }

        /// <summary>
        /// The arrow glyph is drawn right-aligned in the same rectangle as the heading, in a symbol
        /// font at the control's font size.
        /// </summary>
        private void DrawArrows(Graphics graphics, Rectangle rectangle)
        {
            if (isHeaderArrowRequired)
            {
                if (IsExpanded)
                {
                    // Up Arrow;
                    DrawString(graphics, Convert.ToString(Convert.ToChar(0xc8)), new Font("Wingdings", Font.Size), rectangle, FormatFlags | TextFormatFlags.Right);
                }
                else
                {
                    // Down Arrow;
                    DrawString(graphics, Convert.ToString(Convert.ToChar(0xca)), new Font("Wingdings", Font.Size), rectangle, FormatFlags | TextFormatFlags.Right);
                }
            }
        }

        /// <summary>
        /// Heading and arrow share this routine so both switch colour together with the expanded
        /// state.
        /// </summary>
        private void DrawString(Graphics graphics, string text, Font font, Rectangle rectangle, TextFormatFlags flags)
        {
            Color color = Color.Empty;

            if (!IsExpanded)
                color = ForeColor;
            else
                // Header forecolor if Collapsed and HighlightColor if it is expanded
                color = headerTextHighlightColor;

            TextRenderer.DrawText(graphics, text, font, rectangle, color, flags);
        }

        /// <summary>
        /// Routes every header click and key toggle; non-collapsible panels ignore it in both
        /// directions.
        /// </summary>
        private void ToggleExpansion()
        {
            if (!HeaderNonCollapsible)
            {
                if (IsExpanded)
                    Collapse();
                else
                    Expand();
            }
        }

        /// <summary>
        /// Walks up the parent chain to the outermost control; it returns null when the panel has
        /// no parent.
        /// </summary>
        private Control GetTopLevelParent()
        {
            Control c = Parent;

            while ((c != null) && (c.Parent != null))
                c = c.Parent;

            return c;
        }

        /// <summary>
        /// Looks only at direct children that are tab stops and starts from the panel's own
        /// TabIndex. With the panel at 3 and children at 1 and 5, it returns the child at 5; with
        /// none above 3, it returns the panel itself.
        /// </summary>
        private Control GetLastControl()
        {
            Control ctlMaxIndex = this;
            int maxIndex = TabIndex;

            foreach (Control ctl in Controls)
            {
                if (ctl.TabStop && ctl.TabIndex > maxIndex)
                {
                    ctlMaxIndex = ctl;
                    maxIndex = ctl.TabIndex;
                }
            }
            return ctlMaxIndex;
        }

        /// <summary>
        /// Builds the header outline with 2 by 2 arcs at the top corners only; the bottom edge and
        /// corners are square so the band meets the body flush.
        /// </summary>
        private static GraphicsPath GetPath(RectangleF rect)
        {
            GraphicsPath pth = new GraphicsPath();
            pth.StartFigure();
            pth.AddArc(new RectangleF(rect.X, rect.Y, curveRadius * 2, curveRadius * 2), 180, 90);
            pth.AddLine(new PointF(rect.X + curveRadius, rect.Y), new PointF(rect.X + rect.Width - curveRadius, rect.Y));
            pth.AddArc(new RectangleF(rect.X + rect.Width - (curveRadius * 2), rect.Y, curveRadius * 2, curveRadius * 2), 270, 90);
            pth.AddLine(new PointF(rect.X + rect.Width, rect.Y + curveRadius), new PointF(rect.X + rect.Width, rect.Y + rect.Height));
            pth.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));
            pth.AddLine(new PointF(rect.X, rect.Y + rect.Height - curveRadius), new PointF(rect.X, rect.Y + curveRadius));
            pth.CloseFigure();
            return pth;
        }

        /// <summary>
        /// Reads the system menu-animation flag and, if it is on, the menu-fade flag; it returns
        /// true only when animation is on and fade is off.
        /// </summary>
        private static bool IsUserMenuScroll()
        {
            bool fadeOrScroll = false;
            Win32API.SystemParametersInfo(Win32API.SPI_GETMENUANIMATION, 0, ref fadeOrScroll, 0);
            if (fadeOrScroll)
            {
                bool fade = false;
                Win32API.SystemParametersInfo(Win32API.SPI_GETMENUFADE, 0, ref fade, 0);
                return !fade;
            }
            return false;
        }

        #region Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container's components are disposed here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // Subpane
            // 
            this.Name = "Subpane";
        }

        #endregion Designer Generated Code
    }
}
