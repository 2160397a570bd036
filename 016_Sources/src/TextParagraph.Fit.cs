namespace Xceed.Chart.Graphics2D.Shapes {
    using System.Collections;
    using System.Drawing;

    public partial class TextParagraph {
        // Word-wraps the lines into the rectangle (each line breaks into as many lines as it needs; lines
        // that no longer fit are dropped), then measures the paragraph from the lines kept.
        public void FitInRectAndMeasure( GraphicsDeviceGDI device, RectangleF rcPosition, StringAlignment horzAlignment ) {
            ArrayList arrFittedLines = new ArrayList();
            float fHeight = 0;

            foreach( TextLine line in m_arrTextElements ) {
                RectangleF rcRemaining = new RectangleF( rcPosition.X, rcPosition.Y + fHeight, rcPosition.Width, rcPosition.Height - fHeight );

                if( rcRemaining.Height <= 0 )
                    break;

                fHeight += line.FitInRectAndMeasure( device, rcRemaining, arrFittedLines, horzAlignment ) + m_fLineSpacing;
            }

            m_arrTextElements = arrFittedLines;
            MeasureInternal( device.m_Graphics, false );
        }
    }
}
