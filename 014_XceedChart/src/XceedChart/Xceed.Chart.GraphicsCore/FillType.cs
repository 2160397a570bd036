/*
 * Base fill whose base GetBitmap paints GetTextureBrush over a bitmap, while the base
 * GetTextureBrush wraps GetBitmap. A subclass must therefore override at least one of the two, or
 * the calls recurse without end. It also builds previews over a checkerboard, cacheable
 * SharedBrush objects at the best size, and base64 data URIs for SVG.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore.SVG;
namespace Xceed.Chart.GraphicsCore
{
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	[Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class FillType : IDisposable
	{
		public FillType()
		{}
	
		/// <summary>
		/// Default best size, returned by GetBestSize and used by CreateCacheableObject.
		/// </summary>
		public static Size c_szDefaultSize = new Size( 256 , 256 );
		public static Size c_szPatternSize = new Size( 8 , 8 );
		
		public virtual void Dispose()
		{}
		public virtual Bitmap GetBitmap( Size size , System.Drawing.Imaging.PixelFormat pixelFormat )
		{
			Bitmap bmp = new Bitmap( size.Width, size.Height , pixelFormat );
			Graphics g = Graphics.FromImage( bmp );

			// The brush and the Graphics are disposed here; the returned bitmap is owned by the
			// caller.
			Brush brsh = GetTextureBrush( size );
			g.FillRectangle( brsh , 0 , 0 , size.Width , size.Height );
			brsh.Dispose();
			g.Dispose();
			return bmp;
		}

		public Bitmap CreatePreviewBitmap( Size size , bool bUseBestSize )
		{
			//When you use the HatchBrush with Bmp of smaller size you get a memory error.
			//Simply used a bitmap of the right size.
			Bitmap bmpWork = new Bitmap( size.Width , size.Height , System.Drawing.Imaging.PixelFormat.Format24bppRgb );
			Size szUse;
			using( Graphics g = Graphics.FromImage( bmpWork ) )
			{
				// The gray and white checkerboard shows through any transparent parts of the
				// 32-bit ARGB fill drawn on top of it.
				HatchBrush hbrsh = new HatchBrush( HatchStyle.LargeCheckerBoard , Color.Gray , Color.White );
				g.FillRectangle( hbrsh , 0 , 0 , size.Width , size.Height );
				hbrsh.Dispose();
			
				if( bUseBestSize )
					szUse = GetBestSize();
				else
					szUse = size;
			
				Bitmap bmp = GetBitmap( szUse , System.Drawing.Imaging.PixelFormat.Format32bppArgb );
				g.InterpolationMode = InterpolationMode.NearestNeighbor ;//Faster than the HighQualityBicubic but not so nice.
				// Stretches the fill bitmap to the requested size. For example, a 256x256
				// best-size image drawn into 64x64 is sampled nearest-neighbour instead of
				// blended.
				g.DrawImage( bmp , 0 , 0 , size.Width , size.Height );
				bmp.Dispose();
			}

			return bmpWork;
		}

		public virtual Brush GetTextureBrush( Size size  )
		{
			return  new TextureBrush( GetBitmap( size , System.Drawing.Imaging.PixelFormat.Format32bppArgb ) );
		}

		public virtual String GetSVGDefinition( string sId, SVGRenderSettings settings )
		{
			return null;
		}
		public virtual Brush GetNativeBrush( Size size )
		{
			return GetTextureBrush( size );
		}
		public virtual Size GetBestSize()
		{
			return c_szDefaultSize;
		}
		public virtual bool Compare( FillType withObj )
		{
			// The base returns false for any argument, even for itself.
			return false;
		}
		public SharedObject CreateCacheableObject( )
		{
			Size size = GetBestSize();
			return new SharedBrush( GetTextureBrush(  size) , size );	
		}

		internal string EncodeImage( SVGRenderSettings svgRenderSettings, Bitmap bitmap )
		{
			ImageDescription imageDescription = svgRenderSettings.EmbeddedImageDescription;
			// The result is a data URI made of "data:", the image's MIME type, ";base64," and then
			// the streamed bytes in base64.
			string sHeader = "data:" + imageDescription.GetMimeType() + @";base64,";
			
			System.IO.MemoryStream ms = new System.IO.MemoryStream();

			imageDescription.StreamImage( bitmap, ms );

			byte[] outArray = ms.ToArray();

			ms.Close();

			return sHeader + System.Convert.ToBase64String( outArray, 0, outArray.Length );
		}
	}
}
