// Stand-in for the ColorSlider control (namespace MB.Controls), which no package registry serves:
// only the members that MainForm uses, written from its calls.
namespace MB.Controls
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  // A slider that paints its bar, the elapsed part and the thumb; a click or a drag sets Value and raises Scroll.
  public class ColorSlider : Control
  {
    private int minimum;
    private int maximum = 100;
    private int value;

    public ColorSlider()
    {
      this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
        | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
    }

    public event ScrollEventHandler Scroll;

    public int Minimum
    {
      get { return this.minimum; }
      set { this.minimum = value; this.Value = this.value; }
    }

    public int Maximum
    {
      get { return this.maximum; }
      set { this.maximum = value; this.Value = this.value; }
    }

    public int Value
    {
      get { return this.value; }
      set
      {
        // Out-of-range values are clamped here, whereas the public ColorSlider throws
        // ArgumentOutOfRangeException for them.
        this.value = Math.Max(this.minimum, Math.Min(this.maximum, value));
        this.Invalidate();
      }
    }

    /// <summary>
    /// No key or mouse-wheel handling uses these two steps in this stub, unlike the public control.
    /// </summary>
    public uint SmallChange { get; set; }
    public uint LargeChange { get; set; }
    public int ThumbSize { get; set; }
    public Size ThumbRoundRectSize { get; set; }
    public Size BorderRoundRectSize { get; set; }
    public Color BarInnerColor { get; set; }
    public Color BarOuterColor { get; set; }
    public Color BarPenColor { get; set; }
    public Color ElapsedInnerColor { get; set; }
    public Color ElapsedOuterColor { get; set; }
    public bool DrawFocusRectangle { get; set; }
    public bool DrawSemitransparentThumb { get; set; }
    public bool MouseEffects { get; set; }

    private int ThumbLeft
    {
      get
      {
        int range = Math.Max(1, this.maximum - this.minimum);
        return (int)((long)(this.value - this.minimum) * (this.Width - this.ThumbSize) / range);
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Rectangle bar = new Rectangle(0, this.Height / 4, this.Width - 1, Math.Max(1, this.Height / 2));
      using (SolidBrush barBrush = new SolidBrush(this.BarInnerColor))
      using (SolidBrush elapsedBrush = new SolidBrush(this.ElapsedInnerColor))
      using (Pen pen = new Pen(this.BarPenColor))
      {
        e.Graphics.FillRectangle(barBrush, bar);
        e.Graphics.FillRectangle(elapsedBrush, bar.X, bar.Y, this.ThumbLeft + this.ThumbSize / 2, bar.Height);
        e.Graphics.DrawRectangle(pen, bar);
        e.Graphics.FillRectangle(elapsedBrush, this.ThumbLeft, 0, this.ThumbSize, this.Height);
      }
    }

    private void SetValueFromPointer(int x, ScrollEventType type)
    {
      int range = this.maximum - this.minimum;
      int track = Math.Max(1, this.Width - this.ThumbSize);
      this.Value = this.minimum + (int)((long)(x - this.ThumbSize / 2) * range / track);
      if (this.Scroll != null)
      {
        this.Scroll(this, new ScrollEventArgs(type, this.value));
      }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (e.Button == MouseButtons.Left)
      {
        this.Capture = true;
        this.SetValueFromPointer(e.X, ScrollEventType.ThumbPosition);
      }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (this.Capture && e.Button == MouseButtons.Left)
      {
        this.SetValueFromPointer(e.X, ScrollEventType.ThumbTrack);
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      this.Capture = false;
    }
  }
}
