using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore.SVG;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// The base of the chart's graphics devices: the render state (mode, surface, scaling,
	/// viewport margins), the image map used for hit testing and the device counter that keeps
	/// the keys of the shared object caches apart.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public abstract class GraphicsDeviceBase : IDisposable
	{
		#region Members

		public Graphics m_Graphics;
		public RenderSurfaceBase m_RenderSurface;
		public float m_fScale2DObjects;
		public FormControlCallbackBase m_pFormControlCallback;
		public DeviceRenderMode m_nRenderMode;
		public RectangleF m_CameraViewportMargin;
		public ImageMapBase m_ImageMap;
		public bool m_bTransparentBackground;

		protected BackgroundRendererBase m_BackgroundRenderer;
		protected bool m_bEnableAntialiasing;
		protected long m_nDeviceCounter;

		private static long s_nDeviceCounter = 0;

		#endregion

		#region Constructors

		protected GraphicsDeviceBase()
		{
			m_fScale2DObjects = 1.0f;
			m_nRenderMode = DeviceRenderMode.Display;
			m_CameraViewportMargin = RectangleF.Empty;
			m_bEnableAntialiasing = true;
			IncreaseDeviceCounter();
		}

		#endregion

		#region Properties

		public float Scale2DObjects
		{
			get { return m_fScale2DObjects; }
			set
			{
				m_fScale2DObjects = value;
				OnScale2DObjectsChanged();
			}
		}

		public BackgroundRendererBase BackgroundRenderer
		{
			get { return m_BackgroundRenderer; }
			set { m_BackgroundRenderer = value; }
		}

		/// <summary>
		/// The number that keeps the fast keys of this device's shared objects apart from others.
		/// </summary>
		public long DeviceCounter
		{
			get { return m_nDeviceCounter; }
		}

		public bool EnableAntialiasing
		{
			get { return m_bEnableAntialiasing; }
			set { m_bEnableAntialiasing = value; }
		}

		/// <summary>
		/// The size of the render surface less the camera viewport margins.
		/// </summary>
		public Size CameraSurfaceDimensions
		{
			get
			{
				if( m_RenderSurface == null )
					return Size.Empty;

				Size size = m_RenderSurface.SurfaceDimensions;

				return new Size( ( int )( size.Width - m_CameraViewportMargin.Left - m_CameraViewportMargin.Right ),
					( int )( size.Height - m_CameraViewportMargin.Top - m_CameraViewportMargin.Bottom ) );
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the margins (left, top, right, bottom in pixels, kept in a RectangleF) the camera leaves free.
		/// </summary>
		public void SetCameraViewportMargin( RectangleF rcMargin )
		{
			m_CameraViewportMargin = rcMargin;
		}

		/// <summary>
		/// Marks the image map out of date, so that the next hit test renders it again.
		/// </summary>
		public void ClearImageMap()
		{
			if( m_ImageMap != null )
				m_ImageMap.Clear();
		}

		public void IncreaseDeviceCounter()
		{
			m_nDeviceCounter = System.Threading.Interlocked.Increment( ref s_nDeviceCounter );
		}

		/// <summary>
		/// The object (event sink and ID) rendered at the point, found through the image map.
		/// </summary>
		public EventSinkDescription GetSelectedObject( int nX, int nY )
		{
			if( m_ImageMap == null )
				CreateImageMap();

			if( m_ImageMap == null )
				return new EventSinkDescription( null, 0 );

			if( !m_ImageMap.m_bValid )
				UpdateImageMap( m_RenderSurface != null ? m_RenderSurface.SurfaceDimensions : Size.Empty );

			return m_ImageMap.GetEventSinkDescriptionFromPoint( nX, nY );
		}

		/// <summary>
		/// Asks the render surface to paint again.
		/// </summary>
		public void Refresh()
		{
			if( m_RenderSurface != null )
				m_RenderSurface.Refresh();
		}

		/// <summary>
		/// Draws what lies over the rendered scene (e.g. a drag rectangle); the host overrides it.
		/// </summary>
		public virtual void RenderOverlay()
		{
		}

		public virtual void Dispose()
		{
			if( m_ImageMap != null )
			{
				m_ImageMap.Dispose();
				m_ImageMap = null;
			}
		}

		public virtual void OnScale2DObjectsChanged()
		{
		}

		public virtual void DisposeUnusedObjects()
		{
		}

		public virtual void ClearCachedObjects()
		{
		}

		public abstract void Init( bool bRenderToBitmap, Control outerControl, Size szDimensions, int nColorDepth, bool bTransparentBackground );
		public abstract void Render();
		public abstract void RenderToBitmap( Bitmap bitmap );
		public abstract void RenderToGrayBitmap( Bitmap bitmap );
		public abstract void RenderToBitmapAndLeaveSurface( Bitmap bitmap );
		public abstract string RenderSVGDocument( Size szDimensions, SVGRenderSettings svgRenderSettings );
		public abstract void CreateImageMap();
		public abstract void UpdateImageMap( Size szControlDimensions );
		public abstract RenderDevice GetDeviceType();
		public abstract Size GetImageBestSize( FillEffectBase fillEffect );
		public abstract void Project( ViewBase view, ref Vector vecModelPoint, ref Vector vecViewPoint );
		public abstract bool UnProject( ViewBase view, ref Vector vecViewPoint, ref Vector vecModelPoint );
		public abstract void ProjectIntRelativeToViewport( ViewBase view, ref Vector vecModelPoint, ref Vector vecViewPoint );
		public abstract void SetEventSink( IObjectEventSink objectEventSink, int nID );
		public abstract void SetEventSinkBackground( IObjectEventSink objectEventSink );

		#endregion
	}

	/// <summary>
	/// The surface a device renders on, hooked to the paint, resize and destroy events of the
	/// control that shows it.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class RenderSurfaceBase : IDisposable
	{
		public GraphicsDeviceBase m_Device;

		protected Control m_OuterControl;
		protected Size m_SurfaceDimensions;
		protected int m_nColorDepth;

		public RenderSurfaceBase( GraphicsDeviceBase device )
		{
			m_Device = device;
		}

		public Control OuterControl
		{
			get { return m_OuterControl; }
		}

		public Size SurfaceDimensions
		{
			get { return m_SurfaceDimensions; }
			set { m_SurfaceDimensions = value; }
		}

		public virtual void Init( Control outerControl, Size szDimensions, int nColorDepth )
		{
			DetachFromControlEvents();

			m_OuterControl = outerControl;
			m_SurfaceDimensions = szDimensions;
			m_nColorDepth = nColorDepth;

			if( m_OuterControl != null )
			{
				m_OuterControl.Paint += new PaintEventHandler( OnPaint );
				m_OuterControl.Resize += new EventHandler( OnResize );
				m_OuterControl.HandleDestroyed += new EventHandler( OnDestroyed );
			}
		}

		public virtual void Refresh()
		{
			if( m_OuterControl != null )
				m_OuterControl.Invalidate();
		}

		public virtual void Dispose()
		{
			DetachFromControlEvents();
		}

		public virtual void SetControlFlagsForOverlayDrawing()
		{
		}

		public virtual void SetNormalControlFlags()
		{
		}

		/// <summary>
		/// Renders the scene straight into the control's paint graphics.
		/// </summary>
		public virtual void OnPaint( object sender, PaintEventArgs e )
		{
			Graphics oldGraphics = m_Device.m_Graphics;

			m_Device.m_Graphics = e.Graphics;
			m_Device.Render();
			m_Device.RenderOverlay();
			m_Device.m_Graphics = oldGraphics;
		}

		public virtual void OnResize( object sender, EventArgs e )
		{
		}

		public virtual void OnDestroyed( object sender, EventArgs e )
		{
			DetachFromControlEvents();
		}

		/// <summary>
		/// The control paints itself wholly from the surface's bitmap.
		/// </summary>
		public void SetBitmapSurfaceControlFlags()
		{
			IFormControlCallback callback = m_OuterControl as IFormControlCallback;

			if( callback != null )
				callback.SetControlStyles( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true );
		}

		public void DetachFromControlEvents()
		{
			if( m_OuterControl == null )
				return;

			m_OuterControl.Paint -= new PaintEventHandler( OnPaint );
			m_OuterControl.Resize -= new EventHandler( OnResize );
			m_OuterControl.HandleDestroyed -= new EventHandler( OnDestroyed );
		}

		public void SetCursor( Cursor cursor )
		{
			if( m_OuterControl != null )
				m_OuterControl.Cursor = cursor;
		}

		public void CaptureMouse()
		{
			if( m_OuterControl != null )
				m_OuterControl.Capture = true;
		}

		public void ReleaseMouseCapture()
		{
			if( m_OuterControl != null )
				m_OuterControl.Capture = false;
		}
	}

	/// <summary>
	/// The view of a chart area: margins (percent of the viewport), rotation, zoom and the
	/// projection the camera stored when it last activated the view.
	/// </summary>
	[Serializable]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ViewBase
	{
		public float m_fLeftMargin;
		public float m_fTopMargin;
		public float m_fRightMargin;
		public float m_fBottomMargin;
		public float m_fViewerRotation;
		public float m_fRotation;
		public float m_fElevation;
		public float m_fZoom;
		public MarginMode m_nMarginMode;

		// cos, sin, scale x, scale y, center x, center y
		public double[] m_StoredProjectionMatrix;
		// x, y, width, height
		public int[] m_StoredViewport;

		public ViewBase()
		{
			m_fLeftMargin = 0;
			m_fTopMargin = 0;
			m_fRightMargin = 100;
			m_fBottomMargin = 100;
			m_fZoom = 100;
			m_nMarginMode = MarginMode.Fit;
			m_StoredProjectionMatrix = new double[] { 1, 0, 1, 1, 0, 0 };
			m_StoredViewport = new int[4];
		}

		/// <summary>
		/// Model to device coordinates: scale, rotate by minus the viewer rotation, move to the center.
		/// </summary>
		public PointF Project( float fX, float fY )
		{
			double[] m = m_StoredProjectionMatrix;
			double dX = fX * m[2];
			double dY = fY * m[3];

			return new PointF( ( float )( m[4] + dX * m[0] + dY * m[1] ), ( float )( m[5] - dX * m[1] + dY * m[0] ) );
		}

		/// <summary>
		/// Device to model coordinates, the inverse of Project; false when the scale is zero.
		/// </summary>
		public bool Unproject( float fX, float fY, ref PointF ptModel )
		{
			double[] m = m_StoredProjectionMatrix;

			if( m[2] == 0 || m[3] == 0 )
				return false;

			double dX = fX - m[4];
			double dY = fY - m[5];

			ptModel.X = ( float )( ( dX * m[0] - dY * m[1] ) / m[2] );
			ptModel.Y = ( float )( ( dX * m[1] + dY * m[0] ) / m[3] );

			return true;
		}

		/// <summary>
		/// The margin rectangle of the view on the device; with bMinSize it is at least 10 pixels wide and high.
		/// </summary>
		public Rectangle GetViewRect( GraphicsDeviceBase device, bool bMinSize )
		{
			Size size = device.m_RenderSurface != null ? device.m_RenderSurface.SurfaceDimensions : Size.Empty;
			RectangleF rcMargin = device.m_CameraViewportMargin;

			float fWidth = size.Width - rcMargin.Left - rcMargin.Right;
			float fHeight = size.Height - rcMargin.Top - rcMargin.Bottom;

			int nX0 = ( int )Math.Round( rcMargin.Left + m_fLeftMargin * fWidth / 100.0f );
			int nY0 = ( int )Math.Round( rcMargin.Top + m_fTopMargin * fHeight / 100.0f );
			int nX1 = ( int )Math.Round( rcMargin.Left + m_fRightMargin * fWidth / 100.0f );
			int nY1 = ( int )Math.Round( rcMargin.Top + m_fBottomMargin * fHeight / 100.0f );

			Rectangle rc = Rectangle.FromLTRB( Math.Min( nX0, nX1 ), Math.Min( nY0, nY1 ), Math.Max( nX0, nX1 ), Math.Max( nY0, nY1 ) );

			if( bMinSize )
			{
				if( rc.Width < 10 )
					rc.Width = 10;

				if( rc.Height < 10 )
					rc.Height = 10;
			}

			return rc;
		}
	}

	/// <summary>
	/// What the host control offers the render surface: its control styles.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public interface IFormControlCallback
	{
		void SetControlStyles( ControlStyles styles, bool bValue );
	}

	/// <summary>
	/// The host control's callback for the interactivity operations: its current view and
	/// the notice that the view changed.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public abstract class FormControlCallbackBase
	{
		public abstract ViewBase GetView();
		public abstract void OnViewChange();
	}

	/// <summary>
	/// An object that renders with an ID and answers for it in hit tests, tooltips, image maps and interactive SVG.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public interface IObjectEventSink
	{
		bool GetChangeCursor( int nID );
		ChartElement GetChartElement();
		Cursor GetCursor( int nID );
		CursorType GetCursorType( int nID );
		string GetCustomMapAreaAttributes( int nID );
		void GetObjectDescription( int nID, ref ObjectDescription objectDescription );
		bool GetOpenInNewWindow( int nID );
		string GetTooltipText( int nID );
		string GetURL( int nID );
		int GetUniqueNumber();
	}
}
