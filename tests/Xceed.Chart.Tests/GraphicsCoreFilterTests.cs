/*
 * Checks each image filter and the per-pixel bitmap helpers against one fixture, a transparent
 * 40x40 field with an opaque red square over 10..29 on both axes. ApplyFilters runs a chain the
 * way the device does. The tests sample inside the square, just past its edge and far outside it,
 * which separates what each filter changes from what it leaves alone. CreateSquare and AssertNear
 * are shared with the fill tests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Xceed.Chart.GraphicsCore;
using Xunit;

namespace Xceed.Chart.Tests
{
	// Part 014 (Xceed.Chart.GraphicsCore): the image filters and the per-pixel bitmap functions.
	public class GraphicsCoreFilterTests
	{
		// A 40x40 transparent bitmap with an opaque red 20x20 square in its middle.
		internal static Bitmap CreateSquare()
		{
			Bitmap bitmap = new Bitmap(40, 40, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.FromArgb(0, 0, 0, 0));
				using (SolidBrush brush = new SolidBrush(Color.Red))
					g.FillRectangle(brush, 10, 10, 20, 20);
			}
			return bitmap;
		}

		// Runs the filters over the bitmap as the device does (GraphicsDeviceGDI.ApplyImageFiltersToBitmap):
		// the image is drawn into the context's output rectangle, filtered, and copied back.
		internal static Bitmap ApplyFilters(Bitmap source, ImageFiltersCollection filters)
		{
			// Adapt sizes the working bitmap to the source plus the largest margin any filter in
			// the chain needs, so blur and glow have room to spread past the source edges;
			// OutputRect is where the source sits inside that margin.
			FilterContext context = new FilterContext();
			context.Adapt(source.Size, filters.GetMaxRequiredExtraBitmapSize());
			using (Graphics g = Graphics.FromImage(context.SrcBitmap.Bitmap))
				g.DrawImage(source, context.OutputRect, new Rectangle(Point.Empty, source.Size), GraphicsUnit.Pixel);

			// The filters work on locked bits, so the lock must wrap ApplyFilters and be released
			// before the bitmap is cloned.
			context.LockBits();
			filters.ApplyFilters(context);
			context.UnlockBits();

			// Cloning only OutputRect crops the margin, so results keep the source's 40x40 size
			// and coordinates; the clone is a separate bitmap and outlives the disposed context.
			Bitmap result = context.SrcBitmap.Bitmap.Clone(context.OutputRect, PixelFormat.Format32bppArgb);
			context.Dispose();
			return result;
		}

		// the filters round down in their fixed-point steps: a channel may lose a few units
		internal static void AssertNear(Color expected, Color actual)
		{
			Assert.True(Math.Abs(expected.A - actual.A) <= 4 && Math.Abs(expected.R - actual.R) <= 4 &&
				Math.Abs(expected.G - actual.G) <= 4 && Math.Abs(expected.B - actual.B) <= 4,
				"expected " + expected + ", got " + actual);
		}

		private static Bitmap Apply(Filter filter)
		{
			ImageFiltersCollection filters = new ImageFiltersCollection();
			filters.Add(filter);
			return ApplyFilters(CreateSquare(), filters);
		}

		[Fact]
		public void BlurSoftensTheAlphaEdgeOnly()
		{
			// With a 4-pixel blur, the centre stays opaque red and (11,20), just inside the edge,
			// partly loses alpha. The pixel two columns outside, (8,20), gains some alpha, while
			// (2,20) lies beyond the blur's reach and stays clear.
			Bitmap result = Apply(new BlurFilter(BlurType.Linear, new Size(4, 4), true, true, true, true, true));

			Assert.InRange(result.GetPixel(20, 20).A, 250, 255);
			Assert.InRange(result.GetPixel(8, 20).A, 1, 200);
			Assert.InRange(result.GetPixel(11, 20).A, 128, 254);
			Assert.Equal(0, result.GetPixel(2, 20).A);
			AssertNear(Color.Red, result.GetPixel(20, 20));
		}

		[Fact]
		public void OneSidedBlurSpreadsTowardsOneSideOnly()
		{
			// blur left only: the weights before the centre stay, so the square spreads to the right
			Bitmap result = Apply(new BlurFilter(BlurType.Gaussian, new Size(4, 0), true, true, false, false, false));

			// Column 31 lies past the square's last column, 29, so it gains partial alpha, while
			// (8,20) on the left side stays fully transparent.
			Assert.InRange(result.GetPixel(31, 20).A, 1, 254);
			Assert.Equal(0, result.GetPixel(8, 20).A);
		}

		[Fact]
		public void OuterGlowColorsTheSurroundingInnerGlowTheEdge()
		{
			// An outer glow of depth 4 colors (8,20), two pixels outside the edge, with pure blue,
			// and the interior keeps its red.
			GlowFilter outer = new GlowFilter();
			outer.Depth = 4;
			outer.Color = Color.Blue;
			Bitmap result = Apply(outer);
			Color glow = result.GetPixel(8, 20);
			Assert.InRange(glow.A, 1, 254);
			Assert.True(glow.B > 250 && glow.R == 0, "the glow has the glow color");
			AssertNear(Color.Red, result.GetPixel(20, 20));

			// An inner glow instead tints the edge pixel x=10 blue and leaks nothing outside the
			// square.
			GlowFilter inner = new GlowFilter();
			inner.Depth = 4;
			inner.Color = Color.Blue;
			inner.GlowType = GlowType.Inner;
			result = Apply(inner);
			Assert.True(result.GetPixel(10, 20).B > 0);
			Assert.Equal(0, result.GetPixel(8, 20).A);
			AssertNear(Color.Red, result.GetPixel(20, 20));
		}

		[Fact]
		public void InnerBevelLightsOneEdgeAndShadesTheOther()
		{
			// At a 45-degree angle, the opposite inner corners (11,11) and (28,28) must differ,
			// one lit and one shaded, while the centre and the far outside stay unchanged.
			Bitmap result = Apply(new BevelAndEmbossFilter(BevelType.Inner, 45, 4, 2, BlurType.Linear, 100, Color.White, Color.Black));
			Color first = result.GetPixel(11, 11);
			Color second = result.GetPixel(28, 28);

			Assert.NotEqual(first.ToArgb(), second.ToArgb());
			AssertNear(Color.Red, result.GetPixel(20, 20));
			Assert.Equal(0, result.GetPixel(4, 4).A);
		}

		[Fact]
		public void DirectionalLightingBrightensTheSurface()
		{
			// White diffuse light must add green and blue to the opaque red interior, and it must
			// leave transparent pixels transparent.
			LightingFilter lighting = new LightingFilter();
			lighting.Position = new Vector(1, 1, 1);
			lighting.LightSourceType = LightSourceType.Directional;
			lighting.DiffuseColor = Color.White;
			lighting.SpecularColor = Color.Black;
			lighting.BevelDepth = 3;
			lighting.Shininess = 10;

			Bitmap result = Apply(lighting);
			Color lit = result.GetPixel(20, 20);

			Assert.Equal(255, lit.A);
			Assert.True(lit.G > 0 && lit.B > 0, "diffuse white light adds to the red surface");
			Assert.Equal(0, result.GetPixel(2, 2).A);
		}

		[Fact]
		public void SourceRevertChainRestoresTheSourceBetweenFilters()
		{
			// the same revert filter stores the source on its first pass and restores it on its second
			SourceBitmapRevertFilter revert = new SourceBitmapRevertFilter();
			// The blur runs between two passes of the same revert instance, so the final output
			// must equal the source on every third column of row 20.
			BlurFilter blur = new BlurFilter(BlurType.Linear, new Size(4, 4), true, true, true, true, true);
			ImageFiltersCollection filters = new ImageFiltersCollection();
			filters.Add(revert);
			filters.Add(blur);
			filters.Add(revert);
			Bitmap source = CreateSquare();

			Bitmap reverted = ApplyFilters(source, filters);
			for (int x = 0; x < 40; x += 3)
				Assert.Equal(source.GetPixel(x, 20).ToArgb(), reverted.GetPixel(x, 20).ToArgb());

			// without the second revert the blur stays; the chain's key and equality follow its filters
			ImageFiltersCollection chain = new ImageFiltersCollection();
			// A fresh revert with no second pass leaves the blur in place, so a pixel outside the
			// edge gains alpha, and this chain differs from the three-filter chain in both
			// equality and key.
			chain.Add(new SourceBitmapRevertFilter());
			chain.Add(blur);
			Assert.InRange(ApplyFilters(source, chain).GetPixel(8, 20).A, 1, 254);
			Assert.False(chain.Equals(filters));
			Assert.NotEqual(chain.GetKey(), filters.GetKey());
		}

		[Fact]
		public void BitmapFunctionsWorkPerPixel()
		{
			BitmapFunctions bitmap = new BitmapFunctions(CreateSquare());

			// Keeping red and alpha leaves pure red unchanged, while keeping green and alpha
			// yields opaque black, because red has no green.
			BitmapFunctions red = bitmap.GetColorChannelForImage(ColorChannel.Red | ColorChannel.Alpha);
			Assert.Equal(Color.Red.ToArgb(), red.Bitmap.GetPixel(20, 20).ToArgb());
			BitmapFunctions green = bitmap.GetColorChannelForImage(ColorChannel.Green | ColorChannel.Alpha);
			Assert.Equal(Color.FromArgb(255, 0, 0, 0).ToArgb(), green.Bitmap.GetPixel(20, 20).ToArgb());

			Rectangle area = new Rectangle(0, 0, 5, 5);
			// FastFill, SetPixelFC and GetPixelFC work on the locked bits; the pixel written at
			// (6,6) is read from the underlying Bitmap only after UnlockBits.
			bitmap.LockBits(PixelFormat.Format32bppArgb);
			bitmap.FastFill(Color.Blue, ref area);
			InternalColor color = new InternalColor();
			color.R = 10; color.G = 20; color.B = 30; color.A = 255;
			bitmap.SetPixelFC(6, 6, color);
			InternalColor back = bitmap.GetPixelFC(6, 6);
			Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
			bitmap.UnlockBits();
			Assert.Equal(new float[] { 10, 20, 30, 255 }, new float[] { back.R, back.G, back.B, back.A });
			Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), bitmap.Bitmap.GetPixel(6, 6).ToArgb());

			// Pure red becomes 85 in every channel, which is 255 divided by 3, so each channel
			// weighs equally in this case.
			bitmap.ConvertToGrayScale();
			Assert.Equal(Color.FromArgb(255, 85, 85, 85).ToArgb(), bitmap.Bitmap.GetPixel(20, 20).ToArgb());
		}
	}
}
