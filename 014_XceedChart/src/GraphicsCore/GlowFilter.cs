/*
 * Adds a colored glow around or inside an image's opaque shape, working from a blurred copy of its
 * alpha channel. ApplyFilter blurs the source alpha horizontally and then vertically, and passes
 * the result to either ApplyInnerGlow or ApplyOuterGlow. Those methods blend the glow color with
 * the source pixels into the destination bitmap, and ApplyFilter then calls fc.Swap(). The blur
 * kernels are rebuilt from Depth and BlurType whenever either one changes, and again after
 * deserialization, because the kernels are not serialized.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Applies a glow filter to an ImageObject.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class GlowFilter : Filter
	{
		/// <summary>
		/// The defaults are an outer, linear, yellow glow 10 pixels deep, with the original image
		/// left fully opaque; the kernels are built at once so ApplyFilter can run without a setter
		/// being called.
		/// </summary>
		public GlowFilter()
		{
			m_nGlowType = Xceed.Chart.GraphicsCore.GlowType.Outer;
			m_nDepth = 10;
			m_nBlurType = Xceed.Chart.GraphicsCore.BlurType.Linear;
			m_nOriginalOpacity = 100;
			m_Color = Color.Yellow;

			UpdateMatrices();
		}

		[
		Category( "Appearance" ),
		Description( "The type of glow effect." ),
		]
		public GlowType GlowType
		{
			get
			{
				return m_nGlowType;
			}
			set
			{
				m_nGlowType = value;
			}
		}

		[
		Category( "Blur" ),
		Description( "The depth of the glow effect in pixels." )
		]
		public int Depth
		{
			get
			{
				return m_nDepth;
			}
			// Changing the depth changes the kernel length, so the matrices are rebuilt here.
			set
			{
				m_nDepth = value;
				UpdateMatrices();
			}
		}

		[
		Category( "Blur" ),
		Description( "The type of the blur to use." ),
		]
		public BlurType BlurType
		{
			get
			{
				return m_nBlurType;
			}
			set
			{
				m_nBlurType = value;
				UpdateMatrices();
			}
		}

		[
		Category( "Appearance" ),
		Description( "Fades out the original image leaving only the glow effect." ),
		]
		public int OriginalOpacity
		{
			get
			{
				return m_nOriginalOpacity;
			}
			// Out-of-range values are clamped into 0..100 rather than rejected, so 150 is stored
			// as 100 and -5 as 0.
			set
			{
				m_nOriginalOpacity = value;
				if( m_nOriginalOpacity > 100 )
					m_nOriginalOpacity = 100;
				if( m_nOriginalOpacity < 0 )
					m_nOriginalOpacity = 0;
			}
		}

		[
		Category( "Appearance" ),
		Description( "The color of the glow effect." )
		]
		public Color Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
			}
		}

		/// <summary>
		/// The convolution matrices are not serialized, so they must be rebuilt after
		/// deserialization before the filter is applied.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void CreateNonSerializedObjects()
		{
			UpdateMatrices();
		}

		/// <summary>
		/// The glow spreads up to Depth pixels in each direction, so each dimension needs extra
		/// room; for the default depth of 10 this is 10 * 4 + 2 = 42 pixels.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override Size GetRequiredExtraBitmapSize()
		{
			return new Size( m_nDepth * 4 + 2, m_nDepth * 4 + 2 );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void ApplyFilter( FilterContext fc )
		{
			// Each buffer holds one alpha byte per pixel of the operational rectangle, and both
			// blur passes cover that whole rectangle.
			byte[] byteBlurred = new byte[ fc.OperationalRect.Width * fc.OperationalRect.Height ];
			byte[] byteVerticalBlurred = new byte[ fc.OperationalRect.Width * fc.OperationalRect.Height ];
			
			// The horizontal pass fills byteBlurred, and the vertical pass reads it into
			// byteVerticalBlurred, giving a separable two-dimensional blur.
			fc.SrcBitmap.ApplyHorzConvolutionToAlphaChannel( m_HorzConv, byteBlurred, ref fc.OperationalRect );
			ApplyVertConvolutionToAlphaChannel( m_VertConv, byteBlurred, byteVerticalBlurred, ref fc.OperationalRect );
            
			if( m_nGlowType == GlowType.Inner )
				ApplyInnerGlow( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, byteVerticalBlurred );
			else
				ApplyOuterGlow( fc.SrcBitmap, fc.DstBitmap, fc.OperationalRect, fc.OutputRect, byteVerticalBlurred );

			fc.Swap();
		}
      
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override ImageFilterType GetFilterType()
		{
			return ImageFilterType.Glow;
		}

		/// <summary>
		/// Only an exact GlowFilter type matches, and only the five settings are compared, since
		/// the matrices are derived from depth and blur type.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool Equals( Filter filter )
		{
			if( filter.GetType() != typeof(GlowFilter) )
				return false;
			GlowFilter gFilter = (GlowFilter)filter;
            return m_nGlowType == gFilter.m_nGlowType &&
				m_nDepth == gFilter.m_nDepth &&
				m_nBlurType == gFilter.m_nBlurType &&
				m_nOriginalOpacity == gFilter.m_nOriginalOpacity &&
				m_Color == gFilter.m_Color;
		}

		/// <summary>
		/// Within the glow area, the glow is drawn where the blurred alpha is below 255, which is
		/// near the shape's edges. For example, with a source alpha of 255, a blurred value of 155
		/// and a glow color alpha of 255, the glow weight is 100 and the original weight is 255 -
		/// 100 = 155, so the output alpha is 255 and its color is 155 parts source and 100 parts
		/// glow color.
		/// </summary>
		unsafe protected void ApplyInnerGlow( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
		{
            fixed( byte* ptbSrcBlurred = &pSrcBlur[0] )
			{
				int nStride = srcBitmap.m_BitmapData.Stride;
                byte *pDst = (byte*)dstBitmap.m_BitmapData.Scan0;
				byte *pSrc = (byte*)srcBitmap.m_BitmapData.Scan0;
				byte *ptbSrc;
				byte *ptDst, ptSrc, ptSrcBlurred;

				// The loops cover the output rectangle grown by Depth on every side, so the result
				// includes the pixels the blur reaches.
				int nMaxX = rectOutputRect.Width + m_nDepth * 2;
				int nMaxY = rectOutputRect.Height + m_nDepth * 2;
				int nX, nY;
				int nBlurredPixelAlpha, nOriginalPixelAlpha;
				int nNewAlpha;
				int nOperationalBoundsWidth = rectBounds.Width;

				int nBlurInc = 1;
				int nOutputInc = 4;

				ptbSrc = ptbSrcBlurred;

				// The bitmaps use 4 bytes per pixel and rows of Stride bytes, while the blur
				// buffer uses 1 byte per pixel and rows of rectBounds.Width bytes; the same
				// Top/Left offsets index all three.
				pSrc += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * nOutputInc;
				pDst += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * nOutputInc;
				ptbSrc += (rectOutputRect.Top - m_nDepth) * nOperationalBoundsWidth + (rectOutputRect.Left - m_nDepth);

				int nColorAlpha = m_Color.A;
				int nColorRed = m_Color.R;
				int nColorGreen = m_Color.G;
				int nColorBlue = m_Color.B;
			
				for( nY = 0; nY < nMaxY; nY++ )
				{
					ptDst = pDst;
					ptSrc = pSrc;
					ptSrcBlurred = ptbSrc;

					for( nX = 0; nX < nMaxX; nX++ )
					{
						nBlurredPixelAlpha = 255 - *ptSrcBlurred;
						if( nBlurredPixelAlpha != 0 )
						{							
							// The original's share shrinks by the glow strength and stops at zero,
							// so the glow replaces the original near the edges.
							nOriginalPixelAlpha = *(ptSrc + 3) - nBlurredPixelAlpha;
							if( nOriginalPixelAlpha < 0 )
								nOriginalPixelAlpha = 0;

							float opacity = (float)(*(ptSrc + 3)) / 255.0f;
							nBlurredPixelAlpha = (int)( opacity * (nBlurredPixelAlpha * nColorAlpha) / 255.0f);
							nOriginalPixelAlpha = (int)(( nOriginalPixelAlpha * m_nOriginalOpacity ) / 100.0f);						
							nNewAlpha = nBlurredPixelAlpha + nOriginalPixelAlpha;

							if( nNewAlpha != 0 )
							{
								*ptDst = (byte)( ( nOriginalPixelAlpha * *ptSrc + nBlurredPixelAlpha * nColorBlue ) / nNewAlpha );
								*(ptDst + 1) = (byte)( ( nOriginalPixelAlpha * *(ptSrc + 1) + nBlurredPixelAlpha * nColorGreen ) / nNewAlpha );
								*(ptDst + 2) = (byte)( ( nOriginalPixelAlpha * *(ptSrc + 2) + nBlurredPixelAlpha * nColorRed ) / nNewAlpha );

								// The color channels above are divided by the unclamped sum, and
								// only the stored alpha is limited to 255.
								if( nNewAlpha > 255 )
									nNewAlpha = 255;

								*(ptDst + 3) = (byte)nNewAlpha;
							}
							else
								*(sbyte*)(ptDst + 3) = 0;
						}
						else
						{
							*ptDst = *ptSrc;
							*(ptDst + 1) = *(ptSrc + 1);
							*(ptDst + 2) = *(ptSrc + 2);
							*(ptDst + 3) = (byte)( ( *(ptSrc + 3) ) * m_nOriginalOpacity/100.0f );
						}
						ptSrc += nOutputInc;
						ptDst += nOutputInc;
						ptSrcBlurred += nBlurInc;
					}

					pDst += nStride;
					pSrc += nStride;
					ptbSrc += nOperationalBoundsWidth;
				}
			}
		}

		/// <summary>
		/// Outer glow draws only where the source pixel is not fully opaque, weighting the blurred
		/// alpha by the source's transparency. For example, a transparent source pixel with a
		/// blurred value of 128 and a glow color alpha of 255 gets a glow weight of 128 and an
		/// original weight of 0, so the output is the glow color at alpha 128.
		/// </summary>
		unsafe protected void ApplyOuterGlow( BitmapFunctions srcBitmap, BitmapFunctions dstBitmap, Rectangle rectBounds, Rectangle rectOutputRect, byte[] pSrcBlur )
		{
			fixed( byte* ptbSrcBlurred = &pSrcBlur[0] )
			{
				int nStride = srcBitmap.m_BitmapData.Stride;
				byte *pDst = (byte*)dstBitmap.m_BitmapData.Scan0;
				byte *pSrc = (byte*)srcBitmap.m_BitmapData.Scan0;
				byte *ptbSrc;
				byte *ptDst, ptSrc, ptSrcBlurred;

				int nMaxX = rectOutputRect.Width + m_nDepth * 2;
				int nMaxY = rectOutputRect.Height + m_nDepth * 2;
				int nX, nY;
				int nBlurredPixelAlpha, nOriginalPixelAlpha;
				int nNewAlpha;
				int nOperationalBoundsWidth = rectBounds.Width;

				int nBlurInc = 1;
				int nOutputInc = 4;

				ptbSrc = ptbSrcBlurred;

				pSrc += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * nOutputInc;
				pDst += (rectOutputRect.Top - m_nDepth) * nStride + (rectOutputRect.Left - m_nDepth) * nOutputInc;
				ptbSrc += (rectOutputRect.Top - m_nDepth) * nOperationalBoundsWidth + (rectOutputRect.Left - m_nDepth);

				int nColorAlpha = m_Color.A;
				int nColorRed = m_Color.R;
				int nColorGreen = m_Color.G;
				int nColorBlue = m_Color.B;

				for( nY = 0; nY < nMaxY; nY++ )
				{
					ptDst = pDst;
					ptSrc = pSrc;
					ptSrcBlurred = ptbSrc;

					for( nX = 0; nX < nMaxX; nX++ )
					{
						// Fully opaque pixels skip blending and keep their color; only their alpha
						// is scaled by OriginalOpacity.
						if( *(ptSrc + 3) != 255 )
						{							
							float opacity = (float)(255 - *(ptSrc + 3))  / 255.0f;
							nBlurredPixelAlpha = (int)( opacity * (*ptSrcBlurred * nColorAlpha) / 255.0f );
							nOriginalPixelAlpha = ((*(ptSrc + 3) * m_nOriginalOpacity )/ 100);
							nNewAlpha = nBlurredPixelAlpha + nOriginalPixelAlpha;

							if( nNewAlpha != 0 )
							{
								*ptDst = (byte)( ( nOriginalPixelAlpha * *ptSrc + nBlurredPixelAlpha * nColorBlue ) / nNewAlpha );
								*(ptDst + 1) = (byte)( ( nOriginalPixelAlpha * *(ptSrc + 1) + nBlurredPixelAlpha * nColorGreen ) / nNewAlpha );
								*(ptDst + 2) = (byte)( ( nOriginalPixelAlpha * *(ptSrc + 2) + nBlurredPixelAlpha * nColorRed ) / nNewAlpha );

								if( nNewAlpha > 255 )
									nNewAlpha = 255;

								*(ptDst + 3) = (byte)nNewAlpha;
							}
							else
								*(sbyte*)(ptDst + 3) = 0;
						}
						else
						{
							*ptDst = *ptSrc;
							*(ptDst + 1) = *(ptSrc + 1);
							*(ptDst + 2) = *(ptSrc + 2);
							*(ptDst + 3) = (byte)( ( *(ptSrc + 3) ) * m_nOriginalOpacity/100.0f );
						}
						ptSrc += nOutputInc;
						ptDst += nOutputInc;
						ptSrcBlurred += nBlurInc;
					}

					pDst += nStride;
					pSrc += nStride;
					ptbSrc += nOperationalBoundsWidth;
				}
			}
		}

		/// <summary>
		/// For a positive depth the kernel length is 2 * Depth + 1, for example 21 for a depth of
		/// 10, with one row for the horizontal pass and one column for the vertical pass. A zero or
		/// negative depth gets a 1x1 kernel of value 1, which leaves the alpha unchanged.
		/// </summary>
		protected override void UpdateMatrices()
		{
			if( m_nDepth > 0 )
			{
				int nRadius = m_nDepth * 2 + 1;
			
				m_HorzConv = new ConvMatrix( nRadius, 1 );
				ContructBlurMatrix( m_nBlurType, m_nDepth, true, true, ref m_HorzConv );

				m_VertConv = new ConvMatrix( 1, nRadius );
				ContructBlurMatrix( m_nBlurType, m_nDepth, true, true, ref m_VertConv );
			}
			else
			{
				m_HorzConv = new ConvMatrix( 1, 1 );
				m_HorzConv.Data[0] = 1;
	
				m_VertConv = new ConvMatrix( 1, 1 );
				m_VertConv.Data[0] = 1;
			}
		}

		#region Protected Members
		protected GlowType m_nGlowType;
		protected int m_nDepth;
		protected BlurType m_nBlurType;
		protected int m_nOriginalOpacity;
		protected Color m_Color;

		/// <summary>
		/// These kernels are derived from the depth and blur type, and are rebuilt by
		/// UpdateMatrices rather than stored.
		/// </summary>
		[NonSerialized]
		protected ConvMatrix m_HorzConv;
		[NonSerialized]
		protected ConvMatrix m_VertConv;
		#endregion Protected Members
	}
}
