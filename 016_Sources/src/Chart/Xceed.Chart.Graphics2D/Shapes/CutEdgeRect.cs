/*
 * Draws a rectangle with all four corners cut off diagonally by the same amount, set as a
 * percentage in m_fEdgePercent. The GDI+ fill and outline and GeneratePaths share GetPath, and
 * each falls back to a plain rectangle when the percentage is zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
	[EditorBrowsableAttribute( EditorBrowsableState.Never )]
	public class CutEdgeRect : RotatableShape
	{
		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public CutEdgeRect( GraphicsDeviceGDI device ) : base( device )
		{
			m_fEdgePercent = 25;
		}

		protected internal override void RenderFilling( ref PaintInfo pi )
		{
			if( m_fEdgePercent == 0 )
			{
				m_pDevice.m_Graphics.FillRectangle( pi.PaintBrush, m_Rect );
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
			if( m_fEdgePercent == 0 )
			{
				m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen,
					m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height );
				return;
			}

			using( GraphicsPath path = new GraphicsPath() )
			{
				GetPath( path, m_Rect );
				m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen ,path );	
			}
		}

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
		{
			arrPaths.Prepare( 1 );

			// Zero-sized rectangles leave the single prepared path empty.
			if( rect.Width == 0 || rect.Height == 0 )
				return;

			if( m_fEdgePercent == 0 )
			{
				arrPaths[ 0 ].AddRectangle( rect );
				return;
			}

			GetPath( arrPaths[ 0 ], rect );
		}

		private void GetPath( GraphicsPath path, RectangleF rect )
		{
			// Each corner is cut fW in both directions. For an 80 by 40 rectangle at 25%,
			// CalcEdgeRectSize gives 20 and fW is 10. At 50% a square becomes a diamond.
			float fW = 0.5f * CalcEdgeRectSize( rect.Width, rect.Height );

			float fXLeft = rect.X + fW;
			float fXRight = rect.Right - fW;
			float fYTop = rect.Y + fW;
			float fYBottom = rect.Bottom - fW;

			path.AddLine( rect.Right, fYBottom, fXRight, rect.Bottom );
			path.AddLine( fXLeft, rect.Bottom, rect.Left, fYBottom );
			path.AddLine( rect.Left, fYTop, fXLeft, rect.Top );
			path.AddLine( fXRight, rect.Top, rect.Right, fYTop );
			path.CloseAllFigures();
		}
		
		internal float CalcEdgeRectSize( float fWidth, float fHeight )
		{
			// The percentage is capped at 50 and scales the shorter side, so the result runs from
			// 0 up to the full shorter side.
			float fPercent = System.Math.Min( 50, m_fEdgePercent );
			float fMin = System.Math.Min( fWidth, fHeight );

			return fMin * ( fPercent / 50 );
		}
		public float m_fEdgePercent;
	}
}
