using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	
	[ToolboxItem( false )]
	public class DataGridTextControlColumnStyleBase : DataGridTextBoxColumn
	{
		protected object		m_OldObject;
		protected bool			m_bIsEditing;
		protected int			m_nEditingRow;
		protected bool			m_bObjectChanged;
		protected bool			m_bInternalObjectChange;
		protected Control		m_Control;
		protected int			m_nXMargin = 1;
		protected int			m_nYMargin = 1;
        
		// ***************************************************
		//
		// BASE COLUMN STYLE
		//
		// ***************************************************

		/// <summary>
		/// Override me if you want to detail your column style for DataGridTextControlColumnStyleBase
		/// </summary>
		public DataGridTextControlColumnStyleBase()
		{
		}

		// ***************************************************
		//
		// EVENT HANDLER
		//
		// ***************************************************

		public void OnEditedObjectChanged(object sender, EventArgs args)
		{
			// Changes made by code leave m_bObjectChanged untouched and send no notification.
			if (!m_bInternalObjectChange)
			{
				m_bObjectChanged = true;
				this.ColumnStartedEditing( m_Control );
			}
		}

		// ***************************************************
		//
		// PURE VIRTUAL FUNCTION
		//
		// ***************************************************
		/// <summary>
		/// Return the current value of the control (when a user edits a cell)
		/// </summary>
		public virtual object GetControlObject()
		{
			return null;
		}
		
        /// <summary>
		/// Set the current value of the control (when a user edits a cell)
		/// </summary>
		public virtual void SetControlObject(object obj)
		{
		}
		
		// ***************************************************
		//
		// OVERRIDE METHOD
		//
		// ***************************************************

		/// <summary> 
		/// Abort the modification of the cell and return to previous value
		/// </summary>
		protected override void Abort(int RowNum)
		{
			RollBack();
			EndEditSession();
		}

		/// <summary> 
		/// Set the new value of the cell (if it has changed)
		/// </summary>
		protected override bool Commit(CurrencyManager DataSource, int RowNum)
		{
			// Commit on a row not being edited succeeds without doing anything.
			if ( !m_bIsEditing || m_nEditingRow != RowNum )
				return true;

            	
			try
			{
				object obj = GetControlObject();

				SetColumnValueAtRow( DataSource, RowNum, obj );
                

			} 
			catch
			{
				// On failure the control reverts, the session stays open, and false tells the grid
				// nothing was stored.
				RollBack();
				return false;
			}

			EndEditSession();

			return true;
		}

		/// <summary>
		/// Hide the control (if visible) when the user does not edit it
		/// </summary>
		protected override void ConcedeFocus()
		{
			m_Control.Visible = false;
		}

		/// <summary>
		/// Set the value of the control to the value of the cell before editing it
		/// </summary>
		protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
		{
			// A pending edit is committed first, and its result is ignored.
			if ( m_bIsEditing )
				this.Commit( Source, m_nEditingRow );

			object obj = this.GetColumnValueAtRow( Source, Rownum );
			m_OldObject = obj;

			Rectangle originalBounds = Bounds;
        	
			if (CellIsVisible)
			{
				// With margins of 1, a 100x20 cell at (0,0) gives control bounds (1,1,98,18).
				Bounds.Offset(m_nXMargin, m_nYMargin);
				Bounds.Width		-= m_nXMargin * 2;
				Bounds.Height		-= m_nYMargin * 2;
				m_Control.Bounds	= Bounds;
                m_Control.Visible   = true;
			} 
			else 
			{
				m_Control.Bounds	= originalBounds;
				m_Control.Visible   = false;
			}

			// Raised around SetControlObject and Focus so the change events they cause do not
			// start an edit.
			m_bInternalObjectChange = true;
			SetControlObject(obj);
			m_Control.Focus();
			m_bInternalObjectChange = false;

			if (m_Control.Visible)	
			{
				DataGridTableStyle.DataGrid.Invalidate(originalBounds);
				m_Control.Refresh();
			}

			m_bIsEditing = true;
			m_nEditingRow = Rownum;
		}

        protected override int GetMinimumHeight()
        {
            return 10;
        }

    	/// <summary>
		/// return the height of the cell contents 
		/// </summary>
		protected override int GetPreferredHeight(Graphics g, object Value)
		{
            return 10;
		}
        
		/// <summary>
		/// return the dimension the cell needs to display the complete contents 
		/// </summary>
		protected override Size GetPreferredSize(Graphics g, object Value)
		{
			Size size = new Size(10, 10);

			return size;
		}

		/// <summary>
		/// the DataGrid in which the DataGridColumnStyle is used
		/// </summary>
		protected override void SetDataGridInColumn(DataGrid Value)
		{
			// Keeps the edit control a child of whichever grid owns this column. A null grid only
			// detaches it.
			base.SetDataGridInColumn(Value);

			if (m_Control.Parent != Value && m_Control.Parent != null)
				m_Control.Parent.Controls.Remove(m_Control);

			if (Value != null)
				Value.Controls.Add(m_Control);
		}
		

		// ***************************************************
		//
		// OTHER
		//
		// ***************************************************
		private int DataGridTableGridLineWidth
		{
			get
			{
				if (this.DataGridTableStyle.GridLineStyle == DataGridLineStyle.Solid )
					return 1;
				else
					return 0;
			}
		}

	
		/// <summary>
		/// hides the control and terminate the edit session
		/// </summary>
		public void EndEditSession()
		{
			// Focus goes back to the grid before the control is hidden, so it does not stay on a
			// hidden control.
			if ( m_Control.Focused )	//is focused ?
				this.DataGridTableStyle.DataGrid.Focus();

			m_Control.Visible   = false;
			m_bIsEditing		= false;
			m_bObjectChanged	= false;
			this.Invalidate();
		}

		/// <summary>
		/// Sets the control back to the value the cell had before it was edited
		/// </summary>
		private void RollBack()
		{
			// m_bInternalObjectChange is not raised here, so any change event from this restore
			// runs as a user edit.
			SetControlObject( m_OldObject );
			m_bObjectChanged = false;
		}
	}
}
