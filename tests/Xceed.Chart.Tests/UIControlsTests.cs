using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using UI = Xceed.Chart.UIControls;

namespace Xceed.Chart.Tests
{
	// The jobs of Xceed.Chart.UIControls (part 012), driven through the library's own code.
	public class UIControlsTests
	{
		static void Raise( Control c, string method, EventArgs e )
		{
			typeof( Control ).GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( c, new object[] { e } );
		}

		static Form Show( params Control[] controls )
		{
			Form form = new Form();
			form.Size = new Size( 600, 500 );
			form.Controls.AddRange( controls );
			form.Show();
			Application.DoEvents();
			return form;
		}

		class CountCommand : UI.Command
		{
			internal int m_iRuns;
			internal bool m_bCheck, m_bChecked, m_bCanExecute = true;
			internal object m_LastParam;

			public CountCommand( int id, UI.Shortcut shortcut )
			{
				m_CommandID = id;
				m_Shortcut = shortcut;
			}

			public override bool Execute( object param )
			{
				m_iRuns++;
				m_LastParam = param;
				if( m_bCheck )
					m_bChecked = !m_bChecked;
				OnCommandExecuted();
				return true;
			}

			public override bool CanExecute() { return m_bCanExecute; }
			public override bool IsChecked() { return m_bChecked; }
		}

		class Manager : UI.CommandManager
		{
			public Manager( params UI.Command[] commands )
			{
				m_arrCommands.AddRange( commands );
				InitCommands();
			}
		}

		[Fact]
		public void PanelBar_CaptionClickExpandsItsBandAndCollapsesTheOther()
		{
			UI.PanelBar bar = new UI.PanelBar();
			bar.Bounds = new Rectangle( 0, 0, 200, 400 );
			UI.Band first = new UI.Band(), second = new UI.Band();
			bar.Bands.Add( first );
			bar.Bands.Add( second );
			first.State = UI.BandState.Expanded;
			using( Form form = Show( bar ) )
			{
				foreach( Control c in second.Controls )
					if( c is System.Windows.Forms.Button )
						Raise( c, "OnClick", EventArgs.Empty );

				Assert.Equal( UI.BandState.Expanded, second.State );
				Assert.Equal( UI.BandState.Collapsed, first.State );
				Assert.Same( second, bar.GetExpandedBand() );
				Assert.True( second.Height > first.Height );
				Assert.True( second.Top > first.Top );
			}
		}

		[Fact]
		public void CommandBar_SaveAndLoadStateRebuildsToolBarsFromTheManager()
		{
			CountCommand open = new CountCommand( 1, null ), save = new CountCommand( 2, null );
			UI.CommandBar bar = new UI.CommandBar();
			Manager manager = new Manager( open, save );
			manager.SetCommandBar( bar );
			UI.ToolBar toolBar = new UI.ToolBar( "Standard" );
			toolBar.Buttons.Add( new UI.ToolBarButton( open, UI.ToolBarButtonStyle.Push ) );
			toolBar.Buttons.Add( new UI.ToolBarButton( save, UI.ToolBarButtonStyle.Toggle ) );
			bar.AddToolBar( toolBar, 0 );

			MemoryStream stream = new MemoryStream();
			Assert.True( bar.SaveState( stream ) );
			bar.ClearToolBars();
			Assert.Null( bar.GetToolBar( "Standard" ) );
			stream.Position = 0;
			Assert.True( bar.LoadState( stream ) );

			UI.ToolBar loaded = bar.GetToolBar( "Standard" );
			Assert.Equal( 2, loaded.Buttons.Count );
			Assert.Same( save, loaded.Buttons[1].Command );
			Assert.Equal( UI.ToolBarButtonStyle.Toggle, loaded.Buttons[1].Style );
		}

		[Fact]
		public void CommandManager_ShortcutRunsTheCommandAndUpdatesItsButton()
		{
			CountCommand bold = new CountCommand( 7, new UI.Shortcut( Keys.B, Keys.Control ) );
			bold.m_bCheck = true;
			UI.CommandBar bar = new UI.CommandBar();
			Manager manager = new Manager( bold );
			manager.SetCommandBar( bar );
			UI.ToolBar toolBar = new UI.ToolBar( "Format" );
			UI.ToolBarButton button = new UI.ToolBarButton( bold, UI.ToolBarButtonStyle.Toggle );
			toolBar.Buttons.Add( button );
			bar.AddToolBar( toolBar, 0 );

			Assert.True( manager.ProcessCmdKey( Keys.Control | Keys.B ) );
			Assert.Equal( 1, bold.m_iRuns );
			Assert.True( button.Pushed );
			Assert.False( manager.ProcessCmdKey( Keys.Control | Keys.N ) );
			Assert.Equal( 1, bold.m_iRuns );
		}

		[Fact]
		public void ToolBar_ButtonClickRunsItsCommandOnlyWhenItCanExecute()
		{
			CountCommand count = new CountCommand( 1, null );
			UI.ToolBar toolBar = new UI.ToolBar( "Standard" );
			UI.ToolBarButton button = new UI.ToolBarButton( count, UI.ToolBarButtonStyle.Push );
			toolBar.Buttons.Add( button );
			Rectangle r = button.Rectangle;
			MouseEventArgs click = new MouseEventArgs( MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0 );

			Raise( toolBar, "OnMouseDown", click );
			Raise( toolBar, "OnMouseUp", click );
			Assert.Equal( 1, count.m_iRuns );

			count.m_bCanExecute = false;
			button.UpdateFromCommand();
			Assert.False( button.Enabled );
			Raise( toolBar, "OnMouseDown", click );
			Raise( toolBar, "OnMouseUp", click );
			Assert.Equal( 1, count.m_iRuns );
		}

		class ClickableColorPopup : UI.ColorPopupWindow
		{
			public void Click( UI.PopupItem item ) { OnItemClicked( item ); }
		}

		[Fact]
		public void ColorPopupWindow_SwatchClickChangesTheColorAndInitColorChecksIt()
		{
			ClickableColorPopup popup = new ClickableColorPopup();
			int changes = 0;
			popup.ColorChanged += delegate { changes++; };

			UI.ColorPopupItem red = null;
			foreach( UI.PopupItem item in popup.MenuItems )
				if( item is UI.ColorPopupItem && ( ( UI.ColorPopupItem )item ).Color == Color.Red )
					red = ( UI.ColorPopupItem )item;
			popup.Click( red );
			Assert.Equal( Color.Red, popup.Color );
			Assert.Equal( 1, changes );

			popup.InitColor( Color.Red );
			Assert.True( red.Checked );
			Assert.False( ( ( UI.PopupItem )popup.MenuItems[0] ).Checked );
		}

		[Fact]
		public void PopupWindow_ShowsPenItemsInAColumnBelowTheCallerAndHides()
		{
			UI.StatusBar status = new UI.StatusBar();
			using( Form owner = Show( status ) )
			{
				UI.PopupWindow popup = new UI.PopupWindow();
				popup.StatusBar = status;
				foreach( DashStyle d in new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot } )
				{
					UI.PenPopupItem item = new UI.PenPopupItem();
					item.Param = d;
					popup.MenuItems.Add( item );
				}
				bool hidden = false;
				popup.WindowHide += delegate { hidden = true; };

				popup.ShowPopupWindow( new Rectangle( 100, 100, 40, 20 ), owner );
				Assert.True( popup.Visible );
				Assert.Equal( new Point( 100, 119 ), popup.Location );
				Assert.True( popup.MenuItems[1].Bounds.Top > popup.MenuItems[0].Bounds.Bottom );
				Assert.True( popup.Height > popup.MenuItems[2].Bounds.Bottom );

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
			UI.TabControl tabs = new UI.TabControl();
			tabs.Bounds = new Rectangle( 0, 0, 400, 300 );
			UI.TabPage[] pages = new UI.TabPage[3];
			for( int i = 0; i < pages.Length; i++ )
			{
				pages[i] = new UI.TabPage();
				pages[i].Caption = "Page " + i;
				tabs.TabPages.Add( pages[i] );
			}
			using( Form form = Show( tabs ) )
			{
				Assert.Equal( 0, tabs.SelectedIndex );
				Assert.True( pages[0].Visible );

				tabs.SelectedIndex = 2;
				Assert.Same( pages[2], tabs.SelectedTab );
				Assert.True( pages[2].Visible );
				Assert.False( pages[0].Visible );

				tabs.TabAlign = UI.TabAlign.Left;
				tabs.SelectedTab = pages[1];
				Assert.Equal( 1, tabs.SelectedIndex );
				Assert.True( pages[1].Visible );
				Assert.False( pages[2].Visible );
			}
		}

		class DraggableRuler : UI.VerticalRuler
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
			UI.RulerEventArgs dragged = null, changed = null;
			ruler.RulerDrag += delegate( object s, UI.RulerEventArgs e ) { dragged = e; };
			ruler.RulerChanged += delegate( object s, UI.RulerEventArgs e ) { changed = e; };

			ruler.Drag( 12, 60 );
			Assert.Equal( 60f, ruler.TopMargin );
			Assert.Equal( UI.RulerChange.TopMargin, dragged.RulerChange );
			Assert.Equal( 12f, changed.PreviousPosition );
			Assert.Equal( 60f, changed.CurrentPosition );

			ruler.Drag( 60, 900 );
			Assert.Equal( ruler.BottomMargin - 10f, ruler.TopMargin );

			ruler.EnableRuler( UI.RulerChange.BottomMargin, true );
			float bottom = ruler.BottomMargin;
			ruler.Drag( ( int )bottom - 1, ( int )bottom + 50 );
			Assert.Equal( bottom, ruler.BottomMargin );
		}

		[Fact]
		public void Button_RoundedStyleOutlinesARoundedRectangle()
		{
			UI.Button button = new UI.Button();
			button.Style = UI.ButtonStyle.Rounded;
			button.LightBorder = Color.White;
			button.DarkBorder = Color.Blue;
			button.Bounds = new Rectangle( 10, 10, 80, 30 );
			using( Form form = Show( button ) )
			using( Bitmap bmp = new Bitmap( 80, 30 ) )
			{
				button.DrawToBitmap( bmp, new Rectangle( 0, 0, 80, 30 ) );
				// the outline runs down the left edge but leaves the corner to the light fill
				Assert.True( bmp.GetPixel( 0, 0 ).R > 230 );
				Assert.True( bmp.GetPixel( 0, 15 ).R < 200 );
			}
		}

		[Fact]
		public void ListBox_HoldsAddedObjectsAsItems()
		{
			UI.ListBox list = new UI.ListBox();
			list.Items.Add( "Alpha" );
			UI.ListBoxItem beta = new UI.ListBoxItem( "Beta" );
			list.Items.Add( beta );

			Assert.IsType<UI.ListBoxItem>( list.Items[0] );
			Assert.Equal( "Alpha", list.Items[0].ToString() );
			Assert.Same( beta, list.Items[1] );
		}

		class CommittingComboBox : UI.ComboBox
		{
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
				combo.SelectedIndex = 1;
				combo.Commit();
				Assert.Equal( 1, command.m_iRuns );
				Assert.Equal( "Courier New", command.m_LastParam );
			}
		}

		[Fact]
		public void MeasurementNumericUpDown_ShowsTheValueInItsUnit()
		{
			UI.MeasurementNumericUpDown number = new UI.MeasurementNumericUpDown();
			number.MeasurementUnit = Xceed.Chart.Utilities.MeasurementUnit.Inches;
			number.Value = 2.5m;

			Assert.Equal( 0.10m, number.Increment );
			Assert.Equal( 2.5f.ToString( "#########.00" ) + "''", number.Text );
		}
	}
}
