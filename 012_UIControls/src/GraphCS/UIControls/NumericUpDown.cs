/*
 * A base up-down control that turns on double-buffered user painting. DrawBorder paints a
 * two-pixel frame straight onto the window's device context, with a dark outer rectangle and a
 * window-coloured inner one, then releases the context. Its BorderStyle accepts only Fixed3D.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion


namespace Xceed.Chart.UIControls
{
  [ToolboxItem( false )]
  public class NumericUpDown : System.Windows.Forms.NumericUpDown
  {
    public NumericUpDown()
    {
      this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true );
    }

    protected override void WndProc( ref Message m )
    {
      base.WndProc( ref m );
    }

    protected override void OnHandleCreated( EventArgs e )
    {
      base.OnHandleCreated( e );
    }

    internal void DrawBorder()
    {
      IntPtr hdc = Interop.GetWindowDC( Handle );
      Graphics g = Graphics.FromHdc( hdc );

      Pen p = new Pen( Color.Empty );

      // Width-1 and Height-1 keep the right and bottom edges inside the window, because
      // DrawRectangle covers both edge pixels.
      Rectangle r = new Rectangle( 0, 0, this.Width - 1, this.Height - 1 );
      p.Color = SystemColors.ControlDarkDark;
      g.DrawRectangle( p, r );

      r.Inflate( -1, -1 );
      p.Color = SystemColors.Window;
      g.DrawRectangle( p, r );

      p.Dispose();
      // The Graphics is disposed before the device context obtained from GetWindowDC is released.
      g.Dispose();

      Interop.ReleaseDC( Handle, hdc );
    }

		new public BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}

			set
			{
				if( value != BorderStyle.Fixed3D ) 
					return;

				base.BorderStyle = value;
			}
		}
  }
}
