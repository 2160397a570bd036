/*
 * Describes a bevelled frame: an outer and an inner bevel, each with its own light and dark
 * colours, a coloured gap of configurable distance, and the border line inherited from the base
 * frame. The frame settings can be copied from another frame. They can be turned into a key string
 * that changes whenever any setting changes. The frame reserves room for itself by setting
 * viewport margins on a graphics device, and hands drawing code the light and dark colours to use
 * for each bevel according to its style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class StandardFrameBase : Frame
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FrameBevelStyle m_nOuterStyle;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FrameBevelStyle m_nInnerStyle;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nBevelWidth;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nBevelDistance;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_BevelDistanceColor;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_InnerLight;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_OuterLight;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_InnerDark;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_OuterDark;

		/// <summary>
		/// Defaults to no bevels, a bevel width of 1 and no gap, with colours taken from the system
		/// control palette.
		/// </summary>
		public StandardFrameBase()
		{
			this.m_nOuterStyle = FrameBevelStyle.None;
			this.m_nInnerStyle = FrameBevelStyle.None;
			this.m_nBevelWidth = 1;
			this.m_nBevelDistance = 0;
			this.m_BevelDistanceColor = Color.FromKnownColor(KnownColor.ControlDark);
			this.m_InnerLight = Color.FromKnownColor(KnownColor.Control);
			this.m_OuterLight = Color.FromKnownColor(KnownColor.ControlLightLight);
			this.m_InnerDark = Color.FromKnownColor(KnownColor.ControlDarkDark);
			this.m_OuterDark = Color.FromKnownColor(KnownColor.ControlDark);
		}

		/// <summary>
		/// Copies every bevel setting and copies the border through its own initialiser; a null
		/// frame throws.
		/// </summary>
		public void InitFromFrameProperties(StandardFrameBase frame)
		{
			this.m_nOuterStyle = frame.m_nOuterStyle;
			this.m_nInnerStyle = frame.m_nInnerStyle;
			this.m_nBevelWidth = frame.m_nBevelWidth;
			this.m_nBevelDistance = frame.m_nBevelDistance;
			this.m_BevelDistanceColor = frame.m_BevelDistanceColor;
			this.m_InnerLight = frame.m_InnerLight;
			this.m_OuterLight = frame.m_OuterLight;
			this.m_InnerDark = frame.m_InnerDark;
			this.m_OuterDark = frame.m_OuterDark;
			this.m_Border.InitFromLineProperties(frame.m_Border);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetKey()
		{
			// The border key comes first, then every bevel field, so any change to a style, width,
			// distance or colour gives a different key.
			KeyCreator keyCreator = new KeyCreator(0);
			keyCreator.AddKey(this.m_Border.GetKey());
			keyCreator.AddInt((int)this.m_nOuterStyle);
			keyCreator.AddInt((int)this.m_nInnerStyle);
			keyCreator.AddInt(this.m_nBevelWidth);
			keyCreator.AddInt(this.m_nBevelDistance);
			keyCreator.AddColor(this.m_BevelDistanceColor);
			keyCreator.AddColor(this.m_InnerLight);
			keyCreator.AddColor(this.m_OuterLight);
			keyCreator.AddColor(this.m_InnerDark);
			keyCreator.AddColor(this.m_OuterDark);
			return keyCreator.GetKeyString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ConfigureViewportSettings(GraphicsDeviceBase device, Rectangle rcSurface)
		{
			// Margin is the gap plus the border width, plus one bevel width for each bevel whose
			// style is not None; e.g. gap 2, border 1, both bevels on with width 3 gives 2+1+3+3 =
			// 9, set as the X and Y of the margin rectangle.
			int nMargins = this.m_nBevelDistance + this.m_Border.m_nWidth;
			if (this.m_nOuterStyle != FrameBevelStyle.None)
			{
				nMargins += this.m_nBevelWidth;
			}
			if (this.m_nInnerStyle != FrameBevelStyle.None)
			{
				nMargins += this.m_nBevelWidth;
			}
			device.SetCameraViewportMargin(new RectangleF(nMargins, nMargins, 0, 0));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetColorsFromOuterStyle(ref Color ColorDark, ref Color ColorLight)
		{
			// Raised keeps light and dark in place; any other style, None included, swaps them, so
			// the outer light colour is returned as the dark edge.
			if (this.m_nOuterStyle == FrameBevelStyle.Raised)
			{
				ColorLight = this.m_OuterLight;
				ColorDark = this.m_OuterDark;
				return;
			}
			ColorDark = this.m_OuterLight;
			ColorLight = this.m_OuterDark;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetColorsFromInnerStyle(ref Color ColorDark, ref Color ColorLight)
		{
			// Same rule as the outer bevel, applied to the inner bevel colours.
			if (this.m_nInnerStyle == FrameBevelStyle.Raised)
			{
				ColorLight = this.m_InnerLight;
				ColorDark = this.m_InnerDark;
				return;
			}
			ColorDark = this.m_InnerLight;
			ColorLight = this.m_InnerDark;
		}
	}
}
