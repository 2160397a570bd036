/*
 * Rotates and tilts a 3D chart view with a virtual trackball. The pointer is projected onto a
 * circle centred on the view rectangle, and its horizontal and vertical travel on that circle
 * become changes in the view's rotation and elevation angles. OnBeginDrag sizes the circle and
 * saves the starting angles and pointer, and each OnDoDrag recomputes the angles from that start.
 * Ctrl+arrow keys step the angles by fixed amounts, and CancelOperation writes the saved angles
 * back. After every change the device is refreshed and the form callback notified.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class TrackballDragOperation : DragOperation
	{
		//
		// STRUCTORS
		//
		public TrackballDragOperation()
		{
			// Steps are in degrees and are added straight to the view's rotation and elevation.
			m_fRotationStep = 5.0f;
			m_fElevationStep = 5.0f;
		}

		//
		// PROPERTIES
		//
		[Category( "General" ), Description("The change in the rotation parameter of the chart view when the user presses the left or right arrow buttons."), 
		DefaultValue( 5 )]
		public float RotationStep
		{
			set
			{
				m_fRotationStep = value;
			}
			get
			{
				return m_fRotationStep;
			}
		}

		[Category( "General" ), Description("The change in the rotation parameter of the chart view when the user presses the up or down arrow buttons."), 
		DefaultValue( 5 )]
		public float ElevationStep
		{
			set
			{
				m_fElevationStep = value;
			}
			get
			{
				return m_fElevationStep;
			}
		}

		//
		// OVERRIDES
		//
		public override void CancelOperation()
		{
			GraphicsDeviceBase innerDevice = GetDevice();

			if( ( m_bProcessing == false )	|| ( innerDevice == null ) )
				return;

			ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
			// Restores the angles saved at drag start or by the last arrow-key step.
			innerView.m_fRotation = m_fRotation;
			innerView.m_fElevation = m_fElevation;
			base.CancelOperation();
			
			innerDevice.Refresh();
			innerDevice.m_pFormControlCallback.OnViewChange();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnBeginDrag( ref EventDescription eventDescription )
		{
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();

			if( innerView == null )
				return;

			// The rectangle must be in the same coordinates as the mouse position, since the two
			// are compared below; its centre becomes the trackball centre.
			Rectangle viewRect = innerView.GetViewRect( eventDescription.m_Device, true );
			//true: don't let the rect become to thin

			MouseEventArgs mouseEventArgs = (MouseEventArgs) (object) eventDescription.m_EventArgs;

			// The radius is half the shorter side, so the circle fits inside the view: a 400 by
			// 300 rectangle gives a radius of 150.
			if( viewRect.Width > viewRect.Height )
				m_fSquareSize = viewRect.Height / 2.0f;
			else
				m_fSquareSize = viewRect.Width / 2.0f;

			// A zero or negative radius would make the asin ratios divide by zero, so the drag is
			// not begun and no angles are saved.
			if( m_fSquareSize <= 0 )
				return;

			base.OnBeginDrag( ref eventDescription );

			m_fRotation = innerView.m_fRotation;
			m_fElevation = innerView.m_fElevation;

			m_ptCenter.X = viewRect.X + viewRect.Width / 2.0f;
			m_ptCenter.Y = viewRect.Y + viewRect.Height / 2.0f;

			m_ptStart.X = mouseEventArgs.X;
			m_ptStart.Y = mouseEventArgs.Y;

			// Clamped so that a drag started outside the circle begins on its rim.
			ClampPointToSphere( ref m_ptStart );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnDoDrag( ref EventDescription eventDescription )
		{
			MouseEventArgs mouseEventArgs = (MouseEventArgs) (object) eventDescription.m_EventArgs;
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();

			m_ptEnd.X = mouseEventArgs.X;
			m_ptEnd.Y = mouseEventArgs.Y;

			ClampPointToSphere( ref m_ptStart );
			// Points outside the circle are pulled onto its rim, which keeps the asin ratios close
			// to the -1 to 1 range.
			ClampPointToSphere( ref m_ptEnd );

			// Both points are turned by the viewer rotation around the centre before angles are
			// taken, so the drag follows the on-screen orientation of the rotated view.
			PointF startPoint = RotatePoint( m_ptStart, innerView.m_fViewerRotation );
			PointF endPoint = RotatePoint( m_ptEnd, innerView.m_fViewerRotation );

			// Each point becomes a pair of angles measured from the centre: X is the longitude and
			// Y the latitude.
			PointF pfStartPoint = GetPolarCoordinates( startPoint, m_ptCenter );
			PointF pfEndPoint = GetPolarCoordinates( endPoint, m_ptCenter );

			// Angles are taken as start minus end and added to the values saved at drag start;
			// with a radius of 100, dragging from the centre 50 pixels right gives an end X angle
			// of asin(-0.5) = -30, so rotation rises by 30 degrees.
			innerView.m_fRotation = m_fRotation + ( pfStartPoint.X - pfEndPoint.X );
			innerView.m_fElevation = m_fElevation + ( pfStartPoint.Y - pfEndPoint.Y );

			eventDescription.m_Device.Refresh();
			eventDescription.m_Device.m_pFormControlCallback.OnViewChange();
		}

		//
		// UTILITIES
		//
		protected void ClampPointToSphere( ref PointF ptPoint )
		{
			// Distance of the point from the circle centre.
			float absDist = (float) Math.Sqrt( ( ( m_ptCenter.X - ptPoint.X ) * ( m_ptCenter.X - ptPoint.X ) ) + ( ( m_ptCenter.Y - ptPoint.Y ) * ( m_ptCenter.Y - ptPoint.Y ) ) );

			if( absDist <= m_fSquareSize )
				return;

			// Moves the point along the ray from the centre onto the rim: centre (100,100), radius
			// 50 and point (200,100) give a distance of 100 and a new X of 100 + 100 * 50 / 100 =
			// 150.
			ptPoint.X = m_ptCenter.X + ( ptPoint.X - m_ptCenter.X ) * m_fSquareSize / absDist;
			ptPoint.Y = m_ptCenter.Y + ( ptPoint.Y - m_ptCenter.Y ) * m_fSquareSize / absDist;
		}

		protected PointF RotatePoint( PointF pt, float fViewerRotation )
		{
			//rotate the point to give the feeling that the user is dragging around
			//  in a space rotated according to viewerRotation

			float fRadViewerRotation = CommonFunctions.Degree2Rad( fViewerRotation );
			float cosViewerRotation = (float) Math.Cos( fRadViewerRotation );
			float sinViewerRotation = (float) Math.Sin( fRadViewerRotation );

			// Standard 2D rotation of the offset from the centre; in screen coordinates where Y
			// grows downward, 90 degrees turns an offset of (10, 0) into (0, 10), a point below
			// the centre.
			float newDeltaX = pt.X - m_ptCenter.X;
			float newDeltaY = pt.Y - m_ptCenter.Y;
			float dx = newDeltaX * cosViewerRotation - newDeltaY * sinViewerRotation;
			float dy = newDeltaX * sinViewerRotation + newDeltaY * cosViewerRotation;

			return new PointF( m_ptCenter.X + dx, m_ptCenter.Y + dy );
		}

		protected PointF GetPolarCoordinates( PointF ptStartPoint, PointF ptCenterPoint )
		{
			PointF retVal;
			retVal = new PointF();

			//  1) Calculate the difference between center & start point
			float dx = ( ptCenterPoint.X - ptStartPoint.X );
			float dy = ( ptCenterPoint.Y - ptStartPoint.Y );

			//  2) Calculate polar coords. Rotation denotes the longitude
			//	   (from left to right), whereas elevation denotes the latitude
			//	   (from top to bottom).
			// The ratio passed to asin must lie between -1 and 1. Since ds/m_fSquareSize could expand
			// to a little bit more than 1, we must constrain these equations

			float lInterm = dx / m_fSquareSize;
			CommonFunctions.ClampValueFloat( -(float) 1, (float) 1, ref lInterm );
			// Each angle is asin of the axis offset over the radius, in degrees, so it lies
			// between -90 and 90: an offset of the full radius gives 90.
			retVal.X = CommonFunctions.Rad2Degree( (float) Math.Asin( lInterm ) );

			lInterm = dy / m_fSquareSize;
			CommonFunctions.ClampValueFloat( -(float) 1, (float) 1, ref lInterm );
			retVal.Y = CommonFunctions.Rad2Degree( (float) Math.Asin( lInterm ) );

			return retVal;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool IsInputChar( char charCode )
		{
			// Compares the char with the numeric key codes of the four arrow keys; any other char
			// returns false.
			if(
				( charCode == (char) Keys.Left ) ||
				( charCode == (char) Keys.Right ) ||
				( charCode == (char) Keys.Up ) ||
				( charCode == (char) Keys.Down ) )
				return true;

			return false;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool ProcessKeyDown( KeyEventArgs e )
		{
			GraphicsDeviceBase innerDevice = GetDevice();
			// Only Ctrl+arrow is handled; other keys, or a missing device, fall through to the
			// base class.
			if( ( e.Control ) && ( innerDevice != null ) )
			{
				float fRotationStep = 0.0f;
				float fElevationStep = 0.0f;

				switch( e.KeyCode )
				{
					case Keys.Left:
					{
						// Left raises rotation and Right lowers it; Up raises elevation and Down
						// lowers it.
						fRotationStep = m_fRotationStep;
						break;
					}
					case Keys.Right:
					{
						fRotationStep = -m_fRotationStep;
						break;
					}
					case Keys.Up:
					{
						fElevationStep = m_fElevationStep;
						break;
					}
					case Keys.Down:
					{
						fElevationStep = -m_fElevationStep;
						break;
					}
				}

				if( ( fElevationStep != 0 ) || ( fRotationStep != 0.0f ) )
				{
					ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
					// The step is added to the view's current angles, and the result is also kept
					// in the saved fields that CancelOperation writes back.
					m_fRotation = innerView.m_fRotation;
					m_fElevation = innerView.m_fElevation;

					m_fRotation += fRotationStep;
					m_fElevation += fElevationStep;

					innerView.m_fRotation = m_fRotation;
					innerView.m_fElevation = m_fElevation;

					innerDevice.Refresh();
					innerDevice.m_pFormControlCallback.OnViewChange();
                            
					return true;
				}
			}

			return base.ProcessKeyDown( e );
		}

		//
		// FIELDS
		//
		protected float m_fRotationStep;
		protected float m_fElevationStep;

		//
		// MEMBER VARIABLES
		//
		[NonSerialized]
		protected float m_fRotation, m_fElevation;
		[NonSerialized]
		protected float m_fSquareSize;
		[NonSerialized]
		protected PointF m_ptStart, m_ptEnd, m_ptCenter;
	}
}
