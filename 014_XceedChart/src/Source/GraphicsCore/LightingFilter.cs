/*
 * Gives a chart image a raised, lit look by treating its blurred alpha channel as a height map and
 * adding diffuse and specular light to every visible pixel in place. ApplyFilter blurs the alpha
 * with a horizontal and a vertical kernel built by UpdateMatrices from the bevel depth and blur
 * type, then runs either the directional or the positional lighting pass over the source bitmap.
 * The same settings feed Equals, GetKey and an equivalent SVG filter definition. The kernels are
 * not serialized, so CreateNonSerializedObjects must rebuild them after deserialization, and
 * changing BevelDepth or BlurType rebuilds them right away.
 */
namespace Xceed.Chart.GraphicsCore
{
  using System;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Runtime.InteropServices;

  using Xceed.Chart.GraphicsCore.SVG;
  using Xceed.Chart.Utilities;

  using ComponentModel = System.ComponentModel;

  [Serializable()]
  [ClassInterface( ClassInterfaceType.AutoDual )]
  public class LightingFilter : Filter
  {
    // Buffer area used by transposing vertically. The position of the top-left pixel
    // in the output bitmap needs to be shifted by this value
    private static int s_nBufferArea = 3;
    // Buffer area used by transposing vertically both in negative and positive direction 
    private static int s_nDoubleBufferArea = 6; // s_nBufferArea * 2

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override void CreateNonSerializedObjects()
    {
      // The two ConvMatrix fields are NonSerialized, so they are absent after deserialization
      // until this rebuilds them from the serialized depth and blur type.
      this.UpdateMatrices();
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The Position of the light source." )
    ]
    public Vector Position
    {
      get
      {
        return this.m_Position;
      }
      set
      {
        this.m_Position = value;
      }
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The type of the light source." )
    ]
    public LightSourceType LightSourceType
    {
      get
      {
        return this.m_nLightSourceType;
      }
      set
      {
        this.m_nLightSourceType = value;
      }
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The diffuse color of the light source." )
    ]
    public Color DiffuseColor
    {
      get
      {
        return this.m_DiffuseColor.Color;
      }
      set
      {
        this.m_DiffuseColor.Color = value;
      }
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The specular color of the light source." )
    ]
    public Color SpecularColor
    {
      get
      {
        return this.m_SpecularColor.Color;
      }
      set
      {
        this.m_SpecularColor.Color = value;
      }
    }

    [
    ComponentModel.Category( "Blur" ),
    ComponentModel.Description( "The length of the image bevel in pixels." )
    ]
    public int BevelDepth
    {
      get
      {
        return this.m_nBevelDepth;
      }
      set
      {
        // Depths below 1 are stored as 1, so a set value always gives a kernel of at least 3 taps.
        if( value < 1 )
        {
          this.m_nBevelDepth = 1;
        }
        else
        {
          this.m_nBevelDepth = value;
        }

        // The kernel length depends on the depth, so both kernels are rebuilt on every set.
        this.UpdateMatrices();
      }
    }

    [
    ComponentModel.Category( "Blur" ),
    ComponentModel.Description( "The type of blur matrix to use in order to create the bump map." )
    ]
    public BlurType BlurType
    {
      get
      {
        return this.m_nBlurType;
      }
      set
      {
        this.m_nBlurType = value;
        // The blur type changes the kernel weights, so the kernels are rebuilt here too.
        this.UpdateMatrices();
      }
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The scale of the surface." )
    ]
    public float SurfaceScale
    {
      get
      {
        return this.m_fSurfaceScale;
      }
      set
      {
        this.m_fSurfaceScale = value;
      }
    }

    [
    ComponentModel.Category( "Appearance" ),
    ComponentModel.Description( "The Shininess of the material used to cover the surface. " )
    ]
    public float Shininess
    {
      get
      {
        return this.m_fSnininess;
      }
      set
      {
        // Zero and negative values are ignored and the previous shininess is kept; it is used as
        // the exponent of Math.Pow in the specular terms.
        if( value > 0f )
        {
          this.m_fSnininess = value;
        }
      }
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override Size GetRequiredExtraBitmapSize()
    {
      // The 6-pixel buffer around the output plus room for the kernel on both sides and one more
      // pixel each way; with a depth of 3 both sides grow by 6 + 6 + 2 = 14.
      return new Size( LightingFilter.s_nDoubleBufferArea + (int)this.m_nBevelDepth * 2 + 2,
        LightingFilter.s_nDoubleBufferArea + (int)this.m_nBevelDepth * 2 + 2 );
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override void ApplyFilter( FilterContext fc )
    {
      // Both alpha buffers hold one byte per pixel of the operational rectangle.
      int nSrcSize = fc.OperationalRect.Width * fc.OperationalRect.Height;
      byte[] pSrcAlpha = new byte[ nSrcSize ];
      byte[] pTempAlpha = new byte[ nSrcSize ];

      // The horizontal pass is given pSrcAlpha, then the vertical pass turns pSrcAlpha into
      // pTempAlpha, which the lighting passes read as a blurred height map.
      fc.SrcBitmap.ApplyHorzConvolutionToAlphaChannel( this.m_SoftenHorzConv, pSrcAlpha, ref fc.OperationalRect );
      this.ApplyVertConvolutionToAlphaChannel( this.m_SoftenVertConv, pSrcAlpha, pTempAlpha, ref fc.OperationalRect );

      if( this.m_nLightSourceType == LightSourceType.Directional )
      {
        this.ApplyDirectionalLighting( fc, pTempAlpha );
      }
      else
      {
        this.ApplyPositionalLighting( fc, pTempAlpha );
      }
    }

    public override bool RequiresBumpMap()
    {
      return true;
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override ImageFilterType GetFilterType()
    {
      return ImageFilterType.Lighting;
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override bool Equals( Filter filter )
    {
      // The check is on the exact runtime type, so an instance of a subclass never equals a
      // LightingFilter.
      if( filter.GetType() != typeof( Xceed.Chart.GraphicsCore.LightingFilter ) )
        return false;

      LightingFilter lightingFilter = (LightingFilter)filter;

      return this.m_Position.Equals( lightingFilter.m_Position ) &&
        this.m_nLightSourceType == lightingFilter.m_nLightSourceType &&
        this.m_DiffuseColor.Equals( lightingFilter.m_DiffuseColor ) &&
        this.m_SpecularColor.Equals( lightingFilter.m_SpecularColor ) &&
        this.m_nBevelDepth == lightingFilter.m_nBevelDepth &&
        this.m_nBlurType == lightingFilter.m_nBlurType &&
        this.m_fSurfaceScale == lightingFilter.m_fSurfaceScale &&
        this.m_fSnininess == lightingFilter.m_fSnininess;
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override string GetKey()
    {
      // Encodes the same eight settings that Equals compares, so two filters with equal settings
      // give the same key string.
      KeyCreator keyCreator = new KeyCreator( 0 );

      keyCreator.AddString( this.m_Position.ToString() );
      keyCreator.AddInt( (int)this.m_nLightSourceType );
      keyCreator.AddString( this.m_DiffuseColor.ToString() );
      keyCreator.AddString( this.m_SpecularColor.ToString() );
      keyCreator.AddInt( this.m_nBevelDepth );
      keyCreator.AddInt( (int)this.m_nBlurType );
      keyCreator.AddFloat( this.m_fSurfaceScale );
      keyCreator.AddFloat( this.m_fSnininess );

      return keyCreator.GetKeyString();
    }

    [ ComponentModel.EditorBrowsable( ComponentModel.EditorBrowsableState.Never ) ]
    public override string GetSVGDefinition( string sId, bool bNested )
    {
      string sRet = "";

      // Only a standalone filter gets its own filter element, sized to the whole object bounding
      // box from 0 to 100 percent; a nested definition emits primitives only.
      if( !bNested )
      {
        SVGFilter.OpenTag( ref sRet );
        SVGElement.AddIdAttribute( ref sRet, sId );
        SVGFilter.AddFilterUnitAttribute( ref sRet, SVGFilterUnits.objectBoundingBox );
        SVGElement.AddPercentDimensionsAttributes( ref sRet, 0, 0, 100, 100 );
        SVGElement.CloseOpenTag( ref sRet );
      }

      string sBlurId = sId + "_BlurAlpha";
      string sDiffuseResultId = sId + "_DiffuseResult";
      string sSpecularResultId = sId + "_SpecularResult";

      // convolve solid alpha with the gaussian blur
      SVGFeGaussianBlur.OpenTag( ref sRet );
      SVGFilter.AddInAttribute( ref sRet, "SourceAlpha" );
      SVGFilter.AddResultAttribute( ref sRet, sBlurId );
      // The blur's standard deviation is a third of the bevel depth, so a depth of 3 gives 1.
      SVGFeGaussianBlur.AddStdDeviationAttribute( ref sRet, m_nBevelDepth / 3.0f );
      SVGElement.CloseEndTag( ref sRet );

      // Diffuse
      if( this.m_DiffuseColor.Color != Color.Black )
      {
        SVGFeDiffuseLighting.OpenTag( ref sRet );
        SVGFilter.AddInAttribute( ref sRet, sBlurId );
        SVGFilter.AddResultAttribute( ref sRet, sDiffuseResultId );
        SVGFeDiffuseLighting.AddSurfaceScaleAttribute( ref sRet, this.SurfaceScale );
        SVGFeDiffuseLighting.AddLightingColorAttribute( ref sRet, this.m_DiffuseColor.Color );
        SVGElement.CloseOpenTag( ref sRet );

        // The SVG light element follows the same directional or positional choice that ApplyFilter
        // makes for the bitmap.
        if( this.LightSourceType == LightSourceType.Directional )
        {
          SVGFeDistantLight.AddDistantLightElement( ref sRet, this.Position );
        }
        else
        {
          SVGFePointLight.AddPointLightElement( ref sRet, this.Position );
        }

        SVGFeDiffuseLighting.CloseTag( ref sRet );
      }

      // Specular
      if( this.m_SpecularColor.Color != Color.Black )
      {
        SVGFeSpecularLighting.OpenTag( ref sRet );
        SVGFilter.AddInAttribute( ref sRet, sBlurId );
        SVGFilter.AddResultAttribute( ref sRet, sSpecularResultId );
        SVGFeSpecularLighting.AddSurfaceScaleAttribute( ref sRet, this.SurfaceScale );
        SVGFeSpecularLighting.AddSpecularExponentAttribute( ref sRet, this.Shininess );
        SVGFeSpecularLighting.AddLightingColorAttribute( ref sRet, this.m_SpecularColor.Color );
        SVGElement.CloseOpenTag( ref sRet );

        if( this.LightSourceType == LightSourceType.Directional )
        {
          SVGFeDistantLight.AddDistantLightElement( ref sRet, this.Position );
        }
        else
        {
          SVGFePointLight.AddPointLightElement( ref sRet, this.Position );
        }

        SVGFeSpecularLighting.CloseTag( ref sRet );
      }

      // Clip the results.
      if( this.m_DiffuseColor.Color != Color.Black )
      {
        // The nested filters require that we use a composite operation to 
        // clip the results of the lighting.
        SVGFeComposite.OpenTag( ref sRet );
        // The "in" operator keeps the lighting only where the source alpha is present, clipping it
        // to the shape.
        SVGFilter.AddInAttribute( ref sRet, sDiffuseResultId );
        SVGFeComposite.AddIn2Attribute( ref sRet, "SourceAlpha" );
        SVGFeComposite.AddOperatorAttribute( ref sRet, "in" );
        SVGFilter.AddResultAttribute( ref sRet, sDiffuseResultId );
        SVGElement.CloseEndTag( ref sRet );

        // With k2 = 1 and k3 = 1 the arithmetic composite adds the clipped light to the source
        // graphic, so a channel of 100 lit by 80 becomes 180.
        SVGFeComposite.OpenTag( ref sRet );
        SVGFilter.AddInAttribute( ref sRet, sDiffuseResultId );
        SVGFeComposite.AddIn2Attribute( ref sRet, "SourceGraphic" );
        SVGFeComposite.AddOperatorAttribute( ref sRet, "arithmetic" );
        sRet += "k1='0' k2='1' k3='1' k4='0' ";
        SVGFilter.AddResultAttribute( ref sRet, sDiffuseResultId );
        SVGElement.CloseEndTag( ref sRet );
      }

      if( this.m_SpecularColor.Color != Color.Black )
      {
        SVGFeComposite.OpenTag( ref sRet );
        SVGFilter.AddInAttribute( ref sRet, sSpecularResultId );
        SVGFeComposite.AddIn2Attribute( ref sRet, "SourceAlpha" );
        SVGFeComposite.AddOperatorAttribute( ref sRet, "in" );
        SVGFilter.AddResultAttribute( ref sRet, sSpecularResultId );
        SVGElement.CloseEndTag( ref sRet );

        SVGFeComposite.OpenTag( ref sRet );
        SVGFilter.AddInAttribute( ref sRet, sSpecularResultId );
        SVGFeComposite.AddIn2Attribute( ref sRet, "SourceGraphic" );
        SVGFeComposite.AddOperatorAttribute( ref sRet, "arithmetic" );
        sRet += "k1='0' k2='1' k3='1' k4='0' ";
        SVGFilter.AddResultAttribute( ref sRet, sSpecularResultId );
        SVGElement.CloseEndTag( ref sRet );
      }

      // Only a standalone filter merges the diffuse and specular results into its output; a nested
      // definition leaves them as named results.
      if( !bNested )
      {
        // Merge all the results.
        SVGFeMerge.OpenTag( ref sRet );

        if( this.m_DiffuseColor.Color != Color.Black )
        {
          SVGFeMerge.AddMergeNode( ref sRet, sDiffuseResultId );
        }
        if( this.m_SpecularColor.Color != Color.Black )
        {
          SVGFeMerge.AddMergeNode( ref sRet, sSpecularResultId );
        }

        SVGFeMerge.CloseTag( ref sRet );

        SVGFilter.CloseTag( ref sRet );
      }

      return sRet;
    }

    protected unsafe void ApplyPositionalLighting( FilterContext fc, byte[] pSrcAlpha )
    {
      // The pass covers the output rectangle plus a 3-pixel border on every side, so a 100x50
      // output is processed as 106x56.
      int nWidth = (int)( fc.OutputRect.Width + LightingFilter.s_nDoubleBufferArea );
      int nHeight = (int)( fc.OutputRect.Height + LightingFilter.s_nDoubleBufferArea );

      fixed( byte* pSrcBits = &pSrcAlpha[ 0 ] )
      {
        float fNormalX;
        float fNormalY;
        // The source is read as 32-bit pixels, so the byte stride divided by 4 gives the number of
        // ints per row.
        int nSrcStride = fc.SrcBitmap.BitmapData.Stride / 4;
        int* pTopLeftSrcScan = (int*)(void*)fc.SrcBitmap.BitmapData.Scan0;
        // Starts 3 rows above and 3 columns left of the output's top-left corner, the origin of
        // the enlarged 106x56 area.
        pTopLeftSrcScan +=
          ( fc.OutputRect.Top - LightingFilter.s_nBufferArea ) * nSrcStride +
          fc.OutputRect.Left - LightingFilter.s_nBufferArea;
        int* pSrcScan = pTopLeftSrcScan;

        // These offsets reach the eight neighbors of a pixel in the alpha buffer, whose rows are
        // as wide as the operational rectangle.
        int nLenRow = fc.OperationalRect.Width;
        int nLenRowPlus1 = nLenRow + 1;
        int nLenRowMinus1 = nLenRow - 1;
        int nNegLenRow = -nLenRow;
        int nNegLenRowPlus1 = -nLenRow + 1;
        int nNegLenRowMinus1 = -nLenRow - 1;

        byte* pTopLeftSrcBits = pSrcBits;
        // The alpha buffer pointer gets the same 3-pixel shift, so both pointers move over the
        // same pixel.
        pTopLeftSrcBits +=
          ( fc.OutputRect.Top - LightingFilter.s_nBufferArea ) * nLenRow +
          fc.OutputRect.Left - LightingFilter.s_nBufferArea;

        byte* pSrcBit;

        // Each color component is scaled by 255, so a component of 1 adds 255 at a light factor of
        // 1.
        float fDiffuseR = this.m_DiffuseColor.R * 255f;
        float fDiffuseG = this.m_DiffuseColor.G * 255f;
        float fDiffuseB = this.m_DiffuseColor.B * 255f;
        float fSpecularR = this.m_SpecularColor.R * 255f;
        float fSpecularG = this.m_SpecularColor.G * 255f;
        float fSpecularB = this.m_SpecularColor.B * 255f;
        float fNormalFactor;
        float fVal;
        float fHalfVectorX;
        float fHalfVectorY;
        float fLen;
        int nDstPixel;
        int nAlpha;

        Vector normal = new Vector();
        // Given a vector L from the position to the light source:
        Vector L = this.m_Position;
        // Places the light relative to the enlarged area, centered by half its scaled size; with a
        // surface scale of 1 and a width of 106, L.x becomes minus the position's x minus 53.
        L.x = ( -L.x - ( this.m_fSurfaceScale * nWidth ) / 2.0f );
        L.y = L.y - ( this.m_fSurfaceScale * nHeight ) / 2.0f;
        // Moving one pixel changes the light vector by one over the surface scale, so a scale of 2
        // moves it by 0.5 per pixel.
        float fLStepX = 1f / this.m_fSurfaceScale;
        float fLStepY = 1f / this.m_fSurfaceScale;
        // The half vector between the vector from surface to light and the vector from the surface to the viewer
        Vector halfVector = new Vector();
        // This is the z part of the surface normal, computed in floating point here; a depth of 3
        // gives 510, so deeper bevels give a smaller z and steeper normals.
        float fPadding = 1530 / ( float )m_nBevelDepth;
        float fPadding_2 = fPadding * fPadding;

        for( int nIdy = 0; nIdy < nHeight; nIdy++ )
        {
          pSrcScan = pTopLeftSrcScan;
          pSrcBit = pTopLeftSrcBits;
          // Each row starts from the light vector for its first column.
          normal = L;
          for( int nIdx = 0 ; nIdx < nWidth; nIdx++ )
          {
            nDstPixel = *pSrcScan;
            // nAlpha is only tested against zero and shifted back into place, so the pixel's top
            // byte is written back unchanged.
            nAlpha = nDstPixel >> 24;

            // Fully transparent pixels are left untouched, but the light vector is still reset for
            // the column so the pixels that follow stay in step.
            if( nAlpha == 0 )
            {
              normal = L;
              normal.x = normal.x + ( nIdx ) * fLStepX;

              pSrcBit++;
              pSrcScan++;
              continue;
            }

            // The x gradient is the left column of the 3x3 alpha neighborhood minus the right
            // column; fNormalY is the row below minus the row above.
            fNormalX = *( pSrcBit - 1 ) + pSrcBit[ nLenRowMinus1 ] + pSrcBit[ nNegLenRowMinus1 ] -
              ( *( pSrcBit + 1 ) + pSrcBit[ nLenRowPlus1 ] + pSrcBit[ nNegLenRowPlus1 ] );
            fNormalY = pSrcBit[ nLenRow ] + pSrcBit[ nLenRowPlus1 ] + pSrcBit[ nLenRowMinus1 ] -
              ( pSrcBit[ nNegLenRow ] + pSrcBit[ nNegLenRowPlus1 ] + pSrcBit[ nNegLenRowMinus1 ] );

            // fVal, fHalfVectorX and fHalfVectorY start as the pixel's bits 16-23, 8-15 and 0-7,
            // and light is added to them below.
            fVal = 255 & nDstPixel >> 16;
            fHalfVectorX = 255 & nDstPixel >> 8;
            fHalfVectorY = 255 & nDstPixel;

            // Normalize the vector from the surface to the light.
            normal.z = normal.z - ( *pSrcBit * m_fSurfaceScale ) / 255.0f;
            // The light vector's z has just been reduced by the pixel's height, so an alpha of 255
            // at a surface scale of 1 lowers it by 1 before it is normalized.
            fLen = (float)System.Math.Sqrt(
              normal.x * normal.x +
              normal.y * normal.y +
              normal.z * normal.z );
            normal.x = normal.x / fLen;
            normal.y = normal.y / fLen;
            normal.z = normal.z / fLen;

            // Get the half vector between the vector from surface to light and the vector from the surface to the viewer
            halfVector = normal;
            // Adding the unit vector along z, the direction to the viewer, and normalizing gives
            // the half vector used for the specular term.
            halfVector.z = halfVector.z + 1.0f;
            fLen = (float)System.Math.Sqrt(
              halfVector.x * halfVector.x +
              halfVector.y * halfVector.y +
              halfVector.z * halfVector.z );
            halfVector.x = halfVector.x / fLen;
            halfVector.y = halfVector.y / fLen;
            halfVector.z = halfVector.z / fLen;

            // With no gradient the surface normal is (0, 0, 1), so the diffuse factor reduces to
            // the light vector's z and the specular base to the half vector's z.
            if( fNormalX == 0.0f && fNormalY == 0.0f )
            {
              // Perpendicular normal factor
              fNormalFactor = normal.z;
              if( fNormalFactor != 0.0f )
              {
                fVal += fNormalFactor * fDiffuseR;
                fHalfVectorX += fNormalFactor * fDiffuseG;
                fHalfVectorY += fNormalFactor * fDiffuseB;
              }

              // Perpendicular normal factor
              fNormalFactor = halfVector.z;
              if( fNormalFactor != 0.0f )
              {
                // Raising to the shininess power narrows the highlight; a factor of 0.9 with
                // shininess 10 becomes about 0.35.
                fNormalFactor = (float)System.Math.Pow( fNormalFactor, m_fSnininess );
                fVal += fNormalFactor * fSpecularR;
                fHalfVectorX += fNormalFactor * fSpecularG;
                fHalfVectorY += fNormalFactor * fSpecularB;
              }
            }
            else
            {
              // Normal with Z
              fLen = (float)System.Math.Sqrt( fNormalX * fNormalX + fNormalY * fNormalY + fPadding_2 );
              // Diffuse normal factor
              fNormalFactor = fNormalX * normal.x + fNormalY * normal.y + fPadding * normal.z;
              // The diffuse factor is the dot product of the light vector with the normal
              // (fNormalX, fNormalY, fPadding) divided by that normal's length; a negative value
              // darkens the pixel before clamping.
              if( fNormalFactor != 0.0f )
              {
                fNormalFactor = fNormalFactor / fLen;
                fVal += fNormalFactor * fDiffuseR;
                fHalfVectorX += fNormalFactor * fDiffuseG;
                fHalfVectorY += fNormalFactor * fDiffuseB;
              }

              // Specular normal factor
              fNormalFactor = fNormalX * halfVector.x + fNormalY * halfVector.y + fPadding * halfVector.z;
              // The specular term is added only when the half vector faces the surface, so Pow is
              // never given a negative base here.
              if( fNormalFactor > 0.0f )
              {
                fNormalFactor = (float)System.Math.Pow( fNormalFactor / fLen, this.m_fSnininess );
                fVal += fNormalFactor * fSpecularR;
                fHalfVectorX += fNormalFactor * fSpecularG;
                fHalfVectorY += fNormalFactor * fSpecularB;
              }
            }

            // Each channel is clamped to 0..255 before packing so that its shift cannot spill into
            // the neighboring channel.
            if( fVal > 255.0 )
            {
              fVal = 255.0f;
            }
            else if( fVal < 0.0 )
            {
              fVal = 0.0f;
            }
            if( fHalfVectorX > 255.0 )
            {
              fHalfVectorX = 255.0f;
            }
            else if( fHalfVectorX < 0.0 )
            {
              fHalfVectorX = 0.0f;
            }
            if( fHalfVectorY > 255.0 )
            {
              fHalfVectorY = 255.0f;
            }
            else if( fHalfVectorY < 0.0 )
            {
              fHalfVectorY = 0.0f;
            }

            *pSrcScan = ( nAlpha << 24 ) + ( (int)fVal << 16 ) +
              ( (int)fHalfVectorX << 8 ) + (int)fHalfVectorY;

            // The light vector is rebuilt from the row start and shifted along x by nIdx steps.
            normal = L;
            normal.x = normal.x + ( nIdx ) * fLStepX;

            pSrcBit++;
            pSrcScan++;
          }

          // Moves both pointers down one row: the bitmap by its stride in ints, the alpha buffer
          // by the operational width.
          pTopLeftSrcScan += nSrcStride;
          pTopLeftSrcBits += nLenRow;
          // Moving down a row shifts the light vector's y by one step.
          L.y = L.y + fLStepY;
        }
      }
    }

    protected unsafe void ApplyDirectionalLighting( FilterContext fc, byte[] pSrcAlpha )
    {
      // Same enlarged 3-pixel-bordered area and pointer setup as the positional pass; only the
      // light vector differs.
      int nWidth = (int)( fc.OutputRect.Width + LightingFilter.s_nDoubleBufferArea );
      int nHeight = (int)( fc.OutputRect.Height + LightingFilter.s_nDoubleBufferArea );

      fixed( byte* pSrcBits = &pSrcAlpha[ 0 ] )
      {
        float fNormalX;
        float fNormalY;
        int nSrcStride = fc.SrcBitmap.BitmapData.Stride / 4;
        int* pTopLeftSrcScan = (int*)(void*)fc.SrcBitmap.BitmapData.Scan0;
        pTopLeftSrcScan +=
          ( fc.OutputRect.Top - LightingFilter.s_nBufferArea ) * nSrcStride +
          fc.OutputRect.Left - LightingFilter.s_nBufferArea;
        int* pSrcScan = pTopLeftSrcScan;

        int nLenRow = fc.OperationalRect.Width;
        int nLenRowPlus1 = nLenRow + 1;
        int nLenRowMinus1 = nLenRow - 1;
        int nNegLenRow = -nLenRow;
        int nNegLenRowPlus1 = -nLenRow + 1;
        int nNegLenRowMinus1 = -nLenRow - 1;

        byte* pTopLeftSrcBits = pSrcBits;
        pTopLeftSrcBits +=
          ( fc.OutputRect.Top - LightingFilter.s_nBufferArea ) * nLenRow +
          fc.OutputRect.Left - LightingFilter.s_nBufferArea;

        byte* pSrcBit;

        float fDiffuseR = this.m_DiffuseColor.R * 255f;
        float fDiffuseG = this.m_DiffuseColor.G * 255f;
        float fDiffuseB = this.m_DiffuseColor.B * 255f;
        float fSpecularR = this.m_SpecularColor.R * 255f;
        float fSpecularG = this.m_SpecularColor.G * 255f;
        float fSpecularB = this.m_SpecularColor.B * 255f;
        float fLightFact;
        float fVal;
        float fHalfVectorX;
        float fHalfVectorY;
        float fLen;
        int nDstPixel;
        int nAlpha;

        // The light vector
        Vector lightDir = this.m_Position;
        // The half vector between the vector from surface to light and the vector from the surface to the viewer
        Vector halfVector = new Vector();

        // A directional light is the same for every pixel, so the light and half vectors are
        // normalized once before the loops.
        lightDir.Normalize();
        halfVector = lightDir;
        halfVector.z = halfVector.z + 1.0f;
        halfVector.Normalize();

        // Here 1530 / m_nBevelDepth is integer division before conversion to float, so a depth of
        // 4 gives 382 where the positional pass gives 382.5.
        float fPadding = 1530 / m_nBevelDepth;
        float fPadding_2 = fPadding * fPadding;
        // Precomputes the z part of the dot product between the light direction and the
        // unnormalized normal.
        float fPadding_1 = fPadding * lightDir.z;
        float fLightDir_z = lightDir.z;
        float fHalfVector_z = halfVector.z;
        for( int nIdy = 0; nIdy < nHeight; nIdy++ )
        {
          pSrcScan = pTopLeftSrcScan;
          pSrcBit = pTopLeftSrcBits;
          for( int nIdx = 0 ; nIdx < nWidth ; nIdx++ )
          {
            nDstPixel = *pSrcScan;
            nAlpha = nDstPixel >> 24;

            // Fully transparent pixels are skipped with no other per-pixel state to update.
            if( nAlpha == 0 )
            {
              pSrcBit++;
              pSrcScan++;
              continue;
            }

            fNormalX = *( pSrcBit - 1 ) + pSrcBit[ nLenRowMinus1 ] + pSrcBit[ nNegLenRowMinus1 ] -
                       ( *( pSrcBit + 1 ) + pSrcBit[ nLenRowPlus1 ] + pSrcBit[ nNegLenRowPlus1 ] );
            fNormalY = pSrcBit[ nLenRow ] + pSrcBit[ nLenRowPlus1 ] + pSrcBit[ nLenRowMinus1 ] -
                       ( pSrcBit[ nNegLenRow ] + pSrcBit[ nNegLenRowPlus1 ] + pSrcBit[ nNegLenRowMinus1 ] );

            fVal = 255 & nDstPixel >> 16;
            fHalfVectorX = 255 & nDstPixel >> 8;
            fHalfVectorY = 255 & nDstPixel;

            // A flat pixel's normal is (0, 0, 1), so the diffuse and specular factors come
            // straight from the precomputed z components.
            if( fNormalX == 0.0f && fNormalY == 0.0f )
            {
              if( fLightDir_z != 0.0f )
              {
                fVal += fLightDir_z * fDiffuseR;
                fHalfVectorX += fLightDir_z * fDiffuseG;
                fHalfVectorY += fLightDir_z * fDiffuseB;
              }
              if( fHalfVector_z != 0.0f )
              {
                fLightFact = (float)System.Math.Pow( fHalfVector_z, m_fSnininess );
                fVal += fLightFact * fSpecularR;
                fHalfVectorX += fLightFact * fSpecularG;
                fHalfVectorY += fLightFact * fSpecularB;
              }
            }
            else
            {
              // The light direction and the normal normalized
              fLen = (float)System.Math.Sqrt( fNormalX * fNormalX + fNormalY * fNormalY + fPadding_2 );
              // The dot product of the unnormalized normal (fNormalX, fNormalY, fPadding) with the
              // light direction; dividing by fLen below normalizes it.
              fLightFact = fNormalX * lightDir.x + fNormalY * lightDir.y + fPadding_1;
              if( fLightFact != 0.0f )
              {
                // Normalized normal
                fLightFact = fLightFact / fLen;
                fVal += fLightFact * fDiffuseR;
                fHalfVectorX += fLightFact * fDiffuseG;
                fHalfVectorY += fLightFact * fDiffuseB;
              }

              // The half vector and the normal normalized
              fLightFact = fNormalX * halfVector.x + fNormalY * halfVector.y + fPadding * halfVector.z;
              // As in the positional pass, a non-positive specular dot product adds nothing.
              if( fLightFact > 0.0f )
              {
                fLightFact = (float)System.Math.Pow( fLightFact / fLen, m_fSnininess );
                fVal += fLightFact * fSpecularR;
                fHalfVectorX += fLightFact * fSpecularG;
                fHalfVectorY += fLightFact * fSpecularB;
              }
            }

            if( fVal > 255.0 )
            {
              fVal = 255.0f;
            }
            else if( fVal < 0.0 )
            {
              fVal = 0.0f;
            }
            if( fHalfVectorX > 255.0 )
            {
              fHalfVectorX = 255.0f;
            }
            else if( fHalfVectorX < 0.0 )
            {
              fHalfVectorX = 0.0f;
            }
            if( fHalfVectorY > 255.0 )
            {
              fHalfVectorY = 255.0f;
            }
            else if( fHalfVectorY < 0.0 )
            {
              fHalfVectorY = 0.0f;
            }

            *pSrcScan = ( nAlpha << 24 ) + ( (int)fVal << 16 ) +
                        ( (int)fHalfVectorX << 8 ) + (int)fHalfVectorY;

            pSrcBit++;
            pSrcScan++;
          }

          // Advances to the next row in the bitmap and the alpha buffer.
          pTopLeftSrcScan += nSrcStride;
          pTopLeftSrcBits += nLenRow;
        }
      }
    }

    protected void CreateAlphaChannelForBumpMapping( FilterContext fc,
      ref byte[] pSrcBlur, ref byte[] pDstBlur )
    {
      byte[] pTempBlur;

      // Each pass writes into pDstBlur and then the two references are swapped, so after every
      // pass pSrcBlur holds the latest result and the caller sees the swap through ref.
      if( this.m_nBevelDepth > 1 )
      {
        // Soften horz pSrcBlur -> pDstBlur
        this.ApplyHorzConvolutionToAlphaChannel( m_SoftenHorzConv, pSrcBlur, pDstBlur, ref fc.OperationalRect );

        // Now make pSrcBlur the current
        pTempBlur = pDstBlur;
        // The previous input becomes the next output buffer, so two buffers are enough for any
        // number of passes.
        pDstBlur = pSrcBlur;
        pSrcBlur = pTempBlur;
      }

      if( this.m_nBevelDepth > 1 )
      {
        // Soften vert pSrcBlur -> pDstBlur
        this.ApplyVertConvolutionToAlphaChannel( this.m_SoftenVertConv, pSrcBlur, pDstBlur, ref fc.OperationalRect );

        pTempBlur = pDstBlur;
        pDstBlur = pSrcBlur;
        pSrcBlur = pTempBlur;
      }
    }

    protected override void UpdateMatrices()
    {
      // A depth of 2 gives 5-tap kernels, 3 gives 7 taps: the center plus the depth on each side.
      if( this.m_nBevelDepth != 0 )
      {
        // Create kernel matrices;
        int nKernelLength = this.m_nBevelDepth * 2 + 1;

        // The horizontal kernel is one row and the vertical kernel one column, both filled by
        // ContructBlurMatrix from the same blur type and depth.
        this.m_SoftenHorzConv = new ConvMatrix( nKernelLength, 1 );
        this.ContructBlurMatrix( this.m_nBlurType, this.m_nBevelDepth, true, true, ref m_SoftenHorzConv );
      
        this.m_SoftenVertConv = new ConvMatrix( 1, nKernelLength );
        this.ContructBlurMatrix( this.m_nBlurType, this.m_nBevelDepth, true, true, ref m_SoftenVertConv );
      }
      else
      {
        // When the depth field holds 0, a 1x1 kernel of weight 1 is used for both directions,
        // which leaves the alpha unchanged.
        this.m_SoftenHorzConv = new ConvMatrix( 1, 1 );
        this.m_SoftenHorzConv.Data[ 0 ] = 1;

        this.m_SoftenVertConv = new ConvMatrix( 1, 1 );
        this.m_SoftenVertConv.Data[ 0 ] = 1;
      }
    }

    /// <summary>
    /// Serialized settings; the setters above keep BevelDepth at least 1 and Shininess above 0.
    /// </summary>
    protected Vector m_Position;
    protected LightSourceType m_nLightSourceType;
    protected InternalColor m_DiffuseColor;
    protected InternalColor m_SpecularColor;
    protected int m_nBevelDepth;
    protected BlurType m_nBlurType;
    protected float m_fSurfaceScale;
    protected float m_fSnininess;

    /// <summary>
    /// Built from m_nBevelDepth and m_nBlurType, excluded from serialization and rebuilt by
    /// UpdateMatrices.
    /// </summary>
    [ NonSerialized ]
    protected ConvMatrix m_SoftenHorzConv; //Weight
    [ NonSerialized ]
    protected ConvMatrix m_SoftenVertConv; //Weight
  }
}
