/*
 * Changes the zoom of the chart view, either by dragging the mouse vertically or with Ctrl+Up and
 * Ctrl+Down. OnBeginDrag saves the zoom, and each OnDoDrag scales that saved value by the vertical
 * pointer travel relative to the camera surface height. CancelOperation restores the saved value.
 * After each change the device is refreshed and the form callback notified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class ZoomDragOperation : DragOperation
	{
		//
		// STRUCTORS
		//
		public ZoomDragOperation()
		{
			// Key step added to or subtracted from the zoom value.
			m_fZoomStep = 5.0f;
		}

		//
		// PROPERTIES
		//
		[Category( "General" ), Description("The change in the zoom parameter of the chart view when the user presses the up or down arrow buttons."), 
		DefaultValue( 5 )]
		public float ZoomStep
		{
			get
			{
				return m_fZoomStep;
			}
			set
			{
				m_fZoomStep = value;
			}
		}

		//
		// OVERRIDES
		//
		public override void CancelOperation()
		{
			GraphicsDeviceBase innerDevice = GetDevice();

			if( ( m_bProcessing == false ) || ( innerDevice == null ) )
				return;

			ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
			innerView.m_fZoom = m_fZoom;
			base.CancelOperation();

			innerDevice.Refresh();
			innerDevice.m_pFormControlCallback.OnViewChange();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool ProcessKeyDown( KeyEventArgs e )
		{
			GraphicsDeviceBase innerDevice = GetDevice();
			if( ( e.Control ) && ( innerDevice != null ) )
			{
				float fZoomStep = 0.0f;

				// Up raises the zoom by the step and Down lowers it; other keys leave the step at
				// zero and go to the base class.
				if( e.KeyCode == ( Keys.Up ) )
					fZoomStep = m_fZoomStep;
				else if( e.KeyCode == ( Keys.Down ) )
					fZoomStep = -m_fZoomStep;

				if( fZoomStep != 0.0f )
				{
					ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
					m_fZoom = innerView.m_fZoom;
					m_fZoom += fZoomStep;

					// Keeps the zoom positive when a Down step would reach zero or below: zoom 3
					// with a step of 5 gives 0.001.
					if( m_fZoom <= 0.0f ) 
						m_fZoom = 0.001f;

					innerView.m_fZoom = m_fZoom;

					innerDevice.Refresh();
					innerDevice.m_pFormControlCallback.OnViewChange();

					return true;
				}
			}

			return base.ProcessKeyDown( e );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnBeginDrag( ref EventDescription eventDescription )
		{
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();
			if( innerView == null )
				return;

			base.OnBeginDrag( ref eventDescription );
			// Saved so that each drag move scales from the value at drag start and does not
			// compound.
			m_fZoom = innerView.m_fZoom;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnDoDrag( ref EventDescription eventDescription )
		{
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();

			Point deltaDrag = new Point();
			deltaDrag.X = ( (MouseEventArgs) (object) eventDescription.m_EventArgs ).X - m_StartMouseEventArgs.X;
			deltaDrag.Y = ( (MouseEventArgs) (object) eventDescription.m_EventArgs ).Y - m_StartMouseEventArgs.Y;

			Size camDimension = eventDescription.m_Device.CameraSurfaceDimensions;

			// A zero-height camera surface would divide by zero, so no change is made.
			if( camDimension.Height != 0 )
			{
				// Vertical travel as a fraction of the camera height, clamped to the range -1 to
				// 1.
				float fFraction = (float) deltaDrag.Y / (float) camDimension.Height;

				if( fFraction > 1 )
					fFraction = 1;

				if( fFraction < -1 )
					fFraction = -1;

				// Scales the start zoom by 1 plus the fraction: zoom 50 and a 100 pixel drag down
				// on a 400 pixel height give 0.25 and 62.5; dragging up the full height gives 0,
				// which is raised to the floor of 1.
				float fZoom = m_fZoom + m_fZoom * fFraction;

				if( fZoom < 1 )
					fZoom = 1;

				innerView.m_fZoom = fZoom;

				eventDescription.m_Device.Refresh();
				eventDescription.m_Device.m_pFormControlCallback.OnViewChange();
			}
		}

		//
		// FIELDS
		//
		protected float m_fZoomStep;

		//
		// MEMBER VARIABLES
		//
		[NonSerialized]
		protected float m_fZoom;
	}
}
