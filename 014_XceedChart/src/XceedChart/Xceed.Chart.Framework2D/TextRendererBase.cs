/*
 * Declares the text operations a renderer must provide: drawing a string in a rectangle or at a
 * point with a z value, measuring a string, and resolving the SharedFont for given text
 * properties.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace  Xceed.Chart.GraphicsCore
{	/// <summary>
	/// Summary description for TextRendererBase.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public abstract class TextRendererBase
    {
		public abstract  void Render( TextBase  textProps , RectangleF rcPosition , float fZ , string sToDraw );
		public abstract void Render( TextBase  textProps ,  PointF  ptPosition , float fZ, string sToDraw );
		public abstract SizeF MeasureString( TextBase  textProps, string sToDraw );
		public abstract SharedFont GetSharedFont( TextBase textProps );

		public TextRendererBase()
		{}
	}
}
