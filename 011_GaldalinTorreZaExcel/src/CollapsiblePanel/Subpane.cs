/*
 * A collapsible panel control that paints its own header strip and switches between a collapsed
 * height equal to that strip and a remembered full height. A header click, or Space or Enter while
 * focused, goes through ToggleExpansion to the public Expand or Collapse. These check state, then
 * call private overloads that raise a cancelable before-event, resize the control (in 5-pixel
 * steps when animated) and raise an after-event. SetBoundsCore and the resize code share
 * fullyExpandedHeight, and IsExpanded decides whether a requested height reaches the base control.
 * Painting fills the body first, then draws the header gradient, text and arrow over it.
 */
namespace CollapsiblePanel
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;

  using Galdalin.CommonLibrary;
  using Galdalin.CommonLibrary.Tracing;

  [ToolboxBitmap(typeof(Panel))]
  public class Subpane : Panel
  {
    /// <summary>
    /// Corner radius in pixels for the header's top corners in GetPath; each arc is drawn inside a
    /// square 2 * curveRadius wide.
    /// </summary>
    private const int curveRadius = 1;
    /// <summary>
    /// Pixels added or removed per step in the animated loops, and each step repaints. For example,
    /// collapsing from 200 to a 26-pixel header removes 174 pixels, which takes 35 steps because
    /// the last step is clamped.
    /// </summary>
    private const int animateSpeed = 5;
    /// <summary>
    /// Added to Font.Height to give the header band height. That sum is recomputed wherever the
    /// header is hit-tested, reserved in padding, painted or used as the collapsed height. The
    /// header text also starts this many pixels in from the left.
    /// </summary>
    private const int titlePadding = 12;
    private const System.Drawing.Drawing2D.LinearGradientMode headerGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;

    private Font headerFont;
    private Color headerBeginGradientColor;
    private Color headerEndGradientColor;
    private Color headerTextHighlightColor;
    private Color headerBeginHilightGradientColor;
    private Color headerEndHilightGradientColor;
    private string headerText;
    /// <summary>
    /// True while the pointer is inside the header band, so OnMouseMove changes the cursor only
    /// when the pointer crosses the band's lower edge.
    /// </summary>
    private bool isHeaderSelected;
    private bool isHeaderRequired = true;
    private bool isHeaderArrowRequired = true;
    private bool isHeaderNonCollapsible = false;
    private bool isExpanded;
    private bool isAnimated;
    private bool isAutosized;
    /// <summary>
    /// The height Expand grows back to. SetBoundsCore overwrites it on every call that specifies a
    /// height, including calls made while collapsed.
    /// </summary>
    private int fullyExpandedHeight;
    /// <summary>
    /// Reapplied to Cursor.Current on every mouse move: Hand while the pointer is over the header,
    /// otherwise the control's own Cursor.
    /// </summary>
    private Cursor currentCursor;
    /// <summary>
    /// Body fill colour set through PanelColor, kept apart from Control.BackColor, which stays
    /// Transparent.
    /// </summary>
    private Color backColor;
    private event CancelEventHandler beforeExpandEvent;
    private event CancelEventHandler beforeCollapseEvent;
    private event EventHandler afterExpandEvent;
    private event EventHandler afterCollapseEvent;
    private IContainer components;

    public Subpane()
    {
      using (FunctionTimer timer = new FunctionTimer())
      {
        // This call is required by the Windows.Forms Designer.
        this.InitializeComponent();

        // This call is required some extra styles setup
        this.SetStyle(ControlStyles.CacheText, true);
        this.SetStyle(ControlStyles.ContainerControl, true);
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.Selectable, true);
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.UseTextForAccessibility, true);

        // Set up some defaults
        this.HeaderFont = new Font("Tahoma", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.GradientColorBegin = System.Windows.Forms.ProfessionalColors.MenuStripGradientBegin;
        this.GradientColorEnd = System.Windows.Forms.ProfessionalColors.MenuStripGradientEnd;
        this.GradientHilightColorBegin = System.Windows.Forms.ProfessionalColors.MenuStripGradientBegin;
        this.GradientHilightColorEnd = System.Windows.Forms.ProfessionalColors.MenuStripGradientEnd;
        this.HighlightColor = this.ForeColor;
        this.Text = this.Name;
        this.isHeaderSelected = false;
        this.isExpanded = true;
        // Animation defaults to the system menu settings read by IsUserMenuScroll.
        this.isAnimated = Subpane.IsUserMenuScroll();
        this.isAutosized = base.AutoSize;
        // Seeds the remembered expanded height from the designer or default height, before any
        // SetBoundsCore call has recorded one.
        this.fullyExpandedHeight = this.Height;
        this.currentCursor = this.Cursor;
        this.PanelColor = System.Windows.Forms.ProfessionalColors.MenuStripGradientEnd;

        this.TabStop = true;

        // Fix padding for title
        base.Padding = new Padding(0, (this.Font.Height + titlePadding), 0, 0);
        // Assigned on base because this class's BackColor setter discards every value.
        base.BackColor = Color.Transparent;
      }
    }

    /// <summary>
    /// Header text is kept in headerText rather than in Control.Text, and every assignment repaints
    /// the header.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public override String Text
    {
      get { return headerText; }
      set { this.headerText = value; this.Invalidate(); }
    }

    /// <summary>
    /// Hides the header band from callers: the setter adds Font.Height + titlePadding to Top and
    /// the getter subtracts it. With a 26-pixel header, setting Top to 4 stores 30 in base.Padding,
    /// and reading it back returns 4.
    /// </summary>
    public new Padding Padding
    {
      get
      {

        Padding basePadding = base.Padding;
        return new Padding(basePadding.Left, basePadding.Top - (this.Font.Height + titlePadding), basePadding.Right, basePadding.Bottom);

      }
      set
      {

        base.Padding = new Padding(value.Left, value.Top + this.Font.Height + titlePadding, value.Right, value.Bottom);

      }
    }

    /// <summary>
    /// The requested value is always remembered but reaches the base control only while expanded,
    /// so autosizing can't reopen a collapsed panel. Expand reapplies it through this setter once
    /// IsExpanded is true again.
    /// </summary>
    public override bool AutoSize
    {
      get { return isAutosized; }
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
    /// The setter ignores its value so the control stays transparent behind the custom painting;
    /// set the body colour with PanelColor instead.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override Color BackColor
    {
      get { return base.BackColor; }
      set { return; }
    }

    #region Event Overrides

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      // Allow the base Panel control's
      // mouse cursor to get set after 
      // the call OnMouseMove(e) call
      Cursor.Current = currentCursor;

      // Moving below the header drops the hand cursor. The new cursor takes effect on the next
      // move, because Cursor.Current was already assigned above.
      if ((isHeaderSelected == true) && (e.Y > (this.Font.Height + titlePadding)))
      {
        this.isHeaderSelected = false;
        this.currentCursor = this.Cursor;
        return;
      }
      else if ((this.isHeaderSelected == false) && (e.Y <= (this.Font.Height + titlePadding)))
      {
        // With the header hidden there is nothing to click, so the hand cursor is never shown.
        if (this.isHeaderRequired == false)
        {
          return;
        }

        this.currentCursor = Cursors.Hand;    // Hand pointer in header...
        this.isHeaderSelected = true;
      }
    }

    /// <summary>
    /// A press inside the header band toggles the panel before the base handler runs. When
    /// HeaderRequired is false the method returns before calling the base handler.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (this.isHeaderRequired == false)
      {
        return;
      }

      if (e.Y <= (this.Font.Height + titlePadding))
      {
        this.ToggleExpansion();
      }

      base.OnMouseDown(e); 
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      this.isHeaderSelected = false;  // Left our control...
      base.OnMouseLeave(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      this.Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
      this.Invalidate();
    }

    /// <summary>
    /// When collapsed, focus is moved to the panel itself so that none of its hidden children hold
    /// it.
    /// </summary>
    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter(e);
      if (!this.IsExpanded)
      {
        this.Focus();
      }
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      // Space or Enter toggles the panel only when the panel itself has focus, not one of its
      // children.
      if (this.Focused)
        if (keyData == Keys.Space || keyData == Keys.Enter)
        {
          this.ToggleExpansion();
          return true;
        }

      // Tab on a collapsed panel skips its hidden children: the top-level ancestor selects the
      // next control after the child with the highest tab index.
      if (!this.IsExpanded && (keyData == Keys.Tab))
      {
        System.Windows.Forms.Control lastControl = this.GetLastControl();
        System.Windows.Forms.Control topLevelParent = this.GetTopLevelParent();

        if (topLevelParent != null)
        {
          return topLevelParent.SelectNextControl(lastControl, true, true, true, true);
        }
      }

      // When collapsed and keyData is Keys.None, the same lookup runs backward (forward = false)
      // from the last child.
      if (!this.IsExpanded && (keyData == Keys.None))
      {
        System.Windows.Forms.Control lastControl = this.GetLastControl();
        System.Windows.Forms.Control topLevelParent = this.GetTopLevelParent();

        if (topLevelParent != null)
        {
          return topLevelParent.SelectNextControl(lastControl, false, true, true, true);
        }
      }

      return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// A specified height is always recorded as the expanded height, but a collapsed panel keeps
    /// its current Height and only its position and width change. For example, setting Height to
    /// 300 while collapsed at 26 stores 300 and leaves the panel at 26 until Expand.
    /// </summary>
    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
      if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
      {
        this.fullyExpandedHeight = height;   // height is expanded...
      }

      // If we are expanded, set our bounds...
      if (this.IsExpanded)
      {
        base.SetBoundsCore(x, y, width, height, specified);
        return;
      }
      base.SetBoundsCore(x, y, width, this.Height, specified);  // otherwise fix the width only...
    }

    /// <summary>
    /// The background is drawn before the header so that the header paints over the top band.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Graphics graphics = e.Graphics;
      graphics.SmoothingMode = SmoothingMode.HighQuality;
      this.DrawBackground(graphics);
      this.DrawHeader(graphics);
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Shared by header text drawing, focus measuring and arrow drawing: single line, vertically
    /// centred and cut with an ellipsis. The arrows add Right alignment.
    /// </summary>
    private TextFormatFlags FormatFlags
    {
      get { return TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter; }
    }

    #endregion

    #region Custom External Properties

    /// <summary>
    /// Used only for the header text. The header height, padding and arrow size all come from Font
    /// instead, and setting this does not repaint.
    /// </summary>
    public Font HeaderFont
    {
      get
      {
        return this.headerFont;
      }

      set
      {
        this.headerFont = value;
      }
    }

    public Color GradientColorBegin
    {
      set
      {
        this.headerBeginGradientColor = value;
        this.Invalidate();
      }
      get
      {
        return this.headerBeginGradientColor;
      }
    }

    public Color GradientColorEnd
    {
      set
      {
        this.headerEndGradientColor = value;
        this.Invalidate();
      }
      get
      {
        return this.headerEndGradientColor;
      }
    }


    public Color GradientHilightColorBegin
    {
      set
      {
        this.headerBeginHilightGradientColor = value;
        this.Invalidate();
      }
      get
      {
        return this.headerBeginHilightGradientColor;
      }
    }

    public Color GradientHilightColorEnd
    {
      set
      {
        this.headerEndHilightGradientColor = value;
        this.Invalidate();
      }
      get
      {
        return this.headerEndHilightGradientColor;
      }
    }

    public Color HighlightColor
    {
      set
      {
        this.headerTextHighlightColor = value;
        this.Invalidate();
      }
      get
      {
        return this.headerTextHighlightColor;
      }
    }

    /// <summary>
    /// False stops header painting, header clicks and the hand cursor, but the band's height stays
    /// reserved in the padding and is still used as the collapsed height.
    /// </summary>
    public bool HeaderRequired
    {
      set
      {
        this.isHeaderRequired = value;
      }
      get
      {
        return this.isHeaderRequired;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public bool HeaderArrowRequired
    {
      set
      {
        this.isHeaderArrowRequired = value;
        this.Refresh();
      }
      get
      {
        return this.isHeaderArrowRequired;
      }
    }

    /// <summary>
    /// When true, Collapse and ToggleExpansion do nothing, but a direct call to Expand still works.
    /// </summary>
    public bool HeaderNonCollapsible
    {
      get
      {
        return this.isHeaderNonCollapsible;
      }

      set
      {
        this.isHeaderNonCollapsible = value;
      }
    }

    /// <summary>
    /// The same sum used for hit-testing and for the collapsed height, exposed for callers that lay
    /// out around the header.
    /// </summary>
    public int HeaderHeight
    {
      get
      {
        return this.Font.Height + titlePadding;
      }
    }

    public Color PanelColor
    {
      set
      {
        this.backColor = value;
        this.Invalidate();
      }
      get
      {
        return this.backColor;
      }
    }

    /// <summary>
    /// Read-only to callers; it changes only inside the private Expand and Collapse overloads,
    /// through IsExpandedInternal.
    /// </summary>
    [Browsable(false)]
    [ReadOnly(true)]
    public bool IsExpanded
    {
      get
      {
        return this.isExpanded;
      }
    }

    public bool IsAnimated
    {
      set
      {
        this.isAnimated = value;
      }
      get
      {
        return this.isAnimated;
      }
    }

    [Browsable(false)]
    [ReadOnly(true)]
    private new BorderStyle BorderStyle
    {
      get
      {
        return base.BorderStyle;
      }
    }

    /// <summary>
    /// Sets the expanded flag and invalidates, so the next paint picks the header gradient, text
    /// colour and arrow for the new state.
    /// </summary>
    private bool IsExpandedInternal
    {
      set
      {
        this.isExpanded = value;
        this.Invalidate();
      }
    }
    #endregion

    #region Custom Events

    /// <summary>
    /// Each handler gets the same CancelEventArgs, and the Cancel value left after all handlers
    /// have run decides whether expanding goes ahead.
    /// </summary>
    public event CancelEventHandler BeforeExpanding
    {
      add
      {
        this.beforeExpandEvent += value;
      }
      remove
      {
        this.beforeExpandEvent -= value;
      }
    }

    public event CancelEventHandler BeforeCollapsing
    {
      add
      {
        this.beforeCollapseEvent += value;
      }
      remove
      {
        this.beforeCollapseEvent -= value;
      }
    }

    public event EventHandler AfterExpand
    {
      add
      {
        this.afterExpandEvent += value;
      }
      remove
      {
        this.afterExpandEvent -= value;
      }
    }

    public event EventHandler AfterCollapse
    {
      add
      {
        this.afterCollapseEvent += value;
      }
      remove
      {
        this.afterCollapseEvent -= value;
      }
    }

    #endregion

    #region Event Trigger Functions

    /// <summary>
    /// Returns true when expanding was cancelled, and false when no handler is attached.
    /// </summary>
    private bool BeforeExpandingEvent()
    {
      if (this.beforeExpandEvent != null)
      {
        CancelEventArgs e = new CancelEventArgs(false);
        this.beforeExpandEvent(this, e);
        return e.Cancel;
      }
      return false;
    }

    private void AfterExpandingEvent()
    {
      if (this.afterExpandEvent != null)
      {
        this.afterExpandEvent(this, new EventArgs());
      }
    }

    /// <summary>
    /// Returns true when collapsing was cancelled, and false when no handler is attached.
    /// </summary>
    private bool BeforeCollapsingEvent()
    {
      if (this.beforeCollapseEvent != null)
      {
        CancelEventArgs e = new CancelEventArgs(false);
        this.beforeCollapseEvent(this, e);
        return e.Cancel;
      }
      return false;
    }

    private void AfterCollapsingEvent()
    {
      if (this.afterCollapseEvent != null)
      {
        this.afterCollapseEvent(this, new EventArgs());
      }
    }

    #endregion

    #region Expand / Collapse Functions

    /// <summary>
    /// Does nothing if the panel is already expanded or is disabled; the extra Refresh repaints the
    /// panel and its now-visible contents at once.
    /// </summary>
    public void Expand()
    {
      if (this.IsExpanded || !this.Enabled)    // If we are already expanded, we outta here...
      {
        return;
      }

      this.Expand(this.IsAnimated);
      this.Refresh();             // Force a repaint of the expanded panel...
    }

    /// <summary>
    /// The flag is set true before resizing because SetBoundsCore only passes a new height through
    /// while IsExpanded is true. Each step also overwrites fullyExpandedHeight through
    /// SetBoundsCore, so the target is saved first and restored afterwards.
    /// </summary>
    private void Expand(bool animate)
    {
      using (FunctionTimer timer = new FunctionTimer())
      {
        if (this.BeforeExpandingEvent())  // Were we cancelled from expanding, if so we outta' here...
        {
          return;
        }

        this.IsExpandedInternal = true;

        // Parent is dereferenced here and at ResumeLayout, so the panel must already be placed in
        // a parent.
        this.Parent.SuspendLayout();  // Stop layout operations...

        int expandingControlHeight = this.fullyExpandedHeight;

        if (animate == true)
        {
          // Grows in clamped steps; from 26 to 100 the heights run 31, 36 … 96, then 100.
          while (this.Height < expandingControlHeight)
          {
            this.Height = Math.Min(this.Height + animateSpeed, expandingControlHeight);
            this.Refresh();
          }
        }
        else
        {
          this.Height = expandingControlHeight;
          this.Refresh();
        }

        // Now that IsExpanded is true, the override passes the remembered AutoSize value through
        // to the base control.
        this.AutoSize = this.isAutosized;
        this.fullyExpandedHeight = expandingControlHeight;
        this.Parent.ResumeLayout(true);   // Resume layout, we are done expanding...
        this.AfterExpandingEvent();       // Notify us that we are expanded...
      }
    }

    /// <summary>
    /// Does nothing if the panel is already collapsed, is disabled or is marked non-collapsible.
    /// </summary>
    public void Collapse()
    {
      if (!this.IsExpanded || !this.Enabled || this.HeaderNonCollapsible)
      {
        return;
      }

      this.Collapse(this.IsAnimated);
    }

    /// <summary>
    /// Unlike Expand, the flag stays true while shrinking so that SetBoundsCore accepts each
    /// smaller height; it is cleared only after the header height is reached.
    /// </summary>
    private void Collapse(bool animate)
    {
      using (FunctionTimer timer = new FunctionTimer())
      {
        if (this.BeforeCollapsingEvent())   // Were we cancelled from collapsing, if so we outta' here...
        {
          return;
        }

        this.Parent.SuspendLayout();      // Stop layout operations...

        // Save this height to restore the expanded height of control...
        int collapsingControlHeight = this.fullyExpandedHeight;

        this.isAutosized = this.AutoSize;
        // Sets the base directly, so the remembered flag survives for Expand to reapply.
        base.AutoSize = false;

        // Collapse the height down to just the title bar...
        if (animate == true)
        {
          // Shrinks in clamped steps until exactly the header height remains.
          while (this.Height > (this.Font.Height + titlePadding))
          {
            this.Height = Math.Max(this.Height - animateSpeed, (this.Font.Height + titlePadding));
            this.Refresh();
          }
        }
        else
        {
          this.Height = (this.Font.Height + titlePadding);
          this.Refresh();
        }

        this.IsExpandedInternal = false;

        this.fullyExpandedHeight = collapsingControlHeight;
        this.Parent.ResumeLayout(true);     // Resume layout, we are done collapsing...

        this.AfterCollapsingEvent();        // Notify us that we are collapsed.
      }
    }

    #endregion

    #region Drawing Functions

    /// <summary>
    /// Only an expanded panel fills its body, the area below the header band, so a collapsed panel
    /// shows nothing below its header.
    /// </summary>
    private void DrawBackground(Graphics graphics)
    {
      if (this.isExpanded)
      {
        RectangleF rc = new RectangleF(0, (float)(this.Font.Height + titlePadding), this.Width, this.Height - (this.Font.Height + titlePadding));

        graphics.FillRectangle(new SolidBrush(this.PanelColor), rc);
      }
    }

    /// <summary>
    /// An expanded panel uses the highlight gradient pair and a collapsed one uses the plain pair.
    /// The text rectangle that follows insets 12 pixels on each side.
    /// </summary>
    private void DrawHeader(Graphics graphics)
    {
      if (this.isHeaderRequired == false)
      {
        return;
      }

      Rectangle rect = new Rectangle(0, 0, this.Width, (this.Font.Height + titlePadding));

      GraphicsPath path = Subpane.GetPath(rect);

      // Based on the current activate state, treat as selected...
      if (this.IsExpanded)
      {
        graphics.FillPath(new LinearGradientBrush(rect, this.headerBeginHilightGradientColor, this.headerEndHilightGradientColor, headerGradientMode), path);
      }
      else
      {
        graphics.FillPath(new LinearGradientBrush(rect, this.headerBeginGradientColor, this.headerEndGradientColor, headerGradientMode), path);
      }
      // Adjust text for padding..
      rect = new Rectangle(titlePadding, 0, this.Width - 24, (this.Font.Height + titlePadding));

      this.DrawHeaderText(graphics, rect);
    }

    /// <summary>
    /// Text and arrow share one rectangle: the text is left-aligned with an ellipsis and the arrow
    /// is right-aligned over it.
    /// </summary>
    private void DrawHeaderText(Graphics graphics, Rectangle rectangle)
    {
      // Draw the button text...
      this.DrawString(graphics, this.headerText, this.HeaderFont, rectangle, this.FormatFlags);

      // Draw the current focus indicator...
      if (this.Focused)
      {
        Size size = TextRenderer.MeasureText(graphics, this.headerText, this.Font, rectangle.Size, this.FormatFlags);

        Rectangle bounds = new Rectangle(0, 0, size.Width + 24, (this.Font.Height + titlePadding));
      }
      // Draw Arrows...
      this.DrawArrows(graphics, rectangle);
    }

    private void DrawArrows(Graphics graphics, Rectangle rectangle)
    {
      // Draw the expanded/collapsed indicator...
      // UP and DOWN arrow symbols from Wingdings
      // font. 200=UP, 202=DOWN
      if (this.isHeaderArrowRequired)
      {
        if (this.IsExpanded)
        {
          this.DrawString(graphics, Convert.ToString(Convert.ToChar(200)), new Font("Wingdings", this.Font.Size), rectangle, this.FormatFlags | TextFormatFlags.Right);
        }
        else
        {
          this.DrawString(graphics, Convert.ToString(Convert.ToChar(202)), new Font("Wingdings", this.Font.Size), rectangle, this.FormatFlags | TextFormatFlags.Right);
        }
      }
    }

    /// <summary>
    /// Text colour follows state: ForeColor when collapsed, HighlightColor when expanded. This
    /// applies to both the header text and the arrow.
    /// </summary>
    private void DrawString(Graphics graphics, string text, Font font, Rectangle rectangle, TextFormatFlags flags)
    {
      Color forecolor = Color.Empty;

      if (!this.IsExpanded)
      {
        forecolor = this.ForeColor;
      }
      else
      {
        forecolor = this.headerTextHighlightColor;
      }

      TextRenderer.DrawText(graphics, text, font, rectangle, forecolor, flags);
    }
    #endregion

    #region Helpers


    /// <summary>
    /// reverve expansion
    /// </summary>
    private void ToggleExpansion()
    {
      // HeaderNonCollapsible blocks both directions here, although the public Expand does not
      // check it.
      using (FunctionTimer timer = new FunctionTimer())
      {
        if (false == HeaderNonCollapsible)
        {
          if (this.IsExpanded)
          {
            this.Collapse();
          }
          else
          {
            this.Expand();
          }
        }
      }
    }

    /// <summary>
    /// Walks up the Parent chain to the outermost ancestor, and returns null when the panel has no
    /// parent.
    /// </summary>
    private Control GetTopLevelParent()
    {
      Control topParent;

      for (topParent = this.Parent; topParent != null && topParent.Parent != null; topParent = topParent.Parent) ;

      return topParent;
    }



    /// <summary>
    /// Looks only at direct children that are tab stops with a TabIndex above the panel's own. A
    /// tie keeps the first one found, and the panel itself is returned when no child qualifies.
    /// </summary>
    private Control GetLastControl()
    {
      Control lastControl = this;
      int highestTab = this.TabIndex;
      foreach (Control control in this.Controls)
      {
        if (control.TabStop && (control.TabIndex > highestTab))
        {
          lastControl = control;
          highestTab = control.TabIndex;
        }
      }
      return lastControl;
    }

    #endregion

    #region Helper Functions


    /// <summary>
    /// Only the top two corners are rounded; the right, bottom and left edges are straight lines
    /// that close the figure.
    /// </summary>
    static private GraphicsPath GetPath(RectangleF rect)
    {
      GraphicsPath path = new GraphicsPath();
      path.StartFigure();

      // Top Left Corner...
      path.AddArc(new RectangleF(rect.X, rect.Y, 2 * curveRadius, 2 * curveRadius), 180, 90);

      // Top Line...
      path.AddLine(new PointF(rect.X + curveRadius, rect.Y), new PointF(rect.X + rect.Width - curveRadius, rect.Y));

      // Top Right Corner...
      path.AddArc(new RectangleF(rect.X + rect.Width - (2 * curveRadius), rect.Y, 2 * curveRadius, 2 * curveRadius), 270, 90);

      // Right Line...
      path.AddLine(new PointF(rect.X + rect.Width, rect.Y + curveRadius), new PointF(rect.X + rect.Width, rect.Y + rect.Height));

      // Bottom Line...
      path.AddLine(new PointF(rect.X + rect.Width, rect.Y + rect.Height), new PointF(rect.X, rect.Y + rect.Height));

      // Left Line...
      path.AddLine(new PointF(rect.X, rect.Y + rect.Height - curveRadius), new PointF(rect.X, rect.Y + curveRadius));

      path.CloseFigure();
      return path;
    }

    /// <summary>
    /// Reads two system settings through SystemParametersInfo, menu animation and menu underlines.
    /// It returns true only when menu animation is on and the underline setting is off.
    /// </summary>
    static private bool IsUserMenuScroll()
    {
      // Check OS for scrolling parameters
      bool bUserScroll = false;  // are menus scrollable?

      Win32API.SystemParametersInfo((int)Win32API.SPI.SPI_GETMENUANIMATION, 0, ref bUserScroll, 0);

      if (bUserScroll)
      {
        bool bComboUnderline = false;  // does the combo need underline??

        Win32API.SystemParametersInfo((int)Win32API.SPI.SPI_GETMENUUNDERLINES, 0, ref bComboUnderline, 0);

        // if user scroll has been turned up, we don't scroll...
        // in the OS, user scroll is reversed from what the parameters state
        // I'll just keep every thing the same, and reverse the logic here...
        return !bComboUnderline;
      }
      return false;
     
    }
    #endregion

    #region Dispose Code

    /// <summary>
    /// Releases the designer container only on explicit disposal, then lets Panel release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Name = "Subpane";
    }
    #endregion
  }
}
