/*
 * Borderless, dark, 15 percent opaque window with no taskbar entry, shown at given bounds as a
 * drop shadow. CreateShadowRegion sets its clip region. It stays inactive when clicked.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	internal partial class PopupWindowShadow: Form
	{
		internal Int32			m_iShadowOffset;
		internal Rectangle		m_Caller;
		internal Rectangle 		m_Parent;

		public PopupWindowShadow( Rectangle shadowBounds, Rectangle callerBounds, Rectangle parentBounds, int shadowOffset )
		{
			InitializeComponent();
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.Selectable, false );
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			MinimumSize = new Size( 1, 1 );

			m_iShadowOffset = shadowOffset;
			m_Caller = callerBounds;
			m_Parent = parentBounds;
			Bounds = shadowBounds;
			SetRegion();
		}

		internal void SetRegion()
		{
			Region = CreateShadowRegion();
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PopupWindowShadow";
			this.Opacity = 0.15;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

		}
		//OVERRIDES
		protected override void WndProc( ref Message m )
		{
			switch( m.Msg )
			{
				case (( int )Msg.WM_MOUSEACTIVATE):
					//doesn't activate the Window
					m.Result = ( IntPtr ) ( 3 );  //(int)MouseActivate.MA_NOACTIVATE
					// Returning without calling the base leaves the message's default handling
					// unrun, so the shadow never takes activation from the current window.
					return;
			}
			base.WndProc(ref m);
		}
	}
}
