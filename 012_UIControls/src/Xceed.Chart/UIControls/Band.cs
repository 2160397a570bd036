/*
 * A collapsible section hosted in a PanelBar, made of a caption button docked at the top and a
 * lazily created ContainerPanel. At run time, every other child control added to the band is moved
 * into that panel. Clicking the caption of a collapsed band calls Expand, which marks the
 * currently expanded band as collapsed, marks this band as expanded and asks the PanelBar to lay
 * the bands out again. GetExpandHeight works out the height an expanded band gets from the
 * parent's height minus all caption heights. AnimateExpand moves height from the expanded band to
 * this one step by step, on a worker thread that marshals the work back to the UI thread through
 * Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    /// <summary>
    /// Summary description for Band.
    /// </summary>
    [ToolboxItem( false )]
    [Designer( typeof( Xceed.Chart.UIControls.BandDesigner ) )]
    public class Band : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Expand and Animating write this field directly, which bypasses the guards in the State
        /// setter.
        /// </summary>
        internal Xceed.Chart.UIControls.BandState m_State;
        internal Xceed.Chart.UIControls.ContainerPanel m_Container;
        internal int m_iAnimateSpeed;
        internal Xceed.Chart.UIControls.BandCaptionButton m_Caption;
        /// <summary>
        /// Besides sizing the caption, this value is the collapsed height used by GetExpandHeight
        /// and by the Animating loop.
        /// </summary>
        internal int m_iCaptionHeight;
        internal string m_Description;

        public Band()
        {
            SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            SetStyle( ControlStyles.UserPaint, true );
            SetStyle( ControlStyles.DoubleBuffer, true );

            m_iAnimateSpeed = 20;
            m_iCaptionHeight = 22;

            // The caption is created and parented here, but its Click handler is only attached in
            // OnLoad.
            m_Caption = new BandCaptionButton();
            m_Caption.Height = m_iCaptionHeight;
            m_Caption.Dock = DockStyle.Top;
            m_Caption.Parent = this;

        }

        private void CaptionClicked( object sender, EventArgs e )
        {
            if ( m_State == BandState.Collapsed )
                Expand();
        }

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            m_Caption.Click += new EventHandler( CaptionClicked );
            // Sending the caption to the back of the z-order makes docking place it first, so it
            // takes the top edge above the container.
            m_Caption.SendToBack();
        }

        protected override void OnControlAdded( ControlEventArgs e )
        {
            base.OnControlAdded( e );

            // The band's own caption and container are left where they are, so adding the
            // container does not trigger another move.
            if ( e.Control == m_Caption || e.Control == m_Container )
                return;

            m_Caption.SendToBack();
            // In the designer, added controls stay directly on the band.
            if ( DesignMode )
                return;

            if ( m_Container == null )
            {
                m_Container = new ContainerPanel();
                Controls.Add( m_Container );
            }

            // A control has only one parent, so adding it here removes it from the band's own
            // Controls.
            m_Container.Controls.Add( e.Control );
        }

        internal Xceed.Chart.UIControls.BandCaptionButton CaptionButton
        {
            get { return m_Caption; }
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        [DefaultValue( typeof( DockStyle ), "Top" )]
        [Browsable( false )]
        public new DockStyle Dock
        {
            get { return base.Dock; }
            set
            {
                // Any DockStyle other than Top is silently ignored.
                if ( value != DockStyle.Top )
                    return;

                base.Dock = value;
            }
        }

        [
        Browsable( false ),
        EditorBrowsable( EditorBrowsableState.Never )
        ]
        public ContainerPanel ContainerPanel
        {
            get
            {
                // This creates the panel the same way OnControlAdded does, so whichever path runs
                // first, the band ends up with one container.
                if ( m_Container == null )
                {
                    m_Container = new ContainerPanel();
                    Controls.Add( m_Container );
                }
                return m_Container;
            }
        }

        [
        DefaultValue( null ),
        Category( "Xceed Band" ),
        Description( "Gets or sets the description for a Band object. The description will appear as a tooltip as the user moves the mouse over the caption of the band." )
        ]
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                // The caption's tooltip is updated as soon as the description changes.
                m_Caption.m_ToolTip.SetToolTip( m_Caption, m_Description );
            }
        }

        public int CaptionImageIndex
        {
            get { return m_Caption.m_iImageIndex; }
            set
            {
                m_Caption.m_iImageIndex = value;
                m_Caption.Refresh();
            }
        }

        [
        DefaultValue( null ),
        Category( "Xceed Band" ),
        Description( "Gets or sets the caption for the band" )
        ]
        public string Caption
        {
            get { return m_Caption.Text; }
            set
            {
                m_Caption.Text = value;
                m_Caption.Refresh();
            }
        }

        [
        DefaultValue( 22 ),
        Category( "Xceed Band" ),
        Description( "Gets or sets the height of the band caption." )
        ]
        public int CaptionHeight
        {
            get { return m_iCaptionHeight; }
            set
            {
                m_iCaptionHeight = value;
                m_Caption.Height = value;
            }
        }

        [BrowsableAttribute( false )]
        public BandState State
        {
            get { return m_State; }
            set
            {
                // The setter only changes a band that is not already expanded, and only while the
                // parent reports no expanded band. The cast throws InvalidCastException if the
                // parent is not a PanelBar.
                if ( m_State == value )
                    return;

                if ( m_State == BandState.Expanded )
                    return;

                if ( ( (PanelBar)Parent ).GetExpandedBand() != null )
                    return;

                m_State = value;
            }
        }

        internal void Expand()
        {
            // Outside a PanelBar this does nothing.
            PanelBar parent = Parent as PanelBar;
            if ( parent == null )
                return;

            Band expandedBand = parent.GetExpandedBand();
            // The old band is marked collapsed before ArrangeBands runs, so the layout sees only
            // this band as expanded; both captions are then refreshed to show their new state.
            if ( expandedBand != null )
                expandedBand.m_State = BandState.Collapsed;

            m_State = BandState.Expanded;
            parent.ArrangeBands();
            if ( expandedBand != null )
                expandedBand.m_Caption.Refresh();

            m_Caption.Refresh();
        }

        internal int GetExpandHeight()
        {
            PanelBar parent = Parent as PanelBar;
            if ( parent == null )
                return 0;

            int height = 0;

            // Each child is cast to Band and adds its caption height minus 1. Example: 3 bands
            // with 22-pixel captions, parent height 300 and m_iBorderOffset 2 give height 63,
            // borderOffset 6 and h = 300 - 63 + 22 - 6 = 253.
            foreach ( Band band in parent.Controls )
                height += band.m_iCaptionHeight - 1;

            int borderOffset = parent.m_iBorderOffset * 2 + 2;
            int h = parent.Height - height + m_iCaptionHeight - borderOffset;
            // The result is never less than the caption height.
            return Math.Max( m_iCaptionHeight, h );
        }

        protected virtual void AnimateExpand()
        {
            Band expandedBand = ( (PanelBar)Parent ).GetExpandedBand();
            // When no band is expanded, this band expands at once, without animation.
            if ( expandedBand == null )
            {
                m_State = BandState.Expanded;
                ( (PanelBar)Parent ).ArrangeBands();
                return;
            }

            Thread.Sleep( 0 );

            ThreadStart ts = new ThreadStart( Animating );
            // The worker thread only calls Animating, which invokes itself back onto the UI
            // thread.
            Thread th = new Thread( ts );
            th.Start();
        }

        internal void Animating()
        {
            if ( InvokeRequired )
            {
                // Invoke blocks the worker thread until the UI-thread call finishes.
                Invoke( new ThreadStart( Animating ) );
                return;
            }

            Band expandedBand = ( (PanelBar)Parent ).GetExpandedBand();
            // AutoScroll is turned off on both panels while their heights change, and turned back
            // on after the loop.
            ContainerPanel.AutoScroll = false;
            expandedBand.ContainerPanel.AutoScroll = false;

            int expandedBandIndex = Parent.Controls.IndexOf( expandedBand );
            int myIndex = Parent.Controls.IndexOf( this );

            // The step is 5 pixels times the index gap minus one, with at least 5. Example:
            // expanded band at index 0 and this band at index 3 gives 5 * |0 - 3 - 1| = 20;
            // indexes 2 and 1 give max(1, 0) = 1, so the step is 5.
            int offset = 5 * Math.Max( 1, Math.Abs( expandedBandIndex - myIndex - 1 ) );

            // The loop shrinks the expanded band until it is one pixel taller than its caption,
            // and the last step is clamped to land exactly there. Example: height 30, caption 22,
            // step 20: 30 - 20 = 10 <= 23, so the step becomes 7 and the height ends at 23.
            while ( expandedBand.Height > expandedBand.m_iCaptionHeight + 1 )
            {
                if ( expandedBand.Height - offset <= expandedBand.m_iCaptionHeight + 1 )
                    offset = expandedBand.Height - expandedBand.m_iCaptionHeight - 1;

                // If this band comes after the expanded band, the controls from this band's index
                // back to the one just after the expanded band move up. Otherwise, the controls
                // after this band, through the expanded band, move down.
                if ( myIndex > expandedBandIndex )
                {
                    expandedBand.Height -= offset;
                    Height += offset;
                    for ( int i = myIndex ; i > expandedBandIndex ; i-- )
                    {
                        Control c = Parent.Controls[i];
                        c.Location = new Point( c.Location.X, c.Location.Y - offset );
                    }
                }
                else
                {
                    for ( int i = myIndex + 1 ; i <= expandedBandIndex ; i++ )
                    {
                        Control c = Parent.Controls[i];
                        c.Location = new Point( c.Location.X, c.Location.Y + offset );
                    }

                    expandedBand.Height -= offset;
                    Height += offset;
                }
            }

            // The states are swapped only after the loop, so during the animation GetExpandedBand
            // still reports the old band.
            m_State = BandState.Expanded;
            expandedBand.m_State = BandState.Collapsed;
            m_Caption.Refresh();
            expandedBand.m_Caption.Refresh();

            ContainerPanel.AutoScroll = true;
            expandedBand.ContainerPanel.AutoScroll = true;

            Thread.Sleep( 0 );
        }
    }
}
