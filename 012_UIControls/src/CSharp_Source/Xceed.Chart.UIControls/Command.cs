/*
 * Describes a user-interface action through an identifier, shortcut, description and an image
 * index into an image list. It exposes virtual hooks (CanExecute, Execute, IsChecked, GetDropMenu,
 * GetCommandControl, UpdateControl) whose defaults do nothing, for subclasses to override.
 * Changing the image index or image list raises UpdateCommand so bound controls can refresh. The
 * class is binary-serializable, but the image list, command type, suspend flag and tag are marked
 * non-serialized.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;

namespace Xceed.Chart.UIControls
{
	[Serializable()]
	public class Command
	{
		public Command( CommandType type )
		{
			m_CommandType = type;
			InitDefault();
		}

		public Command()
		{
			InitDefault();
		}

		/// <summary>
		/// Copies identity, shortcut, image and text fields. InitDefault is not called, and the
		/// tooltip field takes the source's composed Tooltip string.
		/// </summary>
		public Command( Command comm )
		{
			m_CommandID = comm.ID;
			m_Shortcut = comm.Shortcut;
			m_iImageIndex = comm.ImageIndex;
			m_ImageList = comm.ImageList;
			m_CommandType = comm.CommandType;
			m_ToolTipText = comm.Tooltip;
			m_Description = comm.Description;
		}

		public event EventHandler UpdateCommand;
		public event EventHandler CommandExecuted;

		public Object Tag
		{
			get
			{
				return m_Tag;
			}

			set
			{
				m_Tag = value;
			}
		}
	
		public int ImageIndex
		{
			get
			{
				return m_iImageIndex;
			}

			set
			{
				m_iImageIndex = value;
				OnUpdateCommand();
			}
		}

		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}

			set
			{
				m_ImageList = value;
				OnUpdateCommand();
			}
		}

		/// <summary>
		/// Concatenates the description with the shortcut name in parentheses, with no space; for
		/// example "Open" with CtrlO gives "Open(CtrlO)".
		/// </summary>
		public string Tooltip
		{
			get
			{
				if (m_Shortcut == null)
					return m_Description;
				return m_Description + "(" + m_Shortcut.ToString() + ")";
			}
		}
		
		public int ID
		{
			get
			{
				return m_CommandID;
			}

			set
			{
				m_CommandID = value;
			}
		}

		public Shortcut Shortcut
		{
			get
			{
				return m_Shortcut;
			}

			set
			{
				m_Shortcut = value;
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}

			set
			{
				m_Description = value;
			}
		}

		/// <summary>
		/// Read-only; it is set only by the CommandType constructor or the copy constructor.
		/// </summary>
		public CommandType CommandType
		{
			get
			{
				return m_CommandType;
			}
		}

		/// <summary>
		/// Called from the constructors, so an override runs before any derived constructor body.
		/// </summary>
		protected virtual void InitDefault()
		{
			// Initialize default values
			m_iImageIndex = -1;
			m_ImageList = null;
			m_CommandID = 0;

			m_ToolTipText = String.Empty;
			m_Description = "Default Description";
		}

		protected virtual void OnUpdateCommand()
		{
			if (UpdateCommand != null)
			{
				UpdateCommand( this, new EventArgs() );
			}
		}

		protected virtual void OnCommandExecuted()
		{
			if (CommandExecuted != null)
			{
				CommandExecuted( this, new EventArgs() );
			}
		}

		public virtual bool CanExecute()
		{
			return true;
		}

		/// <summary>
		/// The default performs nothing and reports false; ComboBox calls this with its selected
		/// item.
		/// </summary>
		public virtual bool Execute( object param )
		{
			return false;
		}

		public virtual bool IsChecked()
		{
			return false;
		}

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public virtual PopupWindow GetDropMenu()
		{
			return null;
		}

		public virtual Control GetCommandControl()
		{
			return null;
		}

		public virtual void UpdateControl( Control ctrl )
		{
		}

		public override string ToString()
		{
			return m_Description;
		}

		protected int m_CommandID;
		protected Shortcut m_Shortcut;
		protected int m_iImageIndex;
		/// <summary>
		/// Image lists are excluded from serialization, so a deserialized command has no image list
		/// until one is assigned.
		/// </summary>
		[NonSerialized()]
		protected ImageList m_ImageList;
		protected string m_ToolTipText;
		protected string m_Description;

		[NonSerialized()]
		protected CommandType m_CommandType;
		[NonSerialized()]
		protected bool m_bSuspendExecute;
		[NonSerialized()]
		protected Object m_Tag;
	}
}
