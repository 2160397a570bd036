/*
 * Draws through the device's shared shape objects: it sets the device's active fill and line,
 * fills the shape's fields and calls Render. Because the shapes are shared, each call sets every
 * field it uses. The whole-surface overloads pass a rectangle at the origin sized to the render
 * surface.
 */
using System.ComponentModel;
using System.Drawing;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// Draws a background (its fill) and its frame (standard bevel or image frame) with the device's shapes.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BackgroundRendererGDI : BackgroundRendererBase
	{
		protected GraphicsDeviceGDI m_Device;

		public BackgroundRendererGDI( GraphicsDeviceGDI device )
		{
			m_Device = device;
		}

		public override void RenderBackground( FillEffectBase fillEffect, Frame frame )
		{
			RenderBackgroundRect( fillEffect, frame, GetSurfaceRect() );
		}

		public override void RenderBackgroundRect( FillEffectBase fillEffect, Frame frame, Rectangle rcSurface )
		{
			// A null fill draws nothing; the frame argument is not used here.
			if( fillEffect == null )
				return;

			m_Device.ActivateFillEffect( fillEffect );
			m_Device.ActivateLineProperties( null, 0 );

			m_Device.Rectangle.m_nOrientation = ShapeOrientation.Deg0;
			m_Device.Rectangle.m_Rect = rcSurface;
			m_Device.Rectangle.Render();
		}

		public override void RenderFrameForeground( Frame frame )
		{
			RenderFrameForegroundRect( frame, GetSurfaceRect() );
		}

		public override void RenderFrameForegroundRect( Frame frame, Rectangle rcSurface )
		{
			// Frames of any other type, and null, draw nothing.
			if( frame is StandardFrameBase )
			{
				m_Device.ActivateFillEffect( null );
				m_Device.ActivateLineProperties( null, 0 );

				m_Device.FrameRectangle.m_nOrientation = ShapeOrientation.Deg0;
				m_Device.FrameRectangle.m_FrameProperties = (StandardFrameBase)frame;
				m_Device.FrameRectangle.m_Rect = rcSurface;
				m_Device.FrameRectangle.Render();
			}
			else if( frame is ImageFrameBase )
			{
				ImageFrameBase imageFrame = (ImageFrameBase)frame;
				Shapes.ImageFrameRectangle frameShape = m_Device.ImageFrameRectangle;

				frameShape.m_nOrientation = ShapeOrientation.Deg0;
				frameShape.m_ImageFrameProperties = imageFrame;
				frameShape.m_Rect = rcSurface;
				// The background rectangle is set equal to the frame rectangle, and the frame's
				// own background is turned off.
				frameShape.m_BackgroundRect = rcSurface;
				frameShape.m_bDrawFrameBackground = false;

				// The shadow is drawn before the frame, then the shadow and projection are reset
				// so later shapes are drawn without it.
				if( imageFrame.m_Shadow != null && imageFrame.m_Shadow.m_nType != ShadowType.None )
				{
					m_Device.ActivateShadow( imageFrame.m_Shadow );
					frameShape.RenderShadow();
					m_Device.ActivateShadowProjection( null );
					m_Device.ActivateShadow( null );
				}

				m_Device.ActivateFillEffect( imageFrame.m_FillEffect );
				m_Device.ActivateLineProperties( imageFrame.m_Border, 0 );
				frameShape.Render();
			}
		}

		protected Rectangle GetSurfaceRect()
		{
			// Without a render surface, the result is an empty rectangle.
			if( m_Device.m_RenderSurface == null )
				return Rectangle.Empty;

			return new Rectangle( new Point( 0, 0 ), m_Device.m_RenderSurface.SurfaceDimensions );
		}
	}
}
