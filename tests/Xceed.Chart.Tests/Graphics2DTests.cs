using System;
using System.Drawing;
using System.Drawing.Imaging;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Graphics2D.Shapes;
using Xceed.Chart.GraphicsCore;
using Xunit;

namespace Xceed.Chart.Tests
{
	// Part 016 (Xceed.Chart.Graphics2D): a GraphicsDeviceGDI rendering scenes in each of its modes.
	public class Graphics2DTests
	{
		// A device whose scene is the given drawing, as a chart control's device renders its chart.
		private class SceneDevice : GraphicsDeviceGDI
		{
			public Action<GraphicsDeviceGDI> Scene;

			public override void OnRender()
			{
				if (Scene != null)
					Scene(this);
			}
		}

		private static void Draw(GraphicsDeviceGDI device, ShapeBase shape, RectangleF rect, Color fill, LinePropertiesBase border)
		{
			device.ActivateFillEffect(new FillEffectBase(fill));
			device.ActivateLineProperties(border, 0);
			shape.m_Rect = rect;
			shape.Render();
		}

		[Fact]
		public void SceneOfShapes_RendersIntoBitmap()
		{
			SceneDevice device = new SceneDevice();
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				d.m_Graphics.Clear(Color.White);
				ShadowBase shadow = new ShadowBase();
				shadow.m_nType = ShadowType.Solid;
				shadow.m_Color = Color.Black;
				shadow.m_Offset = new PointF(6, 6);
				shadow.m_Scale = new SizeF(1, 1);
				d.Rectangle.m_Rect = new RectangleF(10, 10, 60, 40);
				d.ActivateShadow(shadow);
				d.Rectangle.RenderShadow();
				d.ActivateShadow(null);
				Draw(d, d.Rectangle, new RectangleF(10, 10, 60, 40), Color.Red, new LinePropertiesBase(2, Color.Blue));
				d.Triangle.m_nOrientation = ShapeOrientation.Deg180;
				Draw(d, d.Triangle, new RectangleF(100, 10, 60, 60), Color.Lime, null);
				Draw(d, d.Ellipse, new RectangleF(10, 100, 60, 60), Color.Yellow, null);
				d.Pie.SetAngles(0, 90);
				Draw(d, d.Pie, new RectangleF(100, 100, 60, 60), Color.Magenta, null);
				// a lit square, and a blurred shadow under a cross
				FillEffectBase lit = new FillEffectBase(Color.SteelBlue);
				lit.m_ImageFiltersCollection = new ImageFiltersCollection();
				LightingFilter lighting = new LightingFilter();
				lighting.Position = new Vector(1, 1, 1);
				lighting.DiffuseColor = Color.White;
				lighting.BevelDepth = 4;
				lit.m_ImageFiltersCollection.Add(lighting);
				d.ActivateFillEffect(lit);
				d.ActivateLineProperties(null, 0);
				d.Rectangle.m_Rect = new RectangleF(10, 180, 60, 60);
				d.Rectangle.Render();
				shadow.m_nType = ShadowType.GaussianBlur;
				shadow.m_ShadowArea = new SizeF(4, 4);
				d.Cross.m_Rect = new RectangleF(100, 180, 60, 60);
				d.ActivateShadow(shadow);
				d.Cross.RenderShadow();
				d.ActivateShadow(null);
				Draw(d, d.Cross, new RectangleF(100, 180, 60, 60), Color.Orange, null);
			};

			using (Bitmap bitmap = new Bitmap(200, 260, PixelFormat.Format32bppArgb))
			{
				device.RenderToBitmap(bitmap);
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(10, 30).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(73, 53).ToArgb());
				// turned upside down, the triangle's wide side is at the top
				Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(105, 14).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(105, 66).ToArgb());
				Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(40, 130).ToArgb());
				Assert.Equal(Color.Magenta.ToArgb(), bitmap.GetPixel(140, 140).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(115, 115).ToArgb());
				Assert.NotEqual(bitmap.GetPixel(14, 184).ToArgb(), bitmap.GetPixel(66, 236).ToArgb());
				Color blurred = bitmap.GetPixel(166, 210);
				Assert.True(blurred.R > 0 && blurred.R < 255, blurred.ToString());
			}
			device.Dispose();
		}
	}
}
