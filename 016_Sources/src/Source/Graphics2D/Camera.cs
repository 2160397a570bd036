using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// Manipulates the graphics device's cameramodel according to a <see cref="ViewBase"/> object's properties.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class Camera
	{
		public Vector m_vecSceneDimensions;
		public Vector m_vecSceneOffset;
		public float m_fModelScaleX;
		public float m_fModelScaleY;

		GraphicsDeviceGDI m_Device;

		/// <summary>
		/// Creates a camera.
		/// </summary>
		/// <param name="device">The graphics device.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Camera( GraphicsDeviceGDI device )
		{
			m_Device = device;
			m_fModelScaleX = 1.0f;
			m_fModelScaleY = 1.0f;
		}

		/// <summary>
		/// Activates a view in the camera, the result being that all coordinates drawn after
		/// this call and before the next view-related call will be affected by the configuration.
		/// </summary>
		/// <param name="view">The view. Can be null -> clear transformations.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void Activate( ViewBase view, bool bUseViewportMargins )
		{
			// Starts from identity every time, so repeated Activate calls never accumulate
			// transforms.
			m_Device.ResetTransform();

			if ( ( view == null ) && ( bUseViewportMargins == false ) )
				return; // no transformations set

			// get viewport margin data
			RectangleF rcViewportMargin = m_Device.m_CameraViewportMargin;

			// With no view, only the viewport margin offset is applied.
			if ( view == null )
			{
				if ( bUseViewportMargins == true )
				{
					m_Device.TranslateTransform( rcViewportMargin.Left, rcViewportMargin.Top );
				}

				return;
			}

			// determine viewpoint rectangle
			RectangleF rcViewport = new RectangleF(
				rcViewportMargin.Left,
				rcViewportMargin.Top,
				( m_Device.m_RenderSurface.SurfaceDimensions.Width - rcViewportMargin.Left - rcViewportMargin.Right ),
				( m_Device.m_RenderSurface.SurfaceDimensions.Height - rcViewportMargin.Top  - rcViewportMargin.Bottom ) );

			// determine margin coordinates
			float fMarginX0 = ( float )Math.Round( rcViewport.X + ( ( view.m_fLeftMargin / 100.0f ) * rcViewport.Width ) );
			float fMarginY0 = ( float )Math.Round( rcViewport.Y + ( ( view.m_fTopMargin / 100.0f ) * rcViewport.Height ) );
			// Margins are percentages of the viewport. With X 10, width 400, left 25 and right 75,
			// X0 = 110 and X1 = 310, so the center X is 210 and the margin width is 200.
			float fMarginX1 = ( float )Math.Round( rcViewport.X + ( ( view.m_fRightMargin / 100.0f ) * rcViewport.Width ) );
			float fMarginY1 = ( float )Math.Round( rcViewport.Y + ( ( view.m_fBottomMargin / 100.0f ) * rcViewport.Height ) );
			
			// determine rotationcenter
			float fCenterX = ( float )Math.Round( ( fMarginX0 + fMarginX1 ) / 2.0f );
			float fCenterY = ( float )Math.Round( ( fMarginY0 + fMarginY1 ) / 2.0f );

			// determine size of margin area
			float fMarginWidth	= Math.Abs( fMarginX1 - fMarginX0 );
			// Abs keeps the size positive even when the right or bottom margin is below the left
			// or top one.
			float fMarginHeight	= Math.Abs( fMarginY1 - fMarginY0 );

			// rotate and translate for margin area
			m_Device.TranslateTransform( fCenterX, fCenterY );
			// Translating and then prepending the rotation turns the scene about the margin-area
			// center. The scale is not applied here; it is kept in m_fModelScaleX/Y.
			m_Device.RotateTransform( ( -1.0f * view.m_fViewerRotation ) );
			
			// determine scaling factors that fit scene in the margin area
			if ( m_vecSceneDimensions.x == 0 || m_vecSceneDimensions.y == 0 )
			{
				// A zero scene dimension would divide by zero in Fit and Stretch, so the scale
				// falls back to 1.
				m_fModelScaleX = 1.0f;
				m_fModelScaleY = 1.0f;
			}
			else
			{
				switch ( view.m_nMarginMode )
				{
					case MarginMode.None	: this.CalculateNoneScale( view ); break;
					case MarginMode.Fit		: this.CalculateFitScale( view, fMarginWidth, fMarginHeight ); break;
					case MarginMode.Stretch	: this.CalculateStretchScale( view, fMarginWidth, fMarginHeight ); break;
				}

				// Zoom is a percentage: 100 keeps the scale, 200 doubles it.
				m_fModelScaleX *= ( view.m_fZoom / 100.0f );
				m_fModelScaleY *= ( view.m_fZoom / 100.0f );
			}

			// store camera parameters for DeviceToData and DataToDevice calculations
			double fRadRot = CommonFunctions.Degree2Rad( view.m_fViewerRotation );

			// Layout is cos, sin, scale X, scale Y, center X, center Y. The viewport below is
			// truncated to int.
			view.m_StoredProjectionMatrix[ 0 ] =   Math.Cos( fRadRot );
			view.m_StoredProjectionMatrix[ 1 ] =   Math.Sin( fRadRot );
			view.m_StoredProjectionMatrix[ 2 ] =   m_fModelScaleX;
			view.m_StoredProjectionMatrix[ 3 ] =   m_fModelScaleY;
			view.m_StoredProjectionMatrix[ 4 ] =   fCenterX;
			view.m_StoredProjectionMatrix[ 5 ] =   fCenterY;

			view.m_StoredViewport[ 0 ] = ( int )rcViewport.X;
			view.m_StoredViewport[ 1 ] = ( int )rcViewport.Y;
			view.m_StoredViewport[ 2 ] = ( int )rcViewport.Width;
			view.m_StoredViewport[ 3 ] = ( int )rcViewport.Height; 
		}

		private void CalculateNoneScale( ViewBase view )
		{	
			// just use the window size to calculate model scaling factor
			float fWidth	= m_Device.m_RenderSurface.SurfaceDimensions.Width;
			float fHeight	= m_Device.m_RenderSurface.SurfaceDimensions.Height;

			// One percent of the smaller surface side. For example, 800x600 gives 6 for both axes.
			m_fModelScaleY = m_fModelScaleX = ( Math.Min( fWidth, fHeight ) / 100 );
		}

		/// <summary>
		/// Rotates the four scene corners, takes their axis-aligned bounds and picks one uniform
		/// scale that fits both sides. For example, a 100x50 scene at 0° in a 400x100 area gives
		/// min(4, 2) = 2. At 90° the bounds become 50x100.
		/// </summary>
		private void CalculateFitScale( ViewBase view, float fWidth, float fHeight )
		{
			// calculate scene corner x,y values
			float fHalfSceneX = ( m_vecSceneDimensions.x / 2.0f );
			float fHalfSceneY = ( m_vecSceneDimensions.y / 2.0f );

			float fCornerX0 = -fHalfSceneX;
			float fCornerY0 = -fHalfSceneY;
			float fCornerX1 = fHalfSceneX;
			float fCornerY1 = -fHalfSceneY;
			float fCornerX2 = fHalfSceneX;
			float fCornerY2 = fHalfSceneY;
			float fCornerX3 = -fHalfSceneX;
			float fCornerY3 = fHalfSceneY;

			// cos sin sceneangle
			float fRad0 = CommonFunctions.Degree2Rad( view.m_fViewerRotation );
			float fCos0 = ( float )Math.Cos( fRad0 );
			float fSin0 = ( float )Math.Sin( fRad0 );

			// rotate scene corners
			float fMaxX0 = ( fCornerX0 * fCos0 ) + ( fCornerY0 * fSin0 );
			float fMaxY0 = ( fCornerY0 * fCos0 ) - ( fCornerX0 * fSin0 );
			float fMaxX1 = ( fCornerX1 * fCos0 ) + ( fCornerY1 * fSin0 );
			float fMaxY1 = ( fCornerY1 * fCos0 ) - ( fCornerX1 * fSin0 );
			float fMaxX2 = ( fCornerX2 * fCos0 ) + ( fCornerY2 * fSin0 );
			float fMaxY2 = ( fCornerY2 * fCos0 ) - ( fCornerX2 * fSin0 );
			float fMaxX3 = ( fCornerX3 * fCos0 ) + ( fCornerY3 * fSin0 );
			float fMaxY3 = ( fCornerY3 * fCos0 ) - ( fCornerX3 * fSin0 );

			// get minimal bounding box
			float fMinXDimension = Math.Min( Math.Min( fMaxX0, fMaxX1 ), Math.Min( fMaxX2 , fMaxX3 ) );
			float fMaxXDimension = Math.Max( Math.Max( fMaxX0, fMaxX1 ), Math.Max( fMaxX2 , fMaxX3 ) );
			float fMinYDimension = Math.Min( Math.Min( fMaxY0, fMaxY1 ), Math.Min( fMaxY2 , fMaxY3 ) );
			float fMaxYDimension = Math.Max( Math.Max( fMaxY0, fMaxY1 ), Math.Max( fMaxY2 , fMaxY3 ) );

			float fXDimension = ( ( fMaxXDimension - fMinXDimension ) );
			float fYDimension = ( ( fMaxYDimension - fMinYDimension ) );

			// calc scene scale factors
			float fScaleX = ( fWidth / fXDimension );
			float fScaleY = ( fHeight / fYDimension );

			m_fModelScaleY = m_fModelScaleX = Math.Min( fScaleX, fScaleY );
		}

		private void CalculateStretchScale( ViewBase view, float fWidth, float fHeight )
		{
			// normalize rotation to 0-360°
			float fRotation = view.m_fViewerRotation;
			
			// The cast truncates toward zero. For -450 the turns are -1, giving -90, which the
			// next step turns into 270.
			int nIntRotationTurns = ( int )( fRotation / 360.0f );
			float fNormalizedRotation = ( fRotation - ( nIntRotationTurns * 360.0f ) );
	
			if ( fNormalizedRotation < 0.0f )
			{
				fNormalizedRotation = ( 360.0f + fNormalizedRotation );
			}
	
			// check for special case rotations
			if ( ( fNormalizedRotation == 0.0f ) || ( fNormalizedRotation == 180.0f ) )
			{
				// just stretch in x and y directions
				m_fModelScaleX = ( fWidth / m_vecSceneDimensions.x );
				m_fModelScaleY = ( fHeight / m_vecSceneDimensions.y );
			}
			else if ( ( fNormalizedRotation == 90.0f ) || ( fNormalizedRotation == 270.0f ) )
			{
				// swapped x and y stretching
				m_fModelScaleX = ( fHeight / m_vecSceneDimensions.x );
				m_fModelScaleY = ( fWidth / m_vecSceneDimensions.y );
			}
			else
			{
				// use fit mode
				this.CalculateFitScale( view, fWidth, fHeight );
			}
		}
	}
}
