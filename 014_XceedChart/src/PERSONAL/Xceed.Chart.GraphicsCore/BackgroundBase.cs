/*
 * Holds a fill effect and a frame choice and hands them to the device's background renderer.
 * Render passes the fill effect together with the frame that m_FrameType selects, or null for
 * None. RenderFrameForeground draws only that frame's foreground and does nothing for None. Clone
 * copies the object through ReflectorReplicator.
 */
namespace Xceed.Chart.GraphicsCore
{
using System;
using Xceed.Chart.Utilities;
using System.ComponentModel;
using System.Runtime.InteropServices;

	[ClassInterface( ClassInterfaceType.AutoDual)]
	[Serializable]
	public class BackgroundBase : System.ICloneable
	{
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FrameType	m_FrameType;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public StandardFrameBase m_StandardFrame;
		[EditorBrowsable		( EditorBrowsableState.Never )]
		public ImageFrameBase m_ImageFrame;
		[EditorBrowsable		( EditorBrowsableState.Never )]
		public FillEffectBase m_FillEffect;

		public BackgroundBase()
		{
			// The standard frame is selected by default, though m_StandardFrame stays null until
			// it is assigned.
			m_FrameType = FrameType.Standard;
		}

		public object Clone()
		{
      return( new ReflectorReplicator().Replicate( this ) );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]	  
    public virtual void Render(GraphicsDeviceBase device)
		{
			// Any frame type not matched below, including None, reaches the renderer as a null
			// frame.
			Frame frame = null;
			switch( m_FrameType )
			{
				case FrameType.Standard :
					frame = m_StandardFrame;
					break;
				case FrameType.Image :
					frame = m_ImageFrame;
					break;
			}
			device.BackgroundRenderer.RenderBackground
			(
				m_FillEffect,
				frame
			);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]	  
    public virtual void RenderFrameForeground( GraphicsDeviceBase device )
		{
			switch( m_FrameType )
			{
				case FrameType.None :
					break;
				case FrameType.Standard :
					device.BackgroundRenderer.RenderFrameForeground( 
						m_StandardFrame );
					break;
				case FrameType.Image :
					device.BackgroundRenderer.RenderFrameForeground( 
						m_ImageFrame );
					break;
			}
		}  
	}
}
