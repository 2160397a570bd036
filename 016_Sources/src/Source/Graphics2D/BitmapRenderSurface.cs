/*
 * Double-buffers GDI drawing. The device renders into a cached bitmap, and OnPaint copies that
 * bitmap to the control before drawing the overlay directly onto the paint Graphics. The bitmap is
 * either created by CreateCachedBitmap and marked owned by Init, or supplied through
 * InitFromBitmap, in which case Clear does not dispose it. Refresh and OnResize set
 * m_bUpdateBitmap so the next paint re-renders into the bitmap; otherwise OnPaint only redraws the
 * cached image. The bitmap's Graphics is handed to the device and also returned for image maps, so
 * it stays owned here.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// This rendersurface is used to create a double buffered device by providing a cached
	/// bitmap, to which rendering is done; which is then copied to the formscreen.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BitmapRenderSurface : RenderSurface
	{
		#region member variables
		protected Bitmap m_Bitmap = null;
		/// <summary>
		/// When false, Clear leaves the bitmap to whoever supplied it and disposes only the
		/// Graphics.
		/// </summary>
		protected bool m_bOwnBitmap = false;
		protected Graphics m_Graphics = null;
		/// <summary>
		/// Set when the bitmap content is stale; OnPaint re-renders only while it is true, then
		/// resets it.
		/// </summary>
		protected bool m_bUpdateBitmap;
		#endregion

		public BitmapRenderSurface( GraphicsDeviceGDI device ) : base( device )
		{
			m_bUpdateBitmap = true;
		}

		public void InitFromBitmap(
			Control pOuterControl,
			System.Drawing.Bitmap bitmap )
		{
			Size sizeDimensions = new Size( bitmap.Width, bitmap.Height );
			base.Init( pOuterControl, sizeDimensions, Image.GetPixelFormatSize( bitmap.PixelFormat ) );

			m_Bitmap = bitmap;
			// The Graphics wraps the bitmap, so everything the device draws through it lands in
			// the bitmap.
			m_Graphics = Graphics.FromImage( m_Bitmap );
			m_DeviceGDI.SetGraphics( m_Graphics );

			// Ensure transparency if required.
			if ( m_Device.m_bTransparentBackground == true )
			{
				// Clears the supplied bitmap to zero alpha so that areas left undrawn stay
				// transparent.
				m_Graphics.Clear( System.Drawing.Color.FromArgb( 0, 0, 0, 0 ) );
			}

			m_bOwnBitmap = false;
		}

		public override void Init(
			Control pOuterControl,
			Size rcSurfaceDimensions,
			int nColorDepth )
		{
			base.Init( pOuterControl, rcSurfaceDimensions, nColorDepth );

			// Builds the owned bitmap at the requested size and passes its Graphics to the device;
			// only after that is the bitmap marked owned.
			this.CreateCachedBitmap( rcSurfaceDimensions );
			base.SetBitmapSurfaceControlFlags();
			m_bOwnBitmap = true;
		}

		public override System.Drawing.Graphics CreateGraphicsForImageMap()
		{
			// Returns the shared Graphics rather than a new one, which is why
			// DisposeGraphicsForImageMap is empty: disposing it would leave the device without a
			// target.
			return m_Graphics;
		}

		public override void DisposeGraphicsForImageMap( System.Drawing.Graphics graphics )
		{
		}

		/// <summary>
		/// See <see cref="Xceed.Chart.Graphics2D.RenderSurface.Refresh"/>.
		/// </summary>
		public override void Refresh()
		{
			// Marks the bitmap stale; the Invalidate below triggers OnPaint, which does the actual
			// re-render.
			m_bUpdateBitmap = true;

			if ( OuterControl != null )
			{
				OuterControl.Invalidate();
			}
		}

		/// <summary>
		/// See <see cref="Xceed.Chart.Graphics2D.RenderSurface.Dispose"/>.
		/// </summary>
		public override void Dispose()
		{
			this.Clear();
			base.DetachFromControlEvents();
		}

		/// <summary>
		/// Sets all the flags that were set on the rendersurface's control.
		/// Used in combination with <see cref="OnPaint"/> to create the double buffered displaymode.
		/// </summary>
		public override void SetControlFlagsForOverlayDrawing()
		{
			( ( IFormControlCallback )this.OuterControl ).SetControlStyles( ControlStyles.DoubleBuffer , true );
		}

		public override void SetNormalControlFlags()
		{
			( ( IFormControlCallback )this.OuterControl ).SetControlStyles( ControlStyles.DoubleBuffer , false );
		}

		public override void AttachToDevice( GraphicsDeviceGDI device )
		{
			m_DeviceGDI = device;
			// Gives the device the existing bitmap Graphics directly and registers this surface on
			// it; DetachFromDevice clears both links.
			m_DeviceGDI.m_Graphics = m_Graphics;
			m_DeviceGDI.m_RenderSurface = this;
		}

		public override void DetachFromDevice()
		{
			m_DeviceGDI.m_Graphics = null;
			m_DeviceGDI.m_RenderSurface = null;
			m_DeviceGDI = null;
		}

		public void Clear()
		{
			// The Graphics is disposed before the bitmap it draws into.
			if ( m_Graphics != null )
			{
				m_Graphics.Dispose();
				m_Graphics = null;
			}

			if ( m_bOwnBitmap == true )
			{
				if ( m_Bitmap != null )
				{
					m_Bitmap.Dispose();
					m_Bitmap = null;
				}
			}
		}

		#region Handling Rendering functions
		protected void CreateCachedBitmap( Size szDimensions )
		{
			this.Clear();

			// A zero width or height creates no bitmap and gives the device a null Graphics;
			// OnPaint then returns early for zero dimensions.
			if ( ( szDimensions.Width != 0 ) && ( szDimensions.Height != 0 ) )
			{
				m_Bitmap = new Bitmap( szDimensions.Width, szDimensions.Height, PixelFormat.Format32bppArgb );
				m_Graphics = Graphics.FromImage( m_Bitmap );
				m_DeviceGDI.SetGraphics( m_Graphics );
			}
			else
			{
				m_DeviceGDI.SetGraphics( null );
			}
		}

		public override void OnPaint( object sender, PaintEventArgs e )
		{
			if ( ( this.SurfaceDimensions.Width == 0 ) || ( this.SurfaceDimensions.Height == 0 ) )
			{
				return;
			}

			Graphics paintGraphics;

			if ( m_bUpdateBitmap == true )
			{
				// When transparent, ensure that we have a zero'ed background.
				if ( m_Device.m_bTransparentBackground == true )
				{
					// A temporary Graphics clears the bitmap to zero alpha before rendering, so
					// pixels from the previous frame do not show through transparent areas.
					paintGraphics = Graphics.FromImage( m_Bitmap );
					paintGraphics.Clear( System.Drawing.Color.FromArgb( 0, 0, 0, 0 ) );
					paintGraphics.Dispose();
				}

				m_DeviceGDI.Render();
				m_bUpdateBitmap = false;
			}

			// The cached bitmap is copied at the origin on every paint, even when it was not
			// re-rendered.
			e.Graphics.DrawImage( m_Bitmap, 0, 0 );

			// The overlay goes onto the paint Graphics, so it is never cached in the bitmap. The
			// device's Graphics is restored afterwards so later renders still target the bitmap.
			Graphics oldPaintGraphics = m_DeviceGDI.m_Graphics;
			m_DeviceGDI.m_Graphics = e.Graphics;
			m_DeviceGDI.RenderOverlay();
			m_DeviceGDI.m_Graphics = oldPaintGraphics;
		}

		public override void OnDestroyed( object sender, System.EventArgs e )
		{
		}

		public override void OnResize( object sender, System.EventArgs e )
		{
			Control c = ( Control )sender;

			Size size = c.Size;

			// Replaces the bitmap at the control's new size and marks it stale; Invalidate(false)
			// repaints this control without invalidating its children.
			this.CreateCachedBitmap( size );

			SurfaceDimensions = size;
			m_bUpdateBitmap = true;

			OuterControl.Invalidate( false );

			base.OnResize( sender, e );
		}
		#endregion
	}
}
