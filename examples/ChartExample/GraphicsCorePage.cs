/*
 * Builds a scrollable page with two rows of picture boxes. The first row holds a small transparent
 * source bitmap followed by the result of each image filter run on it, and the second holds a 90
 * by 90 preview of each kind of fill. Filtered runs a list of filters on a copy of the source, and
 * AddRow places a title, the images and their captions on a grid set by c_nCell.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;

namespace ChartExample
{
	// Part 014 (Xceed.Chart.GraphicsCore): a shape before and after each image filter, and a swatch of each fill.
	class GraphicsCorePage : TabPage
	{
		/// <summary>
		/// Pictures are c_nCell - 30 = 100 pixels square and sit c_nCell - 20 = 110 pixels apart
		/// across, while rows are c_nCell + 40 = 170 pixels apart.
		/// </summary>
		private const int c_nCell = 130;

		public GraphicsCorePage()
		{
			Text = "Graphics core";
			AutoScroll = true;
			BackColor = Color.White;

			// the shape the filters work on: an opaque disc and a square on a transparent ground
			Bitmap source = new Bitmap(90, 90, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(source))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.FromArgb(0, 0, 0, 0));
				g.FillEllipse(Brushes.SteelBlue, 10, 10, 50, 50);
				g.FillRectangle(Brushes.Orange, 45, 45, 35, 35);
			}

			LightingFilter lighting = new LightingFilter();
			lighting.Position = new Vector(-1, -1, 1);
			lighting.LightSourceType = LightSourceType.Directional;
			lighting.DiffuseColor = Color.FromArgb(255, 120, 120, 120);
			lighting.SpecularColor = Color.White;
			lighting.BevelDepth = 4;
			lighting.Shininess = 20;

			GlowFilter glow = new GlowFilter();
			glow.Depth = 6;
			GlowFilter innerGlow = new GlowFilter();
			innerGlow.Depth = 6;
			innerGlow.GlowType = GlowType.Inner;
			innerGlow.Color = Color.Red;

			// The last sample uses this one revert instance twice, before and after the glow.
			SourceBitmapRevertFilter revert = new SourceBitmapRevertFilter();

			AddRow(0, "Filters", new Image[] { source,
				Filtered(source, new BlurFilter(BlurType.Gaussian, new Size(5, 5), false, true, true, true, true)),
				Filtered(source, glow),
				Filtered(source, innerGlow),
				Filtered(source, new BevelAndEmbossFilter(BevelType.Inner, 45, 5, 3, BlurType.Linear, 100, Color.White, Color.Black)),
				Filtered(source, new BevelAndEmbossFilter(BevelType.PillowEmboss, 45, 5, 3, BlurType.Linear, 100, Color.White, Color.Black)),
				Filtered(source, lighting),
				Filtered(source, revert, new GlowFilter(), revert) },
				new string[] { "Source", "Blur", "Outer glow", "Inner glow", "Inner bevel", "Pillow emboss", "Lighting", "Glow + revert" });

			FillEffectBase solid = new FillEffectBase(Color.SeaGreen);
			FillEffectBase hatch = new FillEffectBase();
			hatch.SetPatternNH(HatchStyle.DiagonalCross, Color.DarkRed, Color.LightYellow);
			FillEffectBase gradient = new FillEffectBase();
			gradient.SetGradientNH(GradientStyle.Horizontal, GradientVariant.Variant3, Color.Navy, Color.LightSkyBlue);
			FillEffectBase radial = new FillEffectBase();
			radial.SetGradientNH(GradientStyle.FromCenter, GradientVariant.Variant1, Color.White, Color.DarkGreen);
			FillEffectBase advanced = new FillEffectBase();
			advanced.m_nType = FillEffectType.AdvancedGradient;
			advanced.m_AdvancedGradient = new AdvancedGradientFill();
			advanced.m_AdvancedGradient.SetPredefindedAdvancedGradient(AdvancedGradientScheme.Sunset, 0);
			FillEffectBase image = new FillEffectBase();
			image.SetImageNH("");
			// The source bitmap is assigned straight to the fill after SetImageNH. The first row
			// also shows it, so both rows use the one bitmap object.
			image.m_Bitmap = source;
			FillEffectBase seeThrough = new FillEffectBase(Color.FromArgb(110, Color.Purple));

			FillEffectBase[] fills = new FillEffectBase[] { solid, hatch, gradient, radial, advanced, image, seeThrough };
			Image[] swatches = new Image[fills.Length];
			// Each fill's type object makes its own 90 by 90 preview, the same size as the source.
			// The swatches keep the order of the names passed to AddRow below.
			for (int i = 0; i < fills.Length; i++)
				swatches[i] = fills[i].GetFillType().CreatePreviewBitmap(new Size(90, 90), false);

			AddRow(1, "Fills", swatches, new string[] { "Solid", "Hatch", "Gradient", "Radial gradient", "Advanced gradient", "Image", "Solid, alpha 110" });
		}

		/// <summary>
		/// Filters are added in argument order and applied as one collection. The result is a new
		/// bitmap cloned from the context, and the context is disposed here.
		/// </summary>
		private static Image Filtered(Bitmap source, params Filter[] arrFilters)
		{
			ImageFiltersCollection filters = new ImageFiltersCollection();
			foreach (Filter filter in arrFilters)
				filters.Add(filter);

			// as the device does it: draw into the context's output area, filter, copy the area back
			FilterContext context = new FilterContext();
			// The work bitmap is sized from the source plus the largest extra room the collection
			// reports, and the source is drawn into OutputRect within it.
			context.Adapt(source.Size, filters.GetMaxRequiredExtraBitmapSize());
			using (Graphics g = Graphics.FromImage(context.SrcBitmap.Bitmap))
				g.DrawImage(source, context.OutputRect, new Rectangle(Point.Empty, source.Size), GraphicsUnit.Pixel);

			// Bits are locked only while the filters run, and they are unlocked before Clone reads
			// the bitmap.
			context.LockBits();
			filters.ApplyFilters(context);
			context.UnlockBits();

			// Only the output area is copied out; the extra room around it goes away with the
			// context.
			Bitmap result = context.SrcBitmap.Bitmap.Clone(context.OutputRect, PixelFormat.Format32bppArgb);
			context.Dispose();
			return result;
		}

		private void AddRow(int nRow, string sTitle, Image[] images, string[] names)
		{
			Label title = new Label();
			title.Text = sTitle;
			title.Font = new Font(Font, FontStyle.Bold);
			// Each row starts 170 pixels below the one before, so row 1's title is at y 180 and
			// its pictures at y 205. Picture i sits at x 10 + 110 i, so the eighth sample is at x
			// 780.
			title.Location = new Point(10, 10 + nRow * (c_nCell + 40));
			title.AutoSize = true;
			Controls.Add(title);

			for (int i = 0; i < images.Length; i++)
			{
				PictureBox picture = new PictureBox();
				picture.Image = images[i];
				picture.SizeMode = PictureBoxSizeMode.CenterImage;
				picture.BorderStyle = BorderStyle.FixedSingle;
				picture.BackColor = Color.Gainsboro;
				picture.Bounds = new Rectangle(10 + i * (c_nCell - 20), 35 + nRow * (c_nCell + 40), c_nCell - 30, c_nCell - 30);
				Controls.Add(picture);

				Label name = new Label();
				// names is read with the images' index, so it needs at least as many entries as
				// images.
				name.Text = names[i];
				name.AutoSize = true;
				name.Location = new Point(picture.Left, picture.Bottom + 3);
				Controls.Add(name);
			}
		}
	}
}
