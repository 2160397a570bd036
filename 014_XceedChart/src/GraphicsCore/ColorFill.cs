/*
 * Wraps one color as a FillType: the texture brush is a solid brush of that color, the bitmap
 * comes unchanged from the base class, and the SVG output is a fill attribute.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Drawing.Imaging;
using Xceed.Chart.GraphicsCore.SVG;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ColorFill : FillType
	{
		protected Color m_Color;

		public ColorFill(Color color)
		{
			m_Color = color;
		}


		public override Bitmap GetBitmap(Size size, PixelFormat pixelFormat)
		{
			return base.GetBitmap(size, pixelFormat);
		}
		public override Brush GetTextureBrush(Size size)
		{
			return new SolidBrush(m_Color);
		}
		public override string GetSVGDefinition(string sId, SVGRenderSettings svgRenderSettings)
		{
			string fill = "fill = '#" + CommonFunctions.FormatColorNoAlpha(m_Color) + "'";

			if (m_Color.A != 255)
				fill = fill + " opacity = '" + ((float)(m_Color.A / 255.0f)).ToString(CultureInfo.InvariantCulture) + "'";

			return fill;
		}
	}
}
