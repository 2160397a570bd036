using System.Drawing;
namespace Xceed.Chart.GraphicsCore
{
	// The Chart framework should draw these types of backgrounds :
	// The background defined in a Frame with the Graphics.
	// The usefull methods in this class is 
	// actually used to do a background for a text with its bounds.
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class BackgroundRendererBase
	{
		public BackgroundRendererBase()
		{}
		/// <summary>
		/// Each pair has a form that takes an explicit surface rectangle and one that does not;
		/// only the background forms take a fill effect.
		/// </summary>
		public abstract void RenderBackgroundRect( FillEffectBase fillEffect , Frame frame , Rectangle rcSurface );
		public abstract void RenderBackground( FillEffectBase fillEffect , Frame frame );

		public abstract void RenderFrameForegroundRect( Frame frame , Rectangle rcSurface );
		public abstract void RenderFrameForeground( Frame frame );
	}
}
