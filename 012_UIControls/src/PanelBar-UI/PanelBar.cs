/*
 * Stacks Band child controls vertically inside a painted border, and keeps the bar's Bands
 * collection in step with bands added or removed on a design surface. ArrangeBands does all the
 * positioning and runs on load, on resize and when the border style changes. OnControlAdded drops
 * anything that is not a Band, and the casts in ArrangeBands rely on that. The order of Controls
 * is the top-to-bottom order, and each band's height comes from its expanded or collapsed state.
 */
using System;
using System.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.UIControls
{
	//**************************************************
	#region PanelBar
	[
	ToolboxItem( false ),
	Designer( typeof( PanelBarDesigner ) ),
	DefaultProperty( "Bands" )
	]
	public class PanelBar: UserControl
	{
		internal BandCollection 	m_arrBands;
		internal Border				m_Border;
		internal Color				m_LightColor, m_DarkColor;
		/// <summary>
		/// Inset in pixels between the control edge and the bands. The BorderStyle setter keeps it
		/// in step with m_Border, and it is 2 for the default Flat border.
		/// </summary>
		internal Int32				m_iBorderOffset;
		internal ImageList			m_ImageList;

		public PanelBar()
		{
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.UserPaint, true );

			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor = SystemColors.ControlDarkDark;
			m_Border = Border.Flat;
			m_iBorderOffset = 2;
			ResizeRedraw = true;

			m_arrBands = new BandCollection( this );
		}

		//OVERRIDES
		protected override void OnLoad( EventArgs e )
		{
			ArrangeBands();
			base.OnLoad( e );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			// The rectangle is one pixel smaller than the client area, so its right and bottom
			// coordinates land on the last visible column and row.
			Rectangle bounds = new Rectangle( 0, 0, Width - 1, Height - 1 );
			Pen lightPen = new Pen( m_LightColor ), darkPen = new Pen( m_DarkColor );
			DrawHelper.DrawBorder( e.Graphics, bounds, m_Border, lightPen, darkPen );
			lightPen.Dispose();
			darkPen.Dispose();
		}

		protected override void OnResize( EventArgs e )
		{
			ArrangeBands();
			base.OnResize( e );
		}

		protected override void OnControlAdded( ControlEventArgs e )
		{
			base.OnControlAdded( e );
			// A control that is not a Band is taken out right after base handling, so Controls
			// ends up holding only bands.
			if( e.Control as Band != null )
				return;
			Controls.Remove( e.Control );
		}

		protected override void OnSystemColorsChanged( EventArgs e )
		{
			base.OnSystemColorsChanged( e );
			DrawHelper.ReInitSystemColor( ref m_LightColor );
			DrawHelper.ReInitSystemColor( ref m_DarkColor );
		}

		//INTERNAL METHODS
		internal bool HasExpandedBand()
		{
			// Stops at the first expanded band in Controls order and returns false for an empty
			// bar.
			foreach( Band band in Controls )
			{
				if( band.State == BandState.Expanded )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Walks Controls in order and places each band under the one before it. Example: with
		/// Width 200 and offset 2, a collapsed first band with caption height 20 sits at (2,2), 196
		/// wide, with Bottom 22. The next band then starts at y 21, overlapping by one pixel.
		/// </summary>
		internal void ArrangeBands()
		{
			if( Controls.Count == 0 )
				return;

			Band band, upBand;
			for( int i = 0; i < Controls.Count; i++ )
			{
				band = (Band) Controls[ i ];
				band.SuspendLayout();
				// At run time, scrolling stays off while the band is resized and is turned back on
				// only for expanded bands, so collapsed bands end up without scrolling.
				if( !DesignMode )
					band.ContainerPanel.AutoScroll = false;

				if ( band.m_State == BandState.Expanded )
					band.Height = band.GetExpandHeight();
				else
					band.Height = band.m_iCaptionHeight;

				if( i ==  0 )
					band.Location = new Point( m_iBorderOffset, m_iBorderOffset );
				else
				{
					upBand = ( Band )Controls[ i - 1 ];
					// Below a collapsed band the next band moves up one pixel so their edge lines
					// coincide. Below an expanded band it starts right at Bottom.
					if( upBand.m_State == BandState.Expanded )
						band.Location = new Point( m_iBorderOffset, upBand.Bottom );
					else
						band.Location = new Point( m_iBorderOffset, upBand.Bottom - 1 );
				}
				band.Width = Width - 2 * m_iBorderOffset;
				band.ResumeLayout();
				if( !DesignMode && band.m_State == BandState.Expanded )
					band.ContainerPanel.AutoScroll = true;
			}
		}

		[
		EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public bool GetDesignMode()
		{
			return DesignMode;
		}

		/// <summary>
		/// Returns the first expanded band in Controls order, or null if every band is collapsed.
		/// </summary>
		public Band GetExpandedBand()
		{
			foreach( Band band in Controls )
			{
				if( band.m_State == BandState.Expanded )
					return band;
			}
			return null;
		}

		//PROPERTIES
		[
		Description( "Use this property to add bands to the panel bar." ),
		Category( "Xceed PanelBar" ),
		]
		public BandCollection Bands
		{
			get{ return m_arrBands; }
		}

		[
		Description("The border style for the panel bar"),
		Category( "Xceed PanelBar" ),
		DefaultValue(Border.Flat)
		]
		public Border BorderStyle
		{
			get{ return m_Border; }
			set
			{
				// Setting the current value again returns early, so no re-layout or repaint
				// happens.
				if( m_Border == value )
					return;

				m_Border = value;
				// The inset grows with the border's drawn thickness. A value not listed keeps the
				// previous offset.
				switch( m_Border )
				{
					case Border.Flat:
					case Border.Raised:
					case Border.Sunken:
						m_iBorderOffset = 2;
						break;
					case Border.Etched:
						m_iBorderOffset = 3;
						break;
					case Border.ModalFrame:
						m_iBorderOffset = 5;
						break;
					case Border.None:
						m_iBorderOffset = 0;
						break;
				}
				// Bands are moved to the new inset first, and then the border is redrawn.
				ArrangeBands();
				Refresh();
			}
		}

		[
		Description("Gets or sets the image list for the panel bar."),
		Category("Xceed PanelBar"),
		DefaultValue( null )
		]
		public ImageList ImageList
		{
			get{ return m_ImageList; }
			set
			{
				m_ImageList = value;
				// Clearing the list with null causes no repaint.
				if( m_ImageList != null )
					Refresh();
			}
		}
	}
	#endregion

	//****************************************************
	#region PanelBarDesigner
	internal class PanelBarDesigner: ParentControlDesigner
	{
		internal PanelBar m_Bar;

		//OVERRIDES
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );
			m_Bar = component as PanelBar;
			// Both handlers are removed again in Dispose. They are hooked to the host's change
			// service, so they see every component added or removed on the design surface.
			IComponentChangeService cc = ( IComponentChangeService )GetService( typeof( IComponentChangeService ) );
			cc.ComponentAdding += new ComponentEventHandler( ComponentAdding );
			cc.ComponentRemoving += new ComponentEventHandler( ComponentRemoving );

			DrawGrid = false;
		}

		public override bool CanParent( Control control )
		{
			// Only bands can be dropped into the bar at design time.
			if( control as Band != null )
				return true;
			return false;
		}

		protected override bool GetHitTest( System.Drawing.Point point )
		{
			return base.GetHitTest( point );
		}

		protected override void PreFilterProperties( IDictionary props )
		{
			// Hides these properties from the designer's property grid before the base class adds
			// its own entries.
			props.Remove( "BackColor" );
			props.Remove( "BackgroundImage" );
			props.Remove( "DockPadding" );
			props.Remove( "RightToleft" );
			props.Remove( "AutoScroll" );
			props.Remove( "AutoScrollMinSize" );
			props.Remove( "AutoScrollMargin" );
			base.PreFilterProperties( props );
		}

		protected override void Dispose( bool disposing )
		{
			IComponentChangeService cc = ( IComponentChangeService )GetService( typeof( IComponentChangeService ) );
			cc.ComponentAdding -= new ComponentEventHandler( ComponentAdding );
			cc.ComponentRemoving -= new ComponentEventHandler( ComponentRemoving );
			base.Dispose( disposing );
		}

		//EVENTS
		private void ComponentAdding( object sender , ComponentEventArgs e )
		{
			// Any Band added to the design surface is put into this bar's Bands.
			if( e.Component as Band != null )
			{
				Band band = e.Component as Band;

				IDesignerHost	host = ( IDesignerHost ) GetService( typeof( IDesignerHost ) );
				DesignerTransaction dt;
				IComponentChangeService	cc = ( IComponentChangeService ) GetService( typeof( IComponentChangeService ) );

				// The add is wrapped in a transaction, and the changing and changed notifications
				// make the designer host record the bar's modification.
				dt = host.CreateTransaction( "Add Band" );
				cc.OnComponentChanging( m_Bar, null );
				m_Bar.Bands.Add( band );
				cc.OnComponentChanged( m_Bar, null, null, null );
				dt.Commit();

				UnhookChildControls( band );
			}
		}

		private void ComponentRemoving( object sender , ComponentEventArgs e)
		{
			IDesignerHost	host = ( IDesignerHost )GetService( typeof( IDesignerHost ) );
			IComponentChangeService		cc = ( IComponentChangeService ) GetService( typeof( IComponentChangeService ) );
			Band band;

			if( e.Component as Band != null )
			{
				band = e.Component as Band;
				// Only bands that this bar holds are taken out of its collection.
				if( m_Bar.Bands.Contains( band ) )
				{
					cc.OnComponentChanging( m_Bar, null );
					m_Bar.Bands.Remove( band );
					cc.OnComponentChanged( m_Bar, null, null, null );
				}
			}

			if( e.Component == m_Bar )
			{
				// Runs backward because each Remove shifts later indices. Each band is also
				// destroyed along with the bar.
				for( int i = m_Bar.Bands.Count - 1 ; i >= 0 ; i-- )
				{
					band = m_Bar.Bands[ i ];
					cc.OnComponentChanging( m_Bar, null );
					m_Bar.Bands.Remove( band );
					host.DestroyComponent( band );
					cc.OnComponentChanged( m_Bar, null, null, null );
				}
			}

		}
	}
	#endregion
}
