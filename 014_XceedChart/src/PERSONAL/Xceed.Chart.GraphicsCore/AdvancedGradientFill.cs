/*
 * Renders a square bitmap in which each pixel blends the colors of a list of control points by
 * their weights at that pixel. A background color takes whatever weight the points leave. Points
 * are stored as percentages of the bitmap side. DrawAdvancedGradient scales them to pixels and
 * asks each point for its weight at each pixel. GetBitmap wraps that render for any size and pixel
 * format, GetSVGDefinition embeds the result as an SVG pattern, and SetPredefindedAdvancedGradient
 * replaces both background and points from a scheme and a variant number.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore.SVG;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[Serializable]
  public class AdvancedGradientFill : FillType, ICloneable
  {
    /// <summary>
    /// Control points whose X, Y and Intensity are percentages of the rendered square's side; list
    /// order matters to Equals.
    /// </summary>
    protected AdvancedGradientPointArray m_arrPoints;
    /// <summary>
    /// Gets the weight 1 minus the summed point weights at any pixel where that sum is below 1.
    /// </summary>
    protected Color m_BackgroundColor;
    /// <summary>
    /// With no points, a render fills the whole bitmap with the background, which starts as black.
    /// </summary>
    public AdvancedGradientFill()
    {
      m_BackgroundColor = Color.Black;
      m_arrPoints = new AdvancedGradientPointArray();
    }
    /// <summary>
    /// Copies the background and clones the point array, so adding or removing points in the copy's
    /// list does not change this fill's list.
    /// </summary>
    public object Clone()
      {
	AdvancedGradientFill agf = new AdvancedGradientFill();
	agf.m_BackgroundColor = m_BackgroundColor;
	agf.m_arrPoints = (AdvancedGradientPointArray)m_arrPoints.Clone();
	return agf;
      }
  
    public Color BackgroundColor
    {
      get
      {
        return m_BackgroundColor;
      }
      set
      {
        m_BackgroundColor = value;
      }
    }
  
    /// <summary>
    /// The setter stores the given reference itself, so the fill then shares that array with the
    /// caller.
    /// </summary>
    public AdvancedGradientPointArray Points
    {
      get
      {
        return m_arrPoints;
      }
      set
      {
        m_arrPoints = value;
      }
    }
  
  
    /// <summary>
    /// Sets the background and point list from a scheme: the single-color schemes pass a background
    /// and one color, the others pass a background and two colors, and nVariant picks the layout. A
    /// scheme not listed leaves the fill unchanged; a listed scheme with a variant outside 0 to 14
    /// sets the background and leaves no points.
    /// </summary>
    public void SetPredefindedAdvancedGradient(AdvancedGradientScheme nScheme,int nVariant)
    {
      switch (nScheme)
      {
        case AdvancedGradientScheme.WhiteOnBlack:
          CreateOneColorBasedGradient(Color.Black,Color.FromArgb(255,255,255),nVariant);
          break;
        case AdvancedGradientScheme.WhiteOnRed:
          CreateOneColorBasedGradient(Color.FromArgb(255,0,0),Color.FromArgb(255,255,255),nVariant);
          break;
        case AdvancedGradientScheme.WhiteOnGreen:
          CreateOneColorBasedGradient(Color.FromArgb(0,255,00),Color.FromArgb(255,255,255),nVariant);
          break;
        case AdvancedGradientScheme.WhiteOnBlue:
          CreateOneColorBasedGradient(Color.FromArgb(0,0,255),Color.FromArgb(255,255,255),nVariant);
          break;
        case AdvancedGradientScheme.Red:
          CreateOneColorBasedGradient(Color.Black,Color.FromArgb(255,0,0),nVariant);
          break;
        case AdvancedGradientScheme.Green:
          CreateOneColorBasedGradient(Color.Black,Color.FromArgb(0,255,0),nVariant);
          break;
        case AdvancedGradientScheme.Blue:
          CreateOneColorBasedGradient(Color.Black,Color.FromArgb(0,0,255),nVariant);
          break;
        case AdvancedGradientScheme.Sunset:
          CreateOneColorBasedGradient(Color.Black,Color.FromArgb(255,128,64),nVariant);
          break;
        // Two color gradients
        case AdvancedGradientScheme.NightFall1:
          CreateTwoColorBasedGradient(Color.Black,Color.FromArgb(0,0,255),Color.FromArgb(255,0,255),nVariant);
          break;
        case AdvancedGradientScheme.NightFall2:
          CreateTwoColorBasedGradient(Color.Black,Color.FromArgb(255,0,255),Color.FromArgb(0,0,255),nVariant);
          break;
        case AdvancedGradientScheme.Ocean1:
          CreateTwoColorBasedGradient(Color.FromArgb(0,128,255),Color.FromArgb(140,198,255),Color.FromArgb(128,255,128),nVariant);
          break;
        case AdvancedGradientScheme.Ocean2:
          CreateTwoColorBasedGradient(Color.FromArgb(0,128,255),Color.FromArgb(128,255,128),Color.FromArgb(140,198,255),nVariant);
          break;
        case AdvancedGradientScheme.Ocean3:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,255),Color.FromArgb(128,255,128),Color.FromArgb(140,198,255),nVariant);
          break;
        case AdvancedGradientScheme.Ocean4:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,255),Color.FromArgb(140,198,255),Color.FromArgb(128,255,128),nVariant);
          break;
        case AdvancedGradientScheme.CalmWater1:
          CreateTwoColorBasedGradient(Color.FromArgb(0,255,255),Color.FromArgb(128,128,255),Color.FromArgb(255,0,255),nVariant);
          break;
        case AdvancedGradientScheme.CalmWater2:
          CreateTwoColorBasedGradient(Color.FromArgb(0,255,255),Color.FromArgb(255,0,255),Color.FromArgb(128,128,255),nVariant);
          break;
        case AdvancedGradientScheme.Desert1:
          CreateTwoColorBasedGradient(Color.FromArgb(255,255,255),Color.FromArgb(255,0,0),Color.FromArgb(255,255,0),nVariant);
          break;
        case AdvancedGradientScheme.Desert2:
          CreateTwoColorBasedGradient(Color.FromArgb(255,255,255),Color.FromArgb(255,255,0),Color.FromArgb(255,0,0),nVariant);
          break;
        case AdvancedGradientScheme.Fire1:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,0),Color.FromArgb(255,0,0),Color.FromArgb(255,255,0),nVariant);
          break;
        case AdvancedGradientScheme.Fire2:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,0),Color.FromArgb(255,255,0),Color.FromArgb(255,0,0),nVariant);
          break;
        case AdvancedGradientScheme.Fog1:
          CreateTwoColorBasedGradient(Color.FromArgb(0,155,230),Color.FromArgb(206,206,0),Color.FromArgb(82,163,163),nVariant);
          break;
        case AdvancedGradientScheme.Fog2:
          CreateTwoColorBasedGradient(Color.FromArgb(0,155,230),Color.FromArgb(82,163,163),Color.FromArgb(206,206,0),nVariant);
          break;
        case AdvancedGradientScheme.Mahogany1:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,0),Color.FromArgb(244,172,180),Color.FromArgb(171,88,88),nVariant);
          break;
        case AdvancedGradientScheme.Mahogany2:
          CreateTwoColorBasedGradient(Color.FromArgb(0,0,0),Color.FromArgb(171,88,88),Color.FromArgb(244,172,180),nVariant);
          break;
      }
    }
  

		//
		// Overrides
		//

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool Equals( AdvancedGradientFill advancedGradient )
		{
			// Do NOT compare object references at this level!
			// It would render this implementation pointless.

      if( m_BackgroundColor != advancedGradient.m_BackgroundColor )
        return( false );
      // Points are compared by position in the list, so two fills holding the same points in a
      // different order are not equal.
      if( m_arrPoints.Count != advancedGradient.m_arrPoints.Count )
        return( false );

      for( int i = 0; i < m_arrPoints.Count; ++i )
      {
        AdvancedGradientPoint pt1 = (AdvancedGradientPoint)m_arrPoints[i];
        AdvancedGradientPoint pt2 = (AdvancedGradientPoint)advancedGradient.m_arrPoints[i];

        if( ! pt1.Equals( pt2 ) )
          return( false );
      }

			return( true );
		}

		/// <summary>
		/// Drawing always happens on a square 32bpp ARGB bitmap whose side is the larger requested
		/// dimension. When the request is not square or asks for another format, that square is
		/// stretched into a new bitmap of the exact size and format: for 300x100, a 300x300
		/// gradient is drawn and then squeezed to 300x100. The caller owns the returned bitmap.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
    public override Bitmap GetBitmap( Size size, PixelFormat pixelFormat )
    {
      int nSquareSize;
      bool bNonSquare;

			if( ( size.Width != size.Height ) ||
				( pixelFormat !=  PixelFormat.Format32bppArgb ) )
			{
				if( size.Width >= size.Height )
					nSquareSize = size.Width;
				else
					nSquareSize = size.Height;
	
				bNonSquare = true;
			}
			else
			{
				nSquareSize = size.Width;
				bNonSquare = false;
			}

			Bitmap squareBitmap = new Bitmap (nSquareSize, nSquareSize, PixelFormat.Format32bppArgb);
			DrawAdvancedGradient (squareBitmap);

			Bitmap resultBitmap;

			if (bNonSquare == true)
			{
				resultBitmap = new Bitmap (size.Width, size.Height, pixelFormat);
				Graphics g = Graphics.FromImage (resultBitmap);
				g.DrawImage (squareBitmap, 0, 0, size.Width, size.Height);
				g.Dispose ();
				// The intermediate square is no longer needed once it has been drawn into the
				// result.
				squareBitmap.Dispose ();
			}
			else
				resultBitmap = squareBitmap;

			return resultBitmap;
    }

		/// <summary>
		/// Adds nothing to the base class behavior.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override Brush GetTextureBrush( Size size )
    {
      return( base.GetTextureBrush( size ) );
    }

  
    /// <summary>
    /// Expects a square bitmap: only its width is read, and it bounds both loops.
    /// </summary>
    protected void DrawAdvancedGradient(Bitmap advancedGradientBitmap)
    {
      BitmapFunctions bitmap = new BitmapFunctions(advancedGradientBitmap);
      // The pixel-scaled values are written into the points of this copy, while the percentages
      // are read from m_arrPoints at the same index.
      TypedArrayList arrPoints = (TypedArrayList)m_arrPoints.Clone();
  
      AdvancedGradientPoint point1, point2;
  
      int height = advancedGradientBitmap.Width;
      int x, y;
  
      for (int i = 0; i < arrPoints.Count ;i++)
      {
        point2 = (AdvancedGradientPoint)m_arrPoints[i];
        point1 = (AdvancedGradientPoint)arrPoints[i];
  
        // Converts percent to pixels: with a 200-pixel side, an X of 50 becomes 100, and an
        // Intensity of 100 becomes a reach of 200 pixels, the distance at which a point's weight
        // falls to zero.
        point1.m_fX =  point2.m_fX* height / 100;
        point1.m_fY =  point2.m_fY* height / 100;
        point1.m_fIntensity = point2.m_fIntensity * height / 100;
      }
  
      InternalColor curColor = new InternalColor();
      InternalColor BackgroundColor = new InternalColor();
      BackgroundColor.R = m_BackgroundColor.R;
      BackgroundColor.G = m_BackgroundColor.G;
      BackgroundColor.B = m_BackgroundColor.B;
      BackgroundColor.A = m_BackgroundColor.A;
  
      float fIntensity,fIntensitySum;
      int nPointsCount = arrPoints.Count;
      float [] intArray = new float[nPointsCount];
  
      // Pixel writes go through the locked buffer, so UnlockBits and Detach must come after both
      // loops.
      bitmap.LockBits(PixelFormat.Format32bppArgb);
  
  
      for (x = 0; x < height; x++)
      {
        for (y = 0; y < height; y++)
        {
          if (nPointsCount == 0) //no points - return filled with background
          {
            bitmap.SetPixelFC(y,x,BackgroundColor);
            continue;
          }
  
          // Each point's weight at this pixel is cached in intArray, so the second pass can
          // normalize without recomputing it.
          fIntensitySum = 0;
          curColor.Init ();
          for (int i = 0; i < nPointsCount; i++)
          {
            // The inner variable y is passed as the first coordinate here and to SetPixelFC alike,
            // so a point's X is matched against y and its Y against x.
            fIntensity = ((AdvancedGradientPoint)arrPoints[i]).GetIntensityForPixel(y,x);
            intArray[i] = fIntensity;
            fIntensitySum +=fIntensity; 
          }
  
          for (int i = 0; i < nPointsCount; i++)
          {
            AdvancedGradientPoint ag = (AdvancedGradientPoint)arrPoints[i];
            fIntensity = intArray[i];
            // When the weights overlap past 1, they are rescaled to sum to exactly 1: weights 0.9
            // and 0.6 sum to 1.5 and become 0.6 and 0.4, leaving nothing for the background.
            if (fIntensitySum > 1)
              fIntensity/=fIntensitySum;
            curColor.R += ag.m_Color.R * fIntensity;
            curColor.G += ag.m_Color.G * fIntensity;
            curColor.B += ag.m_Color.B * fIntensity;
            curColor.A += ag.m_Color.A * fIntensity;
          }
          // A sum below 1 gives the rest to the background: weights 0.6 and 0.2 leave 0.2 of the
          // background color, and a sum of 0 gives pure background.
          if (fIntensitySum < 1)
          {
            float k = 1 - fIntensitySum;
            curColor.R += BackgroundColor.R * k;
            curColor.G += BackgroundColor.G * k;
            curColor.B += BackgroundColor.B * k;
            curColor.A += BackgroundColor.A * k;
          }
  
          // Clamp255 bounds the accumulated channels before the pixel is written.
          curColor.Clamp255();
          bitmap.SetPixelFC(y,x,curColor);
        }
      }
  
      bitmap.UnlockBits();
      bitmap.Detach();
  
    }
  
  
    /// <summary>
    /// Clears the points and rebuilds them for one of fifteen layouts, with positions and reach in
    /// percent of the side. Variants 0 to 4 put two full-reach circles at corners, 5 puts two
    /// rectangles at 10 and 90 along X, and 6 uses three circles with Color2 twice. Variants 7 to
    /// 10 place a line and a circle at 0, 45, 90 and 135 degrees, and 11 to 14 place two parallel
    /// lines, one at an edge and one through the middle. Any other variant leaves only the
    /// background.
    /// </summary>
    protected void CreateTwoColorBasedGradient(Color Background, Color Color1,Color Color2,int nVariant)
    {
      m_BackgroundColor = Background;
      m_arrPoints.Clear();
  
      switch (nVariant)
      {
        // These are two circles of reach 100 at (0,0) and (100,0). A pixel midway gets 0.5 from
        // each, so the weights sum to 1 there and no background shows.
        case 0:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,0,0,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,100,0,0,100,AGPointShape.Circle));
          break;
        case 1:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,0,100,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,100,100,0,100,AGPointShape.Circle));
          break;
        case 2:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,100,0,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,100,100,0,100,AGPointShape.Circle));
          break;
        case 3:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,0,100,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,0,0,0,100,AGPointShape.Circle));
          break;
        case 4:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,100,100,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,0,0,0,100,AGPointShape.Circle));
          break;
        case 5:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,10,50,0,70,AGPointShape.Rectangle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,90,50,0,70,AGPointShape.Rectangle));
          break;
        // Color2 sits at two opposite corners and Color1 at a third, (100,100).
        case 6:
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,100,0,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,0,100,0,100,AGPointShape.Circle));
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,100,100,0,100,AGPointShape.Circle));
          break;
        // A Color1 line through (50,25) with reach 60 and a Color2 circle at the center with reach
        // 80. The circle ignores its angle, so only the line turns across variants 7 to 10.
        case 7:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,25,0,60,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,50,0,80,AGPointShape.Circle));
          break;
        case 8:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,25,45,60,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,50,45,80,AGPointShape.Circle));
          break;
        case 9:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,25,90,60,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,50,90,80,AGPointShape.Circle));
          break;
        case 10:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,25,135,60,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,50,135,80,AGPointShape.Circle));
          break;
        case 11:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,0,0,50,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,0,50,0,80,AGPointShape.Line));
          break;
        case 12:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,50,100,0,50,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,100,50,0,80,AGPointShape.Line));
          break;
        case 13:
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,0,50,90,50,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,0,90,80,AGPointShape.Line));
          break;
        case 14:          
          m_arrPoints.Add (new AdvancedGradientPoint(Color1,100,50,90,50,AGPointShape.Line));
          m_arrPoints.Add (new AdvancedGradientPoint(Color2,50,100,90,80,AGPointShape.Line));
          break;

      }
    }
  
    /// <summary>
    /// Uses the same percent layouts as the two-color version but with a single point. Variants 0
    /// to 3 put a full-reach circle at a corner, 4 a circle at the center, and 5 a square-contoured
    /// rectangle at the center. Variants 7 to 10 put lines through the center at 0, 45, 90 and 125
    /// degrees, and 11 to 14 lines along the edges. Other variants leave only the background.
    /// </summary>
    protected void CreateOneColorBasedGradient(Color Background, Color rgbColor,int nVariant)
    {
      // This goes through the property, which has the same effect as assigning m_BackgroundColor
      // directly.
      BackgroundColor = Background;
      m_arrPoints.Clear();
  
      switch (nVariant)
      {
        case 0:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,0,0,0,100,AGPointShape.Circle));
          break;
        case 1:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,100,0,0,100,AGPointShape.Circle));
          break;
        case 2:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,0,100,0,100,AGPointShape.Circle));
          break;
        case 3:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,100,100,0,100,AGPointShape.Circle));
          break;
        case 4:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,0,100,AGPointShape.Circle));
          break;
        case 5:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,0,100,AGPointShape.Rectangle));
          break;
        // The roles are inverted: rgbColor becomes the background, and the passed background color
        // sits in a center rectangle of reach 51. At the edge, 50 away, its weight is 1 - 50/51,
        // about 0.02, so the edge is nearly pure rgbColor.
        case 6:
          BackgroundColor = rgbColor;
          m_arrPoints.Add (new AdvancedGradientPoint(Background,50,50,0,51,AGPointShape.Rectangle));
          break;
        case 7:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,0,100,AGPointShape.Line));
          break;
        case 8:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,45,100,AGPointShape.Line));
          break;
        case 9:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,90,100,AGPointShape.Line));
          break;
        case 10:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,50,125,100,AGPointShape.Line));
          break;
        case 11:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,0,0,100,AGPointShape.Line));
          break;
        case 12:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,50,100,0,100,AGPointShape.Line));
          break;
        case 13:
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,0,50,90,100,AGPointShape.Line));
          break;
        case 14:          
          m_arrPoints.Add (new AdvancedGradientPoint(rgbColor,100,50,90,100,AGPointShape.Line));
          break;
      }
    }

		//
		// SVG functions
		//

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override string GetSVGDefinition( string sId, SVGRenderSettings svgRenderSetttings )
		{
			// Create the pattern element that will be used as the texture of the shape
			string sElement = "";

			// Builds a pattern whose content units are the object bounding box, so the 0,0,1,1
			// image added below stretches over the whole filled shape.
			SVGPatternElement.OpenTag( ref sElement );
			SVGElement.AddIdAttribute( ref sElement, sId );
			SVGElement.AddShapeRenderingAttribute( ref sElement, SVGShapeRendering.crispEdges );
			SVGElement.AddDimensionsAttributes( ref sElement, 0, 0, 1, 1 );
			 SVGPatternElement.AddPatternContentUnitsAttribute( ref sElement,
				SVGPatternContentUnits.objectBoundingBox );
			SVGElement.CloseOpenTag( ref sElement );
			// The bitmap is rendered at GetBestSize, encoded into the element according to the
			// render settings, and disposed once its encoded string exists.
			Bitmap bitmap = GetBitmap( GetBestSize(), PixelFormat.Format32bppArgb );

			string sEncodedImage = EncodeImage( svgRenderSetttings, bitmap );
			SVGImageElement.AddImageElement( ref sElement, 0, 0, 1, 1, ref sEncodedImage );
			SVGPatternElement.CloseTag( ref sElement );
			bitmap.Dispose();
			return( sElement );
		}
	}
}
