/*
 * Builds a page from the library's UI controls and ties them to a few shared fields: the colour,
 * the dash style, the font name, and the Count and Bold commands. Preview_Paint reads those fields
 * to draw a sample on the preview tab. Toolbar buttons, popup menus, combo boxes, the ruler and
 * the keyboard all act by changing those fields or running commands; they then report in the
 * status bar and invalidate the preview so it repaints. BuildToolBar runs last in the constructor
 * because it needs the status bar, the command bar and the preview, and it creates the command
 * manager that ProcessCmdKey calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UI = Xceed.Chart.UIControls;

namespace ChartExample
{
	// The tab of the library's UI controls (Xceed.Chart.UIControls): a command bar whose
	// toolbar runs commands (also by Ctrl+N and Ctrl+B), drops a colour and a pen popup and
	// hosts a combo box; a panel bar of bands; a vertical ruler; the library's tab control.
	class UIControlsPage : TabPage
	{
		internal UI.StatusBar m_StatusBar;
		internal UI.CommandBar m_CommandBar;
		internal ExampleCommandManager m_Manager;
		internal UI.PanelBar m_PanelBar;
		internal UI.VerticalRuler m_Ruler;
		internal UI.TabControl m_Tabs;
		internal Panel m_Preview;
		internal Color m_Color = Color.SteelBlue;
		internal DashStyle m_Dash = DashStyle.Solid;
		internal string m_FontName = "Arial";
		internal ExampleCommand m_Count, m_Bold;

		public UIControlsPage()
		{
			Text = "UI controls";

			// Docked controls are laid out in reverse order of adding. The tab control, added
			// first, therefore fills whatever the panel bar on the far left, the ruler and the
			// bars leave free.
			m_Tabs = new UI.TabControl();
			m_Tabs.Dock = DockStyle.Fill;
			m_Preview = new Panel();
			m_Preview.Paint += new PaintEventHandler( Preview_Paint );
			AddPage( "Preview", m_Preview );
			UI.GroupBox group = new UI.GroupBox();
			group.Text = "Group box";
			group.Bounds = new Rectangle( 10, 10, 260, 120 );
			UI.ComboBox combo = new UI.ComboBox();
			combo.Items.AddRange( new object[] { "DarkRed", "ForestGreen", "MidnightBlue" } );
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Bounds = new Rectangle( 10, 30, 200, 21 );
			// The combo's command takes its parameter as a colour name. It has id 5 and image -1,
			// and it is not one of the commands given to the command manager.
			combo.Command = new ExampleCommand( 5, "Pick a named colour", -1, null, delegate( object p ) { SetColor( Color.FromName( ( string )p ) ); } );
			group.Controls.Add( combo );
			Panel groupPage = new Panel();
			groupPage.Controls.Add( group );
			AddPage( "Group box", groupPage );
			Controls.Add( m_Tabs );

			m_Ruler = new UI.VerticalRuler();
			m_Ruler.Dock = DockStyle.Left;
			// The top indent cannot be dragged; Preview_Paint reads the ruler's top and bottom
			// margins.
			m_Ruler.EnableRuler( UI.RulerChange.TopIndent, false );
			m_Ruler.RulerDrag += new UI.RulerEventHandler( Ruler_Drag );
			Controls.Add( m_Ruler );

			m_PanelBar = new UI.PanelBar();
			m_PanelBar.Dock = DockStyle.Left;
			m_PanelBar.Width = 190;
			UI.ListBox list = new UI.ListBox();
			list.Items.Add( "Charts" );
			list.Items.Add( "Series" );
			list.Items.Add( "Axes" );
			list.Bounds = new Rectangle( 4, 4, 170, 90 );
			list.SelectedIndexChanged += delegate { Status( "List: " + list.SelectedItem ); };
			AddBand( "Lists", "An owner-drawn list box", list );
			UI.Button plain = new UI.Button();
			plain.Text = "Default";
			plain.Bounds = new Rectangle( 8, 8, 100, 26 );
			plain.Click += delegate { Status( "Default button clicked" ); };
			UI.Button rounded = new UI.Button();
			rounded.Text = "Rounded";
			rounded.Style = UI.ButtonStyle.Rounded;
			rounded.Bounds = new Rectangle( 8, 42, 100, 26 );
			rounded.Click += delegate { Status( "Rounded button clicked" ); };
			AddBand( "Buttons", "Owner-drawn buttons", plain, rounded );
			UI.NumericUpDown number = new UI.NumericUpDown();
			number.Bounds = new Rectangle( 8, 8, 100, 20 );
			UI.MeasurementNumericUpDown inches = new UI.MeasurementNumericUpDown();
			inches.MeasurementUnit = Xceed.Chart.Utilities.MeasurementUnit.Inches;
			inches.Value = 2.5m;
			inches.Bounds = new Rectangle( 8, 36, 100, 20 );
			AddBand( "Numbers", "Numeric up-downs", number, inches );
			// Index 1 is the second band added, "Buttons", which starts expanded.
			m_PanelBar.Bands[1].State = UI.BandState.Expanded;
			Controls.Add( m_PanelBar );

			m_CommandBar = new UI.CommandBar();
			Controls.Add( m_CommandBar );
			m_StatusBar = new UI.StatusBar();
			Controls.Add( m_StatusBar );

			BuildToolBar();
		}

		internal void AddPage( string caption, Control content )
		{
			UI.TabPage page = new UI.TabPage();
			page.Caption = caption;
			page.ToolTipText = caption;
			content.Dock = DockStyle.Fill;
			page.Controls.Add( content );
			m_Tabs.TabPages.Add( page );
		}

		internal void AddBand( string caption, string description, params Control[] controls )
		{
			UI.Band band = new UI.Band();
			band.Caption = caption;
			band.Description = description;
			m_PanelBar.Bands.Add( band );
			foreach( Control c in controls )
				band.Controls.Add( c );
		}

		internal void BuildToolBar()
		{
			ImageList images = new ImageList();
			images.ImageSize = new Size( 16, 16 );
			// The order of the glyphs gives the image indexes the commands use: 0 for Count, 1 for
			// Bold, 2 for Colour and 3 for Pen.
			images.Images.Add( Glyph( "+", Color.DarkGreen ) );
			images.Images.Add( Glyph( "B", Color.Black ) );
			images.Images.Add( Glyph( "■", Color.SteelBlue ) );
			images.Images.Add( Glyph( "—", Color.Black ) );

			// Execute increments m_iRuns before the action runs, so the first click or Ctrl+N
			// shows "Count: 1".
			m_Count = new ExampleCommand( 1, "Count", 0, new UI.Shortcut( Keys.N, Keys.Control ), delegate( object p ) { Status( "Count: " + ( m_Count.m_iRuns ) ); m_Preview.Invalidate(); } );
			m_Bold = new ExampleCommand( 2, "Bold", 1, new UI.Shortcut( Keys.B, Keys.Control ), delegate( object p ) { m_Preview.Invalidate(); } );
			// As a check command, Bold flips m_bChecked on each Execute. IsChecked reports that
			// state to the toggle button, and Preview_Paint reads it to choose the bold font.
			m_Bold.m_bCheck = true;
			// Colour and Pen have no action; their changes come from the events of their drop
			// menus.
			ExampleCommand color = new ExampleCommand( 3, "Colour", 2, null, null );
			UI.ColorPopupWindow colors = new UI.ColorPopupWindow();
			colors.StatusBar = m_StatusBar;
			colors.ColorChanged += delegate { SetColor( colors.Color ); };
			color.m_DropMenu = colors;
			ExampleCommand pen = new ExampleCommand( 4, "Pen", 3, null, null );
			UI.PopupWindow pens = new UI.PopupWindow();
			pens.StatusBar = m_StatusBar;
			foreach( DashStyle d in new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot } )
			{
				UI.PenPopupItem item = new UI.PenPopupItem();
				item.Param = d;
				item.Text = d.ToString();
				pens.MenuItems.Add( item );
			}
			// Each pen item carries its DashStyle in Param, and the handler reads it back from the
			// clicked item, which is the sender.
			pens.MenuItemClicked += delegate( object sender, EventArgs e ) { m_Dash = ( DashStyle )( ( UI.PopupItem )sender ).Param; Status( "Pen: " + m_Dash ); m_Preview.Invalidate(); };
			pen.m_DropMenu = pens;
			ExampleCommand font = new ExampleCommand( 6, "Font", -1, null, delegate( object p ) { m_FontName = ( string )p; m_Preview.Invalidate(); } );
			UI.ComboBox fonts = new UI.ComboBox();
			fonts.Items.AddRange( new object[] { "Arial", "Courier New", "Times New Roman" } );
			fonts.DropDownStyle = ComboBoxStyle.DropDownList;
			fonts.Width = 130;
			// The command and the combo refer to each other. The combo holds the command, and
			// GetCommandControl returns the combo for the toolbar's Control-style button.
			fonts.Command = font;
			font.m_Control = fonts;

			foreach( ExampleCommand c in new ExampleCommand[] { m_Count, m_Bold, color, pen, font } )
				c.ImageList = images;

			UI.ToolBar toolBar = new UI.ToolBar( "Standard" );
			toolBar.Buttons.Add( new UI.ToolBarButton( m_Count, UI.ToolBarButtonStyle.Push ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( m_Bold, UI.ToolBarButtonStyle.Toggle ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( null, UI.ToolBarButtonStyle.Separator ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( color, UI.ToolBarButtonStyle.DropDown ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( pen, UI.ToolBarButtonStyle.DropDown ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( null, UI.ToolBarButtonStyle.Separator ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( font, UI.ToolBarButtonStyle.Control ) );
			m_CommandBar.AddToolBar( toolBar, 0 );

			// The manager gets the five toolbar commands but not the group box combo's command. It
			// is created at the end of construction, which is when ProcessCmdKey can first use it.
			m_Manager = new ExampleCommandManager( m_Count, m_Bold, color, pen, font );
			m_Manager.SetCommandBar( m_CommandBar );
		}

		internal static Bitmap Glyph( string text, Color color )
		{
			// The glyph is 16 by 16 to match the image list's ImageSize, and its text is centred.
			Bitmap bmp = new Bitmap( 16, 16 );
			using( Graphics g = Graphics.FromImage( bmp ) )
			using( Font f = new Font( "Arial", 10, FontStyle.Bold ) )
			using( SolidBrush b = new SolidBrush( color ) )
			{
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString( text, f, b, new RectangleF( 0, 0, 16, 16 ), format );
			}
			return bmp;
		}

		internal void SetColor( Color color )
		{
			m_Color = color;
			Status( "Colour: " + color.Name );
			m_Preview.Invalidate();
		}

		internal void Status( string text )
		{
			m_StatusBar.MainPanel.Text = text;
			m_StatusBar.Invalidate();
		}

		// Keyboard shortcuts go to the command manager first.
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// The manager sees each key before the page does, and a key it handles stops here.
			if( m_Manager.ProcessCmdKey( keyData ) )
				return true;
			return base.ProcessCmdKey( ref msg, keyData );
		}

		void Ruler_Drag( object sender, UI.RulerEventArgs e )
		{
			Status( e.RulerChange + ": " + e.CurrentPosition );
			m_Preview.Invalidate();
		}

		void Preview_Paint( object sender, PaintEventArgs e )
		{
			Graphics g = e.Graphics;
			// The ruler's margins set the top and bottom of the filled bar. The bottom is held 10
			// pixels above the panel's edge, and the height never goes below zero. For a 200-pixel
			// panel with top 30 and bottom margin 250, the bar runs from 30 to 190, 160 pixels
			// high.
			float top = m_Ruler.TopMargin, bottom = Math.Min( m_Ruler.BottomMargin, m_Preview.Height - 10 );
			using( SolidBrush b = new SolidBrush( m_Color ) )
				g.FillRectangle( b, 20, top, 160, Math.Max( 0, bottom - top ) );
			using( Pen p = new Pen( Color.Black, 3 ) )
			{
				p.DashStyle = m_Dash;
				g.DrawLine( p, 200, top, 380, top );
			}
			// The text is bold when the Bold command is checked, and it shows Count's run total.
			using( Font f = new Font( m_FontName, 14, m_Bold.m_bChecked ? FontStyle.Bold : FontStyle.Regular ) )
				g.DrawString( "Count: " + m_Count.m_iRuns, f, Brushes.Black, 200, top + 10 );
		}
	}

	// A command of the example: runs its action, counts its runs, toggles when it is a check.
	class ExampleCommand : UI.Command
	{
		internal Action<object> m_Action;
		internal int m_iRuns;
		internal bool m_bCheck, m_bChecked;
		internal UI.PopupWindow m_DropMenu;
		internal Control m_Control;

		public ExampleCommand( int id, string description, int image, UI.Shortcut shortcut, Action<object> action )
		{
			m_CommandID = id;
			m_Description = description;
			m_iImageIndex = image;
			m_Shortcut = shortcut;
			m_Action = action;
		}

		/// <summary>
		/// Every run counts and returns true, including runs of commands with no action.
		/// OnCommandExecuted comes after the action.
		/// </summary>
		public override bool Execute( object param )
		{
			m_iRuns++;
			if( m_bCheck )
				m_bChecked = !m_bChecked;
			if( m_Action != null )
				m_Action( param );
			OnCommandExecuted();
			return true;
		}

		public override bool IsChecked() { return m_bChecked; }
		public override UI.PopupWindow GetDropMenu() { return m_DropMenu; }
		public override Control GetCommandControl() { return m_Control; }
	}

	class ExampleCommandManager : UI.CommandManager
	{
		/// <summary>
		/// InitCommands runs once the commands are in m_arrCommands.
		/// </summary>
		public ExampleCommandManager( params UI.Command[] commands )
		{
			m_arrCommands.AddRange( commands );
			InitCommands();
		}
	}
}
