// Stand-in for the CSkin UI library (namespace CCWin), which no package registry serves:
// only the members that MainForm uses, written from its calls.
namespace CCWin
{
  using System.Drawing;
  using System.Windows.Forms;
  using CCWin.SkinClass;

  public enum TitleType
  {
    None,
    EffectTitle
  }

  // A borderless form that paints its own close and minimise boxes at its top right.
  public class CCSkinMain : Form
  {
    private ControlState closeState;
    private ControlState miniState;

    public CCSkinMain()
    {
      this.FormBorderStyle = FormBorderStyle.None;
      this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
    }

    public bool CanResize { get; set; }
    /// <summary>
    /// In this stub the caption, title colour and icon settings are only stored, and the form never
    /// paints a title or icon; CSkin's form draws its caption with them.
    /// </summary>
    public TitleType EffectCaption { get; set; }
    public bool ShowDrawIcon { get; set; }
    public Color TitleColor { get; set; }
    public Size CloseBoxSize { get; set; }
    public Image CloseNormlBack { get; set; }
    public Image CloseMouseBack { get; set; }
    public Image CloseDownBack { get; set; }
    public Size MiniSize { get; set; }
    public Image MiniNormlBack { get; set; }
    public Image MiniMouseBack { get; set; }
    public Image MiniDownBack { get; set; }

    private Rectangle CloseRect
    {
      get { return new Rectangle(this.ClientSize.Width - this.CloseBoxSize.Width, 0, this.CloseBoxSize.Width, this.CloseBoxSize.Height); }
    }

    private Rectangle MiniRect
    {
      get { return new Rectangle(this.CloseRect.X - this.MiniSize.Width, 0, this.MiniSize.Width, this.MiniSize.Height); }
    }

    internal static Image Pick(ControlState state, Image normal, Image mouse, Image down)
    {
      return state == ControlState.Pressed ? down : state == ControlState.Hover ? mouse : normal;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Image close = Pick(this.closeState, this.CloseNormlBack, this.CloseMouseBack, this.CloseDownBack);
      Image mini = Pick(this.miniState, this.MiniNormlBack, this.MiniMouseBack, this.MiniDownBack);
      if (close != null)
      {
        e.Graphics.DrawImage(close, this.CloseRect);
      }
      if (mini != null)
      {
        e.Graphics.DrawImage(mini, this.MiniRect);
      }
    }

    private void SetBoxStates(Point p, bool pressed)
    {
      ControlState over = pressed ? ControlState.Pressed : ControlState.Hover;
      this.closeState = this.CloseRect.Contains(p) ? over : ControlState.Normal;
      this.miniState = this.MiniRect.Contains(p) ? over : ControlState.Normal;
      this.Invalidate(Rectangle.Union(this.CloseRect, this.MiniRect));
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      this.SetBoxStates(e.Location, e.Button == MouseButtons.Left);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      this.SetBoxStates(e.Location, e.Button == MouseButtons.Left);
    }

    protected override void OnMouseLeave(System.EventArgs e)
    {
      base.OnMouseLeave(e);
      this.SetBoxStates(new Point(-1, -1), false);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      this.SetBoxStates(e.Location, false);
      if (e.Button != MouseButtons.Left)
      {
        return;
      }
      if (this.CloseRect.Contains(e.Location))
      {
        this.Close();
      }
      else if (this.MiniRect.Contains(e.Location))
      {
        this.WindowState = FormWindowState.Minimized;
      }
    }
  }
}

namespace CCWin.SkinClass
{
  public enum ControlState
  {
    Normal,
    Hover,
    Pressed
  }
}

namespace CCWin.SkinControl
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using CCWin.SkinClass;

  public enum DrawStyle
  {
    None,
    Img
  }

  public enum ArtTextStyle
  {
    None
  }

  // A button painted from its pictures: NormlBack, MouseBack while the pointer is over it, DownBack while pressed.
  public class SkinButton : Button
  {
    public Color BaseColor { get; set; }
    public ControlState ControlState { get; set; }
    public DrawStyle DrawType { get; set; }
    public Image NormlBack { get; set; }
    public Image MouseBack { get; set; }
    public Image DownBack { get; set; }

    private void SetState(ControlState state)
    {
      this.ControlState = state;
      this.Invalidate();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter(e);
      this.SetState(ControlState.Hover);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      this.SetState(ControlState.Normal);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      this.SetState(ControlState.Pressed);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      this.SetState(ControlState.Hover);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Image image = CCSkinMain.Pick(this.ControlState, this.NormlBack, this.MouseBack, this.DownBack);
      this.OnPaintBackground(e);
      if (this.DrawType == DrawStyle.Img && image != null)
      {
        e.Graphics.DrawImage(image, this.ClientRectangle);
        return;
      }
      using (SolidBrush brush = new SolidBrush(this.BaseColor))
      {
        e.Graphics.FillRectangle(brush, this.ClientRectangle);
      }
      TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor);
    }
  }

  public class SkinLabel : Label
  {
    public ArtTextStyle ArtTextStyle { get; set; }
    public Color BorderColor { get; set; }
  }

  public class SkinPictureBox : PictureBox
  {
  }

  // A TextBox that shows WaterText in WaterColor while it is empty.
  public class WaterTextBox : TextBox
  {
    private string waterText = "";

    public Color WaterColor { get; set; }

    public string WaterText
    {
      get { return this.waterText; }
      set { this.waterText = value; this.Invalidate(); }
    }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (m.Msg == 0x000F && this.Text.Length == 0 && this.WaterText.Length > 0)
      {
        using (Graphics g = Graphics.FromHwnd(this.Handle))
        {
          TextRenderer.DrawText(g, this.WaterText, this.Font, this.ClientRectangle, this.WaterColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
      }
    }
  }

  // A skinned frame around SkinTxt, the TextBox that holds what is typed.
  public class SkinTextBox : Panel
  {
    private readonly WaterTextBox skinTxt = new WaterTextBox();

    public SkinTextBox()
    {
      this.Controls.Add(this.skinTxt);
    }

    public WaterTextBox SkinTxt
    {
      get { return this.skinTxt; }
    }

    public override string Text
    {
      get { return this.skinTxt.Text; }
      set { this.skinTxt.Text = value; }
    }

    public string[] Lines
    {
      get { return this.skinTxt.Lines; }
      set { this.skinTxt.Lines = value; }
    }

    public int MaxLength
    {
      get { return this.skinTxt.MaxLength; }
      set { this.skinTxt.MaxLength = value; }
    }

    public bool ReadOnly
    {
      get { return this.skinTxt.ReadOnly; }
      set { this.skinTxt.ReadOnly = value; }
    }

    public bool Multiline
    {
      get { return this.skinTxt.Multiline; }
      set { this.skinTxt.Multiline = value; }
    }

    public bool WordWrap
    {
      get { return this.skinTxt.WordWrap; }
      set { this.skinTxt.WordWrap = value; }
    }

    public HorizontalAlignment TextAlign
    {
      get { return this.skinTxt.TextAlign; }
      set { this.skinTxt.TextAlign = value; }
    }

    public ScrollBars ScrollBars
    {
      get { return this.skinTxt.ScrollBars; }
      set { this.skinTxt.ScrollBars = value; }
    }

    public char IsPasswordChat
    {
      get { return this.skinTxt.PasswordChar; }
      set { this.skinTxt.PasswordChar = value; }
    }

    public bool IsSystemPasswordChar
    {
      get { return this.skinTxt.UseSystemPasswordChar; }
      set { this.skinTxt.UseSystemPasswordChar = value; }
    }

    public Color WaterColor
    {
      get { return this.skinTxt.WaterColor; }
      set { this.skinTxt.WaterColor = value; }
    }

    public string WaterText
    {
      get { return this.skinTxt.WaterText; }
      set { this.skinTxt.WaterText = value; }
    }

    /// <summary>
    /// These pictures and the icon settings are stored but never painted here, whereas CSkin's text
    /// box draws its frame and icon from them.
    /// </summary>
    public Bitmap NormlBack { get; set; }
    public Bitmap MouseBack { get; set; }
    public Bitmap DownBack { get; set; }
    public ControlState MouseState { get; set; }
    public Image Icon { get; set; }
    public bool IconIsButton { get; set; }
    public ControlState IconMouseState { get; set; }
  }

  public class SkinDataGridView : DataGridView
  {
    /// <summary>
    /// The stub keeps these header and title settings without applying them; CSkin's grid paints
    /// its headers and title with them.
    /// </summary>
    public Font ColumnFont { get; set; }
    public Color ColumnSelectBackColor { get; set; }
    public Color ColumnSelectForeColor { get; set; }
    public Font HeadFont { get; set; }
    public Color HeadSelectForeColor { get; set; }
    public Color SkinGridColor { get; set; }
    public Image TitleBack { get; set; }
    public Color TitleBackColorBegin { get; set; }
    public Color TitleBackColorEnd { get; set; }
  }
}
