/*
 * Exercises controls of Xceed.Chart.UIControls by building them in code, firing their protected
 * handlers directly and checking the resulting state, drawn pixels or command runs. Small nested
 * subclasses expose protected members (popup, click, mouse, commit, edit), so a test can drive a
 * control without real input. CountCommand stands in for an application command: it counts its
 * runs and lets a test set enabled and checked state through plain fields. Controls whose layout
 * or painting needs a window are first put on a form by Show, and each such test disposes that
 * form at its end. The other tests work on controls that are never shown.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Ctl = Xceed.Chart.UIControls;

namespace Xceed.Chart.Tests
{
	// The jobs of Xceed.Chart.UIControls (part 012), driven through the library's own code.
	public class UIControlsTests
	{
		/// <summary>
		/// Looks up the named non-public instance method on Control itself and invokes it with the
		/// one argument, so OnClick or OnMouseDown run as if Windows had sent the message. Because
		/// the lookup is on Control, only handlers declared there can be named. A control's
		/// override still runs, since the reflected call dispatches virtually.
		/// </summary>
		static void Raise( Control c, string method, EventArgs e )
		{
			typeof( Control ).GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( c, new object[] { e } );
		}

		/// <summary>
		/// Puts the controls on a visible 600 by 500 form and pumps pending messages once, so
		/// handles, layout and first painting exist before a test reads positions or pixels. The
		/// caller owns the returned form and disposes it.
		/// </summary>
		static Form Show( params Control[] controls )
		{
			Form form = new Form();
			form.Size = new Size( 600, 500 );
			form.Controls.AddRange( controls );
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// A command that tests set through fields: m_iRuns and m_LastParam record each Execute,
		/// and m_bCheck makes every run flip m_bChecked. CanExecute and IsChecked report
		/// m_bCanExecute and m_bChecked.
		/// </summary>
		class CountCommand : Ctl.Command
		{
			internal int m_iRuns;
			internal bool m_bCheck, m_bChecked, m_bCanExecute = true;
			internal object m_LastParam;

			public CountCommand( int id, Ctl.Shortcut shortcut )
			{
				// Stores the id and shortcut in inherited fields; tests pass null where no key
				// should be bound.
				m_CommandID = id;
				m_Shortcut = shortcut;
			}

			public override bool Execute( object param )
			{
				m_iRuns++;
				m_LastParam = param;
				if( m_bCheck )
					m_bChecked = !m_bChecked;
				// Raised after the checked state flips, so anything listening reads the new state.
				OnCommandExecuted();
				return true;
			}

			public override bool CanExecute() { return m_bCanExecute; }
			public override bool IsChecked() { return m_bChecked; }
		}

		class Manager : Ctl.CommandManager
		{
			public Manager( params Ctl.Command[] commands )
			{
				// The commands go into the inherited list before InitCommands is called, so the
				// initialisation sees all of them.
				m_arrCommands.AddRange( commands );
				InitCommands();
			}
		}

		[Fact]
		public void PanelBar_CaptionClickExpandsItsBandAndCollapsesTheOther()
		{
			Ctl.PanelBar bar = new Ctl.PanelBar();
			bar.Bounds = new Rectangle( 0, 0, 200, 400 );
			Ctl.Band first = new Ctl.Band(), second = new Ctl.Band();
			bar.Bands.Add( first );
			bar.Bands.Add( second );
			// Starting with the first band expanded gives the click something to collapse.
			first.State = Ctl.BandState.Expanded;
			using( Form form = Show( bar ) )
			{
				// Raises OnClick on each WinForms button among the second band's children,
				// standing in for a click on its caption.
				foreach( Control c in second.Controls )
					if( c is System.Windows.Forms.Button )
						Raise( c, "OnClick", EventArgs.Empty );

				Assert.Equal( Ctl.BandState.Expanded, second.State );
				Assert.Equal( Ctl.BandState.Collapsed, first.State );
				Assert.Same( second, bar.GetExpandedBand() );
				// After the swap the expanded band is the taller one and still lies below the
				// first band, so a band's order in the bar does not change with its state.
				Assert.True( second.Height > first.Height );
				Assert.True( second.Top > first.Top );
			}
		}

		[Fact]
		public void CommandBar_SaveAndLoadStateRebuildsToolBarsFromTheManager()
		{
			CountCommand open = new CountCommand( 1, null ), save = new CountCommand( 2, null );
			Ctl.CommandBar bar = new Ctl.CommandBar();
			Manager manager = new Manager( open, save );
			manager.SetCommandBar( bar );
			Ctl.ToolBar toolBar = new Ctl.ToolBar( "Standard" );
			toolBar.Buttons.Add( new Ctl.ToolBarButton( open, Ctl.ToolBarButtonStyle.Push ) );
			toolBar.Buttons.Add( new Ctl.ToolBarButton( save, Ctl.ToolBarButtonStyle.Toggle ) );
			bar.AddToolBar( toolBar, 0 );

			// SaveState writes the toolbars into this stream; rewinding it before LoadState lets
			// the load read from the start.
			MemoryStream stream = new MemoryStream();
			Assert.True( bar.SaveState( stream ) );
			// Clearing the toolbars, and checking that GetToolBar then returns null, proves the
			// toolbar read afterwards was rebuilt by LoadState and not left over.
			bar.ClearToolBars();
			Assert.Null( bar.GetToolBar( "Standard" ) );
			stream.Position = 0;
			Assert.True( bar.LoadState( stream ) );

			Ctl.ToolBar loaded = bar.GetToolBar( "Standard" );
			Assert.Equal( 2, loaded.Buttons.Count );
			// Assert.Same shows that the rebuilt button refers to the very command object the
			// manager holds, and the button's style comes back with it.
			Assert.Same( save, loaded.Buttons[1].Command );
			Assert.Equal( Ctl.ToolBarButtonStyle.Toggle, loaded.Buttons[1].Style );
		}

		[Fact]
		public void CommandManager_ShortcutRunsTheCommandAndUpdatesItsButton()
		{
			// Ctrl+B is bound to command 7, and m_bCheck makes each run toggle its checked state,
			// which the toggle button mirrors.
			CountCommand bold = new CountCommand( 7, new Ctl.Shortcut( Keys.B, Keys.Control ) );
			bold.m_bCheck = true;
			Ctl.CommandBar bar = new Ctl.CommandBar();
			Manager manager = new Manager( bold );
			manager.SetCommandBar( bar );
			Ctl.ToolBar toolBar = new Ctl.ToolBar( "Format" );
			Ctl.ToolBarButton button = new Ctl.ToolBarButton( bold, Ctl.ToolBarButtonStyle.Toggle );
			toolBar.Buttons.Add( button );
			bar.AddToolBar( toolBar, 0 );

			// ProcessCmdKey takes the combined key value. A match runs the command once and
			// reports the key as handled; the run leaves the command checked, so its button shows
			// pushed.
			Assert.True( manager.ProcessCmdKey( Keys.Control | Keys.B ) );
			Assert.Equal( 1, bold.m_iRuns );
			Assert.True( button.Pushed );
			// No command has Ctrl+N, so the key is reported unhandled and the run count stays at
			// one.
			Assert.False( manager.ProcessCmdKey( Keys.Control | Keys.N ) );
			Assert.Equal( 1, bold.m_iRuns );
		}

		[Fact]
		public void Shortcut_ShowsItsModifiersAndKey()
		{
			// Modifiers come first, joined by plus signs, and some keys get short names: Delete
			// shows as Del, the top-row D5 as 5 and the keypad Add as Numpad+.
			Assert.Equal( "Ctrl+Shift+D", new Ctl.Shortcut( Keys.D, Keys.Control | Keys.Shift ).ToString() );
			Assert.Equal( "Alt+5", new Ctl.Shortcut( Keys.D5, Keys.Alt ).ToString() );
			Assert.Equal( "Ctrl+Del", new Ctl.Shortcut( Keys.Delete, Keys.Control ).ToString() );
			Assert.Equal( "Ctrl+Down", new Ctl.Shortcut( Keys.Down, Keys.Control ).ToString() );
			Assert.Equal( "Ctrl+Numpad+", new Ctl.Shortcut( Keys.Add, Keys.Control ).ToString() );
		}

		/// <summary>
		/// Exposes the protected OnPopup, so the test can open the parent menu and let its items
		/// refresh from their commands.
		/// </summary>
		class PoppingMenuItem : Ctl.OwnerDrawMenuItem
		{
			public PoppingMenuItem( string text ) : base( text ) { }
			public void Popup() { OnPopup( EventArgs.Empty ); }
		}

		[Fact]
		public void OwnerDrawMenuItem_FollowsItsCommandRunsItAndDescribesIt()
		{
			CountCommand bold = new CountCommand( 7, new Ctl.Shortcut( Keys.B, Keys.Control ) );
			// The command starts checked and unable to run, so the first popup must show the item
			// checked and disabled.
			bold.m_bChecked = true;
			bold.m_bCanExecute = false;
			Ctl.StatusBar status = new Ctl.StatusBar();
			PoppingMenuItem format = new PoppingMenuItem( "Format" );
			Ctl.OwnerDrawMenuItem item = new Ctl.OwnerDrawMenuItem( "Bold" );
			item.Command = bold;
			item.Param = "selection";
			item.Description = "Makes the selection bold";
			item.StatusBar = status;
			format.MenuItems.Add( item );

			// Each popup reads CanExecute and IsChecked again, which is why the second popup
			// enables the item once m_bCanExecute is true.
			format.Popup();
			Assert.False( item.Enabled );
			Assert.True( item.Checked );
			bold.m_bCanExecute = true;
			format.Popup();
			Assert.True( item.Enabled );

			// Selecting the item puts its Description into the status bar's main panel. Clicking
			// it runs the command with Param as the argument.
			item.PerformSelect();
			Assert.Equal( "Makes the selection bold", status.MainPanel.Text );
			item.PerformClick();
			Assert.Equal( 1, bold.m_iRuns );
			Assert.Equal( "selection", bold.m_LastParam );
		}

		[Fact]
		public void ToolBar_ButtonClickRunsItsCommandOnlyWhenItCanExecute()
		{
			CountCommand count = new CountCommand( 1, null );
			Ctl.ToolBar toolBar = new Ctl.ToolBar( "Standard" );
			Ctl.ToolBarButton button = new Ctl.ToolBarButton( count, Ctl.ToolBarButtonStyle.Push );
			toolBar.Buttons.Add( button );
			// The click lands at the centre of the button's rectangle, and both the down and the
			// up are raised, as a real click delivers them.
			Rectangle r = button.Rectangle;
			MouseEventArgs click = new MouseEventArgs( MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0 );

			Raise( toolBar, "OnMouseDown", click );
			Raise( toolBar, "OnMouseUp", click );
			Assert.Equal( 1, count.m_iRuns );

			// UpdateFromCommand reads CanExecute again and disables the button; after that the
			// same click leaves the count at one.
			count.m_bCanExecute = false;
			button.UpdateFromCommand();
			Assert.False( button.Enabled );
			Raise( toolBar, "OnMouseDown", click );
			Raise( toolBar, "OnMouseUp", click );
			Assert.Equal( 1, count.m_iRuns );
		}

		/// <summary>
		/// Exposes the protected OnItemClicked, so a swatch can be clicked without mouse input.
		/// </summary>
		class ClickableColorPopup : Ctl.ColorPopupWindow
		{
			public void Click( Ctl.PopupItem item ) { OnItemClicked( item ); }
		}

		[Fact]
		public void ColorPopupWindow_SwatchClickChangesTheColorAndInitColorChecksIt()
		{
			ClickableColorPopup popup = new ClickableColorPopup();
			int changes = 0;
			popup.ColorChanged += delegate { changes++; };

			// Finds the red swatch among the items, which the popup already holds right after
			// construction.
			Ctl.ColorPopupItem red = null;
			foreach( Ctl.PopupItem item in popup.MenuItems )
				if( item is Ctl.ColorPopupItem && ( ( Ctl.ColorPopupItem )item ).Color == Color.Red )
					red = ( Ctl.ColorPopupItem )item;
			// One click sets Color and raises ColorChanged exactly once.
			popup.Click( red );
			Assert.Equal( Color.Red, popup.Color );
			Assert.Equal( 1, changes );

			// InitColor marks the matching swatch checked and leaves the first item unchecked.
			popup.InitColor( Color.Red );
			Assert.True( red.Checked );
			Assert.False( ( ( Ctl.PopupItem )popup.MenuItems[0] ).Checked );
		}

		/// <summary>
		/// Searches the control tree depth first for a TabPage with the given caption and returns
		/// that page's first child as a ListBox. Returns null when no page matches.
		/// </summary>
		static Ctl.ListBox PickerList( Control parent, string caption )
		{
			foreach( Control c in parent.Controls )
			{
				Ctl.TabPage page = c as Ctl.TabPage;
				if( page != null && page.Caption == caption )
					return ( Ctl.ListBox )page.Controls[0];
				Ctl.ListBox found = PickerList( c, caption );
				if( found != null )
					return found;
			}
			return null;
		}

		[Fact]
		public void ColorPopupWindow_PickerModeTakesTheColorFromItsListsAndInitColorSelectsIt()
		{
			Ctl.ColorPopupWindow popup = new Ctl.ColorPopupWindow();
			// In picker mode the colours are offered in lists on tab pages, such as Web and
			// System, instead of as swatches.
			popup.ColorMode = Ctl.ColorSelectMode.ColorPicker;
			int changes = 0;
			popup.ColorChanged += delegate { changes++; };
			Ctl.ListBox web = PickerList( popup, "Web" );

			// Selecting Dark Orange by index sets Color and raises ColorChanged once. The colours
			// are compared by ARGB, so named and unnamed colours of the same value match.
			for( int i = 0; i < web.Items.Count; i++ )
				if( web.Items[i].ToString() == "Dark Orange" )
					web.SelectedIndex = i;
			Assert.Equal( Color.DarkOrange.ToArgb(), popup.Color.ToArgb() );
			Assert.Equal( 1, changes );

			// InitColor selects the list entry for a colour, Navy in the Web list and Window in
			// the System list, without raising ColorChanged, so the count stays at one.
			popup.InitColor( Color.Navy );
			Assert.Equal( "Navy", web.SelectedItem.ToString() );
			Assert.Equal( 1, changes );
			popup.InitColor( SystemColors.Window );
			Assert.Equal( "Window", PickerList( popup, "System" ).SelectedItem.ToString() );
		}

		/// <summary>
		/// Sends mouse moves and left presses at x 5 and a chosen y, as the pointer over a row
		/// would.
		/// </summary>
		class PointingListBox : Ctl.AutoSelectListBox
		{
			public void Point( int y ) { OnMouseMove( new MouseEventArgs( MouseButtons.None, 0, 5, y, 0 ) ); }
			public void Press( int y ) { OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, 5, y, 0 ) ); }
		}

		[Fact]
		public void AutoSelectListBox_SelectsUpToTheMouseAndRunsThePopupCommandWithTheCount()
		{
			// An empty shown form serves as the owner the popup opens from.
			using( Form owner = Show() )
			{
				CountCommand undo = new CountCommand( 5, null );
				Ctl.PopupWindow popup = new Ctl.PopupWindow();
				popup.Command = undo;
				PointingListBox list = new PointingListBox();
				foreach( string s in new string[] { "Typing", "Delete", "Paste", "Format" } )
					list.Items.Add( s );
				// Sizing the list to exactly four rows keeps item i at y from i times ItemHeight.
				list.Bounds = new Rectangle( 0, 0, 100, 4 * list.ItemHeight );
				popup.Controls.Add( list );
				popup.ShowPopupWindow( new Rectangle( 100, 100, 40, 20 ), owner );
				int h = list.ItemHeight;

				// Pointing at the middle of row 2 selects rows 0 to 2, three items. Pointing back
				// at row 0 shrinks the selection to one.
				list.Point( 2 * h + h / 2 );
				Assert.Equal( 3, list.SelectedItems.Count );
				list.Point( h / 2 );
				Assert.Single( list.SelectedItems );
				list.Point( 1 * h + h / 2 );
				// Pressing on row 1 after pointing there runs the popup's command with the number
				// of selected items, 2, as its parameter, and hides the popup.
				list.Press( 1 * h + h / 2 );
				Assert.Equal( 1, undo.m_iRuns );
				Assert.Equal( 2, undo.m_LastParam );
				Assert.False( popup.Visible );
				popup.Dispose();
			}
		}

		[Fact]
		public void PopupWindow_ShowsPenItemsInAColumnBelowTheCallerAndHides()
		{
			Ctl.StatusBar status = new Ctl.StatusBar();
			using( Form owner = Show( status ) )
			{
				Ctl.PopupWindow popup = new Ctl.PopupWindow();
				popup.StatusBar = status;
				// Each pen item carries a dash style as its Param.
				foreach( DashStyle d in new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot } )
				{
					Ctl.PenPopupItem item = new Ctl.PenPopupItem();
					item.Param = d;
					popup.MenuItems.Add( item );
				}
				bool hidden = false;
				popup.WindowHide += delegate { hidden = true; };

				popup.ShowPopupWindow( new Rectangle( 100, 100, 40, 20 ), owner );
				Assert.True( popup.Visible );
				// The popup opens at the caller's left edge and at y 119, one pixel above the
				// caller's bottom at 100 + 20.
				Assert.Equal( new Point( 100, 119 ), popup.Location );
				// The items are stacked in a column with gaps between them, and the window is
				// taller than the last item's bottom.
				Assert.True( popup.MenuItems[1].Bounds.Top > popup.MenuItems[0].Bounds.Bottom );
				Assert.True( popup.Height > popup.MenuItems[2].Bounds.Bottom );

				// Text set while the popup is open is replaced by Ready when it hides, and
				// WindowHide is raised.
				status.MainPanel.Text = "Dash";
				popup.HidePopupWindow();
				Assert.False( popup.Visible );
				Assert.True( hidden );
				Assert.Equal( "Ready", status.MainPanel.Text );
				popup.Dispose();
			}
		}

		[Fact]
		public void TabControl_SelectingATabShowsOnlyItsPage()
		{
			Ctl.TabControl tabs = new Ctl.TabControl();
			tabs.Bounds = new Rectangle( 0, 0, 400, 300 );
			Ctl.TabPage[] pages = new Ctl.TabPage[3];
			for( int i = 0; i < pages.Length; i++ )
			{
				pages[i] = new Ctl.TabPage();
				pages[i].Caption = "Page " + i;
				tabs.TabPages.Add( pages[i] );
			}
			using( Form form = Show( tabs ) )
			{
				// A new control selects the first page. Setting SelectedIndex or SelectedTab shows
				// that page and hides the one before, also after the tabs move to the left side.
				Assert.Equal( 0, tabs.SelectedIndex );
				Assert.True( pages[0].Visible );

				tabs.SelectedIndex = 2;
				Assert.Same( pages[2], tabs.SelectedTab );
				Assert.True( pages[2].Visible );
				Assert.False( pages[0].Visible );

				tabs.TabAlign = Ctl.TabAlign.Left;
				tabs.SelectedTab = pages[1];
				Assert.Equal( 1, tabs.SelectedIndex );
				Assert.True( pages[1].Visible );
				Assert.False( pages[2].Visible );
			}
		}

		/// <summary>
		/// Presses, moves and releases the left button at x 7, so one call is a whole drag from one
		/// y to another.
		/// </summary>
		class DraggableRuler : Ctl.VerticalRuler
		{
			public void Drag( int fromY, int toY )
			{
				OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, 7, fromY, 0 ) );
				OnMouseMove( new MouseEventArgs( MouseButtons.Left, 0, 7, toY, 0 ) );
				OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, 7, toY, 0 ) );
			}
		}

		[Fact]
		public void VerticalRuler_DraggingAMarginMovesItUnlessLocked()
		{
			DraggableRuler ruler = new DraggableRuler();
			ruler.Height = 600;
			Ctl.RulerEventArgs dragged = null, changed = null;
			ruler.RulerDrag += delegate( object s, Ctl.RulerEventArgs e ) { dragged = e; };
			ruler.RulerChanged += delegate( object s, Ctl.RulerEventArgs e ) { changed = e; };

			// On a ruler 600 high, a drag from the top margin at 12 to 60 moves the margin there.
			// It raises RulerDrag naming the top margin, and RulerChanged with previous 12 and
			// current 60.
			ruler.Drag( 12, 60 );
			Assert.Equal( 60f, ruler.TopMargin );
			Assert.Equal( Ctl.RulerChange.TopMargin, dragged.RulerChange );
			Assert.Equal( 12f, changed.PreviousPosition );
			Assert.Equal( 60f, changed.CurrentPosition );

			// A drag far past the bottom stops the top margin 10 short of the bottom margin.
			ruler.Drag( 60, 900 );
			Assert.Equal( ruler.BottomMargin - 10f, ruler.TopMargin );

			// After EnableRuler with BottomMargin and true, a drag starting one pixel above the
			// bottom margin leaves that margin where it was.
			ruler.EnableRuler( Ctl.RulerChange.BottomMargin, true );
			float bottom = ruler.BottomMargin;
			ruler.Drag( ( int )bottom - 1, ( int )bottom + 50 );
			Assert.Equal( bottom, ruler.BottomMargin );
		}

		[Fact]
		public void Button_RoundedStyleOutlinesARoundedRectangle()
		{
			Ctl.Button button = new Ctl.Button();
			button.Style = Ctl.ButtonStyle.Rounded;
			button.LightBorder = Color.White;
			button.DarkBorder = Color.Blue;
			button.Bounds = new Rectangle( 10, 10, 80, 30 );
			using( Form form = Show( button ) )
			using( Bitmap bmp = new Bitmap( 80, 30 ) )
			{
				// Drawing into a bitmap of the button's own size puts the button's corner at pixel
				// 0,0.
				button.DrawToBitmap( bmp, new Rectangle( 0, 0, 80, 30 ) );
				// the outline runs down the left edge but leaves the corner to the light fill
				Assert.True( bmp.GetPixel( 0, 0 ).R > 230 );
				Assert.True( bmp.GetPixel( 0, 15 ).R < 200 );
			}
		}

		[Fact]
		public void ListBox_HoldsAddedObjectsAsItems()
		{
			Ctl.ListBox list = new Ctl.ListBox();
			list.Items.Add( "Alpha" );
			// A string that is added is wrapped in a ListBoxItem whose ToString returns the text.
			// A ListBoxItem that is added is kept as the same object.
			Ctl.ListBoxItem beta = new Ctl.ListBoxItem( "Beta" );
			list.Items.Add( beta );

			Assert.IsType<Ctl.ListBoxItem>( list.Items[0] );
			Assert.Equal( "Alpha", list.Items[0].ToString() );
			Assert.Same( beta, list.Items[1] );
		}

		class CommittingComboBox : Ctl.ComboBox
		{
			/// <summary>
			/// Exposes the protected OnSelectionChangeCommitted, the point at which the combo box
			/// runs its command.
			/// </summary>
			public void Commit() { OnSelectionChangeCommitted( EventArgs.Empty ); }
		}

		[Fact]
		public void ComboBox_CommittedSelectionRunsItsCommand()
		{
			CountCommand command = new CountCommand( 3, null );
			CommittingComboBox combo = new CommittingComboBox();
			combo.Items.AddRange( new object[] { "Arial", "Courier New" } );
			combo.Command = command;
			using( Form form = Show( combo ) )
			{
				// The command's parameter is the selected item, here the second string.
				combo.SelectedIndex = 1;
				combo.Commit();
				Assert.Equal( 1, command.m_iRuns );
				Assert.Equal( "Courier New", command.m_LastParam );
			}
		}

		/// <summary>
		/// A date-format column built with the invariant culture. Get exposes the protected value
		/// read, and EditTo runs one edit of a cell.
		/// </summary>
		class DateColumn : Ctl.DataGridDateTimeColumnStyle
		{
			public DateColumn() : base( Ctl.DataGridDateTimeFormat.Date, "", System.Globalization.CultureInfo.InvariantCulture ) { }
			public object Get( CurrencyManager cm, int row ) { return GetColumnValueAtRow( cm, row ); }
			public void EditTo( CurrencyManager cm, int row, DateTime value )
			{
				// Edit readies the column's DateTimePicker for the row, the value is set on that
				// picker, and Commit writes the value back into the bound row.
				Edit( cm, row, Rectangle.Empty, false, null, false );
				( ( DateTimePicker )m_Control ).Value = value;
				Commit( cm, row );
			}
		}

		class ChoiceColumn : Ctl.DataGridComboBoxColumnStyle
		{
			/// <summary>
			/// Offers three choices; bStoreIndex decides whether Commit stores the chosen index or
			/// the chosen text.
			/// </summary>
			public ChoiceColumn( bool bStoreIndex ) : base( new System.Collections.ArrayList( new string[] { "Ring", "SitAndGo", "Tournament" } ), bStoreIndex ) { }
			public void EditTo( CurrencyManager cm, int row, int index )
			{
				Edit( cm, row, Rectangle.Empty, false, null, false );
				( ( System.Windows.Forms.ComboBox )m_Control ).SelectedIndex = index;
				Commit( cm, row );
			}
		}

		[Fact]
		public void DataGridColumnStyles_EditACellInTheirControlAndStoreItsValue()
		{
			System.Data.DataTable table = new System.Data.DataTable();
			// Played holds an OLE Automation date as a double. The date column reads it back as a
			// DateTime and stores a double again.
			table.Columns.Add( "Played", typeof( double ) );
			table.Columns.Add( "GameType", typeof( int ) );
			table.Columns.Add( "GameName", typeof( string ) );
			table.Rows.Add( new DateTime( 2020, 1, 1 ).ToOADate(), 0, "Ring" );
			// The CurrencyManager from a fresh BindingContext provides the row access and the
			// property descriptors the column styles bind to.
			CurrencyManager cm = ( CurrencyManager )new BindingContext()[table];
			System.ComponentModel.PropertyDescriptorCollection columns = cm.GetItemProperties();

			DateColumn date = new DateColumn();
			date.PropertyDescriptor = columns["Played"];
			Assert.Equal( new DateTime( 2020, 1, 1 ), date.Get( cm, 0 ) );
			date.EditTo( cm, 0, new DateTime( 2020, 5, 17 ) );
			Assert.Equal( new DateTime( 2020, 5, 17 ).ToOADate(), table.Rows[0]["Played"] );

			ChoiceColumn index = new ChoiceColumn( true );
			index.PropertyDescriptor = columns["GameType"];
			// With index storage, choosing item 2 stores 2 in the int column. With text storage,
			// choosing item 1 stores SitAndGo in the string column.
			index.EditTo( cm, 0, 2 );
			Assert.Equal( 2, table.Rows[0]["GameType"] );
			ChoiceColumn text = new ChoiceColumn( false );
			text.PropertyDescriptor = columns["GameName"];
			text.EditTo( cm, 0, 1 );
			Assert.Equal( "SitAndGo", table.Rows[0]["GameName"] );
		}

		[Fact]
		public void GroupBox_LineAtTopRunsFromTheTitleAndDefaultFramesTheBox()
		{
			Ctl.GroupBox box = new Ctl.GroupBox();
			box.Text = "Game";
			box.Bounds = new Rectangle( 10, 10, 160, 80 );
			box.LightBorder = Color.Yellow;
			box.DarkBorder = Color.Blue;
			box.BorderStyle = Ctl.Border.Flat;
			using( Form form = Show( box ) )
			using( Bitmap bmp = new Bitmap( 160, 80 ) )
			{
				box.DrawToBitmap( bmp, new Rectangle( 0, 0, 160, 80 ) );
				// Walks down the pixels at x 150 to the first pure blue one. Finding it within the
				// top 20 rows shows the dark border drawn as a line to the right of the title.
				int y = 0;
				while( y < 80 && bmp.GetPixel( 150, y ).ToArgb() != Color.Blue.ToArgb() )
					y++;
				Assert.True( y < 20, "a line at the top right of the title" );
				// In the style the box starts with, the left edge at y 60 is not blue. After
				// switching to Default, a frame in the dark border colour is drawn there.
				Assert.NotEqual( Color.Blue.ToArgb(), bmp.GetPixel( 0, 60 ).ToArgb() );

				box.Style = Ctl.GroupBoxStyle.Default;
				box.DrawToBitmap( bmp, new Rectangle( 0, 0, 160, 80 ) );
				Assert.Equal( Color.Blue.ToArgb(), bmp.GetPixel( 0, 60 ).ToArgb() );
			}
		}

		[Fact]
		public void TextPreview_WrapsItsTextAndScrollsToTheEnd()
		{
			Ctl.TextPreview preview = new Ctl.TextPreview();
			preview.Bounds = new Rectangle( 0, 0, 120, 40 );
			using( Form form = Show( preview ) )
			{
				// A long text wraps inside the 120-wide control, so the scroll area grows taller
				// than the control's 40 pixels. A short text brings it back under 40.
				preview.Text = "Sessions won this month at the ring games and in the tournaments of the club";
				Assert.True( preview.AutoScrollMinSize.Height > 40, preview.AutoScrollMinSize.ToString() );
				preview.Text = "Won";
				Assert.True( preview.AutoScrollMinSize.Height < 40, preview.AutoScrollMinSize.ToString() );
			}
		}

		[Fact]
		public void MeasurementNumericUpDown_ShowsTheValueInItsUnit()
		{
			Ctl.MeasurementNumericUpDown number = new Ctl.MeasurementNumericUpDown();
			number.MeasurementUnit = Xceed.Chart.Utilities.MeasurementUnit.Inches;
			number.Value = 2.5m;

			// In inches the step is a tenth, and the text is the value with two decimals followed
			// by two apostrophes. The expected text is formatted the same way, so the culture's
			// decimal separator matches.
			Assert.Equal( 0.10m, number.Increment );
			Assert.Equal( 2.5f.ToString( "#########.00" ) + "''", number.Text );
		}

		[Fact]
		public void MdiTabStripContainer_ClickingATabReportsItsForm()
		{
			Ctl.MdiTabStripContainer container = new Ctl.MdiTabStripContainer();
			container.Bounds = new Rectangle( 0, 0, 500, 24 );
			Form alpha = new Form(), beta = new Form();
			alpha.Text = "Alpha";
			beta.Text = "Beta";
			using( Form host = Show( container ) )
			{
				container.AddTab( alpha );
				container.AddTab( beta );
				object selected = null;
				container.SelectedTabChanged += delegate( object sender, EventArgs e ) { selected = sender; };

				// The strip is found by its type name among the container's children.
				Control strip = null;
				foreach( Control c in container.Controls )
					if( c.GetType().Name == "MdiTabStrip" )
						strip = c;
				// A click 8 pixels inside the strip's right end hits the last tab, Beta, and
				// SelectedTabChanged reports that form as its sender.
				MouseEventArgs click = new MouseEventArgs( MouseButtons.Left, 1, strip.Width - 8, strip.Height / 2, 0 );
				Raise( strip, "OnMouseDown", click );
				Raise( strip, "OnMouseUp", click );
				Assert.Same( beta, selected );

				// With Beta removed, a click 8 pixels from the left hits the remaining tab, Alpha.
				container.RemoveTab( beta );
				click = new MouseEventArgs( MouseButtons.Left, 1, 8, strip.Height / 2, 0 );
				Raise( strip, "OnMouseDown", click );
				Raise( strip, "OnMouseUp", click );
				Assert.Same( alpha, selected );
			}
		}

		[Fact]
		public void Themes_NameTheirSchemeAndTheirOwnAssembly()
		{
			Xceed.UI.WindowsXPTheme silver = new Xceed.UI.WindowsXP.Silver.WindowsXPSilver();
			Xceed.UI.WindowsXPTheme blue = new Xceed.UI.WindowsXP.Blue.WindowsXPBlue();

			// Each theme reports its scheme name and loads its resources from its own assembly,
			// named after the theme's namespace.
			Assert.Equal( "WindowsXP.Silver", silver.ThemeName );
			Assert.Equal( "Xceed.UI.WindowsXP.Silver", silver.ResourceAssembly.GetName().Name );
			Assert.Equal( "1.0.5412.0", silver.ResourceAssembly.GetName().Version.ToString() );
			Assert.Equal( "WindowsXP.Blue", blue.ThemeName );
			Assert.Equal( "Xceed.UI.WindowsXP.Blue", blue.ResourceAssembly.GetName().Name );
		}
	}
}
