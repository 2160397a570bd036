using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	
	[ToolboxItem( false )]
	public class DataGridControlColumnStyleBase : DataGridColumnStyle
	{
		/// <summary>
		/// m_OldObject holds the cell value when editing started and is what RollBack restores.
		/// m_bInternalObjectChange marks changes made by code so they are not reported as user
		/// edits.
		/// </summary>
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
		/// Override me if you want to detail your column style for DataGridColumnStyleBase
		/// </summary>
		public DataGridControlColumnStyleBase() 
		{
		}

		// ***************************************************
		//
		// EVENT HANDLER
		//
		// ***************************************************

		public void OnEditedObjectChanged( object sender, EventArgs args )
		{
            // m_bObjectChanged is set even for changes made by code. Only the grid notification is
            // held back.
            m_bObjectChanged = true;
			if (!m_bInternalObjectChange)
				this.ColumnStartedEditing( m_Control );
		}

		// ***************************************************
		//
		// PURE VIRTUAL FUNCTION
		//
		// ***************************************************
		/// <summary>
		/// Return the current value of the control. Used when user edits a cell
		/// </summary>
		public virtual object GetControlObject()
		{
			return null;
		}
		
        /// <summary>
		/// Set the current value of the control. Used when user edits a cell
		/// </summary>
		public virtual void SetControlObject(object obj)
		{
		}
		
        /// <summary>
		/// Paints the value of a cell inside the given bounds.
		/// </summary>
		public virtual void PaintObject(object obj, Rectangle bounds, Graphics g) 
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
		protected override void Abort( int RowNum )
		{
			this.RollBack();
			this.EndEditSession();
		}

		/// <summary> 
		/// Set the new value of the cell (if it has changed)
		/// </summary>
		protected override bool Commit( CurrencyManager DataSource, int RowNum )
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
		protected override void Edit( CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
		{
			// Starting a new edit first commits the pending one, and its result is ignored.
			if ( m_bIsEditing )
				this.Commit( Source, m_nEditingRow );

			object obj = this.GetColumnValueAtRow( Source, Rownum );
			m_OldObject = obj;

			Rectangle originalBounds = Bounds;
        	
			if (CellIsVisible)
			{
				// Shrinks the control inside the cell by the margins. A 100x20 cell at (0,0) gives
				// a control at (1,1) of 98x18. A cell that is not visible keeps full bounds and a
				// hidden control.
				Bounds.Offset(m_nXMargin, m_nYMargin);
				Bounds.Width -= m_nXMargin * 2;
				Bounds.Height -= m_nYMargin * 2;
				m_Control.SetBounds(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
    			m_Control.Visible = true;
			} 
			else 
			{
				m_Control.SetBounds(originalBounds.X, originalBounds.Y, originalBounds.Width, originalBounds.Height);
				m_Control.Visible = false;
			}

			// Raised around SetControlObject and Focus so the change events they cause do not
			// start an edit.
			m_bInternalObjectChange = true;
			this.SetControlObject(obj);
			m_Control.Focus();
			m_bInternalObjectChange = false;

			if (m_Control.Visible) 
			{
				// Repaints the cell area behind the control so the old cell drawing does not show.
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
		protected override int GetPreferredHeight( Graphics g, object Value )
		{
            return 10;
		}
        
		/// <summary>
		/// return the dimension the cell needs to display the complete contents 
		/// </summary>
		protected override Size GetPreferredSize( Graphics g, object Value )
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

			if ( m_Control.Parent != Value && m_Control.Parent != null )
				m_Control.Parent.Controls.Remove(m_Control);

			if ( Value != null )
				Value.Controls.Add(m_Control);
		}
		
        /// <summary>
		/// display the value on the specified GDI+ surface and bounds for the cell.
		/// </summary>
		protected override void Paint( Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			try 
			{
				if ( g != null )
				{
					int nWidth = bounds.Width;
					int nHeight = bounds.Height;
					
                    // Zero-size cells are skipped. The frame is white outside and black inside,
                    // and the value is painted 2 pixels in: a 50x20 cell gives a 46x16 area at
                    // (+2,+2).
                    if ( nWidth != 0 && nHeight != 0 )
                    {
                        g.DrawRectangle( new Pen( Color.White, 1 ), bounds.Left, bounds.Top, nWidth - 1, nHeight - 1 );
                        g.DrawRectangle( new Pen( Color.Black, 1 ), bounds.Left + 1, bounds.Top + 1, nWidth - 3, nHeight - 3 );

                        object obj = GetColumnValueAtRow(source, rowNum);
                        Rectangle rect = new Rectangle( bounds.Left + 2, bounds.Top + 2, nWidth - 4, nHeight - 4 );
                        PaintObject( obj, rect, g );
                    }
				}
			}
			catch(Exception exc)
			{
				// A paint error is shown in a message box instead of leaving Paint.
				MessageBox.Show( exc.Message );
			}
		}

        //because of abstract class
        protected override void Paint( Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight )
        {
            // alignToRight is ignored.
            this.Paint( g, bounds, source, rowNum );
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
				if (this.DataGridTableStyle.GridLineStyle == DataGridLineStyle.Solid)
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
				DataGridTableStyle.DataGrid.Focus();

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
			// The flag keeps the restore from starting a new edit.
			m_bInternalObjectChange = true;
			SetControlObject( m_OldObject );
			m_bInternalObjectChange = false;
			m_bObjectChanged = false;
		}
	}
}
