/*
 * Hosts toolbars in stacked CommandBarRow children docked to the top or bottom of a form.
 * m_arrToolBars tracks every toolbar separately from the control tree, and AddToolBar,
 * RemoveToolBar and ResolveState keep the two in step. Height is recalculated from the visible
 * rows whenever rows are added, removed or resized. The context menu is rebuilt on each popup to
 * toggle toolbar visibility. Layout can be saved and restored with BinaryFormatter through
 * CommandBarState, where StateBinder limits which types may load and m_Manager supplies the
 * commands for restored buttons.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Xceed.Chart.UIControls
{
	[ToolboxItemAttribute( false )]
	public class CommandBar : System.Windows.Forms.Control
	{
		public CommandBar()
		{
			Dock = DockStyle.Top;

			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			// Initialize member variables
			m_arrToolBars = new ArrayList();
			m_bAllowCustomize = true;
			
			m_ToolBarsMenu = new ContextMenu();
			ContextMenu = m_ToolBarsMenu;
			
			// Hook context menu events
			ContextMenu.Popup += new EventHandler( ContextMenu_Popup );
		}


		/// <summary>
		/// Gets or sets the DockStyle for the control. Currently supported dock styles are DockStyle.Top and DockStyle.Bottom.
		/// </summary>
		[DefaultValueAttribute( DockStyle.Top ),
		DescriptionAttribute( "Gets or sets the DockStyle for the control. Currently supported dock styles are DockStyle.Top and DockStyle.Bottom." ), 
		CategoryAttribute( "Xceed CommandBar" )]
		public new DockStyle Dock
		{
			get
			{
				return base.Dock;
			}

			// Any value other than Top or Bottom is silently ignored and the current docking is
			// kept.
			set
			{
				if (value == DockStyle.Bottom || value == DockStyle.Top)
				{
					base.Dock = value;
				}
			}
		}

		[DefaultValueAttribute( true ),
		CategoryAttribute( "Xceed CommandBar" ),
		DescriptionAttribute( "Gets or sets a value whether run-time customizing of the command bar is allowed." )]
		public bool AllowCustomize
		{
			get
			{
				return m_bAllowCustomize;
			}

			set
			{
				m_bAllowCustomize = value;
			}
		}

		[EditorBrowsableAttribute( EditorBrowsableState.Never ),
		BrowsableAttribute( false )]
		public ArrayList ToolBars
		{
			get
			{
				return m_arrToolBars;
			}
		}

		public virtual void ShowEditor()
		{
		}

		/// <summary>
		/// A null toolbar is ignored. The VisibleChanged hook lets the row hide or show with its
		/// toolbars.
		/// </summary>
		public void AddToolBar( ToolBar toolbar, int rowIndex )
		{
			if (toolbar == null)
				return;

			SuspendLayout();

			// When ToolBar is made visible/hidden, this CommandBar will reflect this change
			toolbar.VisibleChanged += new EventHandler( ToolBarVisibleChanged );

			m_arrToolBars.Add( toolbar );

			// Find the appropriate toolbar row
			CommandBarRow row;
			// Controls holds only rows, because OnControlAdded rejects anything else. An
			// out-of-range index such as -1, or 5 with two rows, appends a new row at the end.
			if (rowIndex >= 0 && rowIndex < Controls.Count) // If row exists, just add toolbar bar to it
			{
				row = Controls[rowIndex] as CommandBarRow;
				row.Controls.Add( toolbar );
			}
			else // If row not found, create one
			{
				row = new CommandBarRow();
				row.Controls.Add( toolbar );
				Controls.Add( row );
			}

			ResumeLayout();
		}

		/// <summary>
		/// Removes the first toolbar whose Text equals the name from both the tracking list and its
		/// row. It returns false when no toolbar matches.
		/// </summary>
		public bool RemoveToolBar( string name )
		{
			ToolBar t = GetToolBar( name );
			if (t != null)
			{
				t.VisibleChanged -= new EventHandler( ToolBarVisibleChanged );
				m_arrToolBars.Remove( t );
				// A row left with no toolbars is removed, which triggers OnControlRemoved and
				// shrinks the bar.
				CommandBarRow row = t.Parent as CommandBarRow;
				row.Controls.Remove( t );
				if (row.Controls.Count == 0)
				{
					// Row is empty, so remove it.
					Controls.Remove( row );
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Linear search by Text; with duplicate names, the toolbar added first wins.
		/// </summary>
		public ToolBar GetToolBar( string name )
		{
			foreach (ToolBar t in m_arrToolBars)
			{
				if (t.Text == name)
					return t;
			}
			return null;
		}

		public void ClearToolBars()
		{
			// Remove all existing controls
			Controls.Clear();
			foreach (ToolBar t in m_arrToolBars)
				t.Controls.Clear();

			// Clear toolbar tracking array as well.
			m_arrToolBars.Clear();
		}

		/// <summary>
		/// The snapshot is built by CommandBarState from the current bar and written with
		/// BinaryFormatter; this overload closes the file afterwards.
		/// </summary>
		public virtual bool SaveState( string filePath )
		{
			Stream stream = File.Open( filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None );
			if (stream == null)
				return false;

			BinaryFormatter bFormatter = new BinaryFormatter();
			CommandBarState s = new CommandBarState( this );
			bFormatter.Serialize( stream, s );
			stream.Close();

			return true;
		}

		/// <summary>
		/// The stream is left open at its new position for the caller to manage.
		/// </summary>
		public virtual bool SaveState( Stream stream )
		{
			if (stream == null)
				return false;

			BinaryFormatter bFormatter = new BinaryFormatter();
			CommandBarState s = new CommandBarState( this );
			bFormatter.Serialize( stream, s );

			return true;
		}

		public virtual bool LoadState( string filePath )
		{
			if (!File.Exists( filePath ))
				return false;

			Stream stream = File.Open( filePath, FileMode.Open, FileAccess.Read, FileShare.None );
			if (stream == null)
				return false;

			BinaryFormatter bFormatter = new BinaryFormatter();
			// The binder must be set before Deserialize, so any type outside StateBinder's allowed
			// set makes deserialization throw.
			bFormatter.Binder = new StateBinder();
			CommandBarState state = (CommandBarState)bFormatter.Deserialize( stream );
			if (state == null)
				return false;

			// resolve the state
			stream.Close();
			ResolveState( state );
			return true;
		}

		public virtual bool LoadState( Stream stream )
		{
			if (stream == null)
				return false;

			BinaryFormatter bFormatter = new BinaryFormatter();
			bFormatter.Binder = new StateBinder();
			CommandBarState state = (CommandBarState)bFormatter.Deserialize( stream );

			if (state == null)
				return false;

			// resolve the state
			ResolveState( state );
			return true;
		}

		/// <summary>
		/// Discards all current rows and toolbars, then rebuilds them from the saved row, toolbar
		/// and button states in saved order and re-applies the saved docking.
		/// </summary>
		protected virtual void ResolveState( CommandBarState state )
		{
			SuspendLayout();

			// Clean all members
			Controls.Clear();
			foreach (ToolBar t in m_arrToolBars)
				t.Controls.Clear();
			m_arrToolBars.Clear();

			Dock = state.m_DockStyle;

			// Iterate through the 'states' of toolbar rows
			CommandBarRow row;
			Command cmd;
			ToolBar toolbar;
			ToolBarButton button;
			foreach (CommandBarRowState rowState in state.m_arrRows)
			{
				row = new CommandBarRow();
				row.m_Layout = rowState.m_Layout;

				// Iterate through the states of all toolbars inside this row
				foreach (ToolBarState toolbarState in rowState.m_arrToolBars)
				{
					// Load toolbar
					toolbar = new ToolBar();
					toolbar.m_ButtonSize = toolbarState.m_ButtonSize;
					toolbar.m_Text = toolbarState.m_Text;
					toolbar.VisibleChanged += new EventHandler( ToolBarVisibleChanged );
					toolbar.m_bDefaultToolBar = toolbarState.m_bDefaultToolBar;

					// Iterate through all the states of this toolbar's buttons
					foreach (ToolBarButtonState buttonState in toolbarState.m_arrButtons)
					{
						// Load toolbar button
						button = new ToolBarButton();
						button.m_Style = buttonState.m_Style;
						toolbar.Buttons.Add( button );

						// Assign command from the associated command manager.
						if (m_Manager != null && buttonState.m_iCommandID != -1)
						{
							// A saved command ID of -1 means the button had no command. Commands
							// are looked up from the manager, so a saved shortcut is written onto
							// the shared manager command, not onto a copy.
							cmd = m_Manager.GetCommand( buttonState.m_iCommandID );
							if (buttonState.m_Shortcut != null)
							{
								cmd.Shortcut = buttonState.m_Shortcut;
							}
							// Replace command with the command found in manager.
							button.m_Command = cmd;
							button.UpdateFromCommand();
						}
					}

					// The toolbar joins its row before its visibility is restored, so
					// ToolBarVisibleChanged finds a parent row and can show or hide it.
					row.Controls.Add( toolbar );

					// Track newly created toolbars in this CommandBar
					m_arrToolBars.Add( toolbar );

					// Update visibility of toolbbar to it's saved state.
					toolbar.Visible = toolbarState.m_bVisible;
				}

				Controls.Add( row );
			}

			// Menu items are appended here, but ContextMenu_Popup clears and rebuilds the menu on
			// each opening anyway.
			InitContextMenu();
			ResumeLayout();
		}

		/// <summary>
		/// Sums the heights of visible rows on top of 5, then removes the 5 again if any height was
		/// added. Rows of 26 and 26 give 57 and then 52; with no visible rows the bar stays 5 px
		/// tall.
		/// </summary>
		internal void UpdateHeight()
		{
			int h = 5;
			// The flag stops the Height assignment from re-entering UpdateHeight through OnResize.
			m_bUpdatingRows = true;
			foreach (Control c in Controls)
			{
				if (!c.Visible)
					continue;
				h += c.Height;
			}
			if (h > 5)
				h -= 5;
			Height = h;
			m_bUpdatingRows = false;
		}

		/// <summary>
		/// Adds one checkable item per tracked toolbar, with the toolbar stored in Param, then a
		/// separator and a Customize item. Click handlers go on every item except the separator.
		/// </summary>
		protected virtual void InitContextMenu()
		{
			OwnerDrawMenuItem item;

			EventHandler handler = new EventHandler( ContextMenuItemClicked );
			ArrayList itemAL = new ArrayList();
			ArrayList itemNameAL = new ArrayList();

			// Build the array of items based on our toolbar bar collection.
			foreach (ToolBar tb in m_arrToolBars)
			{
				item = new OwnerDrawMenuItem( tb.ToString() );
				if (tb.Visible)
					item.Checked = true;
				item.Param = tb;
				itemAL.Add( item );
				itemNameAL.Add( tb.ToString() );
			}

			// Sort the menu items using the toolbar names as keys
			MenuItem[] menuItems = new MenuItem[itemAL.Count];
			// Array.Sort with a parallel key array orders the menu items by toolbar name;
			// "Standard" and "Edit" come out as Edit, then Standard.
			string[] menuItemNames = new string[itemNameAL.Count];
			int i;
			for (i = 0; i < menuItems.Length; i++)
				menuItems[i] = (MenuItem)itemAL[i];
			for (i = 0; i < menuItemNames.Length; i++)
				menuItemNames[i] = (string)itemNameAL[i];
			Array.Sort( menuItemNames, menuItems );
			
			foreach (MenuItem m in menuItems)
				ContextMenu.MenuItems.Add( m );

			// add rest of items
			item = new OwnerDrawMenuItem( "-" );
			ContextMenu.MenuItems.Add( item );

			item = new OwnerDrawMenuItem( "Customize..." );
			ContextMenu.MenuItems.Add( item );

			// Hook context menu item events.
			foreach (OwnerDrawMenuItem menuItem in ContextMenu.MenuItems)
			{
				// The cast to OwnerDrawMenuItem holds because the popup handler clears the menu
				// before this method refills it with only such items.
				if (menuItem.Text != "-")
				{
					menuItem.Click += handler;
				}
			}
		}

		protected override void OnResize( EventArgs e )	
		{
			// Skips recalculation while UpdateHeight itself is setting Height.
			if( !m_bUpdatingRows )
			{
				UpdateHeight();
			}

			base.OnResize( e );
		}

		protected override void OnControlAdded( ControlEventArgs e )
		{
			// Only CommandBarRow children are kept and reported. Any other control is removed at
			// once without calling the base handler, so no ControlAdded event is raised for it.
			if (e.Control as CommandBarRow != null)
			{
				UpdateHeight();
				base.OnControlAdded( e );
			}
			else
			{
				// Only CommandBarRow(s) may be added to the control
				Controls.Remove( e.Control );
			}
		}

		protected override void OnControlRemoved( ControlEventArgs e )
		{
			UpdateHeight();
			base.OnControlRemoved (e);
		}

		private void ContextMenuItemClicked( object sender, System.EventArgs e )
		{
			bool b = true;
			OwnerDrawMenuItem mi = sender as OwnerDrawMenuItem;

			if (mi.Text != "Customize...")
			{
				ToolBar bar = mi.Param as ToolBar;
				if (!bar.Parent.Visible)
					bar.Parent.Visible = true;
				// Exclusive-or with true flips visibility. The row is shown first so the toolbar
				// can appear, and the check mark mirrors the new state.
				bar.Visible ^= b;
				mi.Checked = bar.Visible;
			}
			else if (mi.Text == "Customize...")
			{
				// Customize...
				ShowEditor();
			}
		}

		/// <summary>
		/// The menu is emptied first, so when customizing is disabled the menu opens with no items.
		/// </summary>
		private void ContextMenu_Popup( object sender, System.EventArgs e )
		{
			ContextMenu.MenuItems.Clear();

			if (m_bAllowCustomize == false)
				return;

			InitContextMenu();
		}

		private void ToolBarVisibleChanged( object sender, System.EventArgs e )
		{
			ToolBar tb = sender as ToolBar;
			// Toolbars not yet placed in a row are ignored.
			if (tb.Parent == null)
				return;

			if (tb.Visible)
			{
				tb.Parent.Visible = true;
				((CommandBarRow)tb.Parent).RepositionBars();
			}
			else
			{
				CommandBarRow bar = tb.Parent as CommandBarRow;
				if (!bar.HasVisibleToolBars())
					bar.Visible = false;
			}
		}

		
		/// <summary>
		/// Serialization binder that resolves each serialized type name together with its assembly
		/// name. Array types are unwrapped to their element type before checking, so Int32[][] is
		/// judged as Int32. It allows only types from this assembly, primitives, enums, string,
		/// object, ArrayList, Size and Point. An unresolved or other type raises
		/// SerializationException.
		/// </summary>
		private sealed class StateBinder : SerializationBinder
		{
			public override Type BindToType( string assemblyName, string typeName )
			{
				Type t = Type.GetType( typeName + ", " + assemblyName );
				Type e = t;
				while (e != null && e.IsArray)
					e = e.GetElementType();
				if (e == null || !(e.Assembly == typeof( CommandBar ).Assembly || e.IsPrimitive || e.IsEnum || e == typeof( string ) || e == typeof( object ) || e == typeof( ArrayList ) || e == typeof( Size ) || e == typeof( Point )))
					throw new SerializationException( "Unexpected type in state data: " + typeName );
				return t;
			}
		}

		[NonSerialized()]
		internal ContextMenu m_ToolBarsMenu;
		/// <summary>
		/// Source of the commands restored by ResolveState; when null, loaded buttons get no
		/// commands.
		/// </summary>
		[NonSerialized()]
		internal CommandManager m_Manager;
		protected bool m_bAllowCustomize;
		protected ArrayList m_arrToolBars;
		[NonSerialized()]
		internal bool m_bUpdatingRows;
	}

	internal class CommandBarDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		/// <summary>
		/// Stores the CommandBar being designed and subscribes to designer selection and
		/// component-removal events, whose handlers below do nothing.
		/// </summary>
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize( component );
			m_Bar = (CommandBar)component;

			// Hook shell events
			System.ComponentModel.Design.ISelectionService selService = (System.ComponentModel.Design.ISelectionService) GetService( typeof( System.ComponentModel.Design.ISelectionService ) );
			System.ComponentModel.Design.IComponentChangeService ccSvc = (System.ComponentModel.Design.IComponentChangeService) GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) );
				
			selService.SelectionChanged += new EventHandler( OnSelectionChanged );
			ccSvc.ComponentRemoving += new System.ComponentModel.Design.ComponentEventHandler( OnComponentRemoving );
		}

		/// <summary>
		/// Design-time grid drawing is turned off, and assignments are ignored.
		/// </summary>
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Rows are reported as associated components so the designer treats them together with the
		/// bar.
		/// </summary>
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				return m_Bar.Controls;
			}
		}

		public override System.ComponentModel.Design.DesignerVerbCollection Verbs
		{
			get
			{
				System.ComponentModel.Design.DesignerVerbCollection verbs = new System.ComponentModel.Design.DesignerVerbCollection();
				verbs.Add( new System.ComponentModel.Design.DesignerVerb( "&Edit Commands", new EventHandler( OnEditCommands ) ) );
				return verbs;
			}
		}

		/// <summary>
		/// Hides BackColor, Anchor and ContextMenu from the property grid, since the bar owns its
		/// context menu and docks rather than anchors.
		/// </summary>
		protected override void PreFilterProperties( System.Collections.IDictionary props )
		{
			props.Remove( "BackColor" );
			props.Remove( "Anchor" );
			props.Remove( "ContextMenu" );

			base.PreFilterProperties( props );
		}

		protected override void OnPaintAdornments( System.Windows.Forms.PaintEventArgs pe )
		{
			base.OnPaintAdornments( pe );
		}

		protected override bool GetHitTest(System.Drawing.Point point)
		{
			return base.GetHitTest( point );
		}

		private void OnSelectionChanged( object sender, EventArgs e )
		{
		}

		private void OnComponentRemoving(object sender, System.ComponentModel.Design.ComponentEventArgs e)
		{
		}

		/// <summary>
		/// The "Edit Commands" designer verb opens the bar's ShowEditor, which does nothing unless
		/// a subclass overrides it.
		/// </summary>
		private void OnEditCommands( object sender, EventArgs e )
		{
			m_Bar.ShowEditor();
		}

		internal CommandBar m_Bar;
	}
}
