/*
 * Wraps the GDI+ brushes and pens used while painting chart shapes, lines and their shadows.
 * ActiveBrushBase holds the current brush with its nominal size and disposes it only when it owns
 * it. Its transform helpers act on texture, linear-gradient and path-gradient brushes and leave
 * other brushes alone. ActiveBrush takes its brush from a fill effect: a reused solid brush for
 * plain colors, or a texture brush cached in the device's shared collection. Calibrate then maps
 * that texture onto the target rectangle by layout and rotation and writes pass flags, a clip
 * region and a border brush into PaintInfo. ActivePen keeps one pen per level and rebuilds it only
 * when its line settings change. The shadow classes build a solid or path shadow brush and a
 * gradient shadow pen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using b = System.Drawing.Brush;
using br = System.Drawing.Brushes;
using dg2 = System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Graphics2D
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class ActiveBrushBase : IDisposable
  {
    public Brush m_Brush;
    public SizeF m_Size;
    public bool m_bValid;
    protected GraphicsDeviceGDI m_Device;
    /// <summary>
    /// True only when this object owns m_Brush; cached shared brushes and the reused color brush
    /// are set with false, so they survive Dispose and SetBrush.
    /// </summary>
    protected bool m_bNeedDispose;

    // construction/Destruction
    public ActiveBrushBase( GraphicsDeviceGDI device )
    {
      m_Brush = null;
      m_Device = device;
    }
    /// <summary>
    /// Releases the brush only if owned, but always drops the reference.
    /// </summary>
    public virtual void Dispose()
    {
      if( m_bNeedDispose && m_Brush != null )
        m_Brush.Dispose();
      m_Brush = null;
    }

    // Misc.
    [EditorBrowsable( EditorBrowsableState.Never )]
    public void SetBrush( Brush brush, SizeF size, bool bNeedDispose )
    {
      // The previous brush is disposed before replacement when it was owned; m_bValid afterwards
      // simply reflects whether a brush is held.
      if( m_bNeedDispose && m_Brush != null )
        m_Brush.Dispose();
      m_Brush = brush; m_Size = size;
      m_bNeedDispose = bNeedDispose;
      m_bValid = ( m_Brush != null );
    }

    /// <summary>
    /// Only these three brush types expose WrapMode and matrix transforms, so a SolidBrush or a
    /// null brush is left untouched here and in the transform helpers below.
    /// </summary>
    protected void SetWrapMode(dg2.WrapMode wrapMode)
    {
      if( m_Brush is TextureBrush )
        ((TextureBrush)m_Brush).WrapMode = wrapMode;
      else if( m_Brush is dg2.LinearGradientBrush )
        ((dg2.LinearGradientBrush)m_Brush).WrapMode = wrapMode;
      else if( m_Brush is dg2.PathGradientBrush )
        ((dg2.PathGradientBrush)m_Brush).WrapMode = wrapMode;
    }
    // Transform
    protected void ResetTransform()
    {
      if( m_Brush is TextureBrush )
        ((TextureBrush)m_Brush).ResetTransform();
      else if( m_Brush is dg2.LinearGradientBrush )
        ((dg2.LinearGradientBrush)m_Brush).ResetTransform();
      else if( m_Brush is dg2.PathGradientBrush )
        ((dg2.PathGradientBrush)m_Brush).ResetTransform();
    }
    protected void RotateTransform( float fAngle, System.Drawing.Drawing2D.MatrixOrder matrixOrder )
    {
      if( m_Brush is TextureBrush )
        ((TextureBrush)m_Brush).RotateTransform( fAngle, matrixOrder );
      else if( m_Brush is dg2.LinearGradientBrush )
        ((dg2.LinearGradientBrush)m_Brush).RotateTransform( fAngle, matrixOrder );
      else if( m_Brush is dg2.PathGradientBrush )
        ((dg2.PathGradientBrush)m_Brush).RotateTransform( fAngle, matrixOrder );
    }
    protected void ScaleTransform( float fScaleX, float fScaleY, dg2.MatrixOrder matrixOrder )
    {
      if( m_Brush is TextureBrush )
        ((TextureBrush)m_Brush).ScaleTransform( fScaleX, fScaleY, matrixOrder );
      else if( m_Brush is dg2.LinearGradientBrush )
        ((dg2.LinearGradientBrush)m_Brush).ScaleTransform(  fScaleX, fScaleY, matrixOrder );
      else if( m_Brush is dg2.PathGradientBrush )
        ((dg2.PathGradientBrush)m_Brush).ScaleTransform( fScaleX, fScaleY, matrixOrder );
    }
    protected void TranslateTransform( float fX, float fY, dg2.MatrixOrder matrixOrder )
    {
      if( m_Brush is TextureBrush )
        ((TextureBrush)m_Brush).TranslateTransform( fX, fY, matrixOrder );
      else if( m_Brush is dg2.LinearGradientBrush )
        ((dg2.LinearGradientBrush)m_Brush).TranslateTransform( fX, fY, matrixOrder );
      else if( m_Brush is dg2.PathGradientBrush )
        ((dg2.PathGradientBrush)m_Brush).TranslateTransform( fX, fY, matrixOrder );
    }
  }

  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActiveBrush : ActiveBrushBase
  {
    // Config
    public System.Drawing.Drawing2D.WrapMode m_StretchWrapMode;
    public FillEffectBase m_FillEffect;
    public FillEffectMapping m_Mapping;
    /// <summary>
    /// Solid brush in the fill effect's color, handed to PaintInfo as OutsideBrush for the area a
    /// shrunken texture does not cover.
    /// </summary>
    public SolidBrush m_BorderBrush;
    /// <summary>
    /// Reused for plain-color fills so no new brush is created per call; it is owned by this object
    /// and disposed in Dispose.
    /// </summary>
    public SolidBrush m_ColorBrush;
    /// <summary>
    /// When set, Calibrate maps the texture onto m_rcCalibrationRectangle instead of the shape's
    /// own rectangle.
    /// </summary>
    public bool m_bUseCalibrationRectangle;
    public RectangleF m_rcCalibrationRectangle;

    // Construction/destruction
    public ActiveBrush( GraphicsDeviceGDI device ) : base(device)
    {
      m_StretchWrapMode = dg2.WrapMode.Clamp;
      m_Mapping = null;
      m_bNeedDispose = false;
      m_bUseCalibrationRectangle = false;
      m_BorderBrush = new SolidBrush( Color.Black );
      m_ColorBrush = new SolidBrush( Color.Black );
    }
    /// <summary>
    /// The two solid brushes are always owned here, unlike m_Brush, so they are disposed directly.
    /// </summary>
    public override void Dispose()
    {
      m_BorderBrush.Dispose();
      m_ColorBrush.Dispose();
      base.Dispose();
    }

    // Misc.
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void SetFillEffect( FillEffectBase fe )
    {
      // A null effect leaves an invalid brush and no mapping, so Calibrate later sets only pass 1
      // with a null brush.
      m_FillEffect = fe;
      if( fe == null )
      {
        m_Mapping = null;
        SetBrush( null, new Size(0,0), false );
        return;
      }
      if( fe.m_nType != FillEffectType.Color )
      {
        // Texture fills use the shared cached brush without ownership, since the device's
        // collection keeps it for other users.
        SharedBrush sharedBrush = GetSharedBrushFromFillEffect( fe );
        m_Mapping = fe.m_Mapping;
        SetBrush( sharedBrush.Brush, sharedBrush.Size, false );
      }
      else
      {
        m_Mapping = null;
        m_ColorBrush.Color = fe.GetColor();
        SetBrush( m_ColorBrush, new Size(0,0), false );
      }
      // The border brush follows the effect's color in both branches.
      m_BorderBrush.Color = fe.GetColor();
    }
    /// <summary>
    /// Two-level cache lookup: the fast key stored on the fill effect is tried first. On a miss,
    /// the slow string key is resolved to a fast key, and zero means the pattern is not cached yet.
    /// In that case a texture brush is built at the fill type's best size, added, and its new fast
    /// key stored on the effect. The next call with the same effect then hits the first lookup.
    /// </summary>
    internal SharedBrush GetSharedBrushFromFillEffect( FillEffectBase fe )
    {
      SharedObjectCollection shared = m_Device.m_SharedBrushes;

      SharedBrush sharedBrush = (SharedBrush)shared.GetObjectFromFastKey( fe.m_nFastKey );
      if( sharedBrush == null )
      {
        // Create a slow key from pattern & colors
        string sKey = fe.GetKey( false );

        // Validate or create an object key from the fast key
        long nFastKey = shared.GetFastKeyFromSlowKey( sKey );
        if( nFastKey == 0 )
        {
          // Create the pattern from the effect
          FillType filltype = fe.GetFillType();
          Size size = filltype.GetBestSize();

          // Create a brush
          sharedBrush = new SharedBrush( filltype.GetTextureBrush(size), size );
          fe.m_nFastKey = shared.AddObject( sKey, sharedBrush );
          // The fill type is disposed only after the brush has been created from it.
          filltype.Dispose();
        }
        else
        {
          fe.m_nFastKey = nFastKey;
          sharedBrush = (SharedBrush)shared.GetObjectFromFastKey(nFastKey);
        }
      }
      return sharedBrush;
    }
    internal void Calibrate(RectangleF rect, ref PaintInfo pi, ref ShapeRenderInfo ri )
    {
      // Pass 1 is the plain fill; the layouts below may add bit 2 for an outside region.
      pi.PaintPass = 1;
      pi.PaintBrush = m_Brush;

      // Plain colors and null effects have no mapping, so no texture transform is needed.
      if( m_Mapping == null )
        return;

      // Reset the texture to it's original setting
      ResetTransform();

      // If a specific size was specified, use it
      if( m_bUseCalibrationRectangle )
        rect = m_rcCalibrationRectangle;

      // Take the invert scaling flag in consideration
      if( pi.InvertScaling )
      {
        float temp = rect.Height;
        rect.Height = rect.Width;
        rect.Width = temp;
      }

      switch(m_Mapping.MapLayout)
      {
      case MapLayout.Default:
        // Scales the texture to cover width+1 by height+1; a 64x64 texture on a 127x63 rectangle
        // gets scales 2 and 1, then is shifted half a pixel up and left.
        ScaleTransform( (rect.Width+1) / (float)m_Size.Width, (rect.Height+1) / (float)m_Size.Height, dg2.MatrixOrder.Append );
        TranslateTransform( rect.Left-0.5f, rect.Top-0.5f, dg2.MatrixOrder.Append ); // adjust for fast alignment
        SetWrapMode(m_StretchWrapMode);
        break;
      case MapLayout.StretchFitInside:
        StretchToFit( ref rect, ref pi, true );
        break;
      case MapLayout.Custom:
        // Custom centers the texture at its scaled size; a 64x32 texture with scales 0.5 becomes
        // 32x16 centered on the rectangle's middle.
        float cx;
        float cy;
        float fx = rect.X+(rect.Width / 2.0f); 
        float fy = rect.Y+(rect.Height / 2.0f);
        cx = m_Size.Width*m_Mapping.HorizontalScale;
        cy = m_Size.Height*m_Mapping.VerticalScale;
        float cx2 = cx/2.0f;
        float cy2 = cy/2.0f;

        // if we have to paint the border around it first, add the path
        if( cx < rect.Width || cy < rect.Height )
        {
          pi.PaintPass |= 2;
          pi.PaintRegion = new Region( new RectangleF( fx-cx2, fy-cy2, cx-0.5f, cy-0.5f ) );
          pi.OutsideBrush = m_BorderBrush;
        }
        ScaleTransform( m_Mapping.HorizontalScale, m_Mapping.VerticalScale, dg2.MatrixOrder.Append );
        TranslateTransform( fx-cx2, fy-cy2, dg2.MatrixOrder.Append );
        SetWrapMode(dg2.WrapMode.Clamp);
        break;
      // Original keeps the mapping's scale, anchors the texture at the rectangle's top-left corner
      // and tiles it.
      case MapLayout.Original:
        ScaleTransform( m_Mapping.HorizontalScale, m_Mapping.VerticalScale, dg2.MatrixOrder.Append );
        TranslateTransform( rect.X, rect.Y, dg2.MatrixOrder.Append );
        SetWrapMode(dg2.WrapMode.Tile);
        break;
      case MapLayout.Stretch:
        Stretch( ref rect, ref pi, true );
        break;	
      case MapLayout.StretchInside:
        Stretch( ref rect, ref pi, false );
        break;	
      case MapLayout.StretchFitOutside:
        StretchToFit( ref rect, ref pi, false );
        break; 
      }
      // Rotation is appended after the layout transform, so it turns the already placed texture.
      ApplyRotationAngle( ri, ref pi );
    }
    internal void ApplyRotationAngle( ShapeRenderInfo ri, ref PaintInfo pi )
    {
      // A zero angle needs no rotation and leaves the region as built.
      if( pi.Angle == 0 )
        return;

      // move the texture to the center of the rectangle
      TranslateTransform( -ri.centerX, -ri.centerY, dg2.MatrixOrder.Append );
      
      // rotate it
      RotateTransform( pi.Angle, dg2.MatrixOrder.Append );
      
      // move  it back
      TranslateTransform( ri.centerX, ri.centerY, dg2.MatrixOrder.Append );

      if( pi.InvertScaling )
      {
        // With inverted scaling the texture is shifted by half-width minus half-height; for wd2 50
        // and hd2 20 the shift is 30, positive at 90 degrees and negative otherwise.
        float shift = ri.wd2-ri.hd2;
        if( pi.Angle == 90 )
          TranslateTransform( shift, shift, dg2.MatrixOrder.Append );
        else
          TranslateTransform( -shift, -shift, dg2.MatrixOrder.Append );
      }
      // Any region built by the layout is in unrotated coordinates, so the same sequence of steps
      // is applied to it through a separate matrix to keep it aligned with the texture.
      if( pi.PaintRegion == null )
        return;
      dg2.Matrix m = new dg2.Matrix(); // do the transform by passes

      m.Translate( -ri.centerX, -ri.centerY, dg2.MatrixOrder.Append );
      m.Rotate( pi.Angle, dg2.MatrixOrder.Append );
      m.Translate( ri.centerX, ri.centerY, dg2.MatrixOrder.Append );

      if( pi.InvertScaling )
      {
        float shift = ri.wd2-ri.hd2;
        if( pi.Angle == 90 )
          m.Translate( shift, shift, dg2.MatrixOrder.Append );
        else
          m.Translate( -shift, -shift, dg2.MatrixOrder.Append );
      }
      pi.PaintRegion.Transform( m );
      m.Dispose();
    }
    /// <summary>
    /// Chooses which side drives a uniform scale by comparing aspect ratios. For a 200x100
    /// rectangle and a 100x100 texture without inversion, fit-inside calls Stretch(false), giving
    /// scale 1 and a 100x100 centered texture with a border. Fit-outside calls Stretch(true),
    /// giving scale 2, so the texture covers the rectangle.
    /// </summary>
    internal void StretchToFit( ref RectangleF rect, ref PaintInfo pi, bool bFitInside )
    {
      float cx = m_Size.Width;
      float cy = m_Size.Height;

      // A zero texture or rectangle side cannot give a ratio, so only an empty region with the
      // border brush is set.
      if( cy == 0 || cx == 0 || rect.Width == 0 || rect.Height == 0 )
      {
        pi.PaintPass |= 2;
        pi.PaintRegion = new Region();
        pi.OutsideBrush = m_BorderBrush;

        return;
      }
      float elemProportion = rect.Width / rect.Height;
      float sizeProportion = ( cx / cy );

      if( bFitInside == pi.InvertScaling )
        Stretch( ref rect, ref pi, elemProportion > sizeProportion );
      else
        Stretch( ref rect, ref pi, elemProportion < sizeProportion );
    }
    /// <summary>
    /// Scales uniformly by the height ratio when bWidhtOrHeight equals InvertScaling, otherwise by
    /// the width ratio, then centers the scaled texture on the rectangle.
    /// </summary>
    internal void Stretch( ref RectangleF rect, ref PaintInfo pi, bool bWidhtOrHeight )
    {
      // compute new sscale
      float scaleX, scaleY, newWidth, newWidth2, newHeight, newHeight2;
      float posX = rect.X+(rect.Width/2.0f); 
      float posY = rect.Y+(rect.Height/2.0f);

      if( bWidhtOrHeight == pi.InvertScaling )
        scaleX = rect.Height / m_Size.Height;
      else
        scaleX = rect.Width / m_Size.Width;

      scaleY = scaleX;  

      ScaleTransform( scaleX, scaleY, dg2.MatrixOrder.Append );

      newWidth = m_Size.Width * scaleX;
      newWidth2 = newWidth / 2.0f;
      newHeight = m_Size.Height * scaleY;
      newHeight2 = newHeight / 2.0f;

      // translate
      TranslateTransform( posX-newWidth2, posY-newHeight2, dg2.MatrixOrder.Append );

      // if stretching outside, we need to paint a border around a smaller rect
      if( bWidhtOrHeight == pi.InvertScaling )
      {
        if( newWidth < rect.Width )
        {
          pi.PaintPass = 3;
          pi.PaintRegion = new Region( new RectangleF( posX-newWidth2, posY-newHeight2, newWidth-0.5f, newHeight-0.5f ) );
          pi.OutsideBrush = m_BorderBrush;
        }
      }
      else
      {
        if( newHeight < rect.Height )
        {
          pi.PaintPass |= 2;
          pi.PaintRegion = new Region( new RectangleF( posX-newWidth2, posY-newHeight2, newWidth-0.5f, newHeight-0.5f ) );
          pi.OutsideBrush = m_BorderBrush;
        }
      }
      // Clamp keeps the texture from repeating outside its placed area.
      SetWrapMode(dg2.WrapMode.Clamp);
    }
  }

  /// <summary>
  /// Holds the drawing device for derived pens; the base Dispose releases nothing.
  /// </summary>
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActivePenBase : IDisposable
  {
    protected GraphicsDeviceGDI m_Device;

    // construction/Destruction
    public ActivePenBase( GraphicsDeviceGDI device )
    {
      m_Device = device;
    }
    public virtual void Dispose()
    {
    }
  }
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public partial class ActivePen : ActivePenBase
  {
    // Config
    protected Pen[] m_arrPen;
    protected bool[] m_arrPenValid;
    protected LineDescription[] m_arrLineDescription;

    // Construction/destruction

    public override void Dispose()
    {
      // Disposes every pen in the level array.
      foreach(Pen p in m_arrPen )
        p.Dispose();
    }
    // Accessors

    public Pen PrimaryPen
    {
      get{ return m_arrPen[0]; }
    }
    public Pen SecondaryPen
    {
      get { return m_arrPen[1]; }
    }
    /// <summary>
    /// Index 0 is the primary pen and index 1 the secondary pen.
    /// </summary>
    public Pen this[int index]
    {
      get { return m_arrPen[index]; }
    }
    // Misc.
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void CalibrateLine( int nLevel )
    {
      m_arrPen[nLevel].ResetTransform();
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public bool IsValid( int nLevel )
    {
      return m_arrPenValid[nLevel];
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void SetValid( int nLevel, bool bValid )
    {
      m_arrPenValid[nLevel] = bValid;
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
    public void SetLineProperties( Color color, int nWidth, int nPattern, int nFactor, int nLevel )
    {
      // The level is marked valid even when the settings are unchanged and the existing pen is
      // kept.
      m_arrPenValid[nLevel] = true;
      LineDescription ld = new LineDescription( color, nWidth, nPattern, nFactor);

      // An identical description keeps the current pen, so repeated calls with the same settings
      // create no GDI+ objects.
      if( m_arrLineDescription[nLevel].Equals( ld ) )
        return;

      // save the new settings
      m_arrLineDescription[nLevel] = ld;

      // The old pen at this level is disposed before its slot is replaced.
      m_arrPen[nLevel].Dispose();
      Pen pen = new Pen(color);
      m_arrPen[nLevel] = pen;

      // Width
      pen.Width = nWidth;

       // Pattern
      System.Drawing.Drawing2D.DashStyle dashStyle = LinePropertiesBase.DashStyleFromPattern((LinePattern)nPattern);
      // Built-in dash styles are used only for factor 1; any other factor, or a pattern with no
      // built-in style, gets a custom dash array computed from width, factor and pattern.
      if( nFactor == 1 && dashStyle != System.Drawing.Drawing2D.DashStyle.Custom )
        pen.DashStyle = dashStyle;
      else
      {
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        pen.DashPattern = LinePropertiesBase.CreateCustomLinePattern( nWidth, nFactor, nPattern );
      }
    }
  }
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActiveShadowBrush : ActiveBrushBase
  {
    // Attributes
    public ShadowBase m_Shadow;
    public BlurFilter m_BlurFilter;
    public System.Drawing.Drawing2D.PathGradientBrush m_PathBrush;

    System.Drawing.Drawing2D.GraphicsState m_GraphicsState;

    // Construction/destruction
    public ActiveShadowBrush( GraphicsDeviceGDI device ) : base(device)
    {
      // The blur filter is created once with a zero size and reinitialised from each new shadow.
      m_BlurFilter = new BlurFilter( BlurType.Panel, new Size(0,0), true, true, true, true, true );
    }
    public override void Dispose()
    {
      if( m_PathBrush != null )
      {
        m_PathBrush.Dispose();
        m_PathBrush = null;
      }
    }
    // Misc.
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public bool IsValid()
    {
      return( m_Shadow != null );
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void DeactivateShadow()
    {
      if( m_GraphicsState != null )
        m_Device.m_Graphics.Restore( m_GraphicsState );
    }
    internal void SetShadow( ShadowBase shadow )
    {
      // Any saved graphics state is restored before the shadow changes.
      if( m_GraphicsState != null )
        m_Device.m_Graphics.Restore( m_GraphicsState );

      if( shadow == null || shadow.m_nType == ShadowType.None )
      {
        m_Shadow = null;
        m_GraphicsState = null;
        return;
      }
      m_Shadow = shadow;

      // Set color   
      SetBrush(  new SolidBrush( m_Shadow.m_Color ), new Size(0,0), true );
     
      // calibrate blur
      m_BlurFilter.InitFromShadow( m_Shadow );
    }
    /// <summary>
    /// Replaces any earlier path brush with one built by the shadow for this path and the shape's
    /// width and height, then sets it to tile.
    /// </summary>
    internal void Calibrate( System.Drawing.Drawing2D.GraphicsPath path, ShapeRenderInfo ri, ref PaintInfo pi )
    {
      if( m_PathBrush != null )
        m_PathBrush.Dispose();
      SizeF rectSize = new SizeF(ri.w, ri.h);
      m_PathBrush = m_Shadow.GetLinearPathBrush(path, rectSize );
      // Width and height are swapped only after the brush has been built from the unswapped size.
      if( pi.InvertScaling )
        ri.SwitchWidhtAndHeight();
      m_PathBrush.WrapMode = dg2.WrapMode.Tile;
    }
  }
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActiveShadowPen : ActivePenBase
  {
    /// <summary>
    /// The gradient brush is defined over x from -10 to 10; Calibrate scales this 20-unit span to
    /// the pen's width.
    /// </summary>
    const float m_fBrushWidth = 20.0f;

    // Attributes
    internal bool m_bNeedGradientBrush;
    internal ShadowBase m_Shadow;
    internal dg2.LinearGradientBrush m_Brush;
    public Pen m_Pen;

    // Construction/destruction
    public ActiveShadowPen( GraphicsDeviceGDI device ) : base(device)
    {
    }
    public override void Dispose()
    {
      base.Dispose();
      if( m_Pen != null )
      {
        m_Pen.Dispose();
        m_Pen = null;
      }
      if( m_Brush != null )
      {
        m_Brush.Dispose();
        m_Brush = null;
      }
      GC.SuppressFinalize(this);
    }
    // Misc.
    internal void CreatePen()
    {
      // SetColor
      if( m_Pen == null ) 
        m_Pen = new Pen( m_Shadow.m_Color );

      // shadow: motion or no shadow area
      if( m_Shadow.m_nType == ShadowType.Motion || m_Shadow.m_ShadowArea.IsEmpty )      
      {
        m_bNeedGradientBrush = false;
        if( m_Brush != null )
        {
          m_Brush.Dispose();
          m_Brush = null;
        }
        return;
      }
      m_bNeedGradientBrush = true;
      // An existing gradient brush gets its blend refreshed for the current shadow type.
      if( m_Brush != null )
        SetShadowGradientFunction();
    }
    internal void Calibrate( PointF p1, PointF p2, LinePropertiesBase lp )
    {
      // The brush is rotated by angle - (PI/2) around (0,0)
      float width = lp.m_nWidth;
      float shadowWidth = m_Shadow.m_ShadowArea.Width;
      // The pen covers the line plus the shadow area; a 2-wide line with a 6-wide shadow area
      // gives 8.
      float penWidth = width + shadowWidth;
      if( m_bNeedGradientBrush && penWidth > 1 ) // a thin line does not need a gradient
      {
        if( m_Brush == null )
        {
          m_Brush = new dg2.LinearGradientBrush( new RectangleF( -10,-1, m_fBrushWidth, 2 ), Color.FromArgb( 0, m_Shadow.m_Color ), m_Shadow.m_Color, dg2.LinearGradientMode.Horizontal );
          SetShadowGradientFunction();
        }
        // check if the color was changed
        else if( m_Brush.LinearColors[1] != m_Shadow.m_Color )
          m_Brush.LinearColors = new Color[] { Color.FromArgb( 0, m_Shadow.m_Color ), m_Shadow.m_Color };

        // Subtracting a quarter turn from the line's direction puts the brush's horizontal
        // gradient across the line rather than along it. The projection of p1 onto that rotated
        // axis centers the gradient on the line.
        float angle = (float)Math.Atan2( p2.Y-p1.Y, p2.X-p1.X ) - (float)(Math.PI/2);
        float trans = p1.X * (float)Math.Cos(angle) + p1.Y * (float)Math.Sin(angle);
        m_Brush.ResetTransform();
        m_Brush.RotateTransform( CommonFunctions.Rad2Degree( angle ) );
        m_Brush.TranslateTransform( trans, 0 );
        // Scaling by penWidth/20 fits the gradient to the pen, so a width of 8 uses a scale of
        // 0.4.
        m_Brush.ScaleTransform( penWidth / m_fBrushWidth, 1 );

        m_Pen.Brush = m_Brush;
      }
      else
        m_Pen.Color = m_Shadow.m_Color;

      m_Pen.Width = penWidth;

      // Pattern
      System.Drawing.Drawing2D.DashStyle dashStyle = LinePropertiesBase.DashStyleFromPattern((LinePattern)(lp.m_nPattern));
      if( lp.m_nFactor == 1 && dashStyle != System.Drawing.Drawing2D.DashStyle.Custom )
        m_Pen.DashStyle = dashStyle;
      else
      {
        m_Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        // The custom dash array is computed from the widened pen width truncated to an integer.
        m_Pen.DashPattern = LinePropertiesBase.CreateCustomLinePattern( (int)penWidth, lp.m_nFactor, lp.m_nPattern );
      }
    }
    void SetShadowGradientFunction()
    {
      // Each shadow type gets a triangular blend centered at 0.5, with scales of 0.8, 0.6 and 0.4
      // for light, medium and heavy. Any other type keeps the brush's current blend.
      switch( m_Shadow.m_nType )
      {
      case ShadowType.Light:
        m_Brush.SetBlendTriangularShape( 0.5F, 0.8F );
        break;
      case ShadowType.Medium:
        m_Brush.SetBlendTriangularShape( 0.5F, 0.6F );
        break;
      case ShadowType.Heavy:
        m_Brush.SetBlendTriangularShape( 0.5F, 0.4F );
        break;
      }
    }
  }
  /// <summary>
  /// Value snapshot of a pen's color, width, pattern and factor, compared in SetLineProperties to
  /// detect changes.
  /// </summary>
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public struct LineDescription
  {
    public Color m_Color;
    public int m_nWidth;
    public int m_nPattern;
    public int m_nFactor;

    public LineDescription( Color color, int nWidth, int nPattern, int nFactor )
    {
      m_nWidth = nWidth;
      m_Color = color;
      m_nPattern = nPattern;
      m_nFactor = nFactor;
    }
    public bool Equals( LineDescription ld )
    {
      // Equal only when all four fields match.
      return m_Color == ld.m_Color && m_nWidth == ld.m_nWidth && m_nPattern == ld.m_nPattern && m_nFactor == ld.m_nFactor;
    }
  }
}
