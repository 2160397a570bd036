/*
 * Paints a two-colour hatch fill in two ways: as a GDI+ bitmap through HatchBrush, and as an SVG
 * pattern element that redraws the hatch by hand on an 8 by 8 tile. The constructor sets the three
 * fields, and both renderers read them. GetSVGDefinition builds its result by appending to one
 * string passed by ref through the SVG element helpers. The opening tag, background rectangle,
 * foreground shapes and closing tag must therefore be emitted in that order. Texture brushes come
 * from the base class, and a 32 by 32 size is reported as the preferred size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore.SVG;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
  /// <summary>
  /// Pairs a HatchStyle with foreground and background colours. The fields are protected, so a
  /// derived class can read or replace them before either renderer runs.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class PatternFill : FillType
  {
    /// <summary>
    /// Selects the HatchBrush pattern in GetBitmap and the switch case in GetSVGDefinition. A style
    /// that has no case there produces an SVG tile with only the background rectangle.
    /// </summary>
    protected HatchStyle m_HatchStyle;
    /// <summary>
    /// Colour of the hatch marks: lines, rectangles, the polygon and the ellipse in SVG, and the
    /// hatch foreground in GDI+.
    /// </summary>
    protected Color      m_ForeColor;
    /// <summary>
    /// Colour painted under the hatch. In SVG it is a rectangle covering the whole tile, and in
    /// GDI+ it is the HatchBrush background.
    /// </summary>
    protected Color      m_BackColor;

    /// <summary>
    /// Stores the arguments as given, without checking them; any HatchStyle value is accepted even
    /// if the SVG switch has no case for it.
    /// </summary>
    public PatternFill( HatchStyle hatchStyle, Color foreColor, Color backColor )
    {
      m_HatchStyle = hatchStyle;
      m_ForeColor  = foreColor;
      m_BackColor  = backColor;
    }

    
    /// <summary>
    /// Returns one SVG pattern element with the id sId. It holds an 8 by 8 tile: a rectangle in the
    /// back colour, then shapes in the fore colour chosen by m_HatchStyle. The caller gets the
    /// finished markup as a string; nothing is written elsewhere.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string GetSVGDefinition(string sId, SVGRenderSettings svgRenderSetttings )
    {
      // Starts empty; every helper below appends its markup to this same string through the ref
      // argument.
      string svg = "";

      SVGPatternElement.OpenTag(ref svg);
        SVGElement.AddIdAttribute(ref svg, sId);
        // crispEdges asks renderers not to anti-alias, and butt caps stop lines at their
        // endpoints. A line from 0 to 8 then ends exactly at the tile border instead of spilling
        // into the next tile.
        SVGElement.AddShapeRenderingAttribute(ref svg, SVGShapeRendering.crispEdges);
        SVGElement.AddStrokeLineCapAttribute(ref svg, SVGStrokeLinecap.butt);
        // With a viewBox of the same 0, 0, 8, 8 extent, one content unit equals one unit of the
        // tile, so the coordinates in the switch are plain tile positions.
        SVGElement.AddDimensionsAttributes(ref svg, 0, 0, 8, 8);
        SVGPatternElement.AddViewBoxAttribute(ref svg, "0, 0, 8, 8");
        // userSpaceOnUse for both the tile and its content makes the pattern repeat every 8 user
        // units, whatever the size of the filled shape, rather than being stretched to its
        // bounding box.
        SVGPatternElement.AddPatternUnitsAttribute(ref svg, SVGPatternUnits.userSpaceOnUse);
        SVGPatternElement.AddPatternContentUnitsAttribute(ref svg, SVGPatternContentUnits.userSpaceOnUse);
        SVGElement.CloseOpenTag(ref svg);

        // Drawn before any hatch shape so that the shapes lie on top of it; without it the gaps
        // between hatch marks would be transparent instead of the back colour.
        SVGRectElement.OpenTag(ref svg);
          SVGElement.AddDimensionsAttributes(ref svg, 0, 0, 8, 8);
          SVGElement.AddFillAttribute(ref svg, CommonFunctions.SVGFormatColorNoAlpha(m_BackColor));
        SVGElement.CloseEndTag(ref svg);

        // The foreground colour is formatted once and placed in both stroke and fill. Lines then
        // show through their stroke, while rectangles, the polygon and the ellipse come out solid
        // in the same colour.
        string fgColor  = CommonFunctions.SVGFormatColorNoAlpha(m_ForeColor);
        string strokeFill = "stroke ='" + fgColor + "' fill = '" + fgColor + "' ";


        // Each case places shapes in tile coordinates from 0 to 8. Segments that touch a tile edge
        // join the matching segment in the neighbouring copy when the tile repeats. Where two
        // styles share a case, such as the Light and Dark variants, their SVG output is identical
        // and only the bitmap path tells them apart.
        switch (m_HatchStyle)
        {
          // A vertical and a horizontal line through the centre (4, 4) repeat into a grid with
          // 8-unit spacing.
          case HatchStyle.Cross:
            SVGLineElement.AddLineElement(ref svg, 4, 0, 4, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 4, 8, 4, ref strokeFill);
            break;
          case HatchStyle.BackwardDiagonal :
            SVGLineElement.AddLineElement(ref svg, 8, 0, 0, 8, ref strokeFill);
            break;
          // The full diagonal (0,0)-(8,8) plus two half segments. (4,0)-(8,4) ends at the right
          // edge at y=4, which is where (0,4)-(4,8) starts in the next tile to the right. Together
          // the halves form a second diagonal, so the stripes are 4 units apart instead of 8.
          case HatchStyle.LightDownwardDiagonal:
          case HatchStyle.DarkDownwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 4, 0, 8, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 4, 4, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            break;
          case HatchStyle.LightHorizontal:
          case HatchStyle.DarkHorizontal:
            SVGLineElement.AddLineElement (ref svg, 0, 2, 8, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 2, 8, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 6, 8, 6, ref strokeFill);
            break;
          // Mirror image of the downward case. (0,4)-(4,0) and (4,8)-(8,4) join across tile edges
          // into a second upward diagonal halfway between copies of (0,8)-(8,0).
          case HatchStyle.LightUpwardDiagonal:
          case HatchStyle.DarkUpwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 0, 4, 4, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 8, 8, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 8, 8, 0, ref strokeFill);
            break;
          // Lines at x=2 and x=6 stay 4 units apart across the seam as well, since 6 + 4 = 10
          // falls on x=2 of the next tile.
          case HatchStyle.LightVertical:
          case HatchStyle.DarkVertical:
            SVGLineElement.AddLineElement(ref svg, 2, 0, 2, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 6, 0, 6, 8, ref strokeFill);
            break;
          // Each dashed style draws two short pieces offset from each other, so the repeat breaks
          // the stroke into dashes instead of a continuous line.
          case HatchStyle.DashedDownwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 4, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 0, 8, 4, ref strokeFill);
            break;
          case HatchStyle.DashedHorizontal:
            SVGLineElement.AddLineElement(ref svg, 0, 2, 4, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 6, 8, 6, ref strokeFill);
            break;
          case HatchStyle.DashedUpwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 4, 0, 0, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 8, 0, 4, 4, ref strokeFill);
            break;
          case HatchStyle.DashedVertical:
            SVGLineElement.AddLineElement(ref svg, 2, 0, 2, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 6, 4, 6, 8, ref strokeFill);
            break;
          case HatchStyle.DiagonalBrick:
            SVGLineElement.AddLineElement(ref svg, 0, 8, 8, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 0, 4, 4, ref strokeFill);
            break; 
          // Both diagonals meet at the tile centre; repeated, they form a lattice of diamonds 8
          // units across.
          case HatchStyle.DiagonalCross:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 8, 0, 0, 8, ref strokeFill);
            break;
          case HatchStyle.Divot:
            SVGLineElement.AddLineElement(ref svg, 2, 2, 4, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 4, 2, 6, ref strokeFill);
            break;
          case HatchStyle.DottedDiamond:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 8, 8, 0, ref strokeFill);
            break;
          case HatchStyle.DottedGrid:
            SVGLineElement.AddLineElement(ref svg, 4, 0, 4, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 4, 8, 4, ref strokeFill);
            break;
          case HatchStyle.ForwardDiagonal :
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            break;
          case HatchStyle.Horizontal:
            SVGLineElement.AddLineElement(ref svg, 0, 4, 8, 4, ref strokeFill);
            break;
          // One horizontal course at y=3, a vertical joint at x=3 above it, and one at x=0 below
          // it. This staggers the joints of alternate rows like brickwork.
          case HatchStyle.HorizontalBrick:
            SVGLineElement.AddLineElement(ref svg, 0, 3, 8, 3, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 3, 0, 3, 3, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 3, 0, 7, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 7, 7, 7, ref strokeFill);
            break;
          // Two filled blocks on opposite corners of the tile, which alternate with the background
          // when repeated.
          case HatchStyle.LargeCheckerBoard:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 3, 3, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 4, 4, 4, ref strokeFill);
            break;
          case HatchStyle.LargeConfetti:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 2, 3, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 5, 2, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 6, 6, 1, 1, ref strokeFill);
            break;
          // Four lines at odd rows 1, 3, 5 and 7, so every line is 2 units from the next,
          // including across the seam (7 + 2 = 9, which is row 1 of the next tile).
          case HatchStyle.NarrowHorizontal:
            SVGLineElement.AddLineElement(ref svg, 0, 1, 8, 1, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 3, 8, 3, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 5, 8, 5, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 7, 8, 7, ref strokeFill);
            break;
          case HatchStyle.NarrowVertical:
            SVGLineElement.AddLineElement(ref svg, 1, 0, 1, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 3, 0, 3, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 5, 0, 5, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 7, 0, 7, 8, ref strokeFill);
            break;
          case HatchStyle.OutlinedDiamond:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 8, 0, 0, 8, ref strokeFill);
            break;
          case HatchStyle.Plaid:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 3, 8, 3, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 4, 3, 3, ref strokeFill);
            break;
          case HatchStyle.Shingle:
            SVGLineElement.AddLineElement(ref svg, 0, 2, 2, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 0, 7, 5, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 3, 3, 7, ref strokeFill);
            break;
          case HatchStyle.SmallCheckerBoard:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 4, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 0, 1, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 0, 4, 1, 1, ref strokeFill);
            break;
          case HatchStyle.SmallConfetti:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 2, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 7, 3, 5, 5, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 6, 4, 4, ref strokeFill);
            break;
          // Lines at 2 and 6 in both directions give square cells 4 units wide.
          case HatchStyle.SmallGrid:
            SVGLineElement.AddLineElement(ref svg, 0, 2, 8, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 6, 8, 6, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 0, 2, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 6, 0, 6, 8, ref strokeFill);
            break;
          case HatchStyle.SolidDiamond:
            // The points string is read as x y pairs: (3,0), (6,3), (3,6), (0,3), a diamond
            // centred on (3,3) that is filled through strokeFill.
            SVGPolygonElement.AddPolygonElement(ref svg, "3 0 6 3 3 6 0 3", ref strokeFill);
            break;
          // A single filled ellipse per tile.
          case HatchStyle.Sphere:
            SVGEllipseElement.AddEllipseElement(ref svg, 3, 3, 2, 2, ref strokeFill);
            break;
          case HatchStyle.Trellis:
            SVGLineElement.AddLineElement(ref svg, 0, 1, 8, 1, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 3, 8, 3, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 5, 8, 5, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 7, 8, 7, ref strokeFill);
            break;
          case HatchStyle.Vertical:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 0, 8, ref strokeFill);
            break;
          case HatchStyle.Wave:
            SVGLineElement.AddLineElement(ref svg, 0, 4, 3, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 3, 2, 8, 4, ref strokeFill);
            break;
          case HatchStyle.Weave:
            SVGLineElement.AddLineElement(ref svg, 0, 4, 4, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 8, 4, 4, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 0, 0, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 4, 4, 8, ref strokeFill);
            break;
          case HatchStyle.WideDownwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 8, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 1, 8, 9, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 7, 0, 8, 1, ref strokeFill);
            break;
          case HatchStyle.WideUpwardDiagonal:
            SVGLineElement.AddLineElement(ref svg, 8, 0, 0, 8, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 8, 1, 0, 9, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 0, 1, -1,  0,ref strokeFill);
            break;
          case HatchStyle.ZigZag:
            SVGLineElement.AddLineElement(ref svg, 0, 4, 4, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 0, 8, 4, ref strokeFill);
            break;
          // The PercentNN cases raise density step by step with more or longer marks. Percent05
          // places 1-unit dashes at (0,0) and (4,4), which repeat as a staggered lattice.
          case HatchStyle.Percent05:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 1, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 4, 5, 4, ref strokeFill);
            break;
          case HatchStyle.Percent10:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 1, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 2, 5, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 4, 3, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 6, 6, 7, 6, ref strokeFill);
            break;
          case HatchStyle.Percent20:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 2, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 2, 6, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 4, 4, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 5, 6, 7, 6, ref strokeFill);
            break;
          case HatchStyle.Percent25:
            SVGLineElement.AddLineElement(ref svg, 0, 0, 3, 0, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 2, 6, 2, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 2, 4, 5, 4, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 5, 6, 7, 6, ref strokeFill);
            break;
          // From Percent30 onwards some marks switch from lines to filled rectangles to cover more
          // of the tile in the fore colour.
          case HatchStyle.Percent30:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 3, 1, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 4, 2, 6, 2, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 2, 4, 3, 1, ref strokeFill);
            SVGLineElement.AddLineElement(ref svg, 5, 6, 7, 6, ref strokeFill);
            break;
          case HatchStyle.Percent40:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 3, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 2, 3, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 2, 4, 3, 1, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 5, 6, 3, 1, ref strokeFill);
            break;
          case HatchStyle.Percent50:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 3, 3, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 4, 4, 4, ref strokeFill);
            break;
          case HatchStyle.Percent60:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 4, 3, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 4, 4, 4, ref strokeFill);
            break;
          case HatchStyle.Percent70:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 4, 5, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 4, 4, 4, 4, ref strokeFill);
            break;
          case HatchStyle.Percent75:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 7, 3, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 0, 2, 3, 7, ref strokeFill);
            break;
          case HatchStyle.Percent80:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 7, 4, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 0, 2, 4, 7, ref strokeFill);
            break;
          case HatchStyle.Percent90:
            SVGRectElement.AddRectElement(ref svg, 0, 0, 7, 5, ref strokeFill);
            SVGRectElement.AddRectElement(ref svg, 0, 2, 5, 7, ref strokeFill);
            break;
        }

      // Closing the pattern after every shape keeps all the shapes inside this tile; the complete
      // element is then returned.
      SVGPatternElement.CloseTag(ref svg);
      return svg;
    }

    /// <summary>
    /// Delegates the hatch geometry to GDI+: a HatchBrush built from the same three fields fills
    /// the whole new bitmap. Unlike the SVG switch, every HatchStyle value is drawn here. A zero or
    /// negative size makes the Bitmap constructor throw, and an indexed pixel format makes
    /// Graphics.FromImage throw.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Bitmap GetBitmap( Size size, System.Drawing.Imaging.PixelFormat pixelFormat )
    {
      Bitmap bmp            = new Bitmap(size.Width, size.Height, pixelFormat);
      Graphics g            = Graphics.FromImage( bmp ) ;
      HatchBrush hatchBrush = new HatchBrush( m_HatchStyle, m_ForeColor, m_BackColor );
      
      g.FillRectangle( hatchBrush, 0, 0, size.Width, size.Height );
      // The brush and the Graphics are released here, while the bitmap is returned undisposed, so
      // the caller owns it and must dispose it.
      hatchBrush.Dispose();
      g.Dispose();

      return bmp;
    }

    /// <summary>
    /// Adds no behaviour; the brush comes entirely from FillType for the given size.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Brush GetTextureBrush( Size size )
    {
      return ( base.GetTextureBrush( size ) );
    }

    /// <summary>
    /// A fixed 32 by 32 size that ignores the hatch style, equal to four repeats of the 8-unit SVG
    /// tile in each direction.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Size GetBestSize()
    {
      return( new Size( 32, 32 ) );
    }
  }
}
