/*
 * Hosts a tab strip for MDI child forms beside a panel holding scroll-left, scroll-right and close
 * buttons at the container's right edge. The strip is created here, kept as tall as the container,
 * and starts at the origin; scrolling shifts it horizontally so that its Left becomes negative.
 * Each layout pass runs UpdateButtonsPanel, then places the buttons, then UpdateButtonsState,
 * which enables them from the strip's position and tab count. When the strip's selection changes,
 * SelectedTabChanged is raised with the selected tab's form as the sender.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion


namespace Xceed.Chart.UIControls
{
  [Serializable]
	[EditorBrowsable( EditorBrowsableState.Never )]
  public class MdiTabStripContainer : TabStripContainer
  {
    /// <summary>
    /// The sender passed to handlers is the newly selected tab's form, not this container.
    /// </summary>
    public event EventHandler SelectedTabChanged;

    internal override void CreateStripCore()
    {
      m_Strip = new MdiTabStrip();
      // This handler turns the strip's selection change into this container's SelectedTabChanged
      // event.
      m_Strip.SelectedTabChanged += new EventHandler( Strip_SelectedTabChanged );
      m_Strip.Parent = this;
		  m_Strip.Location = new Point( 0, 0 );
    }

    protected override void OnResize( EventArgs e )
    {
      base.OnResize( e );

      if( m_Strip.Height != this.Height )
        m_Strip.Height = this.Height;

      UpdateButtons();
    }

    protected override void OnParentChanged(EventArgs e)
    {
      if (this.Parent != null)
        this.UpdateBackColor();
    }

    protected override void OnParentBackColorChanged(EventArgs e)
    {
      this.UpdateBackColor();
    }

    protected override void OnSystemColorsChanged(EventArgs e)
    {
      this.UpdateBackColor();
    }

    protected override void OnPaint( PaintEventArgs e )
		{
      // Draws a one-pixel light line along the bottom edge, running from the strip's right end to
      // the container's right edge.
      e.Graphics.DrawLine( SystemPens.ControlLightLight, m_Strip.Right, this.Height - 1, this.Width, this.Height - 1 );
		}

		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			// When the container widens while the strip is scrolled left, the extra width scrolls
			// the strip back toward 0 but never past it: with Left -30, a gain of 50 gives Left 0
			// and a gain of 10 gives Left -20.
			if( width > this.Width && m_Strip.Left < 0 )
			{
				int delta = width - this.Width;

				if( m_Strip.Left + delta > 0 )
					m_Strip.Left = 0;
				else
					m_Strip.Left += delta;
			}

			base.SetBoundsCore( x, y, width, height, specified );
		}

    internal override void UpdateButtonsPanel()
    {
      if( m_ButtonClose.Parent == null )
        m_ButtonClose.Parent = m_ButtonsPanel;

      if( m_ButtonScrollLeft.Parent == null )
        m_ButtonScrollLeft.Parent = m_ButtonsPanel;

      if( m_ButtonScrollRight.Parent == null )
        m_ButtonScrollRight.Parent = m_ButtonsPanel;

			// Room for three buttons plus 6 pixels of spacing; 16-pixel buttons give a 54-pixel
			// panel, which is then pinned to the right edge.
			int width = ( 3 * m_ButtonSize.Width ) + 6;

			if( m_ButtonsPanel.Width != width )
				m_ButtonsPanel.Width = width;

			if( m_ButtonsPanel.Height != this.Height )
				m_ButtonsPanel.Height = this.Height;

			m_ButtonsPanel.Location = new Point( this.Width - m_ButtonsPanel.Width, 0 );
    }

    internal override void UpdateButtons()
    {
      this.UpdateButtonsPanel();

			Point location;
			// Centres the buttons vertically and places them left to right with 1-pixel gaps:
			// scroll left at x 1, then scroll right, then close.
			int Yoffset = ( m_ButtonsPanel.Height - m_ButtonSize.Height ) / 2;

			location = new Point( 1, Yoffset );
			m_ButtonScrollLeft.Bounds = new Rectangle( location, m_ButtonSize );
			
			location.X += m_ButtonSize.Width + 1;
			m_ButtonScrollRight.Bounds = new Rectangle( location, m_ButtonSize );
      
			location.X += m_ButtonSize.Width + 1;
			m_ButtonClose.Bounds = new Rectangle( location, m_ButtonSize );

			UpdateButtonsState();
		}

    internal override void UpdateButtonsState()
    {      
      // Scrolling left is possible only while the strip sits left of the origin, scrolling right
      // only while its right end is hidden behind the buttons panel, and close needs at least one
      // tab.
      m_ButtonScrollLeft.Enabled = m_Strip.Location.X < 0;
			m_ButtonScrollRight.Enabled = m_Strip.Right > m_ButtonsPanel.Left;
			m_ButtonClose.Enabled = m_Strip.m_arrTabs.Count > 0;
    }

    internal override void UpdateTabStrip()
    {
      m_Strip.CalcSize();
    }

    protected override void ButtonClose_Click( object sender, EventArgs e )
    {
      // Only an MdiTab selection can be closed; the tab leaves the list before its form is closed,
      // and the buttons are refreshed afterwards.
      MdiTab tab = m_Strip.m_SelectedTab as MdiTab;
      if( tab == null )
        return;

      m_Strip.m_arrTabs.Remove( tab );
      tab.m_Form.Close();
      UpdateButtons();
    }

    protected override void ButtonScrollLeft_Click( object sender, EventArgs e )
    {
			// Limits the step so that Left plus the step does not exceed 0: with Left -20 and an
			// amount of 50, the step becomes 20.
			int x = m_iScrollAmount;

			if( m_Strip.Left + x > 0 )
				x = -m_Strip.Left;

			ScrollStripLeft( x );

      UpdateButtonsState();
    }

    protected override void ButtonScrollRight_Click( object sender, EventArgs e )
    {
			int x = m_iScrollAmount;

      // Limits the step so the strip's right end stops at the panel's left edge: with Right 300,
      // panel Left 250 and an amount of 100, the step becomes 50.
      if ( m_Strip.Right - x < m_ButtonsPanel.Left )
				x = m_Strip.Right - m_ButtonsPanel.Left;

      ScrollStripRight( x );

      UpdateButtonsState();
    }

    public void AddTab( Form f )
    {
      MdiTab newTab = new MdiTab( m_Strip, f );
      m_Strip.m_arrTabs.Add( newTab );
    }

    public void RemoveTab( Form f )
    {
      // Removes only the first tab whose form matches; the break leaves the loop right after the
      // list is changed.
      foreach( MdiTab tab in m_Strip.m_arrTabs )
      {
        if( f == tab.m_Form )
        {
          m_Strip.m_arrTabs.Remove( tab );
          break;
        }
      }
    }

    public void SelectTab( Form f )
    {
      // Returns early when the form already owns the selected tab; otherwise it selects the first
      // matching tab that is not yet selected.
      if( m_Strip.m_SelectedTab != null && f == ( m_Strip.m_SelectedTab as MdiTab ).m_Form )
        return;

      foreach( MdiTab tab in m_Strip.m_arrTabs )
      {
        if( f == tab.m_Form && !tab.m_bSelected )
        {
          m_Strip.SetSelected( tab );

          break;
        }
      }
    }

    public void UpdateTabs()
    {
      UpdateButtons();
    }

    private void Strip_SelectedTabChanged( object sender, EventArgs e )
    {
      // No event is raised when the selection is cleared.
      if ( m_Strip.m_SelectedTab == null )
        return;

      Form f = ( m_Strip.m_SelectedTab as MdiTab ).m_Form;

      if( SelectedTabChanged != null )
        SelectedTabChanged( f, e );
    }
  }
}
