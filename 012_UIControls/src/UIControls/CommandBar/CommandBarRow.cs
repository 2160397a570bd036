/*
 * Lays out toolbars side by side in one row of a command bar and handles moving them by drag.
 * MoveToolBar asks GetNewLocation for a clamped target point. GetNewLocation may instead hand the
 * toolbar to another visible row, a hidden row or a new row through SetHorizontalNewParent, and
 * then returns Point.Empty so nothing moves here. After a move, AdjustToolBarIndex swaps child
 * order with a neighbour the toolbar has passed, and RepositionBars repacks positions from that
 * order. Adding or removing toolbars shows or hides the row, which makes the parent command bar
 * update its height.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for CommandBarRow.
	/// </summary>
	[ToolboxItem( false ), EditorBrowsable( EditorBrowsableState.Never ),Serializable()]
	internal partial class CommandBarRow : Control
	{
		/// <summary>
		/// GetNewLocation subtracts this from the target point, so the new left edge is ptTo.X
		/// minus this X; it is not serialized.
		/// </summary>
		[NonSerialized()]
		internal Point m_StartDragPos;
		internal RowLayout m_Layout;

		public CommandBarRow()
		{
			this.Dock = DockStyle.Top;
			m_Layout = RowLayout.Horizontal;
		}

	
		/// <summary>
		/// Returns the location for tb, or Point.Empty meaning do not move. Example: ptTo.X 50 with
		/// m_StartDragPos.X 10 gives x 40; in a row 100 high holding a 24-high bar, y is kept
		/// between (100-24)/2 = 38 and 100-2-24 = 74.
		/// </summary>
		internal Point GetNewLocation( ToolBar tb, Point ptTo )
		{
			int iIndex = this.Controls.IndexOf( tb );
			// A first toolbar wider than the row is not moved within it.
			if ( tb.Width > this.Width  && iIndex == 0 )
				return Point.Empty;

			int xDiff = ptTo.X - tb.Left - m_StartDragPos.X;
			int yDiff = ptTo.Y - tb.Top - m_StartDragPos.Y;

			int x = tb.Left + xDiff;
			int y = tb.Top + yDiff;

			bool bHorizNewParent = false;
			// Checked before clamping: once tb has a new parent, this row must not position it.
			bHorizNewParent = this.SetHorizontalNewParent( tb );
			if ( bHorizNewParent )
				return Point.Empty;

			if (x < this.Left)
				x = this.Left;
			else if ( x + tb.Width > this.Right )
				x = this.Right - tb.Width;

			if ( y < ( this.Height - tb.Height ) / 2 )
				y = ( this.Height - tb.Height ) / 2;
			else if ( y + tb.Height > this.Height - 2 )
				y = this.Height - 2 - tb.Height;

			Point newLoc = new Point( x, y );
			// When tb rejects the spot, the ToolBar's own correction is used for the drag
			// direction; an unchanged x falls through to Point.Empty.
			if ( tb.CanAcceptLocation( newLoc ) )
				return newLoc;
			else
			{
				if ( x < tb.Location.X )
				{
					newLoc.X = tb.GetCorrectLeftPosition( x );
					return newLoc;
				}
				else if ( x > tb.Location.X )
				{
					newLoc.X = tb.GetCorrectRightPosition( x );
					return newLoc;
				}
			}

			return Point.Empty;
		}


		/// <summary>
		/// Comparing the new left edge with the old one tells AdjustToolBarIndex which neighbour to
		/// test.
		/// </summary>
		internal void MoveToolBar( ToolBar toolBar, Point ptTo )
		{
			Point newLoc = this.GetNewLocation( toolBar, ptTo );
            Point oldLoc = toolBar.Location;

			if ( toolBar.Location != newLoc && newLoc != Point.Empty )
			{
				toolBar.Location = newLoc;
				if ( toolBar.Location.X < oldLoc.X )
					this.AdjustToolBarIndex( toolBar, true );
				else
					this.AdjustToolBarIndex( toolBar, false );
			};
		}


		/// <summary>
		/// Returns true once tb belongs to another row. A visible sibling row under the cursor
		/// takes it first. Otherwise, with the cursor above or below the bar and this row not
		/// holding exactly one visible toolbar, tb goes to the first hidden row or to a new row.
		/// With Dock Top, SendToBack docks the row first, at the top, and BringToFront docks it
		/// last.
		/// </summary>
		internal bool SetHorizontalNewParent( ToolBar tb )
		{
			Point ptMouse = this.Parent.PointToClient( Control.MousePosition );

			// Verify that the new location fits in the client area of another horizontal row.
			foreach( Control ctrlOtherRow in this.Parent.Controls  )
			{
				if ( ctrlOtherRow != this && ctrlOtherRow.Visible )
				{
					if ( ctrlOtherRow.Bounds.Contains( ptMouse ) )
					{
						// Adding tb to another row's Controls takes it out of this row, running
						// OnControlRemoved here and OnControlAdded there.
						ctrlOtherRow.Controls.Add( tb );
						return true;
					}
				}
			}
			 

			// Verify if it is positionned outside the client area.
			if ( ptMouse.Y > this.Parent.Height || ptMouse.Y < 0 )
			{
				if ( !this.HasOneVisibleToolBar() )
				{
					CommandBarRow cbr = this.GetFirstInvisible();
					if ( cbr != null )
					{
						if ( ptMouse.Y > this.Parent.Height )
							cbr.BringToFront();
						else if ( ptMouse.Y < 0 )
							cbr.SendToBack();
						cbr.Controls.Add( tb );
						return true;
					}
					else
					{
						// we need a new row.
						cbr = new CommandBarRow();
						cbr.Controls.Add( tb );
						this.Parent.Controls.Add( cbr );
						if ( ptMouse.Y < 0 )
							cbr.SendToBack();
						else if ( ptMouse.Y > this.Height )
							cbr.BringToFront();

						return true;
					}
				}
			}
			return false;
		}



		/// <summary>
		/// Returns the first hidden sibling other than this row, or null; because of the as cast, a
		/// hidden sibling that is not a CommandBarRow also gives null.
		/// </summary>
		internal CommandBarRow GetFirstInvisible()
		{
			foreach( Control ctrlRow in this.Parent.Controls )
			{
				if ( ctrlRow != this && !ctrlRow.Visible )
					return ctrlRow as CommandBarRow;
			}
			return null;
		}


		/// <summary>
		/// Packs toolbars left to right in child order, 2 pixels apart; a hidden toolbar takes no
		/// room because the next one starts at its left. Each bar is centred on the tallest height
		/// seen so far, and the row becomes that height plus 4. Example: heights 24 then 20 put the
		/// bars at y 2 and y 4, and the row is 28 high.
		/// </summary>
		public void RepositionBars()
		{
			if (m_Layout == RowLayout.Horizontal)
			{
				int left = 0;
				int height = 0;
				for(int i = 0; i < this.Controls.Count; i++)
				{
					ToolBar other = (ToolBar)this.Controls[i];

					if (i > 0)
					{
						ToolBar prev = (ToolBar)this.Controls[i-1];
						
						if (prev.Visible)
						{
							// un peu d'esapce entre chaque toolbar
							left = prev.Right + 2;
						}
						else
						{
							left = prev.Left;
						}
					}

					height = Math.Max( height, other.Height );
					other.Location = new Point( left, ( height + 4 - other.Height ) / 2 );
				}
				this.Height = height + 4;
			}
		}


		public bool HasVisibleToolBars()
		{
			bool bVisible = false;

			foreach (ToolBar tb in this.Controls)
			{
				if ( tb.Visible ) bVisible = true;
			}

			return bVisible;
		}

		/// <summary>
		/// True only for exactly one visible toolbar; zero or two give false.
		/// </summary>
		public bool HasOneVisibleToolBar()
		{
			int count = 0;
			foreach (ToolBar tb in this.Controls)
			{
				if ( tb.Visible ) count++;
			}
			return count == 1;
		}


		/// <summary>
		/// Swaps tb with its neighbour in child order once tb lies wholly past it by more than 2
		/// pixels, then repacks. Example on a left drag: neighbour left 30 and tb right 27 give 30
		/// &gt; 29, so they swap.
		/// </summary>
		internal void AdjustToolBarIndex( ToolBar tb, bool leftDrag )
		{
			if ( this.Controls.Count == 1 )
				return;

			int index = this.Controls.IndexOf( tb );

			if ( leftDrag )
			{
				if ( index == 0 )
					return;
				
				Control ctrlToolBar = this.Controls[index - 1];
				if ( ctrlToolBar.Left > tb.Right + 2 )
				{
					// Both indexes are set so the pair trades places; RepositionBars then places
					// the bars by the new order.
					this.Controls.SetChildIndex( tb, index - 1 );
					this.Controls.SetChildIndex( ctrlToolBar, index );
					this.RepositionBars();
				}
			}
			else
			{
				if ( index == this.Controls.Count - 1)
					return;

				Control ctrlToolBar = this.Controls[index + 1];
				if ( ctrlToolBar.Right + 2 < tb.Left )
				{
					this.Controls.SetChildIndex( tb, index + 1 );
					this.Controls.SetChildIndex( ctrlToolBar, index );
					this.RepositionBars();
				}

			}
		}


		/// <summary>
		/// Just used for debugging purposes
		/// </summary>
		public override string ToString()
		{
			if ( this.Parent != null )
				return "Row " + this.Parent.Controls.IndexOf( this );
			return base.ToString();
		}

		/// <summary>
		/// Only ToolBar children are kept, and anything else is removed at once. A hidden row
		/// becomes visible with its first toolbar.
		/// </summary>
		protected override void OnControlAdded ( ControlEventArgs e )
		{
			if ( e.Control is ToolBar )
			{
				if ( !this.Visible )
					this.Visible = true;

				this.RepositionBars();
				e.Control.MouseDown += new MouseEventHandler( this.ToolBarMouseDown );
				base.OnControlAdded (e);
			}
			else
				this.Controls.Remove( e.Control );
		}


		/// <summary>
		/// Unhooks the handler added in OnControlAdded and hides the row once no visible toolbar
		/// remains, which lets GetFirstInvisible reuse it.
		/// </summary>
		protected override void OnControlRemoved ( ControlEventArgs e )
		{
			e.Control.MouseDown -= new MouseEventHandler( this.ToolBarMouseDown );
			if ( !this.HasVisibleToolBars() )
				this.Visible = false;
			
			base.OnControlRemoved( e );
		}


        /// <summary>
        /// The parent is cast to CommandBar, so a parent of another type throws
        /// InvalidCastException.
        /// </summary>
        protected override void OnVisibleChanged( System.EventArgs e )
		{
			base.OnVisibleChanged (e);
			if ( this.Parent != null )
			{
				((CommandBar)this.Parent).UpdateHeight();
				this.RepositionBars();
			}
		}
		/// <summary>
		/// Describes how the CommandBar Collection will be organized.
		/// </summary>
		/// <see cref="Xceed.Chart.UIControls.RowLayout"/>
		[DefaultValue( RowLayout.Horizontal )]
		public RowLayout RowLayout
		{
			get
			{
				return m_Layout;
			}
			set
			{
				if ( m_Layout == value )
					return;

				m_Layout = value;
			}
		}
	}
}
