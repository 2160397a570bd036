/*
 * Stateless GDI+ drawing helpers shared by the UI controls. DrawImage paints an image plain, faded
 * or disabled, and its disabled path uses the grayscale matrix from GetGrayScaleMatrix. DrawBorder
 * builds flat, 3-D and modal-frame borders from line segments, and GroupBox uses it for its
 * Default style. The other helpers centre Marlett glyphs, measure text, blend colours and
 * re-resolve system colours.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace Xceed.Chart.UIControls
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class DrawHelper
  {
    public static void DrawImage( Graphics g, Image img, Rectangle r, int xOffset, int yOffset, bool disabled, bool fade )
    {
      // Offset only changes the local copy of the rectangle, so the caller's Rectangle stays as it
      // was.
      r.Offset( xOffset, yOffset );

      if( disabled )
      {
        ImageAttributes attr = new ImageAttributes();
        ColorMatrix matrix = GetGrayScaleMatrix();
        // The grayscale matrix with its alpha scale lowered to 0.40 draws a disabled image gray
        // and 40% opaque.
        matrix.Matrix33 = .40f;
        attr.SetColorMatrix( matrix );
        g.DrawImage( img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr );
      }
      else if( fade )
      {
        ImageAttributes imageAttributes = new ImageAttributes();
        // The identity colour terms keep the RGB channels; the 0.7 alpha term leaves a faded image
        // 70% opaque.
        ColorMatrix colorMatrix = new ColorMatrix();
        colorMatrix.Matrix00 = 1.0f;
        colorMatrix.Matrix11 = 1.0f;
        colorMatrix.Matrix22 = 1.0f;
        colorMatrix.Matrix33 = .7f;
        colorMatrix.Matrix44 = 1.0f;
        imageAttributes.SetColorMatrix( colorMatrix );
        g.DrawImage( img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imageAttributes );
      }
      else
      {
        // Without attributes, the image is scaled to fill r.
        g.DrawImage( img, r );
      }
    }

    public static void DrawGlyph( Graphics g, string s, Rectangle bounds, Color c, float fontSize )
    {
      // Marlett draws characters as symbol shapes, so s picks a glyph rather than text; the font
      // and brush are disposed after the single draw call.
      Font dingbatFont = new Font( "Marlett", fontSize );
      StringFormat dingbatFormat = new StringFormat();
      // The glyph is centred both horizontally and vertically in bounds.
      dingbatFormat.LineAlignment = StringAlignment.Center;
      dingbatFormat.Alignment = StringAlignment.Center;
      SolidBrush brush = new SolidBrush( c );
      g.DrawString( s, dingbatFont, brush, bounds, dingbatFormat );
      dingbatFont.Dispose();
      brush.Dispose();
    }

    public static ColorMatrix GetGrayScaleMatrix()
    {
      ColorMatrix matrix = new ColorMatrix();
      // Each column of the first three rows receives 0.299R + 0.587G + 0.114B, so the output R, G
      // and B are equal. Pure red (255,0,0) becomes gray ≈76. Alpha passes through unchanged and
      // no offset is added.
      matrix.Matrix00 = 0.299f;
      matrix.Matrix01 = 0.299f;
      matrix.Matrix02 = 0.299f;
      matrix.Matrix03 = 0.0f;
      matrix.Matrix04 = 0.0f;
      matrix.Matrix10 = 0.587f;
      matrix.Matrix11 = 0.587f;
      matrix.Matrix12 = 0.587f;
      matrix.Matrix13 = 0.0f;
      matrix.Matrix14 = 0.0f;
      matrix.Matrix20 = 0.114f;
      matrix.Matrix21 = 0.114f;
      matrix.Matrix22 = 0.114f;
      matrix.Matrix23 = 0.0f;
      matrix.Matrix24 = 0.0f;
      matrix.Matrix30 = 0.0f;
      matrix.Matrix31 = 0.0f;
      matrix.Matrix32 = 0.0f;
      matrix.Matrix33 = 1.0f;
      matrix.Matrix34 = 0.0f;
      matrix.Matrix40 = 0.0f;
      matrix.Matrix41 = 0.0f;
      matrix.Matrix42 = 0.0f;
      matrix.Matrix43 = 0.0f;
      matrix.Matrix44 = 1.0f;
      return matrix;
    }

    /// <summary>
    /// Lines are drawn on bounds.Right and bounds.Bottom themselves, so callers pass a size one
    /// pixel smaller than the area, as GroupBox does with Width - 1. Any Border value not listed
    /// draws nothing.
    /// </summary>
    public static void DrawBorder( Graphics g, Rectangle bounds, Border border, Pen light, Pen dark )
    {
      Point ulOuter = new Point( bounds.Left, bounds.Top );
      Point urOuter = new Point( bounds.Right, bounds.Top );
      Point llOuter = new Point( bounds.Left, bounds.Bottom );
      Point lrOuter = new Point( bounds.Right, bounds.Bottom );

      switch( border )
      {
        case Border.Flat:
          g.DrawRectangle( dark, bounds );
          break;

        // Sunken uses dark on the top and left and light on the bottom and right; Raised swaps the
        // two.
        case Border.Sunken:
          g.DrawLine( dark, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom );
          g.DrawLine( dark, bounds.Left, bounds.Top, bounds.Right, bounds.Top );
          g.DrawLine( light, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom );
          g.DrawLine( light, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom );
          break;

        case Border.Raised:
          g.DrawLine( light, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom );
          g.DrawLine( light, bounds.Left, bounds.Top, bounds.Right, bounds.Top );
          g.DrawLine( dark, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom );
          g.DrawLine( dark, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom );
          break;

        case Border.Etched:
          // Each edge is drawn as a light line and a dark line one pixel apart, which gives the
          // grooved etched look.
          g.DrawLine( light, ulOuter.X + 1, ulOuter.Y + 1, urOuter.X, ulOuter.Y + 1 );
          g.DrawLine( dark, ulOuter.X, ulOuter.Y, urOuter.X - 1, ulOuter.Y );
          g.DrawLine( light, ulOuter.X + 1, ulOuter.Y + 1, llOuter.X + 1, llOuter.Y );
          g.DrawLine( dark, ulOuter.X, ulOuter.Y, llOuter.X, llOuter.Y - 1 );
          g.DrawLine( light, llOuter.X, llOuter.Y, lrOuter.X, llOuter.Y );
          g.DrawLine( dark, llOuter.X, llOuter.Y - 1, lrOuter.X, llOuter.Y - 1 );
          g.DrawLine( light, urOuter.X, urOuter.Y, lrOuter.X, lrOuter.Y );
          g.DrawLine( dark, urOuter.X - 1, urOuter.Y, lrOuter.X - 1, lrOuter.Y - 1 );
          break;

        // ModalFrame ignores the light and dark pens. It draws four nested lines per edge with
        // system pens, 0 to 3 pixels inward: light to dark on the top and left, and dark to light
        // on the bottom and right.
        case Border.ModalFrame:
          g.DrawLine( SystemPens.ControlLightLight, ulOuter.X, ulOuter.Y, urOuter.X, urOuter.Y );
          g.DrawLine( SystemPens.Control, ulOuter.X + 1, ulOuter.Y + 1, urOuter.X - 2, urOuter.Y + 1 );
          g.DrawLine( SystemPens.ControlDark, ulOuter.X + 2, ulOuter.Y + 2, urOuter.X - 3, urOuter.Y + 2 );
          g.DrawLine( SystemPens.ControlDarkDark, ulOuter.X + 3, ulOuter.Y + 3, urOuter.X - 4, urOuter.Y + 3 );
          g.DrawLine( SystemPens.ControlLightLight, ulOuter.X, ulOuter.Y, llOuter.X, llOuter.Y );
          g.DrawLine( SystemPens.Control, ulOuter.X + 1, ulOuter.Y + 1, llOuter.X + 1, llOuter.Y - 2 );
          g.DrawLine( SystemPens.ControlDark, ulOuter.X + 2, ulOuter.Y + 2, llOuter.X + 2, llOuter.Y - 3 );
          g.DrawLine( SystemPens.ControlDarkDark, ulOuter.X + 3, ulOuter.Y + 3, llOuter.X + 3, llOuter.Y - 4 );
          g.DrawLine( SystemPens.ControlDarkDark, ulOuter.X, llOuter.Y, lrOuter.X, lrOuter.Y );
          g.DrawLine( SystemPens.ControlDark, ulOuter.X + 1, llOuter.Y - 1, lrOuter.X - 2, lrOuter.Y - 1 );
          g.DrawLine( SystemPens.Control, ulOuter.X + 2, llOuter.Y - 2, lrOuter.X - 2, lrOuter.Y - 2 );
          g.DrawLine( SystemPens.ControlLightLight, ulOuter.X + 3, llOuter.Y - 3, lrOuter.X - 3, lrOuter.Y - 3 );
          g.DrawLine( SystemPens.ControlDarkDark, urOuter.X, urOuter.Y, lrOuter.X, lrOuter.Y );
          g.DrawLine( SystemPens.ControlDark, urOuter.X - 1, urOuter.Y + 1, lrOuter.X - 1, lrOuter.Y - 1 );
          g.DrawLine( SystemPens.Control, urOuter.X - 2, urOuter.Y + 2, lrOuter.X - 2, lrOuter.Y - 2 );
          g.DrawLine( SystemPens.ControlLightLight, urOuter.X - 3, urOuter.Y + 3, lrOuter.X - 3, lrOuter.Y - 4 );
          break;
      }
    }

    public static void DrawSingleBorder( IntPtr hwnd, Rectangle bounds, Pen pen )
    {
      // GetWindowDC covers the whole window, including any non-client area, so bounds are relative
      // to the window's top-left corner.
      IntPtr hdcClient = Interop.GetWindowDC( hwnd );
      Graphics gGraphics = Graphics.FromHdc( hdcClient );
      gGraphics.DrawRectangle( pen, bounds );
      Interop.ReleaseDC( hwnd, hdcClient );
      gGraphics.Dispose();
    }

    /// <summary>
    /// Empty text measures as Size.Empty. Null text passes the check and then throws at Replace.
    /// </summary>
    public static Size MeasureText( Graphics g, string text, Font f, StringFormat format )
    {
      if( text == "" )
        return Size.Empty;

      // Every ampersand is removed before measuring, so hotkey prefixes add no width.
      text = text.Replace( "&", "" );

      RectangleF measureRectangle = new RectangleF( 0, 0, 1000, 1000 );
      CharacterRange[] characterRanges =
        new CharacterRange[]
      {
        new CharacterRange(0, text.Length )
      };

      Region[] regions = new Region[ 1 ];
      // This replaces any measurable ranges already set on the caller's StringFormat.
      format.SetMeasurableCharacterRanges( characterRanges );
      regions = g.MeasureCharacterRanges( text, f, measureRectangle, format );

      measureRectangle = regions[ 0 ].GetBounds( g );
      SizeF size = new SizeF( measureRectangle.Width + 1, measureRectangle.Height );
      // One pixel is added to the width before truncation and one to each side after it. Bounds of
      // 40.6×13.2 give 42×14.
      return new Size( (int) size.Width + 1, (int) size.Height + 1 );
    }

    public static void InflateRect( ref Rectangle rect, int x, int y, int width, int height )
    {
      // Negative arguments move the rectangle up or left, or shrink it.
      rect.X += x;
      rect.Y += y;
      rect.Width += width;
      rect.Height += height;
    }

    public static Color CalculateColor( Color front, Color back, int alpha )
    {
      float fr = (float) front.R;
      float fg = (float) front.G;
      float fb = (float) front.B;

      float br = (float) back.R;
      float bg = (float) back.G;
      float bb = (float) back.B;

      // This is a linear blend per channel: alpha 255 gives front and alpha 0 gives back. Front
      // 200 and back 100 at alpha 128 give 100.39 + 49.80 = 150.2, which truncates to 150.
      float cr = ( fr * alpha / 255.0f ) + ( br * ( ( 255 - alpha ) / 255.0f ) );
      float cg = ( fg * alpha / 255.0f ) + ( bg * ( ( 255 - alpha ) / 255.0f ) );
      float cb = ( fb * alpha / 255.0f ) + ( bb * ( ( 255 - alpha ) / 255.0f ) );

      byte r = (byte) cr;
      byte g = (byte) cg;
      byte b = (byte) cb;

      // The result is always fully opaque, whatever alpha the inputs had.
      return Color.FromArgb( 255, (int) r, (int) g, (int) b );
    }

    public static Color ToGrayScale( Color value, float brightness )
    {
      // Brightness 0 to 1 maps to a gray level of 0 to 255, truncated, so 0.5 gives 127.
      int gs = (byte) ( brightness * 255 );
      int green = gs;
      int blue = gs;

      return Color.FromArgb( gs, green, blue );
    }

    public static void ReInitSystemColor( ref Color c )
    {
      if( !c.IsSystemColor )
        return;

      // The first KnownColor with the same name replaces c. FromKnownColor builds a Color whose
      // RGB is read from the current system settings. Non-system colours return before the scan.
      foreach( KnownColor kc in Enum.GetValues( typeof( KnownColor ) ) )
      {
        Color newColor = Color.FromKnownColor( kc );

        if( c.Name == newColor.Name )
        {
          c = newColor;
          return;
        }
      }
    }
  }
}
