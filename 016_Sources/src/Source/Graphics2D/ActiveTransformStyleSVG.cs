/*
 * Keeps a GDI+ matrix as the current transform for SVG output and writes it as a "transform"
 * attribute when UpdateAttributes runs. Rotate, translate and scale calls all prepend to the
 * matrix. PushMatrix saves a copy on a stack and PopMatrix restores the newest copy, so pushes and
 * pops must be paired. Each change to the current matrix clears the inherited m_bStyleApplied
 * flag.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Drawing2D;

using Xceed.Chart.Utilities;


namespace Xceed.Chart.Graphics2D
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ActiveTransformStyleSVG : ActiveStyleBaseSVG, IDisposable
	{
		internal Matrix m_CurrentMatrix;
		internal ArrayList m_MatrixStack;

		public ActiveTransformStyleSVG( GraphicsDeviceGDI device )
			: base( device )
		{
			m_CurrentMatrix = new Matrix();
			m_MatrixStack = new ArrayList();
		}

		public void Dispose()
		{
			m_CurrentMatrix.Dispose();
			this.DisposeMatrixStack();
		}

		public void RotateTransform( float fAngle )
		{
			// Prepending applies the new rotation to coordinates before the transforms already in
			// the matrix, so it acts in the current local space.
			m_CurrentMatrix.Rotate( fAngle, MatrixOrder.Prepend );
			m_bStyleApplied = false;
		}

		public void TranslateTransform( float dx, float dy )
		{
			m_CurrentMatrix.Translate( dx, dy, MatrixOrder.Prepend );
			m_bStyleApplied = false;
		}

		public void ScaleTransform( float sx, float sy )
		{
			m_CurrentMatrix.Scale( sx, sy, MatrixOrder.Prepend );
			m_bStyleApplied = false;
		}

		public override void UpdateAttributes()
		{
			// Emits all six matrix elements separated by spaces; the identity matrix gives
			// "matrix(1 0 0 1 0 0 )".
			string sMatrix = "matrix(";
			foreach ( float fValue in m_CurrentMatrix.Elements )
			{
				sMatrix += fValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
				sMatrix += " ";
			}
			sMatrix += ")";

			m_Attributes[ "transform" ] = sMatrix;
		}

		internal void ResetTransform()
		{
			if ( m_CurrentMatrix.IsIdentity )
				return;

			m_CurrentMatrix.Reset();
			m_bStyleApplied = false;
		}

		internal void PushMatrix()
		{
			// A clone is pushed, so later changes to m_CurrentMatrix leave the saved copy
			// untouched.
			m_MatrixStack.Add( m_CurrentMatrix.Clone() );
		}

		internal void PopMatrix()
		{
			// Requires an earlier PushMatrix: with an empty stack the index is -1 and the lookup
			// throws. The popped matrix becomes owned by m_CurrentMatrix and is removed from the
			// list.
			int nIndex = ( m_MatrixStack.Count - 1 );
			m_CurrentMatrix.Dispose();
			m_CurrentMatrix = ( Matrix )m_MatrixStack[ nIndex ];
			m_MatrixStack.RemoveAt( nIndex );
			m_bStyleApplied = false;
		}

		private void DisposeMatrixStack()
		{
			for ( int i = 0; i < m_MatrixStack.Count; i++ )
			{
				( ( Matrix )m_MatrixStack[ i ] ).Dispose();
			}
		}
	}
}
