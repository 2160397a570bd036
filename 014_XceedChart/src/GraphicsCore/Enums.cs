/*
 * Declares the enumerations of the chart graphics core. A member without an explicit value takes
 * the previous member's value plus one, so after an alias the count continues from the aliased
 * value. Inserting a member renumbers every implicit member after it.
 */
using System;

namespace Xceed.Chart.GraphicsCore
{
	// The enumerations of the graphics core, with their members named as the files use them.
	// Where files use two names for one value, the second name is an alias of the first.

	public enum FrameBevelStyle
	{
		None = 0,
		/// <summary>
		/// Aliases share a value, so a switch can list only one of them as a case.
		/// </summary>
		NoBevel = None,
		Raised = 1,
		// the lowered bevel (dark edge top-left, light edge bottom-right)
		FBS_FIBA = 2
	}

	public enum LightSourceType
	{
		Directional,
		Positional
	}

	/// <summary>
	/// The 16 bit line patterns of LinePropertiesBase.m_nPattern (1 = pixel drawn).
	/// </summary>
	public enum LinePattern
	{
		/// <summary>
		/// Read as 16 bits: Dot alternates on and off, Dash is 8 on then 8 off, DashDot is 11111111
		/// 00011000 and DashDotDot is 11111111 00100100.
		/// </summary>
		Solid = 0xFFFF,
		Dot = 0xAAAA,
		Dash = 0xFF00,
		DashDot = 0xFF18,
		DashDotDot = 0xFF24
	}

	public enum MapMode
	{
		RelativeToObject,
		NotTiled
	}

	public enum MapLayout
	{
		Stretched,
		Tiled,
		Default,
		StretchFitInside,
		Custom,
		Original,
		Stretch,
		StretchInside,
		StretchFitOutside,
		AbsoluteCrop,
		AbsoluteReposition,
		Reposition,
		HorizontalWrapStretch,
		VerticalWrapStretch,
		AbsoluteStretch
	}

	public enum GlowType
	{
		Outer,
		Inner
	}

	/// <summary>
	/// The weight profile of a blur kernel (see Filter.ContructBlurMatrix).
	/// </summary>
	public enum BlurType
	{
		Linear,
		Radial,
		Gaussian,
		Panel,
		Standard,
		Rectangular,
		Proportional
	}

	public enum ImageFilterType
	{
		Blur,
		Glow,
		Lighting,
		BevelAndEmboss
	}

	[Flags]
	public enum ColorChannel
	{
		/// <summary>
		/// Flag bits combine: Red | Green | Blue is 7, and all four together are 15.
		/// </summary>
		Red = 1,
		Green = 2,
		Blue = 4,
		Alpha = 8
	}

	public enum ImageType
	{
		BMP,
		JPEG,
		GIF,
		TIFF,
		PNG
	}

	[Flags]
	public enum ChartElement
	{
		/// <summary>
		/// Each element owns one bit, so a mask can hold any set of them; None and Nothing are the
		/// empty mask.
		/// </summary>
		None = 0,
		Nothing = None,
		ControlBackground = 0x1,
		Legend = 0x2,
		Label = 0x4,
		Watermark = 0x8,
		Axis = 0x10,
		ChartWall = 0x20,
		LegendDataItem = 0x40,
		DataPoint = 0x80,
		AxisStripe = 0x100,
		SurfaceDataPoint = 0x200
	}

	public enum MouseAction
	{
		MouseDown,
		MouseMove,
		MouseUp
	}

	public enum ShadowType
	{
		None = 0,
		NoShadow = None,
		/// <summary>
		/// Solid follows the alias and takes 1, and the members after it run up to FullShading =
		/// 12.
		/// </summary>
		Solid,
		LinearBlur,
		RadialBlur,
		GaussianBlur,
		Motion,
		Light,
		Medium,
		Heavy,
		InnerDistance,
		OuterDistance,
		InnerRed,
		FullShading
	}

	public enum TextType
	{
		Simple = 0,
		Plain = Simple,
		PlainText = Simple,
		HTML = 1
	}

	public enum BackplaneStyle
	{
		Rectangle,
		Circle
	}

	public enum FrameType
	{
		None,
		Standard,
		Image
	}

	public enum DeviceRenderMode
	{
		Display = 0,
		/// <summary>
		/// GDI and UseGDI equal Display, UseSVG equals SVG, and IMAP equals ImageMap; NoLinearPath
		/// is 3.
		/// </summary>
		GDI = Display,
		UseGDI = Display,
		SVG = 1,
		UseSVG = SVG,
		ImageMap = 2,
		IMAP = ImageMap,
		NoLinearPath = 3
	}

	public enum RenderDevice
	{
		GDI
	}

	public enum CursorType
	{
		Default,
		Cross,
		Hand,
		Help,
		IBeam,
		SizeAll,
		SizeNESW,
		SizeNS,
		SizeNWSE,
		SizeWE,
		UpArrow,
		WaitCursor
	}

	public enum GradientStyle
	{
		Horizontal,
		Vertical,
		DiagonalUp,
		DiagonalDown,
		FromCorner,
		FromCenter
	}

	public enum GradientVariant
	{
		Variant1,
		Variant2,
		Variant3,
		Variant4
	}

	public enum FillEffectType
	{
		Color = 0,
		/// <summary>
		/// Gradient follows the alias and takes 1, so Color and Solid are both 0.
		/// </summary>
		Solid = Color,
		Gradient,
		Image,
		Pattern,
		AdvancedGradient,
		PatternGradients
	}

	public enum AGPointShape
	{
		Circle,
		Rectangle,
		Line
	}

	public enum AdvancedGradientScheme
	{
		WhiteOnBlack,
		WhiteOnRed,
		WhiteOnGreen,
		WhiteOnBlue,
		Red,
		Green,
		Blue,
		Sunset,
		NightFall1,
		NightFall2,
		Ocean1,
		Ocean2,
		Ocean3,
		Ocean4,
		CalmWater1,
		CalmWater2,
		Desert1,
		Desert2,
		Fire1,
		Fire2,
		Fog1,
		Fog2,
		Mahogany1,
		Mahogany2
	}

	public enum BevelType
	{
		Inner,
		Outer,
		Emboss,
		PillowEmboss
	}

	public enum MarginMode
	{
		None,
		Fit,
		Stretch
	}

	public enum ImageFrameType
	{
		SimpleLight,
		SimpleDark,
		Thin3DLight,
		Thin3DDark,
		Tube,
		InvertedTube,
		Divider,
		Divider2,
		ColonialLight,
		ColonialDark,
		ColonialPenLight,
		ColonialPenDark,
		DirectDraw,
		Colonial
	}
}
