using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  public partial class ImageFrameDrawerBase
  {
    #region Light effect and sizes

    /// <summary>
    /// Lights the frame's band: its outer outline is lit from the left top (light color) and falls into
    /// shade at the right bottom (shadow color), its inner outline the other way round, as a raised
    /// band looks. Inverted for the dark styles.
    /// </summary>
    protected void DrawLightEffect()
    {
      int nSize = m_ImageFrameProperties.m_nLightEffectSize;

      if( !m_bDrawLightEffect || nSize <= 0 || m_Rect.Width <= 0 || m_Rect.Height <= 0 )
        return;

      Color colorLight = m_ImageFrameProperties.m_LightColor;
      Color colorShadow = m_ImageFrameProperties.m_ShadowColor;

      if( m_bInvertLightEffect )
      {
        Color colorTemp = colorLight;
        colorLight = colorShadow;
        colorShadow = colorTemp;
      }

      PathArray arrOuterPath = null;
      PathArray arrInnerPath = null;
      bool bExcludeInnerPath = m_bExcludeInnerPath;
      m_bExcludeInnerPath = true;
      this.CreatePathsInternal( ref m_Rect, ref arrOuterPath, ref arrInnerPath );
      m_bExcludeInnerPath = bExcludeInnerPath;

      Graphics graphics = m_Device.m_Graphics;
      GraphicsState state = graphics.Save();
      RectangleF rcGradient = m_Rect;
      rcGradient.Inflate( 1, 1 );

      using( GraphicsPath bandPath = new GraphicsPath( FillMode.Alternate ) )
      {
        bandPath.AddPath( arrOuterPath[ 0 ], false );
        bandPath.AddPath( arrInnerPath[ 0 ], false );
        graphics.SetClip( bandPath, CombineMode.Intersect );

        using( LinearGradientBrush outerBrush = new LinearGradientBrush( rcGradient, Color.FromArgb( 160, colorLight ), Color.FromArgb( 160, colorShadow ), LinearGradientMode.ForwardDiagonal ) )
        using( Pen outerPen = new Pen( outerBrush, nSize * 2 ) )
          graphics.DrawPath( outerPen, arrOuterPath[ 0 ] );

        using( LinearGradientBrush innerBrush = new LinearGradientBrush( rcGradient, Color.FromArgb( 160, colorShadow ), Color.FromArgb( 160, colorLight ), LinearGradientMode.ForwardDiagonal ) )
        using( Pen innerPen = new Pen( innerBrush, nSize * 2 ) )
          graphics.DrawPath( innerPen, arrInnerPath[ 0 ] );
      }

      graphics.Restore( state );

      arrOuterPath.Dispose();
      arrInnerPath.Dispose();
    }

    /// <summary>
    /// Every corner is the frame's band width square (the frame width at the device's 2D scale, at most
    /// half the frame), and the band is as thick as the corner.
    /// </summary>
    protected void GetCornerSizes( ref SizeF szLeftTopCorner,
                                   ref SizeF szRightTopCorner,
                                   ref SizeF szLeftBottomCorner,
                                   ref SizeF szRightBottomCorner,
                                   ref SizeF szTopCornersCreation,
                                   ref SizeF szRightCornersCreation,
                                   ref SizeF szBottomCornersCreation,
                                   ref SizeF szLeftCornersCreation )
    {
      float fScale = ( m_Device != null && m_Device.m_fScale2DObjects > 0 ) ? m_Device.m_fScale2DObjects : 1.0f;
      float fBand = m_ImageFrameProperties.m_nFrameWidth * fScale;

      fBand = Math.Min( fBand, Math.Min( m_Rect.Width, m_Rect.Height ) / 2 );
      if( fBand < 0 )
        fBand = 0;

      SizeF szCorner = new SizeF( fBand, fBand );

      szLeftTopCorner = szCorner;
      szRightTopCorner = szCorner;
      szLeftBottomCorner = szCorner;
      szRightBottomCorner = szCorner;

      szTopCornersCreation = szCorner;
      szRightCornersCreation = szCorner;
      szBottomCornersCreation = szCorner;
      szLeftCornersCreation = szCorner;
    }

    #endregion
  }
}
