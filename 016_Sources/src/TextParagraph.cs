/*
 * Stacks text lines into a paragraph, measures the block and draws it at an anchor point.
 * MeasureInternal sets m_Size to the widest line's width by the sum of the line heights plus
 * m_fLineSpacing between lines. Render reads that size both to align the block vertically and to
 * skip drawing when either side is zero, so a measure has to run after the lines change and before
 * Render. Every element of m_arrTextElements is cast to TextLine, so any other element type throws
 * an InvalidCastException.
 */
namespace Xceed.Chart.Graphics2D.Shapes {
    using Xceed.Chart.Graphics2D;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;

    [EditorBrowsable( EditorBrowsableState.Never )]
    public partial class TextParagraph: TextElementCollection {

        public TextParagraph() {
        }

        public override void Measure( Graphics g ) {

            MeasureInternal( g, true );
        }

        public void Render( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPostion, StringAlignment horizontalAlign, StringAlignment verticalAlign ) {

            // no need to continue if there is nothing to draw
            if( ( m_Size.Width == 0.0f ) || ( m_Size.Height == 0.0f ) )
                return;

            // Vertical alignment moves the start point up by half or all of m_Size.Height, while X
            // still equals the anchor.
            PointF ptStart = ptPostion;
            VerticalAlignPoint( ref ptStart, verticalAlign );

            int nLineCount = m_arrTextElements.Count;
            TextLine line;

            switch( horizontalAlign ) {
                case StringAlignment.Near:
                    for( int i = 0; i < nLineCount; i++ ) {
                        line = ( TextLine )m_arrTextElements[ i ];
                        line.RenderNear( renderPass, device, ptStart );
                        ptStart.Y += line.m_Size.Height + m_fLineSpacing;
                    }
                    break;

                case StringAlignment.Center:
                    for( int i = 0; i < nLineCount; i++ ) {
                        line = ( TextLine )m_arrTextElements[ i ];
                        // Each centered line gets its own X: a 40-wide line anchored at X 100
                        // starts at 80, so lines of different widths share one center.
                        ptStart.X = ptPostion.X - line.m_Size.Width/2;
                        line.RenderCenter( renderPass, device, ptStart );
                        ptStart.Y += line.m_Size.Height + m_fLineSpacing;
                    }
                    break;

                case StringAlignment.Far:
                    for( int i = 0; i < nLineCount; i++ ) {
                        line = ( TextLine )m_arrTextElements[ i ];
                        // Unlike the Center case, X is not shifted here, so RenderFar receives the
                        // anchor X itself.
                        line.RenderFar( renderPass, device, ptStart );
                        ptStart.Y += line.m_Size.Height + m_fLineSpacing;
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the lines but keeps m_Size, so measure again before the next Render.
        /// </summary>
        public void Clear() {
            m_arrTextElements.Clear();
        }
        /// <summary>
        /// When bMeasureItems is false, each line's existing m_Size is reused instead of being
        /// measured again.
        /// </summary>
        protected void MeasureInternal(Graphics g, bool bMeasureItems) {

            float w = 0, h = 0;
            SizeF size;
            foreach( TextLine line in m_arrTextElements ) {
                if( bMeasureItems )
                    line.Measure( g );

                size = line.m_Size;

                // width has the width of the element with max width
                if( size.Width > w )
                    w = size.Width;
// sum of heights of all elements
                h += size.Height + m_fLineSpacing;
            }

            // one element will have one extra spacing, we need to remove
            if( m_arrTextElements.Count != 0 )
                h -= m_fLineSpacing;

            m_Size.Width = w;
            m_Size.Height = h;
        }

        /// <summary>
        /// Shifts X to the left of fOriginX by half or all of fWidth; Near and any other value
        /// leave the point unchanged.
        /// </summary>
        void HorizontalAlignPoint( ref PointF ptPoint, float fOriginX, float fWidth, StringAlignment horizontalAlign ) {
            switch( horizontalAlign ) {
                case StringAlignment.Center:
                    ptPoint.X = fOriginX - fWidth/2;
                    break;

                case StringAlignment.Far:
                    ptPoint.X = fOriginX - fWidth;
                    break;

                case StringAlignment.Near:
                    break;
            }
        }

        void VerticalAlignPoint( ref PointF ptPoint, StringAlignment verticalAlign ) {
            switch( verticalAlign ) {
                case StringAlignment.Center:
                    ptPoint.Y -= m_Size.Height/2.0f;
                    break;

                case StringAlignment.Far:
                    ptPoint.Y -= m_Size.Height;
                    break;

                case StringAlignment.Near:
                    break;
            }
        }

        /// <summary>
        /// Gap added between consecutive lines only; the last line gets none.
        /// </summary>
        public float m_fLineSpacing = 0;
    }
}
