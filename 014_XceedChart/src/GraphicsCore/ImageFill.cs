/*
 * Fills an area with an image stretched to the requested size and faded by a fixed alpha, both for
 * raster drawing and as an SVG pattern. The image comes from a file or from the caller. GetBitmap
 * does the scaling and fading, and GetSVGDefinition embeds one such bitmap rendered at the image's
 * own size. Dispose frees the image only when the fill owns it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Xceed.Chart.GraphicsCore.SVG;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// An image stretched over the filled area, drawn with the given opacity (alpha 0..255).
	/// The image comes from a file (the fill owns it and disposes it) or is handed in.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ImageFill : FillType
	{
		protected Bitmap m_Image;
		protected bool m_bOwnImage;
		protected byte m_nAlpha;

		/// <summary>
		/// A null or missing file leaves no image, and the fill then produces blank bitmaps.
		/// </summary>
		public ImageFill( string sFileName, bool bOwnImage, byte nAlpha )
		{
			if( sFileName != null && System.IO.File.Exists( sFileName ) )
				m_Image = new Bitmap( sFileName );

			m_bOwnImage = bOwnImage;
			m_nAlpha = nAlpha;
		}

		public ImageFill( Bitmap image, bool bOwnImage, byte nAlpha )
		{
			m_Image = image;
			m_bOwnImage = bOwnImage;
			m_nAlpha = nAlpha;
		}

		/// <summary>
		/// After this call the fill behaves as if it had no image, even when it did not own it.
		/// </summary>
		public override void Dispose()
		{
			if( m_bOwnImage && m_Image != null )
				m_Image.Dispose();

			m_Image = null;
		}

		/// <summary>
		/// Returns a new bitmap of at least 1x1, owned by the caller.
		/// </summary>
		public override Bitmap GetBitmap( Size size, PixelFormat pixelFormat )
		{
			Bitmap bitmap = new Bitmap( Math.Max( size.Width, 1 ), Math.Max( size.Height, 1 ), pixelFormat );

			// With no image, the new bitmap is returned blank.
			if( m_Image == null )
				return bitmap;

			using( Graphics graphics = Graphics.FromImage( bitmap ) )
			using( ImageAttributes attributes = new ImageAttributes() )
			{
				ColorMatrix colorMatrix = new ColorMatrix();
				// Only the alpha channel is scaled: alpha 128 multiplies each pixel's alpha by
				// about 0.502, and 255 leaves it unchanged.
				colorMatrix.Matrix33 = m_nAlpha / 255.0f;
				attributes.SetColorMatrix( colorMatrix );
				// Mirrors the image past its edges, so at the borders the bilinear filter samples
				// image pixels instead of the empty area around the image.
				attributes.SetWrapMode( WrapMode.TileFlipXY );

				graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
				graphics.PixelOffsetMode = PixelOffsetMode.Half;
				graphics.DrawImage( m_Image, new Rectangle( 0, 0, bitmap.Width, bitmap.Height ),
					0, 0, m_Image.Width, m_Image.Height, GraphicsUnit.Pixel, attributes );
			}

			return bitmap;
		}

		public override Size GetBestSize()
		{
			if( m_Image == null )
				return c_szDefaultSize;

			return m_Image.Size;
		}

		public override string GetSVGDefinition( string sId, SVGRenderSettings svgRenderSettings )
		{
			string sElement = "";

			SVGPatternElement.OpenTag( ref sElement );
			SVGElement.AddIdAttribute( ref sElement, sId );
			// Since the content is in bounding-box units, a 1x1 pattern and image cover the filled
			// shape's box exactly once, stretched to fit.
			SVGElement.AddDimensionsAttributes( ref sElement, 0, 0, 1, 1 );
			SVGPatternElement.AddPatternContentUnitsAttribute( ref sElement, SVGPatternContentUnits.objectBoundingBox );
			SVGElement.CloseOpenTag( ref sElement );

			// Rendered at the image's own size with the alpha already applied, then encoded and
			// disposed.
			Bitmap bitmap = GetBitmap( GetBestSize(), PixelFormat.Format32bppArgb );
			string sEncodedImage = EncodeImage( svgRenderSettings, bitmap );
			SVGImageElement.AddImageElement( ref sElement, 0, 0, 1, 1, ref sEncodedImage );
			SVGPatternElement.CloseTag( ref sElement );
			bitmap.Dispose();

			return sElement;
		}
	}
}
