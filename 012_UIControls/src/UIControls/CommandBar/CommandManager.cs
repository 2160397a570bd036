/*
 * Holds the command list and keeps the buttons of an attached command bar in step with it. A 300
 * ms timer refreshes every toolbar button that has a command. After OnCommand, each executed
 * command triggers the same refresh between BeginUpdateAfterExecute and EndUpdateAfterExecute.
 * ProcessCmdKey runs the first command whose shortcut matches a key combination. ID lookups search
 * in list order, so the first match wins among duplicates; SetCommandBar also links the bar back
 * to this manager.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for CommandManager.
	/// </summary>
	[Serializable()]
	public class CommandManager
	{
		protected ArrayList m_arrCommands;
		/// <summary>
		/// Null until SetCommandBar is called; while it is null, the timer and the execute handler
		/// skip the button refresh.
		/// </summary>
		[NonSerialized()]
		protected CommandBar m_CommandBar;

		[NonSerialized()]
		internal Timer m_Timer;


		public CommandManager()
		{
			m_arrCommands = new ArrayList();

			// A Windows Forms timer ticks on the UI thread, so buttons refresh even when no
			// command runs.
			m_Timer = new Timer();
			m_Timer.Interval = 300;
			m_Timer.Tick += new EventHandler (UpdateButtons);
			m_Timer.Start();
		}


		private void UpdateButtons( object sender, EventArgs e )
		{
			// Exceptions from a tick are swallowed so they do not escape the timer handler.
			try
			{
				if ( m_CommandBar == null )
					return;

				this.UpdateButtons();
			}
			catch( Exception )
			{
				// Can't allow exception from running thread.
			}
		}
		
		
		/// <summary>
		///   This event is fired when a command is executed.
		/// </summary>
		public event System.EventHandler OnCommand;


		/// <summary>
		/// OnCommand fires even with no bar attached; the refresh and its Begin/End events need a
		/// bar. A sender that is not a Command reaches the handlers as null.
		/// </summary>
		protected virtual void CommandExecuted(object sender, System.EventArgs e)
		{
			Command comm = sender as Command;

			// fire the OnCommand event.
			if ( OnCommand != null )
				OnCommand( comm, new EventArgs() );

			// check weither the commandManager is associated to a commandbar.
			if ( m_CommandBar == null )
				return;

			if ( this.BeginUpdateAfterExecute != null )
				this.BeginUpdateAfterExecute( comm, new EventArgs() );
			
			this.UpdateButtons();

			if ( this.EndUpdateAfterExecute != null )
				this.EndUpdateAfterExecute( comm, new EventArgs() );
		}


		/// <summary>
		/// Flattens the buttons of every toolbar in every row, row by row; returns null when no bar
		/// is attached.
		/// </summary>
		protected ArrayList GetToolBarButtons()
		{
			if ( m_CommandBar == null )
				return null;

			ArrayList buttons = new ArrayList();
			foreach ( Control ctrlRow in m_CommandBar.Controls )
			{
				foreach ( ToolBar cbTool in ctrlRow.Controls )
				{
					foreach ( ToolBarButton button in cbTool.Buttons )
					{
						buttons.Add( button );
					}
				}
			}

			return buttons;
		}



		/// <summary>
		/// Calling this twice subscribes twice, so CommandExecuted then runs twice per execution.
		/// </summary>
		protected virtual void InitCommands()
		{
			foreach( Command comm in m_arrCommands )
				comm.CommandExecuted += new EventHandler( CommandExecuted );
		}



		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void AttachToCommandExecute( ArrayList commands )
		{
			foreach( Command comm in commands )
				comm.CommandExecuted += new EventHandler( CommandExecuted );
		}




		/// <summary>
		/// This event is fired right before the update of the toolbars associated
		/// with the <see cref="CommandManager">CommandManager</see> when a command is executed
		/// and before before the user is free of doing any other processing.
		/// </summary>
		public event System.EventHandler BeginUpdateAfterExecute;


		/// <summary>
		/// This event is fired right after the update of the toolbars associated
		/// with the <see cref="CommandManager">CommandManager</see> when a command is executed.
		/// </summary>
		public event System.EventHandler EndUpdateAfterExecute;


		/// <summary>
		/// Does the same refresh as UpdateButtons inside the Begin/End events, reading the buttons
		/// through GetToolBarButtons.
		/// </summary>
		internal void UpdateToolBarsAfterExecute( Command comm )
		{
			if ( this.BeginUpdateAfterExecute != null )
				this.BeginUpdateAfterExecute( comm, new EventArgs() );

			ArrayList buttons = this.GetToolBarButtons();
			
			foreach ( ToolBarButton button in buttons )
			{
				button.UpdateFromCommand();
				if ( button.Control != null )
					button.Command.UpdateControl( button.Control );
			}

			if ( EndUpdateAfterExecute != null )
				this.EndUpdateAfterExecute( comm, new EventArgs() );
		}


		public event System.EventHandler BeginProcessCmdKey;

		public event System.EventHandler EndProcessCmdKey;

		/// <summary>
		/// With no matching shortcut it returns false after BeginProcessCmdKey has fired but
		/// without EndProcessCmdKey; the keys value is passed as the event sender.
		/// </summary>
		public bool ProcessCmdKey( Keys keys )
		{
			if ( this.BeginProcessCmdKey != null )
				this.BeginProcessCmdKey( keys, new EventArgs() );

			Command comm = this.ResolveCommandByShortcut( keys );
			if ( comm == null )
				return false;

			bool bExecuted = comm.Execute( null );
			if ( this.EndProcessCmdKey != null )
				this.EndProcessCmdKey( keys, new EventArgs() );

			return bExecuted;
		}


		internal Command ResolveCommandByShortcut( Keys keys )
		{
			foreach( Command comm in m_arrCommands )
			{
				if ( comm.Shortcut != null )
				{
					// The key and modifiers together must equal keys exactly, so Control|S does
					// not match Control|Shift|S.
					Keys shortcutKeys = comm.Shortcut.Key | comm.Shortcut.Modifiers;
					if ( shortcutKeys == keys )
						return comm;
				}
			}
			return null;
		}

		
		internal Command ResolveCommandByID( int id )
		{
			foreach( Command comm in m_arrCommands )
			{
				if ( comm.ID == id )
					return comm;
			}
			return null;
		}


		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public bool ExecuteCommand( int id, object param )
		{
			Command comm = this.ResolveCommandByID( id );
			return comm.Execute( param );
		}


		public Command GetCommand( int id )
		{
			foreach( Command comm in m_arrCommands )
			{
				if ( comm.ID == id )
					return comm;
			}
			return null;
		}



		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public ArrayList GetCommands()
		{
			return m_arrCommands;
		}


		/// <summary>
		/// Returns null with no bar; otherwise a list, possibly empty, of buttons whose command has
		/// the given ID.
		/// </summary>
		internal ArrayList GetToolBarButtonsFromCommandID( int id )
		{
			if ( m_CommandBar == null )
				return null;
			
			ArrayList re_buttons = new ArrayList();
			ArrayList buttons = this.GetToolBarButtons();
			
			foreach ( ToolBarButton button in buttons )
			{
				if ( button.Command != null && button.Command.ID == id )
					re_buttons.Add( button );
			}

			return re_buttons;
		}


		/// <summary>
		/// Reads the ToolBar and button fields directly; buttons without a command are left as they
		/// are.
		/// </summary>
		protected virtual void UpdateButtons()
		{
			if (m_CommandBar == null)
				return;

			foreach (Control ctrlRow in m_CommandBar.Controls)
			{
				foreach (ToolBar tb in ctrlRow.Controls)
				{
					foreach (ToolBarButton tbb in tb.m_Buttons)
					{
						if (tbb.Command != null)
						{
							tbb.UpdateFromCommand();
							if (tbb.m_Control != null)
								tbb.m_Command.UpdateControl(tbb.m_Control);
						}
					}
				}
			}
		}


		/// <summary>
		/// Links both ways; passing null clears only this side.
		/// </summary>
		public void SetCommandBar( CommandBar cmdBar )
		{
			m_CommandBar = cmdBar;
			if ( cmdBar != null )
				cmdBar.m_Manager = this;
		}


		public CommandBar GetCommandBar()
		{
			return m_CommandBar;
		}
	}
}
