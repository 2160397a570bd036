using System;
using System.Windows.Forms;
using System.ComponentModel;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class InteractivityOperationsCollectionBase : RebindableArrayList
	{
		//
		// STRUCTORS
		//
		public InteractivityOperationsCollectionBase() : base( typeof( InteractivityOperation ) )
		{
		}

		//
		// PUBLIC METHODS
		//
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void UpdateBackpointers( IRebindableParent parent )
		{
			// The device is cached because ProcessMouseAction reads it on every event.
			m_Device = (GraphicsDeviceBase) (object) parent.ConvertTo( typeof( GraphicsDeviceBase ) );

			base.UpdateBackpointers( parent );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void ClearBackpointers()
		{
			m_Device = null;
			base.ClearBackpointers();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetParent( IRebindableParent parent )
		{
			m_Device = (GraphicsDeviceBase) (object) parent.ConvertTo( typeof( GraphicsDeviceBase ) );
			base.SetParent( parent );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ProcessDialogKey( Keys keys )
		{
			KeyEventArgs e = new KeyEventArgs( keys );

			foreach( InteractivityOperation Operation in this )
			{
				if( Operation.ProcessKeyDown( e ) )
					return true;
			}
			return false;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ProcessKeyDown( KeyEventArgs e )
		{
			foreach( InteractivityOperation Operation in this )
			{
				if( Operation.ProcessKeyDown( e ) )
					break;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ProcessKeyUp( KeyEventArgs e )
		{
			foreach( InteractivityOperation Operation in this )
			{
				if( Operation.ProcessKeyUp( e ) )
					break;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ProcessMouseAction( MouseAction nMouseAction, EventArgs eventArgs,
			ref bool bRelayToParent)
		{
			bool bContinue = true;
			bool bObjectSink = false;

			// By default the event is relayed to the parent, including when the collection is
			// empty.
			bRelayToParent = true;
			if( Count == 0 )
				return;

			EventDescription EventDescription = new EventDescription();
			EventDescription.m_nMouseAction = nMouseAction;
			EventDescription.m_EventArgs = eventArgs;
			EventDescription.m_Device = m_Device;

			FormControlCallbackBase FormControlCallback = m_Device.m_pFormControlCallback;

			for( int nPass = 0; nPass < 2; nPass++ )
			{
				foreach( InteractivityOperation Operation in this )
				{
					if( Operation.m_bActive == false )
						continue; //continue with the next operation

					// The hit test runs at most once per event, and its result is shared by all
					// later operations. The casts assume mouse event arguments whenever an
					// operation asks for a sink.
					if( ! bObjectSink )
					{
						if( Operation.RequiresObjectSink( ref EventDescription ) )
						{
							EventDescription.m_EventSinkDescription = m_Device.GetSelectedObject(
								((MouseEventArgs)(object) eventArgs).X, ((MouseEventArgs)(object) eventArgs).Y );
							bObjectSink = true;
						}
					}

					if( nPass == 0 )
					{
						if( Operation.IsExclusive( ref EventDescription ) == false )
							continue; //continue with the next operation

						Operation.OnMouseAction( ref EventDescription, ref bRelayToParent );
						return;
					}

					// bContinue carries over between operations. Once one operation clears it,
					// relaying to the parent stays off for the rest of the event.
					Operation.OnMouseAction( ref EventDescription, ref bContinue );

					if( bContinue == false )
						bRelayToParent = false; //short-circuit
				}
			}
		}

		//
		// FIELDS
		//
		[NonSerialized, EditorBrowsable( EditorBrowsableState.Never )]
		public GraphicsDeviceBase m_Device;
	}

	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct ObjectDescription
	{
		public Object m_Object;
		//reference for the object

		public ChartElement m_nChartElement;

		public int[] m_arrIndices;
		//for the object

		public override string ToString()
		{
			// The format is the element code followed by GetLevels() indices, separated by commas.
			// For example, a DataPoint with indices {0,2,5} gives "<code>,0,2,5". m_arrIndices
			// must hold at least that many entries.
			string sPostback = ((int)m_nChartElement).ToString();

			int nLevels = GetLevels();
			for( int loop = 0; loop < nLevels; loop++ )
				sPostback = sPostback + "," + m_arrIndices[loop].ToString();

			return sPostback;
		}

		/// <summary>
		/// This is the inverse of ToString. A string with no commas leaves m_arrIndices unchanged.
		/// Non-numeric parts make Convert.ToInt32 throw FormatException.
		/// </summary>
		public void FromString( string sPostback )
		{
			string[] arrValues = sPostback.Split( new Char[] {','} );

			m_nChartElement = (ChartElement) Convert.ToInt32( arrValues[0] );
			if( arrValues.Length > 1)
			{
				m_arrIndices = new int[arrValues.Length - 1];

				for( int loop = 1; loop < arrValues.Length; loop++ )
					m_arrIndices[loop - 1] = Convert.ToInt32( arrValues[loop] );
			}
		}

		/// <summary>
		/// Returns how many indices identify an element of each kind. Unknown kinds assert in debug
		/// builds and count as 0.
		/// </summary>
		public int GetLevels()
		{
			switch(m_nChartElement)
			{
			case ChartElement.Nothing:
			case ChartElement.ControlBackground:
				return 0;
			case ChartElement.Legend:
			case ChartElement.Label:
			case ChartElement.Watermark:
				return 1;
			case ChartElement.Axis:
			case ChartElement.ChartWall:
			case ChartElement.LegendDataItem:
				return 2;
			case ChartElement.DataPoint:
			case ChartElement.AxisStripe:
				return 3;
			case ChartElement.SurfaceDataPoint:
				return 4;
			default:
				System.Diagnostics.Debug.Assert( false, "Unknown ChartElement" );
				return 0;
			}
		}
	}
}
