/*
 * Owner-drawn, scrollable list of order lines with a 20-pixel header row and seven fixed-order
 * columns. OnResize sets the column widths. CalculateItemHeights then measures each row's wrapped
 * Text against the description column width. OnPaint, OnMouseDown and the wheel handler all walk
 * rows from y = 20 minus the scroll value, so the heights must stay parallel to the rows. Setting
 * the rows, changing BigFont or resizing recomputes the heights, sets the scroll range to their
 * pixel total and scrolls back to the top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAL.Auftrag;

namespace DAL.Auftragsbearbeitung.Forms.Positionszeilen
{
	public class PositionszeilenOverview : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.VScrollBar vScrollBar1;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Column order is position, article number, description, quantity, unit, price and amount.
    /// Only the description width depends on the control width.
    /// </summary>
    int[] ColumnWidths = new int[7];
    /// <summary>
    /// Holds one entry per row, and each entry is at least 16 pixels. It stays null until rows are
    /// assigned.
    /// </summary>
    float[] ItemHeights = null;
    PositionszeileItemView[] _Positionszeilen = null;
    /// <summary>
    /// OnMouseDown sets this to -1 when a click hits no row, which leaves nothing highlighted.
    /// </summary>
    int _SelectedIndex = 0;
    /// <summary>
    /// The header always uses these fixed 8-point fonts, while rows use Font, which BigFont
    /// switches between 8 and 12 points.
    /// </summary>
    Font drawFont = new Font("Arial", 8);
    Font drawFontBold = new Font("Arial", 8, FontStyle.Bold);
    StringFormat sfRight = new StringFormat();
    bool _BigFont = false;

    public PositionszeilenOverview()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      sfRight.Alignment = StringAlignment.Far;
    }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
      this.SuspendLayout();
      // 
      // vScrollBar1
      // 
      this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBar1.Location = new System.Drawing.Point(487, 0);
      this.vScrollBar1.Name = "vScrollBar1";
      this.vScrollBar1.Size = new System.Drawing.Size(17, 256);
      this.vScrollBar1.TabIndex = 0;
      this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
      // 
      // PositionszeilenOverview
      // 
      this.BackColor = System.Drawing.SystemColors.Info;
      this.Controls.Add(this.vScrollBar1);
      this.Name = "PositionszeilenOverview";
      this.Size = new System.Drawing.Size(504, 256);
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.vScrollBar1_MouseWheel);
      this.ResumeLayout(false);

    }
    #endregion

    public PositionszeileItemView[] Positionszeilen
    {
      get
      {
        return _Positionszeilen;
      }
      set
      {
        _Positionszeilen = value;
        CalculateItemHeights();
        
        int NettoHöhe = CalculateItemHeights();
        vScrollBar1.Minimum = 0;
        // One page step is the visible height below the 20-pixel header.
        vScrollBar1.LargeChange = Math.Max(0, this.Height - 20);
        vScrollBar1.Maximum = NettoHöhe;
        vScrollBar1.Value = 0;
        
        Invalidate();
      }
    }
    public int SelectedIndex
    {
      get
      {
        return _SelectedIndex;
      }
      set
      {
        // Skipping equal values avoids a redundant repaint.
        if( _SelectedIndex == value) return;
        _SelectedIndex = value;

        Invalidate();
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      if(_Positionszeilen != null)
      {
        // Rows are drawn first and the header last, so a row scrolled partly above y = 20 is
        // covered by the header. For example, with Value 30 and heights 16 and 40, row 0 starts at
        // -10 and is still drawn because -10 + 16 > 0.
        float y = 20 - vScrollBar1.Value;
        int i = 0;
        while(y < Height && i < Positionszeilen.Length)
        {
          // Rows lying entirely above the top are skipped but still advance y.
          if( y + ItemHeights[i] > 0 ) DrawItem(i, y, e.Graphics);
          y += ItemHeights[i];
          i++;
        }
      }
      DrawHeader(e.Graphics);
     
      base.OnPaint (e);
    }
    public bool BigFont
    {
      get
      {
        return _BigFont;
      }
      set
      {
        _BigFont = value;
        if(value == true)
          Font = new Font("Arial", 12);
        else
          Font = new Font("Arial", 8);

        // The widths and heights are recomputed because both depend on Font. This also resets the
        // scroll position to the top.
        OnResize(null);
        Invalidate();
      }
    }
    private void DrawHeader(Graphics g)
    {
      Brush br = Enabled ? Brushes.Black : Brushes.Gray;
      Rectangle rec = new Rectangle(0,0, Width, 20);
      g.FillRectangle(SystemBrushes.Info, rec);

      RectangleF rectf = new RectangleF(0, 0, ColumnWidths[0],16);
      g.DrawString("Pos.", drawFontBold, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[0];
      rectf.Width = ColumnWidths[1];
      g.DrawString("Art.Nr", drawFontBold, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[1];
      rectf.Width = ColumnWidths[2];
      g.DrawString("Artikelbezeichnung", drawFontBold, br, rectf);

      rectf.X += ColumnWidths[2];
      rectf.Width = ColumnWidths[3];
      g.DrawString("Menge", drawFontBold, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[3];
      // The header leaves the unit column blank and skips past it to place the price heading.
      rectf.X += ColumnWidths[4];
      rectf.Width = ColumnWidths[5];
      g.DrawString("Preis", drawFontBold, br, rectf, sfRight);

      rectf.X += ColumnWidths[5];
      rectf.Width = ColumnWidths[6];
      g.DrawString("Betrag", drawFontBold, br, rectf, sfRight);
    }

    private void DrawItem(int index, float y, Graphics g)
    {
      Brush br = Enabled ? Brushes.Black : Brushes.Gray;
      if(index == SelectedIndex)
      {
        RectangleF rect = new RectangleF(0, y, this.Width, ItemHeights[index]);
        g.FillRectangle(SystemBrushes.Highlight, rect);
        br = SystemBrushes.HighlightText;
      }
      
      PositionszeileItemView ipv = Positionszeilen[index];
      RectangleF rectf = new RectangleF(0, y , ColumnWidths[0],16);
      g.DrawString(  ipv.Positionsnummer.ToString(), Font, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[0];
      rectf.Width = ColumnWidths[1];
      g.DrawString(ipv.Artikelnummer, Font, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[1];
      rectf.Width = ColumnWidths[2];
      rectf.Height = ItemHeights[index];
      g.DrawString(ipv.Text, Font, br, rectf);
      rectf.Height = 16;
      
      rectf.X += ColumnWidths[2];
      rectf.Width = ColumnWidths[3];
      g.DrawString(ipv.Bestellmenge, Font, br, rectf, sfRight);
      
      rectf.X += ColumnWidths[3];
      rectf.Width = ColumnWidths[4];
      g.DrawString(ipv.Mengeneinheit, Font, br, rectf);

      rectf.X += ColumnWidths[4];
      rectf.Width = ColumnWidths[5];
      g.DrawString(ipv.Preis, Font, br, rectf, sfRight);

      rectf.X += ColumnWidths[5];
      rectf.Width = ColumnWidths[6];
      g.DrawString( ipv.Positionswert, Font, br, rectf, sfRight);
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      Invalidate();
      base.OnEnabledChanged (e);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
      
      // This reserves room for the six fixed columns: 340 pixels at normal size and 440 with
      // BigFont, plus 10 spare. For example, a width of 504 with a 17-pixel scrollbar gives a
      // description column of 504 - 17 - 350 = 137.
      int PreisWidth = _BigFont ? 450 : 350;
      
      ColumnWidths[0] = 50 + (_BigFont ? 20 : 0);
      ColumnWidths[1] = 70;
      ColumnWidths[2] = this.Width - vScrollBar1.Width - PreisWidth;
      ColumnWidths[3] = 50 + (_BigFont ? 20 : 0);
      ColumnWidths[4] = 50 + (_BigFont ? 20 : 0);
      ColumnWidths[5] = 50 + (_BigFont ? 20 : 0);
      ColumnWidths[6] = 70 + (_BigFont ? 20 : 0);

      int NettoHöhe = CalculateItemHeights();

      vScrollBar1.Minimum = 0;
      vScrollBar1.LargeChange = Math.Max(0, this.Height - 20);
      vScrollBar1.Maximum = NettoHöhe;
      vScrollBar1.Value = 0;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown (e);
      if(_Positionszeilen == null) return;
      // The hit test mirrors the paint walk. A click in the header band, or below the last row,
      // leaves i at -1. On a shared boundary pixel, the earlier row wins.
      float y = 20 - vScrollBar1.Value;
      int i = -1;
      for(int n = 0; n < Positionszeilen.Length; n++)
      {
        if(e.Y >= y && e.Y <= y + ItemHeights[n])
        {
          i = n;
          break;
        }
        y += ItemHeights[n];
      }
      if(i != SelectedIndex)
      {
        SelectedIndex = i;
        Invalidate();
      }
    }
 
    int CalculateItemHeights()
    {
      // With no rows, ItemHeights keeps its previous contents and the scroll range becomes 0.
      if(_Positionszeilen == null) return 0;
      
      ItemHeights = new float[Positionszeilen.Length];
      
      Graphics g = CreateGraphics();
      float GesamtSize = 0;
      for(int i = 0; i < Positionszeilen.Length; i++)
      {
        // Measuring with the description width wraps long text, so a row grows to the wrapped
        // text's height. The 16-pixel floor matches the single-line rectangles used for the other
        // columns.
        ItemHeights[i] = g.MeasureString(Positionszeilen[i].Text, Font, ColumnWidths[2]).Height;
        if(ItemHeights[i] < 16)
          ItemHeights[i] = 16;
        GesamtSize += ItemHeights[i];
      }
      vScrollBar1.SmallChange = Math.Max(16, this.Font.Height);
      return (int) GesamtSize;
    }

    private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {
      // A repaint is needed only when the scroll position actually moved.
      if(e.NewValue == e.OldValue) return;
      Invalidate();
    }

    private void vScrollBar1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      int change = Math.Max(16, this.Font.Height);
      // Integer division counts whole 120-unit wheel notches, so a smaller Delta scrolls nothing.
      // Rolling forward gives a positive Delta, which lowers Value and scrolls up. For example,
      // with change 16, a Delta of -240 raises Value by 32.
      int val = e.Delta / 120 * change;
      // The result is clamped between Minimum and Maximum minus the scrollbar height plus one
      // step.
      int NewVal = Math.Max(vScrollBar1.Minimum, 
        Math.Min(vScrollBar1.Maximum-vScrollBar1.Height+change, vScrollBar1.Value - val));
      if(vScrollBar1.Value !=NewVal)
      {
        vScrollBar1.Value = NewVal;
        Invalidate();
      }
    }
	}
}
