/*
 * Shows a Windows Forms tooltip over the chart, with text taken from the chart element under the
 * mouse. On each mouse move that has an object sink, the sink supplies the text for the hovered
 * element ID. The ToolTip is created on first use and reset only when that text differs from the
 * text shown last. Dispose and ClearBackpointers both release the ToolTip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class TooltipInteractivityOperation : InteractivityOperation
	{
		//
		// STRUCTORS
		//
		public TooltipInteractivityOperation()
		{
			m_Tooltip = null;
			m_sTooltipText = "";
			m_sOldTooltipText = "";

			// Delays are in milliseconds, as the ToolTip class uses them; they are copied onto the
			// ToolTip each time InitTooltip runs.
			m_nAutoPopDelay = 5000;
			m_nInitialDelay = 500;
			m_nReshowDelay = 100;
		}

		public override void Dispose()
		{
			ClearTooltip();
		}

		//
		// PROPERTIES
		// 
		[Category( "Tooltips" ), Description("Controls the period of time the tooltips remain visible if the mouse pointer is stationary within the chart."), DefaultValue( (int) 5000 )]
		public int AutoPopDelay
		{
			get
			{
				return m_nAutoPopDelay;
			}

			set
			{
				m_nAutoPopDelay = value;
			}
		}		

		[Category( "Tooltips" ), Description("Gets or sets the time that passes before the tooltip appears."), DefaultValue( (int) 500 )]
		public int InitialDelay
		{
			get
			{
				return m_nInitialDelay;
			}

			set
			{
				m_nInitialDelay = value;
			}
		}	

		[Category( "Tooltips" ), Description("Gets or sets the time that must transpire before subsequent tooltip windows appear."), DefaultValue( (int) 100 )]
		public int ReshowDelay
		{
			get
			{
				return m_nReshowDelay;
			}

			set
			{
				m_nReshowDelay = value;
			}
		}	

		//
		// OPERATIONS
		//
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void OnMouseAction( ref EventDescription eventDescription, ref bool relayToParent )
		{
			// Only mouse moves over an element with an event sink are handled; other actions leave
			// relayToParent untouched.
			if(
				( eventDescription.m_nMouseAction != MouseAction.MouseMove ) ||
				( eventDescription.m_EventSinkDescription.ObjectEventSink == null ) )
				return;

			m_sTooltipText = eventDescription.m_EventSinkDescription.ObjectEventSink.
				GetTooltipText( eventDescription.m_EventSinkDescription.ID );

			// Moving within the same element yields the same text, so the ToolTip is left alone
			// and its delay timers are not restarted.
			if( m_sOldTooltipText != m_sTooltipText )
			{
				InitTooltip();
				// RemoveAll drops the earlier text before the new text is attached to the control
				// that hosts the render surface.
				m_Tooltip.RemoveAll();
				m_Tooltip.SetToolTip( 
					eventDescription.m_Device.m_RenderSurface.OuterControl,
					m_sTooltipText );

				m_sOldTooltipText = m_sTooltipText;
				// The shown text is kept only in m_sOldTooltipText; this field is just scratch for
				// the next move.
				m_sTooltipText = "";
			}

			// Handled moves are still relayed to the parent, so the tooltip does not swallow the
			// mouse move.
			relayToParent = true;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool RequiresObjectSink(ref EventDescription eventDescription )
		{
			// The object sink supplies the tooltip text, so it is needed only for mouse moves.
			return eventDescription.m_nMouseAction == MouseAction.MouseMove;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void ClearBackpointers()
		{
			ClearTooltip();
		}

		//
		// UTILITIES
		//
		protected void InitTooltip()
		{
			// Created on first use; the delays are reapplied on every call, so property changes
			// take effect at the next text change.
			if ( m_Tooltip == null )
				m_Tooltip = new ToolTip();

			m_Tooltip.AutoPopDelay		 = m_nAutoPopDelay;
			m_Tooltip.InitialDelay		 = m_nInitialDelay;
			m_Tooltip.ReshowDelay		 = m_nReshowDelay;
			m_Tooltip.ShowAlways		= false;
		}

		protected void ClearTooltip()
		{
			// Does nothing when no ToolTip exists, so a second call has no effect.
			if ( m_Tooltip != null )
			{
				m_Tooltip.RemoveAll();
				m_Tooltip.Dispose();
				m_Tooltip = null;
			}
		}

		//
		// FIELDS
		//

		protected int m_nAutoPopDelay;
		protected int m_nInitialDelay;
		protected int m_nReshowDelay;

		[NonSerialized]
		private string m_sTooltipText;
		[NonSerialized]
		private string m_sOldTooltipText;	
		[NonSerialized]
		private ToolTip m_Tooltip;
	}
}
