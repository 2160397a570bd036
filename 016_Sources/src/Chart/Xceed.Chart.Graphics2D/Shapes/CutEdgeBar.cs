/*
 * Draws a bar whose top and bottom corners are cut off diagonally, with each end's cut switched on
 * by m_bHasTopEdge and m_bHasBottomEdge. Every render method and GeneratePaths falls back to a
 * plain rectangle when the cut is zero or both ends are off. Otherwise they share GetPath, which
 * builds the cut outline for a given rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
	[EditorBrowsableAttribute( EditorBrowsableState.Never )]
	public class CutEdgeBar : RotatableShape
	{
		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public CutEdgeBar( GraphicsDeviceGDI device ) : base( device )
		{
			m_fEdgePercent = 25;
			m_bHasTopEdge = true;
			m_bHasBottomEdge = true;
		}

		protected internal override void RenderFilling( ref PaintInfo pi )
		{
			if( ( m_fEdgePercent == 0 ) || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_Graphics.FillRectangle( pi.PaintBrush, m_Rect);
				return;
			}

			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.FillPath( pi.PaintBrush, path);	
			}
		}

		protected internal override void RenderLines()
		{
			if( ( m_fEdgePercent == 0 ) || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen,
					m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
				return;
			}

			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );	
			}
		}

		protected internal override void RenderFillingSVG( ref PaintInfo pi )
		{
			if( ( m_fEdgePercent == 0 ) || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				m_pDevice.m_GraphicsSVG.DrawRectangle( m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
				return;
			}

			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_GraphicsSVG.DrawPath( path );	
			}
	}

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
		{
			arrPaths.Prepare( 1 );

			// Zero-sized rectangles leave the prepared path empty.
			if( rect.Width == 0 || rect.Height == 0 )
				return;

			if( ( m_fEdgePercent == 0 ) || ( !m_bHasTopEdge && !m_bHasBottomEdge ) )
			{
				arrPaths[ 0 ].AddRectangle( rect );
				return;
			}

			GetPath( arrPaths[ 0 ], rect );
		}

		private void GetPath( GraphicsPath path, RectangleF rect )
		{
			// The cut size is a share of the width, capped at half: width 40 at 25% gives 10. It
			// is also the horizontal inset at both ends.
			float fW = ( rect.Width * System.Math.Min( m_fEdgePercent, 50 ) ) / 100;

			float fYTop = ( m_bHasTopEdge ) ? fW : 0;
			float fYBottom = ( m_bHasBottomEdge ) ? fW : 0;

			// When the cuts would overlap vertically, a single cut takes the whole height and two
			// cuts share it evenly. For height 12 with both cuts at 10, each becomes 6. The
			// horizontal inset fW is not reduced.
			if( fYTop + fYBottom > rect.Height )
			{
				if( fYTop == 0 )
					fYBottom = rect.Height;
				else if( fYBottom == 0 )
					fYTop = rect.Height;
				else
					fYBottom = fYTop = rect.Height / 2;
			}

			float fLeft = rect.Left;
			float fRight = rect.Right;
			float fTop = rect.Top;
			float fBottom = rect.Bottom;

			float fXLeft = fLeft + fW;
			float fXRight = fRight - fW;

			float fYBotLimit = fTop + fYTop;
			float fYTopLimit = fBottom - fYBottom;

			// Consecutive AddLine calls join into one figure, traced from the right side across
			// the bottom and up the left side to the top. CloseAllFigures then adds the right side
			// back to the start.
			if( m_bHasBottomEdge )
			{
				path.AddLine( fRight, fYTopLimit, fXRight, fBottom );
				path.AddLine( fXLeft, fBottom, fLeft, fYTopLimit );
			}
			else
				path.AddLine( fRight, fBottom, fLeft, fBottom );

			if( m_bHasTopEdge )
			{
				path.AddLine( fLeft, fYBotLimit, fXLeft, fTop );
				path.AddLine( fXRight, fTop, fRight, fYBotLimit );
			}
			else
				path.AddLine( fLeft, fTop, fRight, fTop );

			path.CloseAllFigures();
		}
		public bool m_bHasTopEdge;
		public bool m_bHasBottomEdge;
		public float m_fEdgePercent;
	}
}
