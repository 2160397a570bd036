/*
 * Pans the chart view by shifting all four of its margins by the same amount, so the plotted area
 * moves without changing size. A mouse drag saves the margins in OnBeginDrag, and each OnDoDrag
 * rewrites them from that saved copy plus the pointer travel. Ctrl+arrow keys move them by a fixed
 * step, and CancelOperation writes the saved copy back. After every change the device is refreshed
 * and the form callback is told the view changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class OffsetDragOperation : DragOperation
	{
		//
		// STRUCTORS
		//
		public OffsetDragOperation()
		{
			// Key steps are added straight to the margins, in the same units OnDoDrag produces:
			// percent of the render surface size.
			m_fHorizontalStep = 5.0f;
			m_fVerticalStep = 5.0f;
		}

		//
		// PROPERTIES
		//
		[Category( "General" ), Description("The change in the x margin location parameter of the chart view when the user presses the left or right arrow buttons."),
		DefaultValue( 5 )]
		public float HorizontalStep
		{
			get
			{
				return m_fHorizontalStep;
			}
			set
			{
				m_fHorizontalStep = value;
			}
		}

		[Category( "General" ), Description("The change in the y margin location parameter of the chart view when the user presses the up or down arrow buttons."),
		DefaultValue( 5 )]
		protected float VerticalStep
		{
			get
			{
				return m_fVerticalStep;
			}
			set
			{
				m_fVerticalStep = value;
			}
		}

		//
		// OVERRIDES
		//
		public override void CancelOperation()
		{
			GraphicsDeviceBase innerDevice = GetDevice();

			// Nothing is restored unless an operation is in progress (a flag kept by the base
			// class) and a device exists.
			if( ( m_bProcessing == false ) || ( innerDevice == null ) )
				return;

			ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
			// Restores the margins saved at drag start or by the last arrow-key step, before the
			// base cancel runs.
			innerView.m_fLeftMargin = m_fLeftMargin;
			innerView.m_fRightMargin = m_fRightMargin;
			innerView.m_fTopMargin = m_fTopMargin;
			innerView.m_fBottomMargin = m_fBottomMargin;

			base.CancelOperation();

			innerDevice.Refresh();
			innerDevice.m_pFormControlCallback.OnViewChange();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool ProcessKeyDown( KeyEventArgs e )
		{
			GraphicsDeviceBase innerDevice = GetDevice();
			// Only Ctrl+arrow is handled here; any other key, or a missing device, falls through
			// to the base class.
			if( ( e.Control ) && ( innerDevice != null ) )
			{
				float fHorizontalStep = 0.0f;
				float fVerticalStep = 0.0f;

				switch( e.KeyCode )
				{
					case Keys.Left:
					{
						// Left lowers both horizontal margins by the step and Right raises them;
						// Up and Down do the same for the vertical margins.
						fHorizontalStep = -m_fHorizontalStep;
						break;
					}
					case Keys.Right:
					{
						fHorizontalStep = m_fHorizontalStep;
						break;
					}
					case Keys.Up:
					{
						fVerticalStep = -m_fVerticalStep;
						break;
					}
					case Keys.Down:
					{
						fVerticalStep = m_fVerticalStep;
						break;
					}
				}

				// Both steps stay zero for non-arrow keys, so such keys are passed on to the base
				// instead of being consumed.
				if( ( fVerticalStep != 0 ) || ( fHorizontalStep != 0.0f ) )
				{
					ViewBase innerView = innerDevice.m_pFormControlCallback.GetView();
					// Reads the current margins and adds the same step to both sides of each pair,
					// which translates the view; e.g. left 10 and right 20 with a step of 5 on
					// Right become 15 and 25.
					m_fLeftMargin = innerView.m_fLeftMargin;
					m_fRightMargin = innerView.m_fRightMargin;
					m_fTopMargin = innerView.m_fTopMargin;
					m_fBottomMargin = innerView.m_fBottomMargin;

					m_fLeftMargin += fHorizontalStep;
					m_fRightMargin += fHorizontalStep;

					m_fTopMargin += fVerticalStep;
					m_fBottomMargin += fVerticalStep;

					innerView.m_fLeftMargin = m_fLeftMargin;
					innerView.m_fRightMargin = m_fRightMargin;
					innerView.m_fTopMargin = m_fTopMargin;
					innerView.m_fBottomMargin = m_fBottomMargin;

					innerDevice.Refresh();
					innerDevice.m_pFormControlCallback.OnViewChange();

					// True tells the caller the key was consumed.
					return true;
				}
			}

			return base.ProcessKeyDown( e );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnBeginDrag( ref EventDescription eventDescription )
		{
			// With no view the drag is not begun and no margins are saved.
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();
			if( innerView == null )
				return;

			base.OnBeginDrag( ref eventDescription );

			// Saves the margins; every later OnDoDrag offsets from these values, not from the
			// previous move.
			m_fLeftMargin = innerView.m_fLeftMargin;
			m_fRightMargin = innerView.m_fRightMargin;
			m_fTopMargin = innerView.m_fTopMargin;
			m_fBottomMargin = innerView.m_fBottomMargin;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnDoDrag( ref EventDescription eventDescription )
		{
			ViewBase innerView = eventDescription.m_Device.m_pFormControlCallback.GetView();

			Point deltaDrag = new Point();
			// Pointer travel since the mouse-down recorded by the base class.
			deltaDrag.X = ( (MouseEventArgs) (object) eventDescription.m_EventArgs ).X - m_StartMouseEventArgs.X;
			deltaDrag.Y = ( (MouseEventArgs) (object) eventDescription.m_EventArgs ).Y - m_StartMouseEventArgs.Y;

			Size surfaceDimension = eventDescription.m_Device.m_RenderSurface.SurfaceDimensions;

			// Pixels are turned into percent of the surface: a 50 pixel move on a 500 pixel wide
			// surface gives an offset of 10.
			float fOffsetX = deltaDrag.X * 100.0f / surfaceDimension.Width;
			float fOffsetY = deltaDrag.Y * 100.0f / surfaceDimension.Height;

			// Because the offset is measured from the drag start each time, the view tracks the
			// pointer directly and repeated moves do not add up.
			innerView.m_fLeftMargin = m_fLeftMargin + fOffsetX;
			innerView.m_fRightMargin = m_fRightMargin + fOffsetX;

			innerView.m_fTopMargin = m_fTopMargin + fOffsetY;
			innerView.m_fBottomMargin = m_fBottomMargin + fOffsetY;

			eventDescription.m_Device.Refresh();
			eventDescription.m_Device.m_pFormControlCallback.OnViewChange();
		}

		//
		// FIELDS
		//
		protected float m_fHorizontalStep;
		protected float m_fVerticalStep;

		//
		// MEMBER VARIABLES
		//
		[NonSerialized]
		protected float m_fLeftMargin, m_fRightMargin;
		[NonSerialized]
		protected float m_fTopMargin, m_fBottomMargin;
	}
}
