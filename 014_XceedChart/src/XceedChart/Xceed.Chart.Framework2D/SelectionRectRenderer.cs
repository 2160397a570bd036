/*
 * Declares the single Render operation that subclasses implement to draw a shape from a point
 * array with a fill effect and line properties.
 */
namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Summary description for SelectionRectRenderer.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class SelectionRectRendererBase
	{
		public SelectionRectRendererBase()
		{}
		public abstract void Render(  FillEffectBase fillEffect , LinePropertiesBase lineProperties , Vector[] arrPoints  );
	}
}
