/*
 * Exercises the graphics core's fills, SVG writers, image export, light and material by their
 * observable output. Each fill kind is painted through the brush it creates, and chosen pixels are
 * sampled. SVG definitions are compared as exact text, and exported images are decoded back to
 * check their format. The red-square fixture and the per-channel tolerance come from
 * GraphicsCoreFilterTests. Temporary files get unique names and are deleted in finally blocks, so
 * a failed assertion still cleans up.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;
using Xunit;

namespace Xceed.Chart.Tests
{
	// Part 014 (Xceed.Chart.GraphicsCore): fills, their SVG definitions, image export, light and material.
	public class GraphicsCoreFillTests
	{
		/// <summary>
		/// Fills a whole nSize square with the brush from GetTextureBrush, sized to that same
		/// square, so test coordinates map directly onto brush coordinates; the caller owns the
		/// returned bitmap.
		/// </summary>
		private static Bitmap Paint(FillEffectBase fill, int nSize)
		{
			Bitmap bitmap = new Bitmap(nSize, nSize, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Brush brush = fill.GetTextureBrush(new Size(nSize, nSize)))
				g.FillRectangle(brush, 0, 0, nSize, nSize);
			return bitmap;
		}

		[Fact]
		public void EachFillTypeMakesItsBrush()
		{
			// A solid fill: the middle pixel of the 16 square must match green within AssertNear's
			// tolerance of 4 per channel.
			FillEffectBase fill = new FillEffectBase(Color.Green);
			GraphicsCoreFilterTests.AssertNear(Color.Green, Paint(fill, 16).GetPixel(8, 8));

			// A vertical hatch alternates by column, so scanning all 16 columns of one row must
			// find both the exact foreground and the exact background color.
			fill.SetPatternNH(HatchStyle.Vertical, Color.Black, Color.White);
			Bitmap hatch = Paint(fill, 16);
			bool black = false, white = false;
			for (int x = 0; x < 16; x++)
			{
				black |= hatch.GetPixel(x, 3).ToArgb() == Color.Black.ToArgb();
				white |= hatch.GetPixel(x, 3).ToArgb() == Color.White.ToArgb();
			}
			Assert.True(black && white, "the hatch has both colors");

			// Vertical with Variant1 runs black to white from left to right, so x=2 reads near
			// black (R<30) and x=61 near white; Horizontal runs top to bottom, and Variant2 starts
			// from the second color, so y=2 is white.
			fill.SetGradientNH(GradientStyle.Vertical, GradientVariant.Variant1, Color.Black, Color.White);
			Bitmap gradient = Paint(fill, 64);
			Assert.True(gradient.GetPixel(2, 30).R < 30 && gradient.GetPixel(61, 30).R > 225, "black on the left, white on the right");
			fill.SetGradientNH(GradientStyle.Horizontal, GradientVariant.Variant2, Color.Black, Color.White);
			gradient = Paint(fill, 64);
			Assert.True(gradient.GetPixel(30, 2).R > 225 && gradient.GetPixel(30, 61).R < 30, "variant 2 starts with the second color");

			// The advanced gradient is assigned straight through the fields; the WhiteOnRed scheme
			// must leave the corner pure red (R=255) while the centre differs from it.
			fill.m_nType = FillEffectType.AdvancedGradient;
			fill.m_AdvancedGradient = new AdvancedGradientFill();
			fill.m_AdvancedGradient.SetPredefindedAdvancedGradient(AdvancedGradientScheme.WhiteOnRed, 0);
			Bitmap advanced = Paint(fill, 32);
			Assert.NotEqual(advanced.GetPixel(16, 16).ToArgb(), advanced.GetPixel(0, 0).ToArgb());
			Assert.Equal(255, advanced.GetPixel(0, 0).R);
		}

		[Fact]
		public void FillEffectCloneIsDeepAndEqual()
		{
			FillEffectBase fill = new FillEffectBase();
			fill.SetGradientNH(GradientStyle.DiagonalUp, GradientVariant.Variant4, Color.Red, Color.Yellow);
			fill.m_ImageFiltersCollection = new ImageFiltersCollection();
			fill.m_ImageFiltersCollection.Add(new BlurFilter(BlurType.Radial, new Size(3, 3), true, true, true, true, true));

			// Clone must be deep: it is equal by Equals and by GetKey(true), yet holds its own
			// filter collection and mapping instances.
			FillEffectBase clone = (FillEffectBase)fill.Clone();
			Assert.True(clone.Equals(fill));
			Assert.Equal(fill.GetKey(true), clone.GetKey(true));
			Assert.NotSame(fill.m_ImageFiltersCollection, clone.m_ImageFiltersCollection);
			Assert.NotSame(fill.m_Mapping, clone.m_Mapping);

			((BlurFilter)clone.m_ImageFiltersCollection[0]).Size = new Size(5, 5);
			// Changing the clone's blur size and diffuse alpha must make it unequal while the
			// original keeps its 3x3 blur and diffuse alpha of 1, which shows the nested objects
			// are not shared.
			clone.m_Material.SetAmbientDiffuse(0, 0, 0, 0.5f);
			Assert.False(clone.Equals(fill));
			Assert.Equal(new Size(3, 3), ((BlurFilter)fill.m_ImageFiltersCollection[0]).Size);
			Assert.Equal(1f, fill.m_Material.Diffuse.A);

			// the filters collection takes filters only
			Assert.Throws<ArgumentException>(() => fill.m_ImageFiltersCollection.Add("blur"));
		}

		[Fact]
		public void ImageFillStretchesTheImageWithItsOpacity()
		{
			// The left 10 columns are red and the rest blue; stretched to 40x20, red covers x
			// 0..19, so (5,10) reads red and (34,10) reads blue.
			Bitmap image = new Bitmap(20, 10, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.Blue);
				g.FillRectangle(Brushes.Red, 0, 0, 10, 10);
			}
			FillEffectBase fill = new FillEffectBase();
			fill.SetImageNH("");
			// The in-memory image is assigned to m_Bitmap after SetImageNH, and GetFillType paints
			// from it.
			fill.m_Bitmap = image;
			Bitmap painted = fill.GetFillType().GetBitmap(new Size(40, 20), PixelFormat.Format32bppArgb);
			GraphicsCoreFilterTests.AssertNear(Color.Red, painted.GetPixel(5, 10));
			GraphicsCoreFilterTests.AssertNear(Color.Blue, painted.GetPixel(34, 10));

			string sFile = Path.Combine(Path.GetTempPath(), "imagefill" + Guid.NewGuid().ToString("N") + ".png");
			image.Save(sFile, ImageFormat.Png);
			try
			{
				// Loaded from the saved PNG with opacity 128, an opaque source pixel comes out
				// with alpha near 128; the 120..136 range allows for rounding. GetBestSize reports
				// the source's own 20x10 size.
				FillType fromFile = new ImageFill(sFile, true, 128);
				Assert.InRange(fromFile.GetBitmap(new Size(40, 20), PixelFormat.Format32bppArgb).GetPixel(5, 10).A, 120, 136);
				Assert.Equal(new Size(20, 10), fromFile.GetBestSize());
				fromFile.Dispose();
			}
			finally
			{
				File.Delete(sFile);
			}
			// the fill effect disposes its fill type after making the brush, but not the image it was handed
			fill.GetTextureBrush(new Size(4, 4)).Dispose();
			// Reading Width would throw on a disposed Bitmap, so this shows the handed-in image
			// survived the brush's disposal.
			Assert.Equal(20, image.Width);
		}

		[Fact]
		public void PreviewBitmapShowsTheFillOverACheckerboard()
		{
			// Half-transparent blue lets the checkerboard show through: a light and a dark square
			// pixel both lean blue yet differ. The 24bpp preview keeps no alpha.
			FillType fill = new ColorFill(Color.FromArgb(128, 0, 0, 255));
			Bitmap preview = fill.CreatePreviewBitmap(new Size(32, 32), false);

			Assert.Equal(PixelFormat.Format24bppRgb, preview.PixelFormat);
			Color light = preview.GetPixel(1, 1), dark = preview.GetPixel(1, 13);
			Assert.True(light.B > light.R && dark.B > dark.R, "the fill tints both checker squares");
			Assert.NotEqual(light.ToArgb(), dark.ToArgb());
		}

		[Fact]
		public void FillsWriteTheirSVGDefinitions()
		{
			// These checks compare exact text, including the spaces around '=' and the CRLF
			// endings, so any formatting change in the writers breaks them.
			SVGRenderSettings settings = new SVGRenderSettings();

			// Alpha 128 is written as an opacity of 0.50; only the prefix is checked, so the
			// trailing digits may vary.
			Assert.StartsWith("fill = '#FF8000' opacity = '0.50", new ColorFill(Color.FromArgb(128, 255, 128, 0)).GetSVGDefinition("c", settings));

			// Vertical runs along x (x2=1, y2=0), which matches the left-to-right bitmap gradient;
			// Variant3 places the second color, blue, at offset 0.5. FromCenter switches to a
			// radialGradient.
			string sGradient = new GradientFill(GradientStyle.Vertical, GradientVariant.Variant3, Color.Red, Color.Blue).GetSVGDefinition("g1", settings);
			Assert.StartsWith("<linearGradient id = 'g1' x1 = '0' y1 = '0' x2 = '1' y2 = '0'>", sGradient);
			Assert.Contains("<stop offset = '0.5' stop-color = '#0000FF' stop-opacity = '1'/>", sGradient);
			Assert.StartsWith("<radialGradient id = 'g2'", new GradientFill(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Red, Color.Blue).GetSVGDefinition("g2", settings));

			// Each pattern is an 8x8 tile, and the cross hatch contributes a vertical line at x=4
			// in the foreground color.
			string sPattern = new PatternFill(HatchStyle.Cross, Color.Black, Color.White).GetSVGDefinition("p", settings);
			Assert.StartsWith("<pattern id = 'p' shape-rendering = 'crispEdges' stroke-linecap = 'butt' x = '0' y = '0' width = '8' height = '8'", sPattern);
			Assert.Contains("<line x1 = '4' y1 = '0' x2 = '4' y2 = '8' stroke ='#000000' fill = '#000000' />", sPattern);
			Assert.EndsWith("</pattern>\r\n", sPattern);

			// The image is embedded inline as base64 PNG, and iVBOR is how the base64 form of the
			// PNG signature begins.
			string sImage = new ImageFill(new Bitmap(3, 3), false, 255).GetSVGDefinition("i", settings);
			Assert.Contains("xlink:href = 'data:image/png;base64,iVBOR", sImage);

			// A 6-pixel Gaussian blur is written here as stdDeviation 2 inside a filter region
			// padded by 10% on every side.
			BlurFilter blur = new BlurFilter(BlurType.Gaussian, new Size(6, 6), false, true, true, true, true);
			Assert.Equal("<filter id = 'b' filterUnits = 'objectBoundingBox' x = '-10%' y = '-10%' width = '120%' height = '120%'>\r\n" +
				"<feGaussianBlur stdDeviation = '2'/>\r\n</filter>\r\n", blur.GetSVGDefinition("b", false));
		}

		[Theory]
		[InlineData(ImageType.BMP, "image/bmp")]
		[InlineData(ImageType.JPEG, "image/jpeg")]
		[InlineData(ImageType.GIF, "image/gif")]
		[InlineData(ImageType.PNG, "image/png")]
		[InlineData(ImageType.TIFF, "image/tiff")]
		public void BitmapIsSavedInEachFormat(ImageType type, string sMimeType)
		{
			// Each description must report its own type and MIME type, and what it writes to disk
			// and to a stream must decode as that same format.
			ImageDescription description = ImageDescription.CreateImageDescription(type);
			Bitmap bitmap = GraphicsCoreFilterTests.CreateSquare();
			string sFile = Path.Combine(Path.GetTempPath(), "image" + Guid.NewGuid().ToString("N") + description.GetExtension());
			try
			{
				description.SaveImage(bitmap, sFile);
				MemoryStream stream = new MemoryStream();
				description.StreamImage(bitmap, stream);

				Assert.Equal(type, description.GetImageType());
				Assert.Equal(sMimeType, description.GetMimeType());
				using (Image saved = Image.FromFile(sFile))
				using (Image streamed = Image.FromStream(new MemoryStream(stream.ToArray())))
				{
					Assert.Equal(new Size(40, 40), saved.Size);
					Assert.Equal(sMimeType, MimeTypeOf(saved));
					Assert.Equal(sMimeType, MimeTypeOf(streamed));
				}
			}
			finally
			{
				File.Delete(sFile);
			}
		}

		/// <summary>
		/// Matches the image's raw format GUID against the installed decoders; an unmatched format
		/// yields null, which then fails the MIME assertion.
		/// </summary>
		private static string MimeTypeOf(Image image)
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
				if (codec.FormatID == image.RawFormat.Guid)
					return codec.MimeType;
			return null;
		}

		[Fact]
		public void LightSourceAndMaterialModel()
		{
			LightSourceBase light = new LightSourceBase();
			// The direction (3,4,0) has length 5, so the directional light vector comes back
			// normalized as (0.6, 0.8).
			light.m_Direction.x = 3;
			light.m_Direction.y = 4;
			light.SetLightSourceType(LightSourceType.Directional);
			Assert.Equal(LightSourceType.Directional, light.GetLightSourceType());

			// GetLightVectorAt is non-public and returns its vector through the fourth, by-ref
			// parameter, which reflection writes back into args[3].
			MethodInfo lightVectorAt = typeof(LightSourceBase).GetMethod("GetLightVectorAt", BindingFlags.Instance | BindingFlags.NonPublic);
			object[] args = new object[] { 0f, 0f, 0f, new Vector() };
			lightVectorAt.Invoke(light, args);
			Vector direction = (Vector)args[3];
			Assert.Equal(0.6f, direction.x, 4);
			Assert.Equal(0.8f, direction.y, 4);

			// A positional light at x=10, seen from the origin, points along +x, so the normalized
			// x component is 1.
			light.SetLightSourceType(LightSourceType.Positional);
			light.m_fSpotCutoff = 180;
			light.m_Position.x = 10;
			args = new object[] { 0f, 0f, 0f, new Vector() };
			lightVectorAt.Invoke(light, args);
			Assert.Equal(LightSourceType.Positional, light.GetLightSourceType());
			Assert.Equal(1f, ((Vector)args[3]).x, 4);

			Material material = new Material();
			// SetDiffuse overrides the diffuse part set by SetAmbientDiffuse: 0.5 times 255 rounds
			// to 128 for both green and alpha, and an alpha below 1 makes the material
			// transparent.
			material.SetAmbientDiffuse(1, 0.5f, 0, 1);
			material.SetDiffuse(1, 0.5f, 0, 0.5f);
			Assert.Equal(Color.FromArgb(128, 255, 128, 0).ToArgb(), material.Diffuse.Color.ToArgb());
			Assert.True(material.IsTransparent());
			// The Color setter scales each byte to 0..1: 51/255 = 0.2 and 102/255 = 0.4.
			InternalColor color = new InternalColor();
			color.Color = Color.FromArgb(51, 255, 0, 102);
			Assert.Equal(new float[] { 1, 0, 0.4f, 0.2f }, new float[] { color.R, color.G, color.B, color.A });
		}
	}
}
